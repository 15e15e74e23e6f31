/*
 * A settings dialog that fills its boxes from the registry through Global.ReadFromReg and, when
 * bbOK is clicked, writes them back under the same key names through Global.WriteToReg. The OK
 * handler checks its inputs in a fixed order: first the reload interval (an integer from 0 to 10),
 * then that the begin time is not later than the end time. If a check fails it returns with the
 * dialog still open. It then runs checkDrvCodes, which counts el_object rows whose tcp code is in
 * the comma-separated driver list, using the shared MainForm.fbcon connection. The port box is
 * checked separately whenever focus leaves it, and its errors are shown through errMain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using FirebirdSql.Data.FirebirdClient;// провайдер для Firebird
using System.Data.Common;

namespace ALBETRA
{
	/// <summary>
	/// A fixed-size dialog with no taskbar entry; InitializeComponent makes bCancel its
	/// CancelButton, so Escape closes it as well.
	/// </summary>
	public class Param : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button bCancel;
		private GroupBox gbSocket;
		private Label label1;
		private TextBox txtIPAddr;
		private PictureBox pictureBox1;
		private Label label2;
		private TextBox txtIPPort;
		private ErrorProvider errMain;
        private GroupBox gbDB;
        private TextBox txtDBUser;
        private TextBox txtDBPath;
        private Label label6;
        private Label label5;
        private Label label4;
        private MaskedTextBox txtDBPass;
        private OpenFileDialog openFileDialogDB;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private GroupBox gbLang;
        private Label label7;
        private ComboBox cbLang;
        private PictureBox pictureBox4;
        private GroupBox groupBoxKeys;
        private PictureBox pictureBox5;
        private DateTimePicker dateTimePickerKeysBegin;
        private Label label3;
        private DateTimePicker dateTimePickerKeysEnd;
        private Label label8;
        private Button bbOK;
        private Label label9;
        private TextBox txtIPCode;
        private Label label10;
        private TextBox txtDrvCodes;
        private TextBox tbIntervalReloadKeysAutoMode;
        private Label label11;
        private System.ComponentModel.IContainer components = null;



        public Param()
		{
			// The controls below are null until InitializeComponent creates them, so it must run
			// before any registry value is assigned.
			InitializeComponent();

			bCancel.DialogResult=DialogResult.Cancel;

            txtIPAddr.Text = Global.ReadFromReg("IPAddress", "127.0.0.1","");
			txtIPPort.Text = Global.ReadFromReg("IPPort", "1050","");

            txtDBUser.Text = Global.ReadFromReg("dbUser", "SYSDBA", "");
            txtIPCode.Text = Global.ReadFromReg("IPCode", "ALBETRA1","");
            // The driver codes are stored as quoted text separated by commas; checkDrvCodes
            // removes the quotes and spaces from each item.
            txtDrvCodes.Text = Global.ReadFromReg("DrvCodes", "'DRV1','CLN1'","");
            // The default path joins the "AppPath" value and the file name directly, with no
            // separator inserted between them.
            txtDBPath.Text = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
            cbLang.Text = Global.ReadFromReg("Lang", "ru-RU","");
            tbIntervalReloadKeysAutoMode.Text = Global.ReadFromReg("IntervalReloadKeysAutoMode", "1", "");

            // "00:00" parses to midnight on the current date; only the hour and minute are later
            // saved.
            dateTimePickerKeysBegin.Value = Convert.ToDateTime(Global.ReadFromReg("KeysBegin","00:00",""));
            dateTimePickerKeysEnd.Value = Convert.ToDateTime(Global.ReadFromReg("KeysEnd", "00:00", ""));
        }




		private void bOK_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// An empty box passes. "70000" sets ValueMoreThen65000, and "abc" makes Convert throw into
		/// the catch, which sets ValueIncorrect; both set e.Cancel, which keeps focus in the box.
		/// </summary>
		private void tbIPPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
                // The TextLength test short-circuits, so empty text never reaches Convert.ToInt32.
                if (txtIPPort.TextLength > 0 && Convert.ToInt32(txtIPPort.Text) > 65000)
                {
					errMain.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
					errMain.SetError((Control)sender, Properties.Resources.ValueMoreThen65000);
					e.Cancel = true;
				}
				else
					errMain.SetError((Control)sender,"");
			}
			catch
			{
				errMain.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
				errMain.SetError((Control)sender, Properties.Resources.ValueIncorrect);
				e.Cancel = true;
			}
		}

        private void pictureBox3_Click(object sender, EventArgs e)
        {

            // The path changes only when the dialog returns OK; cancelling keeps the current text.
            if (openFileDialogDB.ShowDialog() == DialogResult.OK)
            {
                txtDBPath.Text = openFileDialogDB.FileName;
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {

            //Запоминаем установки

            bbOK.Focus();

            // Trimming first means " 5 " is accepted and is saved as "5".
            tbIntervalReloadKeysAutoMode.Text = tbIntervalReloadKeysAutoMode.Text.Trim();
            // This parse is only a test: on failure the box is cleared and refocused so the user
            // retypes the value.
            try
            {
                Convert.ToInt32(tbIntervalReloadKeysAutoMode.Text);
            }
            catch
            {
                tbIntervalReloadKeysAutoMode.Text = "";
                tbIntervalReloadKeysAutoMode.Focus();
                return;
            }

            // The accepted range is 0 to 10 inclusive, so "11" or "-1" is cleared.
            if (Convert.ToInt32(tbIntervalReloadKeysAutoMode.Text) > 10 || Convert.ToInt32(tbIntervalReloadKeysAutoMode.Text) < 0)
            {
                tbIntervalReloadKeysAutoMode.Text = "";
                tbIntervalReloadKeysAutoMode.Focus();
                return;
            }

            // Equal times are accepted; a later begin time returns without saving anything.
            if (dateTimePickerKeysBegin.Value > dateTimePickerKeysEnd.Value)
            {
                dateTimePickerKeysEnd.Focus();
                return;
            }


            if (!checkDrvCodes()) 
            {
            }


            // An empty password box leaves the stored password as it is; the password is written
            // through WritePassToReg with MainForm.APP_TYPE instead of WriteToReg.
            if (txtDBPass.Text.Length > 0) Global.WritePassToReg(txtDBPass.Text, MainForm.APP_TYPE);
            Global.WriteToReg("IPAddress", txtIPAddr.Text,"");
            Global.WriteToReg("IPPort", txtIPPort.Text,"");
            Global.WriteToReg("dbUser", txtDBUser.Text,"");
            Global.WriteToReg("IPCode", txtIPCode.Text, "");
            Global.WriteToReg("dbPath", txtDBPath.Text,"");
            Global.WriteToReg("Lang", cbLang.Text,"");
            Global.WriteToReg("DrvCodes", txtDrvCodes.Text, "");
            Global.WriteToReg("IntervalReloadKeysAutoMode", tbIntervalReloadKeysAutoMode.Text,"");

            // Both values are rebuilt on today's date with the seconds set to zero, so 08:30:15 on
            // any date becomes 08:30:00 today.
            dateTimePickerKeysBegin.Value = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,dateTimePickerKeysBegin.Value.Hour,dateTimePickerKeysBegin.Value.Minute,0);
            dateTimePickerKeysEnd.Value = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,dateTimePickerKeysEnd.Value.Hour,dateTimePickerKeysEnd.Value.Minute,0);
            // These are written as "HH:mm", like the defaults, so Convert.ToDateTime in the
            // constructor parses them back under any language.
            Global.WriteToReg("KeysBegin", dateTimePickerKeysBegin.Value.ToString("HH:mm"), "");
            Global.WriteToReg("KeysEnd", dateTimePickerKeysEnd.Value.ToString("HH:mm"), "");



            // Close is reached only after every write, because each failed check above returns
            // first.
            Close();
        }


        private bool checkDrvCodes()
        {
            if (MainForm.fbcon.State!=ConnectionState.Open) return false;
            FbCommand fbcomm = null;
            try
            {
                string[] codes = txtDrvCodes.Text.Split(',');
                string[] paramNames = new string[codes.Length];
                fbcomm = new FbCommand("", MainForm.fbcon);
                for (int i = 0; i < codes.Length; i++)
                {
                    paramNames[i] = "@code" + i;
                    // Spaces are trimmed before quotes, so " 'CLN1'" becomes CLN1; an empty item
                    // becomes an empty-string parameter.
                    fbcomm.Parameters.AddWithValue(paramNames[i], codes[i].Trim().Trim('\''));
                }
                // Only the generated parameter names are joined into the SQL text; the code values
                // themselves are passed as parameters.
                fbcomm.CommandText = " select count(*) from el_object where el_object.el_object_tcp_code in ( " + string.Join(", ", paramNames) + " )";
                using (FbDataReader fdarea = fbcomm.ExecuteReader())
                {
                    // count(*) returns one row, so Read guards only against an empty reader, and a
                    // count of zero falls through to the error message.
                    if (fdarea.Read() && fdarea.GetInt32(0) > 0)
                    {
                        return true;
                    }
                    MessageBox.Show(Properties.Resources.Error_IncorrectValue, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                    
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(Properties.Resources.Error_IncorrectValue + " \n" + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // The finally block disposes the command on every path, including the returns made
                // inside the using block.
                if (fbcomm != null) fbcomm.Dispose();    
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns errMain, which was created with this container, so disposing the
            // container disposes the error provider as well.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.label10 = new System.Windows.Forms.Label();
            this.txtDrvCodes = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtIPCode = new System.Windows.Forms.TextBox();
            this.txtIPPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtIPAddr = new System.Windows.Forms.TextBox();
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
            this.groupBoxKeys = new System.Windows.Forms.GroupBox();
            this.tbIntervalReloadKeysAutoMode = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePickerKeysEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerKeysBegin = new System.Windows.Forms.DateTimePicker();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.bbOK = new System.Windows.Forms.Button();
            this.openFileDialogDB = new System.Windows.Forms.OpenFileDialog();
            this.gbSocket.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errMain)).BeginInit();
            this.gbDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.gbLang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.groupBoxKeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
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
            this.gbSocket.Controls.Add(this.label10);
            this.gbSocket.Controls.Add(this.txtDrvCodes);
            this.gbSocket.Controls.Add(this.label9);
            this.gbSocket.Controls.Add(this.txtIPCode);
            this.gbSocket.Controls.Add(this.txtIPPort);
            this.gbSocket.Controls.Add(this.label2);
            this.gbSocket.Controls.Add(this.pictureBox1);
            this.gbSocket.Controls.Add(this.label1);
            this.gbSocket.Controls.Add(this.txtIPAddr);
            this.errMain.SetError(this.gbSocket, resources.GetString("gbSocket.Error"));
            this.errMain.SetIconAlignment(this.gbSocket, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("gbSocket.IconAlignment"))));
            this.errMain.SetIconPadding(this.gbSocket, ((int)(resources.GetObject("gbSocket.IconPadding"))));
            this.gbSocket.Name = "gbSocket";
            this.gbSocket.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.errMain.SetError(this.label10, resources.GetString("label10.Error"));
            this.errMain.SetIconAlignment(this.label10, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label10.IconAlignment"))));
            this.errMain.SetIconPadding(this.label10, ((int)(resources.GetObject("label10.IconPadding"))));
            this.label10.Name = "label10";
            // 
            // txtDrvCodes
            // 
            resources.ApplyResources(this.txtDrvCodes, "txtDrvCodes");
            this.errMain.SetError(this.txtDrvCodes, resources.GetString("txtDrvCodes.Error"));
            this.errMain.SetIconAlignment(this.txtDrvCodes, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtDrvCodes.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtDrvCodes, ((int)(resources.GetObject("txtDrvCodes.IconPadding"))));
            this.txtDrvCodes.Name = "txtDrvCodes";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.errMain.SetError(this.label9, resources.GetString("label9.Error"));
            this.errMain.SetIconAlignment(this.label9, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label9.IconAlignment"))));
            this.errMain.SetIconPadding(this.label9, ((int)(resources.GetObject("label9.IconPadding"))));
            this.label9.Name = "label9";
            // 
            // txtIPCode
            // 
            resources.ApplyResources(this.txtIPCode, "txtIPCode");
            this.errMain.SetError(this.txtIPCode, resources.GetString("txtIPCode.Error"));
            this.errMain.SetIconAlignment(this.txtIPCode, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtIPCode.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtIPCode, ((int)(resources.GetObject("txtIPCode.IconPadding"))));
            this.txtIPCode.Name = "txtIPCode";
            // 
            // txtIPPort
            // 
            resources.ApplyResources(this.txtIPPort, "txtIPPort");
            this.errMain.SetError(this.txtIPPort, resources.GetString("txtIPPort.Error"));
            this.errMain.SetIconAlignment(this.txtIPPort, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtIPPort.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtIPPort, ((int)(resources.GetObject("txtIPPort.IconPadding"))));
            this.txtIPPort.Name = "txtIPPort";
            this.txtIPPort.Validating += new System.ComponentModel.CancelEventHandler(this.tbIPPort_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.errMain.SetError(this.label2, resources.GetString("label2.Error"));
            this.errMain.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.errMain.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.errMain.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
            this.errMain.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
            this.errMain.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.errMain.SetError(this.label1, resources.GetString("label1.Error"));
            this.errMain.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errMain.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // txtIPAddr
            // 
            resources.ApplyResources(this.txtIPAddr, "txtIPAddr");
            this.errMain.SetError(this.txtIPAddr, resources.GetString("txtIPAddr.Error"));
            this.errMain.SetIconAlignment(this.txtIPAddr, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtIPAddr.IconAlignment"))));
            this.errMain.SetIconPadding(this.txtIPAddr, ((int)(resources.GetObject("txtIPAddr.IconPadding"))));
            this.txtIPAddr.Name = "txtIPAddr";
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
            // groupBoxKeys
            // 
            resources.ApplyResources(this.groupBoxKeys, "groupBoxKeys");
            this.groupBoxKeys.Controls.Add(this.tbIntervalReloadKeysAutoMode);
            this.groupBoxKeys.Controls.Add(this.label11);
            this.groupBoxKeys.Controls.Add(this.label8);
            this.groupBoxKeys.Controls.Add(this.label3);
            this.groupBoxKeys.Controls.Add(this.dateTimePickerKeysEnd);
            this.groupBoxKeys.Controls.Add(this.dateTimePickerKeysBegin);
            this.groupBoxKeys.Controls.Add(this.pictureBox5);
            this.errMain.SetError(this.groupBoxKeys, resources.GetString("groupBoxKeys.Error"));
            this.errMain.SetIconAlignment(this.groupBoxKeys, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBoxKeys.IconAlignment"))));
            this.errMain.SetIconPadding(this.groupBoxKeys, ((int)(resources.GetObject("groupBoxKeys.IconPadding"))));
            this.groupBoxKeys.Name = "groupBoxKeys";
            this.groupBoxKeys.TabStop = false;
            // 
            // tbIntervalReloadKeysAutoMode
            // 
            resources.ApplyResources(this.tbIntervalReloadKeysAutoMode, "tbIntervalReloadKeysAutoMode");
            this.errMain.SetError(this.tbIntervalReloadKeysAutoMode, resources.GetString("tbIntervalReloadKeysAutoMode.Error"));
            this.errMain.SetIconAlignment(this.tbIntervalReloadKeysAutoMode, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tbIntervalReloadKeysAutoMode.IconAlignment"))));
            this.errMain.SetIconPadding(this.tbIntervalReloadKeysAutoMode, ((int)(resources.GetObject("tbIntervalReloadKeysAutoMode.IconPadding"))));
            this.tbIntervalReloadKeysAutoMode.Name = "tbIntervalReloadKeysAutoMode";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.errMain.SetError(this.label11, resources.GetString("label11.Error"));
            this.errMain.SetIconAlignment(this.label11, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label11.IconAlignment"))));
            this.errMain.SetIconPadding(this.label11, ((int)(resources.GetObject("label11.IconPadding"))));
            this.label11.Name = "label11";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.errMain.SetError(this.label8, resources.GetString("label8.Error"));
            this.errMain.SetIconAlignment(this.label8, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label8.IconAlignment"))));
            this.errMain.SetIconPadding(this.label8, ((int)(resources.GetObject("label8.IconPadding"))));
            this.label8.Name = "label8";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.errMain.SetError(this.label3, resources.GetString("label3.Error"));
            this.errMain.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this.errMain.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.label3.Name = "label3";
            // 
            // dateTimePickerKeysEnd
            // 
            resources.ApplyResources(this.dateTimePickerKeysEnd, "dateTimePickerKeysEnd");
            this.errMain.SetError(this.dateTimePickerKeysEnd, resources.GetString("dateTimePickerKeysEnd.Error"));
            this.dateTimePickerKeysEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.errMain.SetIconAlignment(this.dateTimePickerKeysEnd, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dateTimePickerKeysEnd.IconAlignment"))));
            this.errMain.SetIconPadding(this.dateTimePickerKeysEnd, ((int)(resources.GetObject("dateTimePickerKeysEnd.IconPadding"))));
            this.dateTimePickerKeysEnd.Name = "dateTimePickerKeysEnd";
            this.dateTimePickerKeysEnd.ShowUpDown = true;
            this.dateTimePickerKeysEnd.Value = new System.DateTime(2009, 12, 7, 0, 0, 0, 0);
            // 
            // dateTimePickerKeysBegin
            // 
            resources.ApplyResources(this.dateTimePickerKeysBegin, "dateTimePickerKeysBegin");
            this.errMain.SetError(this.dateTimePickerKeysBegin, resources.GetString("dateTimePickerKeysBegin.Error"));
            this.dateTimePickerKeysBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.errMain.SetIconAlignment(this.dateTimePickerKeysBegin, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dateTimePickerKeysBegin.IconAlignment"))));
            this.errMain.SetIconPadding(this.dateTimePickerKeysBegin, ((int)(resources.GetObject("dateTimePickerKeysBegin.IconPadding"))));
            this.dateTimePickerKeysBegin.Name = "dateTimePickerKeysBegin";
            this.dateTimePickerKeysBegin.ShowUpDown = true;
            this.dateTimePickerKeysBegin.Value = new System.DateTime(2009, 12, 7, 0, 0, 0, 0);
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.errMain.SetError(this.pictureBox5, resources.GetString("pictureBox5.Error"));
            this.errMain.SetIconAlignment(this.pictureBox5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox5.IconAlignment"))));
            this.errMain.SetIconPadding(this.pictureBox5, ((int)(resources.GetObject("pictureBox5.IconPadding"))));
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // bbOK
            // 
            resources.ApplyResources(this.bbOK, "bbOK");
            this.errMain.SetError(this.bbOK, resources.GetString("bbOK.Error"));
            this.errMain.SetIconAlignment(this.bbOK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("bbOK.IconAlignment"))));
            this.errMain.SetIconPadding(this.bbOK, ((int)(resources.GetObject("bbOK.IconPadding"))));
            this.bbOK.Name = "bbOK";
            this.bbOK.UseVisualStyleBackColor = true;
            this.bbOK.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // openFileDialogDB
            // 
            this.openFileDialogDB.FileName = "777neta.fdb";
            resources.ApplyResources(this.openFileDialogDB, "openFileDialogDB");
            // 
            // Param
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.bbOK);
            this.Controls.Add(this.groupBoxKeys);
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
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errMain)).EndInit();
            this.gbDB.ResumeLayout(false);
            this.gbDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.gbLang.ResumeLayout(false);
            this.gbLang.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.groupBoxKeys.ResumeLayout(false);
            this.groupBoxKeys.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }



}
