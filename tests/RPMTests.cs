using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using static Tests.Ui;
using RPM;

namespace Tests
{
    // RPM: a master database (branch code 1) pushed to branch databases (codes 2, 3) of the same schema.
    public class RPMTests : IDisposable
    {
        // The forms are disposed by the test, so their tray icons do not outlive it.
        System.Collections.Generic.List<Form> forms = new System.Collections.Generic.List<Form>();

        // and the settings they wrote are removed, since the test process shares its registry key with other parts' tests.
        public void Dispose()
        {
            foreach (Form f in forms) f.Dispose();
            // (the product part of the key is the name of the assembly that calls Global, VALNOTRA's in tests)
            Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Drametix\\777NETA");
            foreach (string product in root.GetSubKeyNames())
                using (Microsoft.Win32.RegistryKey k = root.CreateSubKey(product + "\\" + Application.StartupPath))
                {
                    foreach (string v in new[] { "dbPath", "dbUser", "IPAddress", "IPPort", "IPCode", "OnlyPersData", "Lang" }) k.DeleteValue(v, false);
                    k.DeleteSubKeyTree("Profiles", false);
                }
        }

        MainForm NewMain()
        {
            MainForm f = new MainForm();
            f.notifyIcon.Visible = false;
            forms.Add(f);
            return f;
        }

        const string Mask23 = "_0110000000000000000000000000000000000000";

        static void Exec(string db, string sql)
        {
            using (FbConnection con = new FbConnection(TestDb.ConnectionString(db)))
            {
                con.Open();
                foreach (string s in sql.Split(';'))
                    if (s.Trim() != "") new FbCommand(s, con).ExecuteNonQuery();
            }
        }

        static bool WaitFor(Func<bool> cond, int seconds)
        {
            for (int i = 0; i < seconds * 5; i++) { if (cond()) return true; Thread.Sleep(200); Application.DoEvents(); }
            return cond();
        }

        // The master with replication on for branches 2 and 3, and the settings RPM reads.
        static string Master()
        {
            string m = TestDb.Create("rpm-master", "db/main.sql");
            Exec(m, "update sys_config set sys_config_txt_value = '1' where sys_config_name in ('FILIAL_CODE', 'USE_REPL');" +
                    "update sys_config set sys_config_txt_value = '" + Mask23 + "' where sys_config_name = 'USE_REPL_FILIALS'");
            RPM.Global.WriteToReg("dbPath", m, "");
            RPM.Global.WriteToReg("dbUser", "SYSDBA", "");
            RPM.Global.WritePassToReg("masterkey", "5");
            return m;
        }

        static string Branch(string code, string path = null)
        {
            string b = path ?? TestDb.Create("rpm-branch" + code, "db/main.sql");
            if (path == null) Exec(b, "update sys_config set sys_config_txt_value = '" + code + "' where sys_config_name = 'FILIAL_CODE'");
            string pass = "";
            RPM.Global.CryptData("masterkey", ref pass);
            RPM.Global.WriteToReg("dbPath", b, "Profiles\\" + code);
            RPM.Global.WriteToReg("dbUser", "SYSDBA", "Profiles\\" + code);
            RPM.Global.WriteToReg("dbPass", pass, "Profiles\\" + code);
            RPM.Global.WriteToReg("Used", "True", "Profiles\\" + code);
            return b;
        }

        MainForm Form()
        {
            MainForm f = NewMain();
            IntPtr h = f.lvLog.Handle;    // log rows from the workers are then queued for the UI thread
            return f;
        }

        static Thread Worker(MainForm f, string profile, AutoResetEvent stop)
        {
            Thread t = new Thread(() => f.El_ThreadExecute(f, profile, stop));
            t.Start();
            return t;
        }

        static long Count(string db, string sql) { return Convert.ToInt64(TestDb.Scalar(db, sql)); }

        [Fact]
        public void MainWindowOpensTheDatabaseAndLogs()
        {
            Master();
            MainForm f = NewMain();
            Assert.Equal(System.Data.ConnectionState.Open, MainForm.fbcon_main.State);
            Assert.True(f.lvLog.Items.Count >= 2);
            Assert.Equal(f.Text, f.notifyIcon.Text);
            MainForm.fbcon_main.Close();
        }

