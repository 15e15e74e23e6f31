using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Настройки программы: загружаются из реестра и записываются по OK.
    /// </summary>
    public class Param : System.Windows.Forms.Form
    {
        private TextBox txtIPAddr;
        private TextBox txtIPPort;
        private TextBox txtIPCode;
        private TextBox txtDBUser;
        private MaskedTextBox txtDBPass;
        private TextBox txtDBPath;
        private ComboBox cbLang;
        private TextBox txtScriptAutoRun;
        private Button bbOK;
        private Button bCancel;
        private ErrorProvider errMain;
        private System.ComponentModel.IContainer components = null;

        public Param()
        {
            InitializeComponent();

            txtIPAddr.Text = Global.ReadFromReg("IPAddress", "127.0.0.1", "");
            txtIPPort.Text = Global.ReadFromReg("IPPort", "1050", "");
            txtIPCode.Text = Global.ReadFromReg("IPCode", "VALNOTRA1", "");
            txtDBUser.Text = Global.ReadFromReg("dbUser", "SYSDBA", "");
            txtDBPath.Text = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
            cbLang.Text = Global.ReadFromReg("Lang", "ru-RU", "");
            txtScriptAutoRun.Text = Global.ReadFromReg("ScriptAutoRun", "", "");
        }

        private void bbOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(txtIPPort.Text) > 65000)
                {
                    errMain.SetError(txtIPPort, Properties.Resources.ValueMoreThen65000);
                    return;
                }
            }
            catch
            {
                errMain.SetError(txtIPPort, Properties.Resources.ValueIncorrect);
                return;
            }

            // An empty password field keeps the stored password.
            if (txtDBPass.Text.Length > 0) Global.WritePassToReg(txtDBPass.Text, MainForm.APP_TYPE.ToString());
            Global.WriteToReg("IPAddress", txtIPAddr.Text, "");
            Global.WriteToReg("IPPort", txtIPPort.Text, "");
            Global.WriteToReg("IPCode", txtIPCode.Text, "");
            Global.WriteToReg("dbUser", txtDBUser.Text, "");
            Global.WriteToReg("dbPath", txtDBPath.Text, "");
            Global.WriteToReg("Lang", cbLang.Text, "");
            Global.WriteToReg("ScriptAutoRun", txtScriptAutoRun.Text, "");
            Close();
        }

        private int rowTop = 12;

        private void addRow(string _caption, Control _control)
        {
            Label l = new Label();
            l.Text = _caption;
            l.Location = new System.Drawing.Point(12, rowTop + 3);
            l.Size = new System.Drawing.Size(170, 20);
            _control.Location = new System.Drawing.Point(190, rowTop);
            _control.Size = new System.Drawing.Size(300, 23);
            Controls.Add(l);
            Controls.Add(_control);
            rowTop += 30;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtIPAddr = new TextBox();
            this.txtIPPort = new TextBox();
            this.txtIPCode = new TextBox();
            this.txtDBUser = new TextBox();
            this.txtDBPass = new MaskedTextBox();
            this.txtDBPath = new TextBox();
            this.cbLang = new ComboBox();
            this.txtScriptAutoRun = new TextBox();
            this.bbOK = new Button();
            this.bCancel = new Button();
            this.errMain = new ErrorProvider(this.components);
            addRow("IP-адрес КСЦ", txtIPAddr);
            addRow("Порт КСЦ", txtIPPort);
            addRow("Код регистрации", txtIPCode);
            addRow("Пользователь БД", txtDBUser);
            addRow("Пароль БД", txtDBPass);
            addRow("Путь к БД", txtDBPath);
            addRow("Язык", cbLang);
            addRow("Автозапуск сценария", txtScriptAutoRun);
            this.txtDBPass.PasswordChar = '*';
            this.cbLang.Items.AddRange(new object[] { "ru-RU", "en-US" });
            this.bbOK.Text = "OK";
            this.bbOK.Location = new System.Drawing.Point(334, rowTop + 8);
            this.bbOK.Click += new EventHandler(this.bbOK_Click);
            this.bCancel.Text = "Отмена";
            this.bCancel.Location = new System.Drawing.Point(415, rowTop + 8);
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.bbOK);
            this.Controls.Add(this.bCancel);
            this.ClientSize = new System.Drawing.Size(505, rowTop + 45);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.AcceptButton = this.bbOK;
            this.CancelButton = this.bCancel;
            this.Text = "Параметры";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
    }
}
