namespace UDB
{
    partial class MainForm
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.bbExec = new System.Windows.Forms.Button();
            this.ilLog = new System.Windows.Forms.ImageList(this.components);
            this.lvLog = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.gbDB = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbLang = new System.Windows.Forms.ComboBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.txtDBPass = new System.Windows.Forms.MaskedTextBox();
            this.txtDBUser = new System.Windows.Forms.TextBox();
            this.txtDBPath = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slcurrentAction = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.bbVer = new System.Windows.Forms.Button();
            this.openFileDialogDB = new System.Windows.Forms.OpenFileDialog();
            this.gbDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bbExec
            // 
            resources.ApplyResources(this.bbExec, "bbExec");
            this.bbExec.Name = "bbExec";
            this.bbExec.UseVisualStyleBackColor = true;
            this.bbExec.Click += new System.EventHandler(this.bbExec_Click);
            // 
            // ilLog
            // 
            this.ilLog.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("ilLog.Image0"), (System.Drawing.Image)resources.GetObject("ilLog.Image1"), (System.Drawing.Image)resources.GetObject("ilLog.Image2"), (System.Drawing.Image)resources.GetObject("ilLog.Image3") });
            this.ilLog.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLog.Images.SetKeyName(0, "Chat 2.bmp");
            this.ilLog.Images.SetKeyName(1, "Symbol Idea.bmp");
            this.ilLog.Images.SetKeyName(2, "Symbol Warning .bmp");
            this.ilLog.Images.SetKeyName(3, "Symbol Error.bmp");
            // 
            // lvLog
            // 
            resources.ApplyResources(this.lvLog, "lvLog");
            this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvLog.FullRowSelect = true;
            this.lvLog.Name = "lvLog";
            this.lvLog.SmallImageList = this.ilLog;
            this.lvLog.UseCompatibleStateImageBehavior = false;
            this.lvLog.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // gbDB
            // 
            resources.ApplyResources(this.gbDB, "gbDB");
            this.gbDB.Controls.Add(this.label7);
            this.gbDB.Controls.Add(this.cbLang);
            this.gbDB.Controls.Add(this.pictureBox3);
            this.gbDB.Controls.Add(this.pictureBox2);
            this.gbDB.Controls.Add(this.txtDBPass);
            this.gbDB.Controls.Add(this.txtDBUser);
            this.gbDB.Controls.Add(this.txtDBPath);
            this.gbDB.Controls.Add(this.label6);
            this.gbDB.Controls.Add(this.label5);
            this.gbDB.Controls.Add(this.label4);
            this.gbDB.Name = "gbDB";
            this.gbDB.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbLang
            // 
            this.cbLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLang.FormattingEnabled = true;
            this.cbLang.Items.AddRange(new object[] {
            resources.GetString("cbLang.Items"),
            resources.GetString("cbLang.Items1"),
            resources.GetString("cbLang.Items2")});
            resources.ApplyResources(this.cbLang, "cbLang");
            this.cbLang.Name = "cbLang";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Image = global::UDB.Properties.Resources.Open;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::UDB.Properties.Resources.User_4_Security;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // txtDBPass
            // 
            resources.ApplyResources(this.txtDBPass, "txtDBPass");
            this.txtDBPass.Name = "txtDBPass";
            this.txtDBPass.UseSystemPasswordChar = true;
            // 
            // txtDBUser
            // 
            resources.ApplyResources(this.txtDBUser, "txtDBUser");
            this.txtDBUser.Name = "txtDBUser";
            // 
            // txtDBPath
            // 
            resources.ApplyResources(this.txtDBPath, "txtDBPath");
            this.txtDBPath.Name = "txtDBPath";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slcurrentAction,
            this.toolStripStatusLabel3,
            this.toolStripProgressBar});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // slcurrentAction
            // 
            this.slcurrentAction.Name = "slcurrentAction";
            resources.ApplyResources(this.slcurrentAction, "slcurrentAction");
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
            this.toolStripStatusLabel3.Spring = true;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Step = 1;
            // 
            // bbVer
            // 
            resources.ApplyResources(this.bbVer, "bbVer");
            this.bbVer.Name = "bbVer";
            this.bbVer.UseVisualStyleBackColor = true;
            this.bbVer.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialogDB
            // 
            this.openFileDialogDB.FileName = "soldanor.fdb";
            resources.ApplyResources(this.openFileDialogDB, "openFileDialogDB");
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.bbVer);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.gbDB);
            this.Controls.Add(this.lvLog);
            this.Controls.Add(this.bbExec);
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.gbDB.ResumeLayout(false);
            this.gbDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button bbExec;
        private System.Windows.Forms.ImageList ilLog;
        public System.Windows.Forms.ListView lvLog;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.GroupBox gbDB;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.MaskedTextBox txtDBPass;
        private System.Windows.Forms.TextBox txtDBUser;
        private System.Windows.Forms.TextBox txtDBPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel slcurrentAction;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.Button bbVer;
        private System.Windows.Forms.OpenFileDialog openFileDialogDB;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbLang;
    }
}
