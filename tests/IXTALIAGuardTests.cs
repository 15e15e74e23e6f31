using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;
using static Tests.Ui;
using vmParam = GalvaTec.vmParam;
using Param = IXTALIAGuard.Param;
using fLicence = IXTALIAGuard.fLicence;

namespace Tests
{
    public class IXTALIAGuardTests
    {
        const string IxKey = @"Software\Drametix\777NETA\IXTALIA";
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public IXTALIAGuardTests()
        {
            Registry.LocalMachine.DeleteSubKeyTree(IxKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Firebird Project", false);
        }

        static Param NewParam()
        {
            vmParam p = new vmParam();
            Assert.True(p.loadParams());
            return new Param(p);
        }

        static void Set(object f, string name, string text) { Field<Control>(f, name).Text = text; }
        static void Click(object f, string handler) { f.GetType().GetMethod(handler, Any).Invoke(f, new object[] { null, EventArgs.Empty }); }
        static string Reg(string name) { return (string)Registry.LocalMachine.OpenSubKey(IxKey).GetValue(name); }

        // A modal dialog blocks its caller: a timer of the dialog's own message loop hands it to act, then closes it.
        static void OnDialog(string typeName, Action<Form> act)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().Name == typeName && x.Visible);
                if (f == null || (typeName != "MessageBoxForm" && Application.OpenForms.Cast<Form>().Any(x => x.GetType().Name == "MessageBoxForm" && x.Visible))) return;
                t.Stop();
                try { act(f); } finally { if (f.Visible) f.Close(); }
            };
            t.Start();
        }

        // Mono's file dialog: the path typed into its file name box, then its Open button
        static void PickFile(object f, string handler, string file)
        {
            OnDialog("DialogForm", d =>
            {
                Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
                all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(x => all(x)));
                all(d).OfType<ComboBox>().ElementAt(1).Text = file;
                all(d).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            Click(f, handler);
        }

        static string MessageBoxText(Form f) { return (string)f.GetType().GetField("msgbox_text", Any).GetValue(f); }

        [Fact]
        public void OkSavesTheSettingsAndANewWindowShowsThem()
        {
            Param f = NewParam();
            Set(f, "ssPort", "1060"); Set(f, "httpPort", "7790"); Set(f, "mssPort", "7781");
            Set(f, "textBoxtcpTimeout", "3000"); Set(f, "devsinSyncChannel", "10"); Set(f, "edDelArcJournalDays", "30");
            Set(f, "dbPath", "localhost:/tmp/x.fdb"); Set(f, "dbUser", "SYSDBA"); Set(f, "dbPass", "masterkey");
            Set(f, "mtbHTTPPass", "pw"); Set(f, "textBoxCryptKey", "key1");
            Field<CheckBox>(f, "checkBoxUsemss").Checked = true;
            Click(f, "buttonOK_Click");

            Assert.Equal("7790", Reg("httpPort"));
            Assert.Equal("1", Reg("UseMSS"));
            Assert.NotEqual("masterkey", Reg("dbPass"));
            vmParam p = new vmParam();
            Assert.True(p.loadParams());
            Assert.Equal(new object[] { 1060, 7790, 7781, 3000, 10, 30, "localhost:/tmp/x.fdb", "masterkey", "pw", "key1", true },
                new object[] { p.ssPort, p.httpPort, p.mssPort, p.tcpTimeOut, p.devsinSyncChannel, p.DelArcJournalDays, p.dbPath, p.dbPass, p.mtbHTTPPass, p.cryptKey, p.UseMSS });
            Param g = NewParam();
            Assert.Equal("7790", Field<Control>(g, "httpPort").Text);
            Assert.Equal("masterkey", Field<Control>(g, "dbPass").Text);
        }

        [Theory]
        [InlineData("devsinSyncChannel", "51", "", false)]
        [InlineData("devsinSyncChannel", "-1", "", false)]
        [InlineData("devsinSyncChannel", "x", "", false)]
        [InlineData("devsinSyncChannel", "0", "0", true)]
        [InlineData("devsinSyncChannel", "50", "50", true)]
        [InlineData("ssPort", "1024", "", false)]
        [InlineData("ssPort", "1025", "1025", true)]
        [InlineData("httpPort", "65001", "", false)]
        [InlineData("httpPort", "65000", "65000", true)]
        [InlineData("mssPort", "", "", false)]
        [InlineData("textBoxtcpTimeout", "1000", "2000", false)]
        [InlineData("textBoxtcpTimeout", "9001", "2000", false)]
        [InlineData("textBoxtcpTimeout", "x", "", false)]
        [InlineData("textBoxtcpTimeout", "1001", "1001", true)]
        [InlineData("textBoxtcpTimeout", "9000", "9000", true)]
        [InlineData("edDelArcJournalDays", "0", "", false)]
        [InlineData("edDelArcJournalDays", "1", "1", true)]
        public void OkChecksEachFieldAndSavesNothingWhenOneIsOutOfRange(string field, string value, string shown, bool saved)
        {
            Param f = NewParam();
            Set(f, "dbUser", "marker");
            Set(f, field, value);
            Click(f, "buttonOK_Click");
            Assert.Equal(shown, Field<Control>(f, field).Text);
            Assert.Equal(saved, Reg("dbUser") == "marker");
        }

        [Fact]
        public void PickedFilesBackupScheduleAndJournalCleanupAreSaved()
        {
            Param f = NewParam();
            Field<CheckBox>(f, "checkBoxBackupOn2").Checked = true;
            Field<ComboBox>(f, "comboBoxBackupHour2").SelectedIndex = 23;
            Field<ComboBox>(f, "comboBoxBackupMin2").SelectedIndex = 59;
            Field<CheckBox>(f, "cbEnableDelArcJournalDays").Checked = false;
            string db = Path.Combine(Path.GetTempPath(), "ixtalia-" + Guid.NewGuid().ToString("N") + ".fdb");
            File.WriteAllText(db, "");
            PickFile(f, "pictureBox3_Click", db);
            PickFile(f, "pictureBox5_Click", "/usr/bin/gbak");
            Set(f, "textBoxBackupFolder", "/tmp/backup");
            Click(f, "buttonOK_Click");
            File.Delete(db);

            Assert.Equal(new[] { "1", "23", "59", "0", db, "/usr/bin/gbak", "/tmp/backup" },
                new[] { Reg("BackupOn2"), Reg("BackupHour2"), Reg("BackupMin2"), Reg("EnableDelArcJournalDays"), Reg("dbPath"), Reg("gbak"), Reg("BackupFolder") });
            Param g = NewParam();
            Assert.Equal("23", Field<ComboBox>(g, "comboBoxBackupHour2").Text);
            Assert.Equal("59", Field<ComboBox>(g, "comboBoxBackupMin2").Text);
            Assert.False(Field<CheckBox>(g, "cbEnableDelArcJournalDays").Checked);
        }

        [Fact]
        public void CpuAffinityMaskButtonsRewriteTheLineOfFirebirdConf()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ixtalia-fb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string conf = Path.Combine(dir, "firebird.conf");
            File.WriteAllText(conf, "# Which CPUs should be used (Windows Only)\n#\n#CpuAffinityMask = 0\n#\nRemoteServicePort = 3050\n");
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Firebird Project\Firebird Server\Instances").SetValue("DefaultInstance", dir + "/");

            Param f = NewParam();
            Assert.Equal("#CpuAffinityMask = 0", Field<Label>(f, "cpuAffMask").Text);
            Click(f, "button1_Click");
            Assert.Equal("CpuAffinityMask = 1", Field<Label>(f, "cpuAffMask").Text);
            Assert.Equal("# Which CPUs should be used (Windows Only)\n#\nCpuAffinityMask = 1\n#\nRemoteServicePort = 3050\n", File.ReadAllText(conf));
            Click(f, "button2_Click");
            Assert.Contains("\nCpuAffinityMask = 0\n", File.ReadAllText(conf));

            File.WriteAllText(conf, "RemoteServicePort = 3050\n");
            f = NewParam();
            Click(f, "button1_Click");
            Assert.Equal("CpuAffinityMask not found!", Field<Label>(f, "cpuAffMask").Text);
            Assert.Equal("RemoteServicePort = 3050\n", File.ReadAllText(conf));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ServiceButtonsShowTheControllerErrorInTheStatusLabel()
        {
            // Mono has no ServiceController: each button's own catch shows the message.
            Param f = NewParam();
            string msg = new NotImplementedException().Message;
            Assert.Equal(msg, Field<Label>(f, "lServiceStatus").Text);
            foreach (string h in new[] { "buttonServiceStart_Click", "buttonStopService_Click", "buttonStatus_Click" })
            {
                Field<Label>(f, "lServiceStatus").Text = "";
                Click(f, h);
                Assert.Equal(msg, Field<Label>(f, "lServiceStatus").Text);
            }
        }

        [Fact]
        public void ProfilesAreAddedEditedAndDeletedForTheService()
        {
            Param f = NewParam();
            f.Show();
            ListView lv = Field<ListView>(f, "listViewmss");
            OnDialog("fProfile", d => { Set(d, "tbNum", "1"); Set(d, "tbIP", "127.0.0.5"); Set(d, "tbPort", "7780"); Click(d, "bOK_Click"); });
            Click(f, "addToolStripMenuItem_Click");
            OnDialog("fProfile", d => { Set(d, "tbNum", "2"); Set(d, "tbIP", "127.0.0.6"); Set(d, "tbPort", "7781"); Click(d, "bOK_Click"); });
            Click(f, "addToolStripMenuItem_Click");
            Assert.Equal(new[] { "1 127.0.0.5 7780", "2 127.0.0.6 7781" },
                lv.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).OrderBy(s => s));

            lv.Items.Cast<ListViewItem>().First(i => i.Text == "2").Selected = true;
            string shown = null;
            OnDialog("fProfile", d => { shown = Field<Control>(d, "tbIP").Text; Assert.True(Field<TextBox>(d, "tbNum").ReadOnly); Set(d, "tbIP", "127.0.0.7"); Click(d, "bOK_Click"); });
            Click(f, "editToolStripMenuItem_Click");
            Assert.Equal("127.0.0.6", shown);
            Assert.Equal("127.0.0.7", (string)Registry.LocalMachine.OpenSubKey(IxKey + @"\Profiles\2").GetValue("IP"));

            lv.Items.Cast<ListViewItem>().First(i => i.Text == "1").Selected = true;
            OnDialog("MessageBoxForm", d => d.DialogResult = DialogResult.Yes);
            Click(f, "deleteToolStripMenuItem_Click");
            Assert.Equal(new[] { "2" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
            f.Close();
            GalvaTec.GalvaTec s = new GalvaTec.GalvaTec();
            Assert.True(s.fillOtherMSS());
            s.closeLog();
            Assert.Equal(new[] { "127.0.0.7:7781" }, GalvaTec.GalvaTec.mssAddressesList.Select(a => a.mssIP + ":" + a.mssPort));
        }

        static string[] LicenceRows(string xml, out string hint)
        {
            string[] rows = null;
            string h = null;
            OnDialog("fLicence", d =>
            {
                rows = Field<ListView>(d, "lvSettings").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + (i.SubItems.Count > 1 ? i.SubItems[1].Text : "")).ToArray();
                h = Field<TextBox>(d, "textBoxSettingsHint").Text;
            });
            new fLicence(new vmParam()).EditFormShow(XDocument.Parse(xml));
            hint = h;
            return rows;
        }

        [Theory]
        [InlineData("255", "5", "0", "0x00FF", "101", "Демо")]
        [InlineData("70000", "0", "1", "0x11170", "0", "Ключ")]
        [InlineData("0", "65535", "2", "0x0000", "1111111111111111", "Онлайн")]
        [InlineData("1", "1", "01", "0x0001", "1", "?")]
        public void LicenceViewRendersNumberInHexMasksInBinaryAndTheMode(string number, string mask, string mode, string hex, string bin, string modeText)
        {
            string hint;
            string[] rows = LicenceRows("<licenceKey licSentinelKey.keyDemoMode='" + mode + "' licSentinelKey.keyNumber='" + number +
                "' licSentinelKey.keyMask='" + mask + "' licSentinelKey.keyTvpB2='" + mask + "' licSentinelKey.keyMemo='Guardant Key' other='x'/>", out hint);
            Assert.Equal(new[] { "Режим лицензии=" + modeText, "Номер ключа=" + hex, "Маска модулей=" + bin, "ТВП B2=" + bin, "Примечание=Guardant Key", "other=x" }, rows);
            Assert.Equal(IXTALIAGuardRes("licsentinelkey_keydemomode"), hint);
        }

        static string IXTALIAGuardRes(string name)
        {
            return new System.Resources.ResourceManager("IXTALIAGuard.Properties.Resources", typeof(Param).Assembly).GetString(name);
        }

        [Fact]
        public void LicenceViewStopsAtABadValueAndKeepsTheRowsBefore()
        {
            string text = null;
            OnDialog("MessageBoxForm", d => text = MessageBoxText(d));
            string hint;
            string[] rows = LicenceRows("<licenceKey licSentinelKey.keyPresent='True' licSentinelKey.keyNumber='abc' licSentinelKey.keyMemo='m'/>", out hint);
            Assert.StartsWith("procStat error:", text);
            Assert.Equal(new[] { "Ключ присутствует=True", "Номер ключа=" }, rows);
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void LicenceButtonShowsTheKeyOfTheRunningService()
        {
            int port = FreePort();
            Param f = NewParam();
            Set(f, "httpPort", port.ToString()); Set(f, "mtbHTTPPass", "pw"); Set(f, "textBoxCryptKey", "key1");
            Click(f, "buttonOK_Click");

            // The service reads the saved settings; the test passes its licence gate with its own key fields.
            GalvaTec.GalvaTec s = new GalvaTec.GalvaTec();
            Assert.Equal(new object[] { port, "pw", "key1", true }, new object[] { s.vmParam.httpPort, s.vmParam.mtbHTTPPass, s.vmParam.cryptKey, s.vmParam.httpCryptData });
            s.licSentinelKey = new GalvaTec.GalvaTec.sentinelKey { keyPresent = true, keyMode = 1, keyNumber = 0x1234, keyFilialNum = 3, keyMask = 5,
                keyADeviceCount = 100, keyDDeviceCount = 20, keyKDeviceCount = 10, keyTvpB1 = 6, keyTvpB2 = 0, keyTvpB3 = 1, keyMemo = "test key" };
            GalvaTecService.FreshStopEvents();
            s.httpStart();
            try
            {
                string[] rows = null;
                string hint = null;
                OnDialog("fLicence", d =>
                {
                    ListView lv = Field<ListView>(d, "lvSettings");
                    rows = lv.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                    lv.Items[3].Selected = true;
                    hint = Field<TextBox>(d, "textBoxSettingsHint").Text;
                });
                Thread.Sleep(500);
                Click(NewParam(), "button3_Click");
                Assert.Equal(new[] { "Ключ присутствует=True", "Режим лицензии=Ключ", "Номер ключа=0x1234", "Номер филиала=3", "Маска модулей=101",
                    "Количество устройств A=100", "Количество устройств D=20", "Количество устройств K=10", "ТВП B1=110", "ТВП B2=0", "ТВП B3=1", "Примечание=test key" }, rows);
                Assert.Equal(IXTALIAGuardRes("licsentinelkey_filialnum"), hint);
            }
            finally
            {
                s.httpStop();
                s.closeLog();
            }
        }

        [Fact]
        public void LicenceButtonShowsTheErrorWhenTheServiceIsAbsent()
        {
            Param f = NewParam();
            Field<vmParam>(f, "vmParam").httpPort = FreePort();
            string text = null;
            bool licence = false;
            OnDialog("MessageBoxForm", d => { text = MessageBoxText(d); licence = Application.OpenForms.Cast<Form>().Any(x => x is fLicence); });
            Click(f, "button3_Click");
            Assert.False(string.IsNullOrEmpty(text));
            Assert.False(licence);
        }

        [Fact]
        public void PingFailsWhenTheLicenceServerIsUnreachableOrRefuses()
        {
            // (its button pings the licence server that the code names, outside this machine: the ping itself is tried here)
            fLicence f = new fLicence(new vmParam { tcpTimeOut = 1000 });
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Thread t = new Thread(() =>
            {
                using (TcpClient c = l.AcceptTcpClient())
                {
                    c.GetStream().Read(new byte[1024], 0, 1024);
                    byte[] a = Encoding.UTF8.GetBytes("HTTP/1.1 403 Forbidden\nContent-Length:7\n\nrefused");
                    c.GetStream().Write(a, 0, a.Length);
                }
            });
            t.Start();
            string body = "x", code = "x";
            Assert.False(f.licPingLicense("127.0.0.1", FreePort(), ref body, ref code));
            Assert.Equal("", body + code);
            Assert.False(f.licPingLicense("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port, ref body, ref code));
            t.Join();
            l.Stop();
            Assert.Equal("403", code);
            Assert.Equal("refused", body);
        }
    }
}