        [Fact]
        public void WorkersCopyTheMasterRangeThenQueuedChangesAndDeletes()
        {
            string m = Master();
            string statuses = "insert into obj_status_type (obj_status_type_id, object_type_id, obj_status_type_stflag) values (1000000000001, 1000000000005, 0);" +
                    "insert into obj_status_type (obj_status_type_id, object_type_id, obj_status_type_stflag) values (1000000000002, 1000000000005, 1);";
            Exec(m, statuses + "insert into object (object_id, object_name) values (1000000000001, 'own');" +
                    "insert into object (object_id, object_name) values (2000000000001, 'branch 2');" +
                    "insert into zone (zone_id, object_type_id, obj_status_type_id) values (1000000000003, 1000000000005, 1000000000001);" +
                    "insert into local_elog (local_elog_id, elog_note) values (1000000000011, 'e')");
            string firms = "";
            for (int i = 1; i <= 130; i++) firms += "insert into firm (firm_id, firm_name) values (" + (1000000000100L + i) + ", 'f');";
            Exec(m, firms);
            string b2 = Branch("2"), b3 = Branch("3");
            Exec(b3, statuses);
            MainForm f = Form();
            AutoResetEvent s2 = new AutoResetEvent(false), s3 = new AutoResetEvent(false);
            Thread t2 = Worker(f, "2", s2), t3 = Worker(f, "3", s3);
            try
            {
                // first sync: only the master's own id range; queued rows past one batch of 100
                Assert.True(WaitFor(() => Count(b2, "select count(*) from firm") == 130 && Count(b3, "select count(*) from firm") == 130
                    && Count(b2, "select count(*) from local_elog") == 1
                    && Count(m, "select count(*) from rpl_iu_person where rpl_iu_f2 = 0 or rpl_iu_f3 = 0") == 0, 40));
                Assert.Equal(1L, Count(b2, "select count(*) from object"));
                Assert.Equal(1L, Count(b2, "select count(*) from object where object_id = 1000000000001"));

                // later changes: a new person, a status change, a delete
                Exec(m, "insert into person (person_id, person_surname) values (1000000000009, 'P');" +
                        "update zone set obj_status_type_id = 1000000000002 where zone_id = 1000000000003;" +
                        "delete from firm where firm_id = 1000000000101");
                Assert.True(WaitFor(() => Count(b2, "select count(*) from person") == 1 && Count(b2, "select count(*) from firm") == 129
                    && Count(b2, "select count(*) from zone where obj_status_type_id = 1000000000002") == 1, 20));
                Assert.True(WaitFor(() => Count(m, "select count(*) from rpl_del where rpl_iu_f2 = 1 and rpl_iu_f3 = 1") == 1, 10));
            }
            finally
            {
                s2.Set(); s3.Set(); t2.Join(); t3.Join();
            }
            // on stop the branch copies of the master's zones are set back to the initial status
            Assert.Equal(1L, Count(b3, "select count(*) from zone where obj_status_type_id = 1000000000001"));
        }

        [Fact]
        public void ABranchThatIsDownKeepsItsQueueWhileTheOtherGetsIt()
        {
            string m = Master();
            Exec(m, "insert into firm (firm_id, firm_name) values (1000000000001, 'f')");
            string b2 = Branch("2");
            Branch("3", "localhost:/tmp/suite-tests/rpm-missing.fdb");
            MainForm f = Form();
            AutoResetEvent s2 = new AutoResetEvent(false), s3 = new AutoResetEvent(false);
            Thread t2 = Worker(f, "2", s2), t3 = Worker(f, "3", s3);
            Assert.True(t3.Join(10000));
            Assert.True(WaitFor(() => Count(b2, "select count(*) from firm") == 1, 20));
            s2.Set(); t2.Join();
            Assert.Equal(1L, Count(m, "select count(*) from rpl_iu_person where rpl_iu_f2 = 1 and rpl_iu_f3 = 0"));
        }

        [Fact]
        public void UnusedProfileStartsNoReplication()
        {
            string m = Master();
            Exec(m, "insert into firm (firm_id, firm_name) values (1000000000001, 'f')");
            string b2 = Branch("2");
            RPM.Global.WriteToReg("Used", "False", "Profiles\\2");
            Thread t = Worker(Form(), "2", new AutoResetEvent(false));
            Assert.True(t.Join(5000));
            Assert.Equal(0L, Count(b2, "select count(*) from firm"));
        }

