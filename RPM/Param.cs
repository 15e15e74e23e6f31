using System;
using System.Windows.Forms;

namespace RPM
{
    /// <summary>
    /// Loads the settings from the registry and writes them back on OK: the local database, the
    /// central station link and the replication profiles "1".."40" (the branch databases).
    /// </summary>
    public class Param : Form
    {
        private TextBox txtDBUser, txtDBPath, txtDBPass, txtIPAddr, txtIPPort, txtIPCode;
        private TextBox txtPrDBUser, txtPrDBPath, txtPrDBPass;
        private ComboBox cbLang, cbProfile;
        private CheckBox chOnlyPersData, chPrUsed;
        private Button bbOK, bCancel;
        private string[,] Profiles = new string[40, 4];
        private int currProfile = -1;

        public Param()
        {
            InitializeComponent();

            cbLang.Text = Global.ReadFromReg("Lang", "ru-RU", "");
            txtDBUser.Text = Global.ReadFromReg("dbUser", "SYSDBA", "");
            txtDBPath.Text = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
            txtIPAddr.Text = Global.ReadFromReg("IPAddress", "127.0.0.1", "");
            txtIPPort.Text = Global.ReadFromReg("IPPort", "1050", "");
            txtIPCode.Text = Global.ReadFromReg("IPCode", "RPM1", "");
            chOnlyPersData.Checked = Global.ReadFromReg("OnlyPersData", "0", "") == "1";

            for (int i = 0; i < 40; i++)
            {
                Profiles[i, 0] = Global.Profiles_getParamValue((i + 1).ToString(), "dbPath");
                Profiles[i, 1] = Global.Profiles_getParamValue((i + 1).ToString(), "dbUser");
                Profiles[i, 2] = Global.Profiles_getCryptParamValue((i + 1).ToString(), "dbPass");
                Profiles[i, 3] = Global.Profiles_getParamValue((i + 1).ToString(), "Used");
                cbProfile.Items.Add((i + 1).ToString());
            }
            cbProfile.SelectedIndex = 0;
        }

        // The shown profile is kept in memory when another one is picked; all are written on OK.
        private void cbProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (currProfile >= 0)
            {
                Profiles[currProfile, 0] = txtPrDBPath.Text;
                Profiles[currProfile, 1] = txtPrDBUser.Text;
                Profiles[currProfile, 2] = txtPrDBPass.Text;
                Profiles[currProfile, 3] = chPrUsed.Checked.ToString();
            }
            currProfile = cbProfile.SelectedIndex;
            txtPrDBPath.Text = Profiles[currProfile, 0];
            txtPrDBUser.Text = Profiles[currProfile, 1] == "" ? "SYSDBA" : Profiles[currProfile, 1];
            txtPrDBPass.Text = Profiles[currProfile, 2];
            chPrUsed.Checked = Profiles[currProfile, 3] != "False";
        }

