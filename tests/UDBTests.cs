using System;
using System.IO;
using System.Windows.Forms;
using MBOXServer;
using Xunit;

namespace Tests
{
    // UDB: MainForm on a fresh main database (db/main.sql, version 2000); update scripts <ver>.sql written
    // into the program's folder (here the test runner's) for each test.
    public class UDBTests : IDisposable
    {
        readonly string db;
        readonly UDB.MainForm f;
        readonly string[] scripts = { "1999", "2000", "2001", "2002", "2003" };

        public UDBTests()
        {
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").Close();
            db = TestDb.Create("udb", "db/main.sql");
            Global.WriteToReg("dbPath", db, "");
            Global.WriteToReg("dbUser", "SYSDBA", "");
            Global.WritePassToReg("masterkey", "5");
            f = new UDB.MainForm();
            f.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            foreach (string s in scripts) File.Delete(Script(s));
            if (!f.IsDisposed) f.Close();
        }

        static string Script(string ver)
        {
            return Path.Combine(Application.StartupPath, ver + ".sql");
        }

        bool Logged(string text)
        {
            foreach (ListViewItem i in f.lvLog.Items) if (i.SubItems[1].Text == text) return true;
            return false;
        }

        long Ver()
        {
            return Convert.ToInt64(TestDb.Scalar(db, "select max(db_updates_ver) from db_updates"));
        }

        [Fact]
        public void ShowsTheDatabaseVersion()
        {
            Ui.Call(f, "button1_Click", null, EventArgs.Empty);
            Assert.True(Logged("Версия БД: 2000"));
        }

        [Fact]
        public void RunsTheScriptsInOrderUntilTheFirstMissingOne()
        {
            File.WriteAllText(Script("2000"), "create table t2000 (x integer);\ninsert into db_updates values (2001);\n");
            // A failing statement is logged and skipped; the rest of the file still runs.
            File.WriteAllText(Script("2001"), "insert into no_such_table values (1);\ninsert into db_updates values (2002);\n");
            File.WriteAllText(Script("2003"), "insert into db_updates values (2004);\n");
            MBOXServerTests.Answer("MessageBoxForm", DialogResult.Yes, DialogResult.No);
            Ui.Call(f, "bbExec_Click", null, EventArgs.Empty);
            Assert.Equal(2002, Ver());
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar(db, "select count(*) from t2000")));
            Assert.True(Logged("Выполнено команд (с ошибкой): 2 (1)"));
            Assert.True(Logged("Новая версия БД: 2002"));
            f.Close();
            string log = File.ReadAllText(Path.Combine(Application.StartupPath, "UDB.txt"));
            Assert.Contains("insert into no_such_table values (1)", log);
        }

        [Fact]
        public void RefusesAVersionUnder2000()
        {
            TestDb.Scalar(db, "update db_updates set db_updates_ver = 1999");
            File.WriteAllText(Script("1999"), "insert into db_updates values (2000);\n");
            MBOXServerTests.AnswerYes();
            Ui.Call(f, "bbExec_Click", null, EventArgs.Empty);
            Assert.Equal(1999, Ver());
            Assert.True(Logged("Версия БД ниже допустимой - 2000"));
        }
    }
}