        [Fact]
        public void CleanupDropsDeliveredEventsAndOldDeletes()
        {
            string m = Master();
            Exec(m, "insert into rpl_iu (rpl_iu_id, rpl_iu_table, rpl_iu_f2, rpl_iu_f3) values (1, 1, 1, 1);" +
                    "insert into rpl_iu (rpl_iu_id, rpl_iu_table, rpl_iu_f2, rpl_iu_f3) values (2, 1, 1, 0);" +
                    "insert into rpl_iu (rpl_iu_id, rpl_iu_table, rpl_iu_f2, rpl_iu_f3, rpl_iu_f4) values (3, 1, 1, 1, 0);" +
                    "insert into rpl_del (rpl_del_num, rpl_del_id, rpl_del_date) values (1, 5, current_date - 40);" +
                    "insert into rpl_del (rpl_del_num, rpl_del_id, rpl_del_date) values (2, 6, current_date - 31);" +
                    "insert into rpl_del (rpl_del_num, rpl_del_id, rpl_del_date) values (3, 7, current_date - 2)");
            MainForm f = NewMain();
            Thread t = new Thread(() => f.sysRepl_ThreadExecute(f));
            t.Start();
            try
            {
                Assert.True(WaitFor(() => Count(m, "select count(*) from rpl_iu") == 1 && Count(m, "select count(*) from rpl_del") == 1, 20));
                Assert.Equal(2L, Count(m, "select rpl_iu_id from rpl_iu"));
                Assert.Equal(7L, Count(m, "select rpl_del_id from rpl_del"));
            }
            finally
            {
                (Field<AutoResetEvent>(typeof(MainForm), "sysReplThreadStopEvent")).Set();
                t.Join();
                MainForm.fbcon_main.Close();
            }
        }

        [Fact]
        public void CentralStationRegistrationAndPing()
        {
            Master();
            TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
            peer.Start();
            RPM.Global.WriteToReg("IPAddress", "127.0.0.1", "");
            RPM.Global.WriteToReg("IPPort", ((IPEndPoint)peer.LocalEndpoint).Port.ToString(), "");
            RPM.Global.WriteToReg("IPCode", "RPM7", "");
            MainForm f = NewMain();
            MainForm.DataList = new System.Collections.ArrayList();
            Thread t = new Thread(() => f.SocketThreadExecute(f));
            MainForm.socketThread = t;
            t.Start();
            try
            {
                Socket s = peer.AcceptSocket();
                s.ReceiveTimeout = 10000;
                Assert.Equal(0x03, Frame(s)[2]);

                byte[] ans = new byte[64];
                object[] a = { ans, 0 };
                Call(f, "RegInSCS", a);
                ans[4] = 0x10;
                s.Send(Pack(ans, (int)a[1]));
                Assert.True(WaitFor(() => Field<bool>(f, "isRegInSCS"), 10));

                Call(f, "tPingSocket_Tick", null, EventArgs.Empty);
                byte[] ping = Frame(s);
                Assert.Equal(0x08, ping[2]);
                Assert.Equal("RPM7", System.Text.Encoding.ASCII.GetString(ping, 5, 4));

                // a link the server resets is dropped and dialled again
                s.LingerState = new LingerOption(true, 0);
                s.Close();
                Thread.Sleep(200);
                Call(f, "tPingSocket_Tick", null, EventArgs.Empty);
                Assert.True(WaitFor(() => peer.Pending(), 20));
            }
            finally
            {
                (Field<AutoResetEvent>(typeof(MainForm), "socketThreadStopEvent")).Set();
                t.Join();
                peer.Stop();
                MainForm.fbcon_main.Close();
            }
        }

        // One frame as RPM sends it: enciphered, stuffed, with its CRC; returned plain.
        static byte[] Frame(Socket s)
        {
            byte[] buf = new byte[2048];
            object[] a = { buf, s.Receive(buf) };
            Assert.True((bool)Call(typeof(MainForm), "DeCryptPocket", a));
            byte[] plain = new byte[2048];
            object[] b = { buf, a[1], plain, 0, false };
            Assert.Equal(0, (int)Call(typeof(MainForm), "Proc_0x01_0x04", b));
            object[] c = { plain, b[3], false };
            Assert.True((bool)Call(typeof(MainForm), "ProcCRC", c));
            return plain;
        }

