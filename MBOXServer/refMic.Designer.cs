namespace MBOXServer
{
    partial class refMic
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(refMic));
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.bbRefresh = new System.Windows.Forms.Button();
            this.bbPlay = new System.Windows.Forms.Button();
            this.bbClose = new System.Windows.Forms.Button();
            this.bbDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView.FullRowSelect = true;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.DoubleClick += new System.EventHandler(this.bbPlay_Click);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // bbRefresh
            // 
            resources.ApplyResources(this.bbRefresh, "bbRefresh");
            this.bbRefresh.Name = "bbRefresh";
            this.bbRefresh.UseVisualStyleBackColor = true;
            this.bbRefresh.Click += new System.EventHandler(this.bbRefresh_Click);
            // 
            // bbPlay
            // 
            resources.ApplyResources(this.bbPlay, "bbPlay");
            this.bbPlay.Name = "bbPlay";
            this.bbPlay.UseVisualStyleBackColor = true;
            this.bbPlay.Click += new System.EventHandler(this.bbPlay_Click);
            // 
            // bbClose
            // 
            resources.ApplyResources(this.bbClose, "bbClose");
            this.bbClose.Name = "bbClose";
            this.bbClose.UseVisualStyleBackColor = true;
            this.bbClose.Click += new System.EventHandler(this.bbClose_Click);
            // 
            // bbDelete
            // 
            resources.ApplyResources(this.bbDelete, "bbDelete");
            this.bbDelete.Name = "bbDelete";
            this.bbDelete.UseVisualStyleBackColor = true;
            this.bbDelete.Click += new System.EventHandler(this.bbDelete_Click);
            // 
            // refMic
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bbDelete);
            this.Controls.Add(this.bbClose);
            this.Controls.Add(this.bbPlay);
            this.Controls.Add(this.bbRefresh);
            this.Controls.Add(this.listView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "refMic";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.refMic_FormClosing);
            this.Shown += new System.EventHandler(this.refMic_Shown);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Button bbRefresh;
        private System.Windows.Forms.Button bbPlay;
        private System.Windows.Forms.Button bbClose;
        private System.Windows.Forms.Button bbDelete;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
