using System;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using MSE;
using Xunit;
using Global = MBOXServer.Global;

namespace Tests
{
    public class MSETests
    {
        const string Policy = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";

        static MainForm Open()
        {
            string db = TestDb.Create("mse", "db/main.sql");
            using (FbConnection con = new FbConnection(TestDb.ConnectionString(db)))
            {
                con.Open();
                new FbCommand("insert into system_users (system_users_id, system_users_nm, system_users_pass, system_users_type) values (1, 'admin', 'secret', 1)", con).ExecuteNonQuery();
            }
            Global.WriteToReg("Lang", "ru-RU");
            Global.WriteToReg("dbUser", "SYSDBA");
            Global.WriteToReg("dbPath", db);
            Global.WritePassToReg("masterkey", "5");
            return new MainForm();
        }

        static string Status(MainForm f)
        {
            return Ui.Field<Label>(f, "labelRestrictStatus").Text;
        }

        // Answers the password dialog with pass and the reboot question with reboot; returns the captions of the message boxes.
        static string Press(MainForm f, string button, string pass, DialogResult reboot)
        {
            string boxes = "";
            var t = Ui.Answer(w =>
            {
                if (w is InputPass) { Ui.Field<MaskedTextBox>(w, "txtPass").Text = pass; Ui.Click(w, DialogResult.OK); return true; }
                if (!w.GetType().Name.Contains("MessageBox")) return false;
                boxes += w.Text + ";";
                Ui.Click(w, reboot);
                return true;
            });
            Ui.Call(f, button, f, EventArgs.Empty);
            t.Stop();
            return boxes;
        }

        [Theory]
        [InlineData(1, "Включены")]
        [InlineData(0, "Выключены")]
        public void ShowsTheRestrictionStateAtStart(int flag, string shown)
        {
            Registry.CurrentUser.CreateSubKey(Policy).SetValue("RestrictRun", flag, RegistryValueKind.DWord);
            MainForm f = Open();
            Ui.Call(f, "MainForm_Shown", f, EventArgs.Empty);
            Assert.Equal(shown, Status(f));
            f.Dispose();
        }

        [Fact]
        public void ConnectsWithTheStoredPasswordAndNotWithAWrongTypedOne()
        {
            MainForm f = Open();
            Assert.Equal(System.Data.ConnectionState.Open, MainForm.fbcon.State);
            Ui.Field<MaskedTextBox>(f, "txtDBPass").Text = "wrong";
            Ui.Call(f, "buttonDB_Click", f, EventArgs.Empty);
            Assert.NotEqual(System.Data.ConnectionState.Open, MainForm.fbcon.State);
            f.Dispose();
        }

        [Fact]
        public void SetRestrictionsRewritesTheListAndTurnsTheFlagOn()
        {
            Registry.CurrentUser.CreateSubKey(Policy + @"\RestrictRun").SetValue("60", "old.exe");
            MainForm f = Open();
            string boxes = Press(f, "buttonSet_Click", "secret", DialogResult.No);
            RegistryKey list = Registry.CurrentUser.OpenSubKey(Policy + @"\RestrictRun");
            Assert.Equal(54, list.GetValueNames().Length);
            Assert.Equal("taskmgr.exe", list.GetValue("0"));
            Assert.Equal("AutoLaunch.exe", list.GetValue("23"));
            Assert.Equal("gbak.exe", list.GetValue("53"));
            Assert.Equal(1, Global.regReadRestrictRun());
            Assert.Equal("Включены", Status(f));
            Assert.Equal("Info;", boxes);
            f.Dispose();
        }

        [Fact]
        public void ClearRestrictionsTurnsTheFlagOffAndARebootAnswerClosesTheWindow()
        {
            Global.regWriteRestrictRun("1");
            Global.regWriteRestricts("0", "taskmgr.exe");
            MainForm f = Open();
            f.Show();
            Assert.Equal("Info;", Press(f, "buttonClear_Click", "secret", DialogResult.Yes));
            Assert.Equal(0, Global.regReadRestrictRun());
            Assert.Equal("taskmgr.exe", Registry.CurrentUser.OpenSubKey(Policy + @"\RestrictRun").GetValue("0"));
            Assert.True(f.IsDisposed);
        }

        [Theory]
        [InlineData("")]
        [InlineData("wrong")]
        public void AWrongOrEmptyPasswordChangesNothing(string pass)
        {
            Global.regWriteRestrictRun("1");
            MainForm f = Open();
            Assert.Equal("", Press(f, "buttonClear_Click", pass, DialogResult.Yes));
            Assert.Equal(1, Global.regReadRestrictRun());
            f.Dispose();
        }

        [Fact]
        public void ClosingSavesTheSettingsAndTheTypedPassword()
        {
            MainForm f = Open();
            Ui.Field<TextBox>(f, "txtDBPath").Text = "localhost:/tmp/other.fdb";
            Ui.Field<MaskedTextBox>(f, "txtDBPass").Text = "newpass";
            Ui.Call(f, "MainForm_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Assert.Equal("localhost:/tmp/other.fdb", Global.ReadFromReg("dbPath", ""));
            Assert.Equal("newpass", Global.ReadPassFromReg("5"));
            f.Dispose();
        }
    }
}
