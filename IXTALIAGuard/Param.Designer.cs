namespace IXTALIAGuard
{
	partial class Param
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Param));
			this.bCancel = new System.Windows.Forms.Button();
			this.gbSocket = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.textBoxtcpTimeout = new System.Windows.Forms.TextBox();
			this.checkBoxtcpFilter = new System.Windows.Forms.CheckBox();
			this.label17 = new System.Windows.Forms.Label();
			this.listViewmss = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.contextMenuStripProfile = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mssPort = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.checkBoxUsemss = new System.Windows.Forms.CheckBox();
			this.devsinSyncChannel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.httpCryptData = new System.Windows.Forms.CheckBox();
			this.httpPort = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ssPort = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.gbLang = new System.Windows.Forms.GroupBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbLang = new System.Windows.Forms.ComboBox();
			this.gbDB = new System.Windows.Forms.GroupBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.dbPass = new System.Windows.Forms.MaskedTextBox();
			this.dbUser = new System.Windows.Forms.TextBox();
			this.dbPath = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.openFileDialogDB = new System.Windows.Forms.OpenFileDialog();
			this.errMain = new System.Windows.Forms.ErrorProvider(this.components);
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.gbFireBird = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.comboBoxBackupMin2 = new System.Windows.Forms.ComboBox();
			this.checkBoxBackupOn2 = new System.Windows.Forms.CheckBox();
			this.comboBoxBackupHour2 = new System.Windows.Forms.ComboBox();
			this.comboBoxBackupMin1 = new System.Windows.Forms.ComboBox();
			this.checkBoxBackupOn1 = new System.Windows.Forms.CheckBox();
			this.comboBoxBackupHour1 = new System.Windows.Forms.ComboBox();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.label12 = new System.Windows.Forms.Label();
			this.textBoxBackupFolder = new System.Windows.Forms.TextBox();
			this.textBoxgbak = new System.Windows.Forms.TextBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cbEnableDelArcJournalDays = new System.Windows.Forms.CheckBox();
			this.edDelArcJournalDays = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.cpuAffMask = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.openFileDialogEXE = new System.Windows.Forms.OpenFileDialog();
			this.groupBoxService = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.textBoxCryptKey = new System.Windows.Forms.TextBox();
			this.mtbHTTPPass = new System.Windows.Forms.MaskedTextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lServiceStatus = new System.Windows.Forms.Label();
			this.buttonStatus = new System.Windows.Forms.Button();
			this.buttonStopService = new System.Windows.Forms.Button();
			this.buttonServiceStart = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.gbSocket.SuspendLayout();
			this.contextMenuStripProfile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.gbLang.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.gbDB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errMain)).BeginInit();
			this.gbFireBird.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.groupBoxService.SuspendLayout();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			resources.ApplyResources(this.bCancel, "bCancel");
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Name = "bCancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// gbSocket
			// 
			this.gbSocket.Controls.Add(this.label18);
			this.gbSocket.Controls.Add(this.textBoxtcpTimeout);
			this.gbSocket.Controls.Add(this.checkBoxtcpFilter);
			this.gbSocket.Controls.Add(this.label17);
			this.gbSocket.Controls.Add(this.listViewmss);
			this.gbSocket.Controls.Add(this.mssPort);
			this.gbSocket.Controls.Add(this.label16);
			this.gbSocket.Controls.Add(this.checkBoxUsemss);
			this.gbSocket.Controls.Add(this.devsinSyncChannel);
			this.gbSocket.Controls.Add(this.label3);
			this.gbSocket.Controls.Add(this.httpCryptData);
			this.gbSocket.Controls.Add(this.httpPort);
			this.gbSocket.Controls.Add(this.label1);
			this.gbSocket.Controls.Add(this.ssPort);
			this.gbSocket.Controls.Add(this.label2);
			this.gbSocket.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.gbSocket, "gbSocket");
			this.gbSocket.Name = "gbSocket";
			this.gbSocket.TabStop = false;
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// textBoxtcpTimeout
			// 
			resources.ApplyResources(this.textBoxtcpTimeout, "textBoxtcpTimeout");
			this.textBoxtcpTimeout.Name = "textBoxtcpTimeout";
			// 
			// checkBoxtcpFilter
			// 
			resources.ApplyResources(this.checkBoxtcpFilter, "checkBoxtcpFilter");
			this.checkBoxtcpFilter.Name = "checkBoxtcpFilter";
			this.checkBoxtcpFilter.UseVisualStyleBackColor = true;
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// listViewmss
			// 
			this.listViewmss.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listViewmss.ContextMenuStrip = this.contextMenuStripProfile;
			this.listViewmss.FullRowSelect = true;
			resources.ApplyResources(this.listViewmss, "listViewmss");
			this.listViewmss.MultiSelect = false;
			this.listViewmss.Name = "listViewmss";
			this.listViewmss.ShowGroups = false;
			this.listViewmss.UseCompatibleStateImageBehavior = false;
			this.listViewmss.View = System.Windows.Forms.View.Details;
			this.listViewmss.DoubleClick += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// contextMenuStripProfile
			// 
			this.contextMenuStripProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.contextMenuStripProfile.Name = "contextMenuStripProfile";
			resources.ApplyResources(this.contextMenuStripProfile, "contextMenuStripProfile");
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
			this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// mssPort
			// 
			resources.ApplyResources(this.mssPort, "mssPort");
			this.mssPort.Name = "mssPort";
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// checkBoxUsemss
			// 
			resources.ApplyResources(this.checkBoxUsemss, "checkBoxUsemss");
			this.checkBoxUsemss.Name = "checkBoxUsemss";
			this.checkBoxUsemss.UseVisualStyleBackColor = true;
			// 
			// devsinSyncChannel
			// 
			resources.ApplyResources(this.devsinSyncChannel, "devsinSyncChannel");
			this.devsinSyncChannel.Name = "devsinSyncChannel";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// httpCryptData
			// 
			resources.ApplyResources(this.httpCryptData, "httpCryptData");
			this.httpCryptData.Name = "httpCryptData";
			this.httpCryptData.UseVisualStyleBackColor = true;
			this.httpCryptData.CheckedChanged += new System.EventHandler(this.httpCryptData_CheckedChanged);
			this.httpCryptData.EnabledChanged += new System.EventHandler(this.httpCryptData_EnabledChanged);
			// 
			// httpPort
			// 
			resources.ApplyResources(this.httpPort, "httpPort");
			this.httpPort.Name = "httpPort";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ssPort
			// 
			resources.ApplyResources(this.ssPort, "ssPort");
			this.ssPort.Name = "ssPort";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// gbLang
			// 
			this.gbLang.Controls.Add(this.pictureBox4);
			this.gbLang.Controls.Add(this.label7);
			this.gbLang.Controls.Add(this.cbLang);
			resources.ApplyResources(this.gbLang, "gbLang");
			this.gbLang.Name = "gbLang";
			this.gbLang.TabStop = false;
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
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
            resources.GetString("cbLang.Items1")});
			resources.ApplyResources(this.cbLang, "cbLang");
			this.cbLang.Name = "cbLang";
			// 
			// gbDB
			// 
			this.gbDB.Controls.Add(this.pictureBox3);
			this.gbDB.Controls.Add(this.pictureBox2);
			this.gbDB.Controls.Add(this.dbPass);
			this.gbDB.Controls.Add(this.dbUser);
			this.gbDB.Controls.Add(this.dbPath);
			this.gbDB.Controls.Add(this.label6);
			this.gbDB.Controls.Add(this.label5);
			this.gbDB.Controls.Add(this.label4);
			resources.ApplyResources(this.gbDB, "gbDB");
			this.gbDB.Name = "gbDB";
			this.gbDB.TabStop = false;
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// dbPass
			// 
			resources.ApplyResources(this.dbPass, "dbPass");
			this.dbPass.Name = "dbPass";
			// 
			// dbUser
			// 
			resources.ApplyResources(this.dbUser, "dbUser");
			this.dbUser.Name = "dbUser";
			// 
			// dbPath
			// 
			resources.ApplyResources(this.dbPath, "dbPath");
			this.dbPath.Name = "dbPath";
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
			// openFileDialogDB
			// 
			this.openFileDialogDB.FileName = "777neta.fdb";
			resources.ApplyResources(this.openFileDialogDB, "openFileDialogDB");
			// 
			// errMain
			// 
			this.errMain.ContainerControl = this;
			// 
			// folderBrowserDialog
			// 
			resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
			// 
			// gbFireBird
			// 
			this.gbFireBird.Controls.Add(this.label15);
			this.gbFireBird.Controls.Add(this.label14);
			this.gbFireBird.Controls.Add(this.label13);
			this.gbFireBird.Controls.Add(this.comboBoxBackupMin2);
			this.gbFireBird.Controls.Add(this.checkBoxBackupOn2);
			this.gbFireBird.Controls.Add(this.comboBoxBackupHour2);
			this.gbFireBird.Controls.Add(this.comboBoxBackupMin1);
			this.gbFireBird.Controls.Add(this.checkBoxBackupOn1);
			this.gbFireBird.Controls.Add(this.comboBoxBackupHour1);
			this.gbFireBird.Controls.Add(this.pictureBox7);
			this.gbFireBird.Controls.Add(this.label12);
			this.gbFireBird.Controls.Add(this.textBoxBackupFolder);
			this.gbFireBird.Controls.Add(this.textBoxgbak);
			this.gbFireBird.Controls.Add(this.pictureBox5);
			this.gbFireBird.Controls.Add(this.label9);
			this.gbFireBird.Controls.Add(this.cbEnableDelArcJournalDays);
			this.gbFireBird.Controls.Add(this.edDelArcJournalDays);
			this.gbFireBird.Controls.Add(this.label8);
			this.gbFireBird.Controls.Add(this.button2);
			this.gbFireBird.Controls.Add(this.button1);
			this.gbFireBird.Controls.Add(this.cpuAffMask);
			resources.ApplyResources(this.gbFireBird, "gbFireBird");
			this.gbFireBird.Name = "gbFireBird";
			this.gbFireBird.TabStop = false;
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// comboBoxBackupMin2
			// 
			this.comboBoxBackupMin2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBackupMin2.FormattingEnabled = true;
			this.comboBoxBackupMin2.Items.AddRange(new object[] {
            resources.GetString("comboBoxBackupMin2.Items"),
            resources.GetString("comboBoxBackupMin2.Items1"),
            resources.GetString("comboBoxBackupMin2.Items2"),
            resources.GetString("comboBoxBackupMin2.Items3"),
            resources.GetString("comboBoxBackupMin2.Items4"),
            resources.GetString("comboBoxBackupMin2.Items5"),
            resources.GetString("comboBoxBackupMin2.Items6"),
            resources.GetString("comboBoxBackupMin2.Items7"),
            resources.GetString("comboBoxBackupMin2.Items8"),
            resources.GetString("comboBoxBackupMin2.Items9"),
            resources.GetString("comboBoxBackupMin2.Items10"),
            resources.GetString("comboBoxBackupMin2.Items11"),
            resources.GetString("comboBoxBackupMin2.Items12"),
            resources.GetString("comboBoxBackupMin2.Items13"),
            resources.GetString("comboBoxBackupMin2.Items14"),
            resources.GetString("comboBoxBackupMin2.Items15"),
            resources.GetString("comboBoxBackupMin2.Items16"),
            resources.GetString("comboBoxBackupMin2.Items17"),
            resources.GetString("comboBoxBackupMin2.Items18"),
            resources.GetString("comboBoxBackupMin2.Items19"),
            resources.GetString("comboBoxBackupMin2.Items20"),
            resources.GetString("comboBoxBackupMin2.Items21"),
            resources.GetString("comboBoxBackupMin2.Items22"),
            resources.GetString("comboBoxBackupMin2.Items23"),
            resources.GetString("comboBoxBackupMin2.Items24"),
            resources.GetString("comboBoxBackupMin2.Items25"),
            resources.GetString("comboBoxBackupMin2.Items26"),
            resources.GetString("comboBoxBackupMin2.Items27"),
            resources.GetString("comboBoxBackupMin2.Items28"),
            resources.GetString("comboBoxBackupMin2.Items29"),
            resources.GetString("comboBoxBackupMin2.Items30"),
            resources.GetString("comboBoxBackupMin2.Items31"),
            resources.GetString("comboBoxBackupMin2.Items32"),
            resources.GetString("comboBoxBackupMin2.Items33"),
            resources.GetString("comboBoxBackupMin2.Items34"),
            resources.GetString("comboBoxBackupMin2.Items35"),
            resources.GetString("comboBoxBackupMin2.Items36"),
            resources.GetString("comboBoxBackupMin2.Items37"),
            resources.GetString("comboBoxBackupMin2.Items38"),
            resources.GetString("comboBoxBackupMin2.Items39"),
            resources.GetString("comboBoxBackupMin2.Items40"),
            resources.GetString("comboBoxBackupMin2.Items41"),
            resources.GetString("comboBoxBackupMin2.Items42"),
            resources.GetString("comboBoxBackupMin2.Items43"),
            resources.GetString("comboBoxBackupMin2.Items44"),
            resources.GetString("comboBoxBackupMin2.Items45"),
            resources.GetString("comboBoxBackupMin2.Items46"),
            resources.GetString("comboBoxBackupMin2.Items47"),
            resources.GetString("comboBoxBackupMin2.Items48"),
            resources.GetString("comboBoxBackupMin2.Items49"),
            resources.GetString("comboBoxBackupMin2.Items50"),
            resources.GetString("comboBoxBackupMin2.Items51"),
            resources.GetString("comboBoxBackupMin2.Items52"),
            resources.GetString("comboBoxBackupMin2.Items53"),
            resources.GetString("comboBoxBackupMin2.Items54"),
            resources.GetString("comboBoxBackupMin2.Items55"),
            resources.GetString("comboBoxBackupMin2.Items56"),
            resources.GetString("comboBoxBackupMin2.Items57"),
            resources.GetString("comboBoxBackupMin2.Items58"),
            resources.GetString("comboBoxBackupMin2.Items59")});
			resources.ApplyResources(this.comboBoxBackupMin2, "comboBoxBackupMin2");
			this.comboBoxBackupMin2.Name = "comboBoxBackupMin2";
			// 
			// checkBoxBackupOn2
			// 
			resources.ApplyResources(this.checkBoxBackupOn2, "checkBoxBackupOn2");
			this.checkBoxBackupOn2.Name = "checkBoxBackupOn2";
			this.checkBoxBackupOn2.UseVisualStyleBackColor = true;
			// 
			// comboBoxBackupHour2
			// 
			this.comboBoxBackupHour2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBackupHour2.FormattingEnabled = true;
			this.comboBoxBackupHour2.Items.AddRange(new object[] {
            resources.GetString("comboBoxBackupHour2.Items"),
            resources.GetString("comboBoxBackupHour2.Items1"),
            resources.GetString("comboBoxBackupHour2.Items2"),
            resources.GetString("comboBoxBackupHour2.Items3"),
            resources.GetString("comboBoxBackupHour2.Items4"),
            resources.GetString("comboBoxBackupHour2.Items5"),
            resources.GetString("comboBoxBackupHour2.Items6"),
            resources.GetString("comboBoxBackupHour2.Items7"),
            resources.GetString("comboBoxBackupHour2.Items8"),
            resources.GetString("comboBoxBackupHour2.Items9"),
            resources.GetString("comboBoxBackupHour2.Items10"),
            resources.GetString("comboBoxBackupHour2.Items11"),
            resources.GetString("comboBoxBackupHour2.Items12"),
            resources.GetString("comboBoxBackupHour2.Items13"),
            resources.GetString("comboBoxBackupHour2.Items14"),
            resources.GetString("comboBoxBackupHour2.Items15"),
            resources.GetString("comboBoxBackupHour2.Items16"),
            resources.GetString("comboBoxBackupHour2.Items17"),
            resources.GetString("comboBoxBackupHour2.Items18"),
            resources.GetString("comboBoxBackupHour2.Items19"),
            resources.GetString("comboBoxBackupHour2.Items20"),
            resources.GetString("comboBoxBackupHour2.Items21"),
            resources.GetString("comboBoxBackupHour2.Items22"),
            resources.GetString("comboBoxBackupHour2.Items23")});
			resources.ApplyResources(this.comboBoxBackupHour2, "comboBoxBackupHour2");
			this.comboBoxBackupHour2.Name = "comboBoxBackupHour2";
			// 
			// comboBoxBackupMin1
			// 
			this.comboBoxBackupMin1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBackupMin1.FormattingEnabled = true;
			this.comboBoxBackupMin1.Items.AddRange(new object[] {
            resources.GetString("comboBoxBackupMin1.Items"),
            resources.GetString("comboBoxBackupMin1.Items1"),
            resources.GetString("comboBoxBackupMin1.Items2"),
            resources.GetString("comboBoxBackupMin1.Items3"),
            resources.GetString("comboBoxBackupMin1.Items4"),
            resources.GetString("comboBoxBackupMin1.Items5"),
            resources.GetString("comboBoxBackupMin1.Items6"),
            resources.GetString("comboBoxBackupMin1.Items7"),
            resources.GetString("comboBoxBackupMin1.Items8"),
            resources.GetString("comboBoxBackupMin1.Items9"),
            resources.GetString("comboBoxBackupMin1.Items10"),
            resources.GetString("comboBoxBackupMin1.Items11"),
            resources.GetString("comboBoxBackupMin1.Items12"),
            resources.GetString("comboBoxBackupMin1.Items13"),
            resources.GetString("comboBoxBackupMin1.Items14"),
            resources.GetString("comboBoxBackupMin1.Items15"),
            resources.GetString("comboBoxBackupMin1.Items16"),
            resources.GetString("comboBoxBackupMin1.Items17"),
            resources.GetString("comboBoxBackupMin1.Items18"),
            resources.GetString("comboBoxBackupMin1.Items19"),
            resources.GetString("comboBoxBackupMin1.Items20"),
            resources.GetString("comboBoxBackupMin1.Items21"),
            resources.GetString("comboBoxBackupMin1.Items22"),
            resources.GetString("comboBoxBackupMin1.Items23"),
            resources.GetString("comboBoxBackupMin1.Items24"),
            resources.GetString("comboBoxBackupMin1.Items25"),
            resources.GetString("comboBoxBackupMin1.Items26"),
            resources.GetString("comboBoxBackupMin1.Items27"),
            resources.GetString("comboBoxBackupMin1.Items28"),
            resources.GetString("comboBoxBackupMin1.Items29"),
            resources.GetString("comboBoxBackupMin1.Items30"),
            resources.GetString("comboBoxBackupMin1.Items31"),
            resources.GetString("comboBoxBackupMin1.Items32"),
            resources.GetString("comboBoxBackupMin1.Items33"),
            resources.GetString("comboBoxBackupMin1.Items34"),
            resources.GetString("comboBoxBackupMin1.Items35"),
            resources.GetString("comboBoxBackupMin1.Items36"),
            resources.GetString("comboBoxBackupMin1.Items37"),
            resources.GetString("comboBoxBackupMin1.Items38"),
            resources.GetString("comboBoxBackupMin1.Items39"),
            resources.GetString("comboBoxBackupMin1.Items40"),
            resources.GetString("comboBoxBackupMin1.Items41"),
            resources.GetString("comboBoxBackupMin1.Items42"),
            resources.GetString("comboBoxBackupMin1.Items43"),
            resources.GetString("comboBoxBackupMin1.Items44"),
            resources.GetString("comboBoxBackupMin1.Items45"),
            resources.GetString("comboBoxBackupMin1.Items46"),
            resources.GetString("comboBoxBackupMin1.Items47"),
            resources.GetString("comboBoxBackupMin1.Items48"),
            resources.GetString("comboBoxBackupMin1.Items49"),
            resources.GetString("comboBoxBackupMin1.Items50"),
            resources.GetString("comboBoxBackupMin1.Items51"),
            resources.GetString("comboBoxBackupMin1.Items52"),
            resources.GetString("comboBoxBackupMin1.Items53"),
            resources.GetString("comboBoxBackupMin1.Items54"),
            resources.GetString("comboBoxBackupMin1.Items55"),
            resources.GetString("comboBoxBackupMin1.Items56"),
            resources.GetString("comboBoxBackupMin1.Items57"),
            resources.GetString("comboBoxBackupMin1.Items58"),
            resources.GetString("comboBoxBackupMin1.Items59")});
			resources.ApplyResources(this.comboBoxBackupMin1, "comboBoxBackupMin1");
			this.comboBoxBackupMin1.Name = "comboBoxBackupMin1";
			// 
			// checkBoxBackupOn1
			// 
			resources.ApplyResources(this.checkBoxBackupOn1, "checkBoxBackupOn1");
			this.checkBoxBackupOn1.Name = "checkBoxBackupOn1";
			this.checkBoxBackupOn1.UseVisualStyleBackColor = true;
			// 
			// comboBoxBackupHour1
			// 
			this.comboBoxBackupHour1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBackupHour1.FormattingEnabled = true;
			this.comboBoxBackupHour1.Items.AddRange(new object[] {
            resources.GetString("comboBoxBackupHour1.Items"),
            resources.GetString("comboBoxBackupHour1.Items1"),
            resources.GetString("comboBoxBackupHour1.Items2"),
            resources.GetString("comboBoxBackupHour1.Items3"),
            resources.GetString("comboBoxBackupHour1.Items4"),
            resources.GetString("comboBoxBackupHour1.Items5"),
            resources.GetString("comboBoxBackupHour1.Items6"),
            resources.GetString("comboBoxBackupHour1.Items7"),
            resources.GetString("comboBoxBackupHour1.Items8"),
            resources.GetString("comboBoxBackupHour1.Items9"),
            resources.GetString("comboBoxBackupHour1.Items10"),
            resources.GetString("comboBoxBackupHour1.Items11"),
            resources.GetString("comboBoxBackupHour1.Items12"),
            resources.GetString("comboBoxBackupHour1.Items13"),
            resources.GetString("comboBoxBackupHour1.Items14"),
            resources.GetString("comboBoxBackupHour1.Items15"),
            resources.GetString("comboBoxBackupHour1.Items16"),
            resources.GetString("comboBoxBackupHour1.Items17"),
            resources.GetString("comboBoxBackupHour1.Items18"),
            resources.GetString("comboBoxBackupHour1.Items19"),
            resources.GetString("comboBoxBackupHour1.Items20"),
            resources.GetString("comboBoxBackupHour1.Items21"),
            resources.GetString("comboBoxBackupHour1.Items22"),
            resources.GetString("comboBoxBackupHour1.Items23")});
			resources.ApplyResources(this.comboBoxBackupHour1, "comboBoxBackupHour1");
			this.comboBoxBackupHour1.Name = "comboBoxBackupHour1";
			// 
			// pictureBox7
			// 
			resources.ApplyResources(this.pictureBox7, "pictureBox7");
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.TabStop = false;
			this.pictureBox7.Click += new System.EventHandler(this.pictureBox7_Click);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// textBoxBackupFolder
			// 
			resources.ApplyResources(this.textBoxBackupFolder, "textBoxBackupFolder");
			this.textBoxBackupFolder.Name = "textBoxBackupFolder";
			this.textBoxBackupFolder.ReadOnly = true;
			this.textBoxBackupFolder.TabStop = false;
			// 
			// textBoxgbak
			// 
			resources.ApplyResources(this.textBoxgbak, "textBoxgbak");
			this.textBoxgbak.Name = "textBoxgbak";
			// 
			// pictureBox5
			// 
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// cbEnableDelArcJournalDays
			// 
			resources.ApplyResources(this.cbEnableDelArcJournalDays, "cbEnableDelArcJournalDays");
			this.cbEnableDelArcJournalDays.Name = "cbEnableDelArcJournalDays";
			this.cbEnableDelArcJournalDays.UseVisualStyleBackColor = true;
			// 
			// edDelArcJournalDays
			// 
			resources.ApplyResources(this.edDelArcJournalDays, "edDelArcJournalDays");
			this.edDelArcJournalDays.Name = "edDelArcJournalDays";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// cpuAffMask
			// 
			resources.ApplyResources(this.cpuAffMask, "cpuAffMask");
			this.cpuAffMask.Name = "cpuAffMask";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// openFileDialogEXE
			// 
			resources.ApplyResources(this.openFileDialogEXE, "openFileDialogEXE");
			// 
			// groupBoxService
			// 
			this.groupBoxService.Controls.Add(this.label11);
			this.groupBoxService.Controls.Add(this.label20);
			this.groupBoxService.Controls.Add(this.textBoxCryptKey);
			this.groupBoxService.Controls.Add(this.mtbHTTPPass);
			this.groupBoxService.Controls.Add(this.label19);
			this.groupBoxService.Controls.Add(this.label10);
			this.groupBoxService.Controls.Add(this.lServiceStatus);
			this.groupBoxService.Controls.Add(this.buttonStatus);
			this.groupBoxService.Controls.Add(this.buttonStopService);
			this.groupBoxService.Controls.Add(this.buttonServiceStart);
			resources.ApplyResources(this.groupBoxService, "groupBoxService");
			this.groupBoxService.Name = "groupBoxService";
			this.groupBoxService.TabStop = false;
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// textBoxCryptKey
			// 
			resources.ApplyResources(this.textBoxCryptKey, "textBoxCryptKey");
			this.textBoxCryptKey.Name = "textBoxCryptKey";
			// 
			// mtbHTTPPass
			// 
			resources.ApplyResources(this.mtbHTTPPass, "mtbHTTPPass");
			this.mtbHTTPPass.Name = "mtbHTTPPass";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// lServiceStatus
			// 
			resources.ApplyResources(this.lServiceStatus, "lServiceStatus");
			this.lServiceStatus.Name = "lServiceStatus";
			// 
			// buttonStatus
			// 
			resources.ApplyResources(this.buttonStatus, "buttonStatus");
			this.buttonStatus.Name = "buttonStatus";
			this.buttonStatus.UseVisualStyleBackColor = true;
			this.buttonStatus.Click += new System.EventHandler(this.buttonStatus_Click);
			// 
			// buttonStopService
			// 
			resources.ApplyResources(this.buttonStopService, "buttonStopService");
			this.buttonStopService.Name = "buttonStopService";
			this.buttonStopService.UseVisualStyleBackColor = true;
			this.buttonStopService.Click += new System.EventHandler(this.buttonStopService_Click);
			// 
			// buttonServiceStart
			// 
			resources.ApplyResources(this.buttonServiceStart, "buttonServiceStart");
			this.buttonServiceStart.Name = "buttonServiceStart";
			this.buttonServiceStart.UseVisualStyleBackColor = true;
			this.buttonServiceStart.Click += new System.EventHandler(this.buttonServiceStart_Click);
			// 
			// button3
			// 
			resources.ApplyResources(this.button3, "button3");
			this.button3.Name = "button3";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// Param
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.bCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.button3);
			this.Controls.Add(this.groupBoxService);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.gbFireBird);
			this.Controls.Add(this.gbLang);
			this.Controls.Add(this.gbDB);
			this.Controls.Add(this.gbSocket);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Param";
			this.ShowInTaskbar = false;
			this.gbSocket.ResumeLayout(false);
			this.gbSocket.PerformLayout();
			this.contextMenuStripProfile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.gbLang.ResumeLayout(false);
			this.gbLang.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.gbDB.ResumeLayout(false);
			this.gbDB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errMain)).EndInit();
			this.gbFireBird.ResumeLayout(false);
			this.gbFireBird.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.groupBoxService.ResumeLayout(false);
			this.groupBoxService.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.GroupBox gbSocket;
		private System.Windows.Forms.TextBox ssPort;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox gbLang;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cbLang;
		private System.Windows.Forms.GroupBox gbDB;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.MaskedTextBox dbPass;
		private System.Windows.Forms.TextBox dbUser;
		private System.Windows.Forms.TextBox dbPath;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.OpenFileDialog openFileDialogDB;
		private System.Windows.Forms.ErrorProvider errMain;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.TextBox httpPort;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox httpCryptData;
        private System.Windows.Forms.TextBox devsinSyncChannel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox gbFireBird;
		private System.Windows.Forms.Label cpuAffMask;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox edDelArcJournalDays;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox cbEnableDelArcJournalDays;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.OpenFileDialog openFileDialogEXE;
		private System.Windows.Forms.TextBox textBoxgbak;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.GroupBox groupBoxService;
		private System.Windows.Forms.Button buttonStopService;
		private System.Windows.Forms.Button buttonServiceStart;
		private System.Windows.Forms.Button buttonStatus;
		private System.Windows.Forms.Label lServiceStatus;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxBackupFolder;
		private System.Windows.Forms.PictureBox pictureBox7;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox comboBoxBackupHour1;
		private System.Windows.Forms.ComboBox comboBoxBackupMin1;
		private System.Windows.Forms.CheckBox checkBoxBackupOn1;
		private System.Windows.Forms.ComboBox comboBoxBackupMin2;
		private System.Windows.Forms.CheckBox checkBoxBackupOn2;
		private System.Windows.Forms.ComboBox comboBoxBackupHour2;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox mssPort;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox checkBoxUsemss;
        private System.Windows.Forms.ListView listViewmss;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripProfile;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.CheckBox checkBoxtcpFilter;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox textBoxtcpTimeout;
		private System.Windows.Forms.Button button3;
        private System.Windows.Forms.MaskedTextBox mtbHTTPPass;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox textBoxCryptKey;
	}
}
