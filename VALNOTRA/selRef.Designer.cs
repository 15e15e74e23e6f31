namespace VALNOTRA
{
    partial class selRef
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(selRef));
            this.listViewSel = new System.Windows.Forms.ListView();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.bbSel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.bbUnSel = new System.Windows.Forms.Button();
            this.bbOK = new System.Windows.Forms.Button();
            this.bbCancel = new System.Windows.Forms.Button();
            this.tvUnSel = new System.Windows.Forms.TreeView();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFind = new System.Windows.Forms.TextBox();
            this.buttonFind = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewSel
            // 
            resources.ApplyResources(this.listViewSel, "listViewSel");
            this.listViewSel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewSel.FullRowSelect = true;
            this.listViewSel.Name = "listViewSel";
            this.listViewSel.UseCompatibleStateImageBehavior = false;
            this.listViewSel.View = System.Windows.Forms.View.Details;
            this.listViewSel.DoubleClick += new System.EventHandler(this.bbUnSel_Click);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // bbSel
            // 
            resources.ApplyResources(this.bbSel, "bbSel");
            this.bbSel.Name = "bbSel";
            this.bbSel.UseVisualStyleBackColor = true;
            this.bbSel.Click += new System.EventHandler(this.bbSel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // bbUnSel
            // 
            resources.ApplyResources(this.bbUnSel, "bbUnSel");
            this.bbUnSel.Name = "bbUnSel";
            this.bbUnSel.UseVisualStyleBackColor = true;
            this.bbUnSel.Click += new System.EventHandler(this.bbUnSel_Click);
            // 
            // bbOK
            // 
            resources.ApplyResources(this.bbOK, "bbOK");
            this.bbOK.Name = "bbOK";
            this.bbOK.UseVisualStyleBackColor = true;
            this.bbOK.Click += new System.EventHandler(this.bbOK_Click);
            // 
            // bbCancel
            // 
            resources.ApplyResources(this.bbCancel, "bbCancel");
            this.bbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bbCancel.Name = "bbCancel";
            this.bbCancel.UseVisualStyleBackColor = true;
            this.bbCancel.Click += new System.EventHandler(this.bbCancel_Click);
            // 
            // tvUnSel
            // 
            resources.ApplyResources(this.tvUnSel, "tvUnSel");
            this.tvUnSel.CheckBoxes = true;
            this.tvUnSel.Name = "tvUnSel";
            this.tvUnSel.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvUnSel_BeforeCheck);
            this.tvUnSel.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvUnSel_AfterCheck);
            this.tvUnSel.DoubleClick += new System.EventHandler(this.tvUnSel_DoubleClick);
            this.tvUnSel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvUnSel_KeyDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxFind
            // 
            resources.ApplyResources(this.textBoxFind, "textBoxFind");
            this.textBoxFind.Name = "textBoxFind";
            this.textBoxFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFind_KeyDown);
            // 
            // buttonFind
            // 
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // selRef
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bbCancel;
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.textBoxFind);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tvUnSel);
            this.Controls.Add(this.bbCancel);
            this.Controls.Add(this.bbOK);
            this.Controls.Add(this.bbUnSel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bbSel);
            this.Controls.Add(this.listViewSel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "selRef";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.selRef_FormClosing);
            this.Shown += new System.EventHandler(this.selRef_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listViewSel;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button bbSel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bbUnSel;
        private System.Windows.Forms.Button bbOK;
        private System.Windows.Forms.Button bbCancel;
        private System.Windows.Forms.TreeView tvUnSel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxFind;
        private System.Windows.Forms.Button buttonFind;
    }
}