        private void bbOK_Click(object sender, EventArgs e)
        {
            try
            {
                Convert.ToInt32(txtIPPort.Text);
            }
            catch
            {
                txtIPPort.Focus();
                return;
            }
            cbProfile_SelectedIndexChanged(sender, e);

            Global.WriteToReg("Lang", cbLang.Text, "");
            Global.WriteToReg("dbUser", txtDBUser.Text, "");
            Global.WriteToReg("dbPath", txtDBPath.Text, "");
            if (txtDBPass.Text != "") Global.WritePassToReg(txtDBPass.Text, MainForm.get_APP_TYPE());
            Global.WriteToReg("IPAddress", txtIPAddr.Text, "");
            Global.WriteToReg("IPPort", txtIPPort.Text, "");
            Global.WriteToReg("IPCode", txtIPCode.Text, "");
            Global.WriteToReg("OnlyPersData", chOnlyPersData.Checked ? "1" : "0", "");

            // A profile without a database path is left unset, so no thread is started for it.
            for (int i = 0; i < 40; i++)
            {
                if (Profiles[i, 0] == "" && Global.Profiles_getParamValue((i + 1).ToString(), "dbPath") == "") continue;
                string Pass = "";
                Global.CryptData(Profiles[i, 2], ref Pass);
                Global.WriteToReg("dbPath", Profiles[i, 0], "Profiles\\" + (i + 1).ToString());
                Global.WriteToReg("dbUser", Profiles[i, 1], "Profiles\\" + (i + 1).ToString());
                Global.WriteToReg("dbPass", Pass, "Profiles\\" + (i + 1).ToString());
                Global.WriteToReg("Used", Profiles[i, 3], "Profiles\\" + (i + 1).ToString());
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private TextBox AddField(GroupBox gb, string caption, int y)
        {
            Label l = new Label();
            l.SetBounds(10, y + 3, 150, 20);
            l.Text = caption;
            TextBox t = new TextBox();
            t.SetBounds(165, y, 300, 23);
            gb.Controls.Add(l);
            gb.Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            GroupBox gbDB = new GroupBox();
            gbDB.SetBounds(10, 10, 480, 140);
            gbDB.Text = "База данных";
            txtDBPath = AddField(gbDB, "Путь к БД", 20);
            txtDBUser = AddField(gbDB, "Пользователь", 50);
            txtDBPass = AddField(gbDB, "Пароль", 80);
            txtDBPass.PasswordChar = '*';
            chOnlyPersData = new CheckBox();
            chOnlyPersData.SetBounds(10, 110, 400, 23);
            chOnlyPersData.Text = "Только данные персонала";
            gbDB.Controls.Add(chOnlyPersData);

            GroupBox gbSocket = new GroupBox();
            gbSocket.SetBounds(10, 155, 480, 140);
            gbSocket.Text = "Центральная станция";
            txtIPAddr = AddField(gbSocket, "IP-адрес", 20);
            txtIPPort = AddField(gbSocket, "IP-порт", 50);
            txtIPCode = AddField(gbSocket, "Код", 80);
            Label lLang = new Label();
            lLang.SetBounds(10, 113, 150, 20);
            lLang.Text = "Язык";
            cbLang = new ComboBox();
            cbLang.SetBounds(165, 110, 120, 23);
            cbLang.Items.AddRange(new object[] { "ru-RU", "en-US" });
            gbSocket.Controls.Add(lLang);
            gbSocket.Controls.Add(cbLang);

            GroupBox gbProfile = new GroupBox();
            gbProfile.SetBounds(10, 300, 480, 170);
            gbProfile.Text = "Филиалы";
            Label lProfile = new Label();
            lProfile.SetBounds(10, 23, 150, 20);
            lProfile.Text = "Профиль";
            cbProfile = new ComboBox();
            cbProfile.SetBounds(165, 20, 60, 23);
            cbProfile.DropDownStyle = ComboBoxStyle.DropDownList;
            cbProfile.SelectedIndexChanged += new EventHandler(cbProfile_SelectedIndexChanged);
            chPrUsed = new CheckBox();
            chPrUsed.SetBounds(240, 20, 200, 23);
            chPrUsed.Text = "Используется";
            gbProfile.Controls.Add(lProfile);
            gbProfile.Controls.Add(cbProfile);
            gbProfile.Controls.Add(chPrUsed);
            txtPrDBPath = AddField(gbProfile, "Путь к БД филиала", 50);
            txtPrDBUser = AddField(gbProfile, "Пользователь", 80);
            txtPrDBPass = AddField(gbProfile, "Пароль", 110);
            txtPrDBPass.PasswordChar = '*';

            bbOK = new Button();
            bbOK.SetBounds(300, 480, 90, 25);
            bbOK.Text = "OK";
            bbOK.Click += new EventHandler(bbOK_Click);
            bCancel = new Button();
            bCancel.SetBounds(400, 480, 90, 25);
            bCancel.Text = "Отмена";
            bCancel.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { gbDB, gbSocket, gbProfile, bbOK, bCancel });
            this.AcceptButton = bbOK;
            this.CancelButton = bCancel;
            this.ClientSize = new System.Drawing.Size(500, 515);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Param";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Параметры";
        }
    }
}
