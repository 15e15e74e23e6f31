namespace MBOXServer
{
    partial class Param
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Param));
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.gbSocket = new System.Windows.Forms.GroupBox();
            this.cbMicCh = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.errMain = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbDB = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.txtDBPass = new System.Windows.Forms.MaskedTextBox();
            this.txtDBUser = new System.Windows.Forms.TextBox();
            this.txtDBPath = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gbLang = new System.Windows.Forms.GroupBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbLang = new System.Windows.Forms.ComboBox();
            this.openFileDialogDB = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogXML = new System.Windows.Forms.OpenFileDialog();
            this.gbSocket.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errMain)).BeginInit();
            this.gbDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.gbLang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // bOK
            // 
            resources.ApplyResources(this.bOK, "bOK");
            this.errMain.SetError(this.bOK, resources.GetString("bOK.Error"));
            this.errMain.SetIconAlignment(this.bOK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("bOK.IconAlignment"))));
            this.errMain.SetIconPadding(this.bOK, ((int)(resources.GetObject("bOK.IconPadding"))));
            this.bOK.Name = "bOK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errMain.SetError(this.bCancel, resources.GetString("bCancel.Error"));
            this.errMain.SetIconAlignment(this.bCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("bCancel.IconAlignment"))));
            this.errMain.SetIconPadding(this.bCancel, ((int)(resources.GetObject("bCancel.IconPadding"))));
            this.bCancel.Name = "bCancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // gbSocket
            // 
            resources.ApplyResources(this.gbSocket, "gbSocket");
            this.gbSocket.Controls.Add(this.cbMicCh);
            this.gbSocket.Controls.Add(this.label1);
            this.gbSocket.Controls.Add(this.pictureBox1);
            this.errMain.SetError(this.gbSocket, resources.GetString("gbSocket.Error"));
            this.errMain.SetIconAlignment(this.gbSocket, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("gbSocket.IconAlignment"))));
            this.errMain.SetIconPadding(this.gbSocket, ((int)(resources.GetObject("gbSocket.IconPadding"))));
            this.gbSocket.Name = "gbSocket";
            this.gbSocket.TabStop = false;
            // 
            // cbMicCh
            // 
            resources.ApplyResources(this.cbMicCh, "cbMicCh");
            this.cbMicCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errMain.SetError(this.cbMicCh, resources.GetString("cbMicCh.Error"));
            this.cbMicCh.FormattingEnabled = true;
            this.errMain.SetIconAlignment(this.cbMicCh, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbMicCh.IconAlignment"))));
            this.errMain.SetIconPadding(this.cbMicCh, ((int)(resources.GetObject("cbMicCh.IconPadding"))));
            this.cbMicCh.Items.AddRange(new object[] {
            resources.GetString("cbMicCh.Items"),
            resources.GetString("cbMicCh.Items1"),
            resources.GetString("cbMicCh.Items2"),
            resources.GetString("cbMicCh.Items3"),
            resources.GetString("cbMicCh.Items4"),
            resources.GetString("cbMicCh.Items5"),
            resources.GetString("cbMicCh.Items6"),
            resources.GetString("cbMicCh.Items7"),
            resources.GetString("cbMicCh.Items8"),
            resources.GetString("cbMicCh.Items9"),
            resources.GetString("cbMicCh.Items10")});
            this.cbMicCh.Name = "cbMicCh";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.errMain.SetError(this.label1, resources.GetString("label1.Error"));
            this.errMain.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errMain.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.errMain.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
            this.errMain.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
            this.errMain.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
            this.pictureBox1.Image = global::MBOXServer.Properties.Resources.Internet_Update;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // errMain
            // 
            this.errMain.ContainerControl = this;
            resources.ApplyResources(this.errMain, "errMain");
            // 
            // gbDB
            // 
            resources.ApplyResources(this.gbDB, "gbDB");
            this.gbDB.Controls.Add(this.pictureBox3);
            this.gbDB.Controls.Add(this.pictureBox2);
            this.gbDB.Controls.Add(this.txtDBPass);
            this.gbDB.Controls.Add(this.txtDBUser);
            this.gbDB.Controls.Add(this.txtDBPath);
            this.gbDB.Controls.Add(this.label6);
            this.gbDB.Controls.Add(this.label5);
            this.gbDB.Controls.Add(this.label4);
            this.errMain.SetError(this.gbDB, resources.GetString("gbDB.Error"));
            this.errMain.SetIconAlignment(this.gbDB, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("gbDB.IconAlignment"))));
            this.errMain.SetIconPadding(this.gbDB, ((int)(resources.GetObject("gbDB.IconPadding"))));
            this.gbDB.Name = "gbDB";
            this.gbDB.TabStop = false;
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.errMain.SetError(this.pictureBox3, resources.GetString("pictureBox3.Error"));
            this.errMain.SetIconAlignment(this.pictureBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox3.IconAlignment"))));
            this.errMain.SetIconPadding(this.pictureBox3, ((int)(resources.GetObject("pictureBox3.IconPadding"))));
            this.pictureBox3.Image = global::MBOXServer.Properties.Resources.Open;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.errMain.SetError(this.pictureBox2, resources.GetString("pictureBox2.Error"));
            this.errMain.SetIconAlignment(this.pictureBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox2.IconAlignment"))));
            this.errMain.SetIconPadding(this.pictureBox2, ((int)(resources.GetObject("pictureBox2.IconPadding"))));
            this.pictureBox2.Image = global::MBOXServer.Properties.Resources.User_4_Security;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // txtDBPass
            // 
            resources.ApplyResources(this.txtDBPass, "txtDBPass");
            this.errMain.SetError(this.txtDBPass, resources.GetString("txtDBPass.Error"));
            this.errMain.SetIconAlignment(this.txtDBPass, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtDBPass.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtDBPass, ((int)(resources.GetObject("txtDBPass.IconPadding"))));
            this.txtDBPass.Name = "txtDBPass";
            this.txtDBPass.UseSystemPasswordChar = true;
            // 
            // txtDBUser
            // 
            resources.ApplyResources(this.txtDBUser, "txtDBUser");
            this.errMain.SetError(this.txtDBUser, resources.GetString("txtDBUser.Error"));
            this.errMain.SetIconAlignment(this.txtDBUser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtDBUser.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtDBUser, ((int)(resources.GetObject("txtDBUser.IconPadding"))));
            this.txtDBUser.Name = "txtDBUser";
            // 
            // txtDBPath
            // 
            resources.ApplyResources(this.txtDBPath, "txtDBPath");
            this.errMain.SetError(this.txtDBPath, resources.GetString("txtDBPath.Error"));
            this.errMain.SetIconAlignment(this.txtDBPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtDBPath.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtDBPath, ((int)(resources.GetObject("txtDBPath.IconPadding"))));
            this.txtDBPath.Name = "txtDBPath";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.errMain.SetError(this.label6, resources.GetString("label6.Error"));
            this.errMain.SetIconAlignment(this.label6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label6.IconAlignment"))));
            this.errMain.SetIconPadding(this.label6, ((int)(resources.GetObject("label6.IconPadding"))));
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.errMain.SetError(this.label5, resources.GetString("label5.Error"));
            this.errMain.SetIconAlignment(this.label5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label5.IconAlignment"))));
            this.errMain.SetIconPadding(this.label5, ((int)(resources.GetObject("label5.IconPadding"))));
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.errMain.SetError(this.label4, resources.GetString("label4.Error"));
            this.errMain.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this.errMain.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding"))));
            this.label4.Name = "label4";
            // 
            // gbLang
            // 
            resources.ApplyResources(this.gbLang, "gbLang");
            this.gbLang.Controls.Add(this.pictureBox4);
            this.gbLang.Controls.Add(this.label7);
            this.gbLang.Controls.Add(this.cbLang);
            this.errMain.SetError(this.gbLang, resources.GetString("gbLang.Error"));
            this.errMain.SetIconAlignment(this.gbLang, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("gbLang.IconAlignment"))));
            this.errMain.SetIconPadding(this.gbLang, ((int)(resources.GetObject("gbLang.IconPadding"))));
            this.gbLang.Name = "gbLang";
            this.gbLang.TabStop = false;
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.errMain.SetError(this.pictureBox4, resources.GetString("pictureBox4.Error"));
            this.errMain.SetIconAlignment(this.pictureBox4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox4.IconAlignment"))));
            this.errMain.SetIconPadding(this.pictureBox4, ((int)(resources.GetObject("pictureBox4.IconPadding"))));
            this.pictureBox4.Image = global::MBOXServer.Properties.Resources.Rename;
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.errMain.SetError(this.label7, resources.GetString("label7.Error"));
            this.errMain.SetIconAlignment(this.label7, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label7.IconAlignment"))));
            this.errMain.SetIconPadding(this.label7, ((int)(resources.GetObject("label7.IconPadding"))));
            this.label7.Name = "label7";
            // 
            // cbLang
            // 
            resources.ApplyResources(this.cbLang, "cbLang");
            this.cbLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errMain.SetError(this.cbLang, resources.GetString("cbLang.Error"));
            this.cbLang.FormattingEnabled = true;
            this.errMain.SetIconAlignment(this.cbLang, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbLang.IconAlignment"))));
            this.errMain.SetIconPadding(this.cbLang, ((int)(resources.GetObject("cbLang.IconPadding"))));
            this.cbLang.Items.AddRange(new object[] {
            resources.GetString("cbLang.Items"),
            resources.GetString("cbLang.Items1"),
            resources.GetString("cbLang.Items2")});
            this.cbLang.Name = "cbLang";
            // 
            // openFileDialogDB
            // 
            this.openFileDialogDB.FileName = "soldanor.fdb";
            resources.ApplyResources(this.openFileDialogDB, "openFileDialogDB");
            // 
            // openFileDialogXML
            // 
            resources.ApplyResources(this.openFileDialogXML, "openFileDialogXML");
            // 
            // Param
            // 
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.gbLang);
            this.Controls.Add(this.gbDB);
            this.Controls.Add(this.gbSocket);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Param";
            this.ShowInTaskbar = false;
            this.gbSocket.ResumeLayout(false);
            this.gbSocket.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errMain)).EndInit();
            this.gbDB.ResumeLayout(false);
            this.gbDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.gbLang.ResumeLayout(false);
            this.gbLang.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.GroupBox gbSocket;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ErrorProvider errMain;
        private System.Windows.Forms.GroupBox gbDB;
        private System.Windows.Forms.TextBox txtDBUser;
        private System.Windows.Forms.TextBox txtDBPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MaskedTextBox txtDBPass;
        private System.Windows.Forms.OpenFileDialog openFileDialogDB;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.GroupBox gbLang;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbLang;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.OpenFileDialog openFileDialogXML;
        private System.Windows.Forms.ComboBox cbMicCh;
        private System.Windows.Forms.Label label1;
    }
}