        static byte[] Pack(byte[] frame, int len)
        {
            object[] c = { frame, len, true };
            Call(typeof(MainForm), "ProcCRC", c);
            byte[] outb = new byte[2048];
            object[] b = { frame, len, outb, 0, true };
            Call(typeof(MainForm), "Proc_0x01_0x04", b);
            object[] a = { outb, b[3] };
            Call(typeof(MainForm), "CryptPocket", a);
            byte[] r = new byte[(int)a[1]];
            Array.Copy(outb, r, r.Length);
            return r;
        }

        [Fact]
        public void StatisticsCountsAndResend()
        {
            string m = Master();
            Exec(m, "insert into firm (firm_id, firm_name) values (1000000000001, 'f');" +
                    "insert into firm (firm_id, firm_name) values (1000000000002, 'g');" +
                    "update rpl_iu_person set rpl_iu_f2 = 1 where rpl_iu_id = 1000000000001");
            MainForm f = Form();
            Stat st = new Stat();
            CheckedListBox list = Field<CheckedListBox>(st, "checkedListBoxFilial");
            list.SetItemChecked(1, true);
            Call(st, "initStatisticPerson");
            Call(st, "calcStatisticPerson");
            ListView lv = Field<ListView>(st, "lvReplInsUpdPerson");
            Assert.Equal(new[] { "2", "1", "1" }, new[] { lv.Items[0].Text, lv.Items[0].SubItems[1].Text, lv.Items[0].SubItems[2].Text });

            // resend to branch 2, synced and idle, that has lost the rows: they arrive with no other change
            string b2 = Branch("2");
            AutoResetEvent s2 = new AutoResetEvent(false);
            Thread t2 = Worker(f, "2", s2);
            try
            {
                Assert.True(WaitFor(() => Count(m, "select count(*) from rpl_iu_person where rpl_iu_f2 = 0") == 0
                    && Count(m, "select rpl_iu_f2 from rpl_chk") == 0, 40));
                Thread.Sleep(5000);   // past the one more pass that follows the reset of the check flag (a pass each 2 s)
                Exec(b2, "delete from firm");
                (Field<ComboBox>(st, "cbFilialNum")).SelectedIndex = 1;
                st.reloadThreadExecute(false, true);
                Assert.True(WaitFor(() => Count(b2, "select count(*) from firm") == 2, 30));
            }
            finally
            {
                s2.Set(); t2.Join();
            }
            MainForm.fbcon_main.Close();
        }

        [Fact]
        public void UsedBranchesAreSavedWithoutTheOwnOne()
        {
            string m = Master();
            NewMain();
            UsedFilials u = new UsedFilials();
            Call(u, "LoadUsedFilials");
            CheckedListBox list = Field<CheckedListBox>(u, "checkedListBox");
            Assert.Equal(new[] { 1, 2 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<int>(list.CheckedIndices)));
            list.SetItemChecked(0, true);
            list.SetItemChecked(39, true);
            Call(u, "bbOK_Click", null, EventArgs.Empty);
            Assert.Equal("_011" + new string('0', 36) + "1", TestDb.Scalar(m, "select sys_config_txt_value from sys_config where sys_config_name = 'USE_REPL_FILIALS'"));
            MainForm.fbcon_main.Close();
        }

        [Fact]
        public void ParamWritesSettingsAndProfiles()
        {
            Param p = new Param();
            (Field<ComboBox>(p, "cbProfile")).SelectedIndex = 4;
            (Field<TextBox>(p, "txtPrDBPath")).Text = "localhost:/tmp/b5.fdb";
            (Field<TextBox>(p, "txtPrDBPass")).Text = "secret";
            (Field<CheckBox>(p, "chPrUsed")).Checked = false;
            (Field<TextBox>(p, "txtIPCode")).Text = "RPM9";
            Call(p, "bbOK_Click", null, EventArgs.Empty);
            Assert.Equal("RPM9", RPM.Global.ReadFromReg("IPCode", "", ""));
            Assert.Equal("localhost:/tmp/b5.fdb", RPM.Global.Profiles_getParamValue("5", "dbPath"));
            Assert.Equal("secret", RPM.Global.Profiles_getCryptParamValue("5", "dbPass"));
            Assert.Equal("False", RPM.Global.Profiles_getParamValue("5", "Used"));
        }
    }
}
