using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using Xunit;
using static Tests.Ui;
using ALBETRA;
using Global = VALNOTRA.Global;

namespace Tests
{
    // ALBETRA: the main window's database connection and the settings dialog Param.
    public class ALBETRATests : IDisposable
    {
        readonly string db;
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;

        public ALBETRATests()
        {
            db = TestDb.Create("albetra", "db/main.sql");
            ClearSettings();
            Global.WriteToReg("dbPath", db, "");
            Global.WriteToReg("dbUser", "SYSDBA", "");
            Global.WriteToReg("Lang", "ru-RU", "");
            Global.WritePassToReg("masterkey", MainForm.APP_TYPE);
            MainForm.fbcon = new FbConnection(TestDb.ConnectionString(db));
        }

        // The settings key is shared with other parts' tests: leave it as found. Without an entry
        // assembly (tests run in their own AppDomain) Global's ProductName is that of its caller, VALNOTRA.
        static void ClearSettings()
        {
            string product = Assembly.GetEntryAssembly() != null ? Application.ProductName : typeof(Global).Assembly.EntryPoint.DeclaringType.Namespace;
            RegistryKey k = Registry.CurrentUser.CreateSubKey("Software\\Drametix\\777NETA\\" + product + "\\" + Application.StartupPath);
            foreach (string n in new string[] { "IPAddress", "IPPort", "IPCode", "DrvCodes", "IntervalReloadKeysAutoMode", "KeysBegin", "KeysEnd", "Lang" })
                k.DeleteValue(n, false);
        }

        public void Dispose()
        {
            ClearSettings();
            MainForm.fbcon.Close();
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }

        [Fact]
        public void MainWindowConnectsToTheMainDatabase()
        {
            using (MainForm f = new MainForm())
            {
                Assert.Equal(ConnectionState.Open, MainForm.fbcon.State);
                Assert.StartsWith("Соединение с БД установлено", f.lvLog.Items[0].SubItems[1].Text);
            }
        }

        [Fact]
        public void SettingsLoadDefaultsAndOkSavesThemForTheNextStart()
        {
            Param p = new Param();
            Assert.Equal("127.0.0.1", Field<TextBox>(p, "txtIPAddr").Text);
            Assert.Equal("1050", Field<TextBox>(p, "txtIPPort").Text);
            Assert.Equal("ALBETRA1", Field<TextBox>(p, "txtIPCode").Text);
            Assert.Equal("'DRV1','CLN1'", Field<TextBox>(p, "txtDrvCodes").Text);
            Assert.Equal("1", Field<TextBox>(p, "tbIntervalReloadKeysAutoMode").Text);
            Assert.Equal(db, Field<TextBox>(p, "txtDBPath").Text);
            Assert.Equal("ru-RU", Field<ComboBox>(p, "cbLang").Text);
            Assert.Equal(TimeSpan.Zero, Field<DateTimePicker>(p, "dateTimePickerKeysBegin").Value.TimeOfDay);

            Field<TextBox>(p, "txtIPCode").Text = "ALB2";
            Field<TextBox>(p, "tbIntervalReloadKeysAutoMode").Text = " 5 ";
            Field<DateTimePicker>(p, "dateTimePickerKeysBegin").Value = DateTime.Today.AddHours(8.5);
            Field<DateTimePicker>(p, "dateTimePickerKeysEnd").Value = DateTime.Today.AddHours(17.75);
            Field<MaskedTextBox>(p, "txtDBPass").Text = "secret";
            Field<ComboBox>(p, "cbLang").Text = "en-US";
            Call(p, "button1_Click_1", null, EventArgs.Empty);   // fbcon is closed: the codes go unchecked
            Assert.Equal("secret", Global.ReadPassFromReg(MainForm.APP_TYPE, ""));
            Assert.Equal("5", Global.ReadFromReg("IntervalReloadKeysAutoMode", "", ""));
            Assert.Equal("08:30", Global.ReadFromReg("KeysBegin", "", ""));

            // the next start runs under the newly chosen language
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            p = new Param();
            Assert.Equal("ALB2", Field<TextBox>(p, "txtIPCode").Text);
            Assert.Equal("en-US", Field<ComboBox>(p, "cbLang").Text);
            Assert.Equal(new TimeSpan(8, 30, 0), Field<DateTimePicker>(p, "dateTimePickerKeysBegin").Value.TimeOfDay);
            Assert.Equal(new TimeSpan(17, 45, 0), Field<DateTimePicker>(p, "dateTimePickerKeysEnd").Value.TimeOfDay);
        }

        [Theory]
        [InlineData("65000", false)]
        [InlineData("", false)]
        [InlineData("65001", true)]
        [InlineData("12ab", true)]
        public void PortAboveLimitOrNotANumberIsRefused(string port, bool refused)
        {
            Param p = new Param();
            TextBox t = Field<TextBox>(p, "txtIPPort");
            t.Text = port;
            CancelEventArgs e = new CancelEventArgs();
            Call(p, "tbIPPort_Validating", t, e);
            Assert.Equal(refused, e.Cancel);
            Assert.Equal(refused, Field<ErrorProvider>(p, "errMain").GetError(t) != "");
        }

        [Theory]
        [InlineData("11", 0, 1)]
        [InlineData("-1", 0, 1)]
        [InlineData("x", 0, 1)]
        [InlineData("3", 2, 1)]
        public void OkSavesNothingOnBadIntervalOrKeysWindow(string interval, int beginHour, int endHour)
        {
            Param p = new Param();
            Field<TextBox>(p, "txtIPCode").Text = "NOTSAVED";
            Field<TextBox>(p, "tbIntervalReloadKeysAutoMode").Text = interval;
            Field<DateTimePicker>(p, "dateTimePickerKeysBegin").Value = DateTime.Today.AddHours(beginHour);
            Field<DateTimePicker>(p, "dateTimePickerKeysEnd").Value = DateTime.Today.AddHours(endHour);
            Call(p, "button1_Click_1", null, EventArgs.Empty);
            Assert.Equal("", Global.ReadFromReg("IPCode", "", ""));
            Assert.Equal(interval == "3" ? "3" : "", Field<TextBox>(p, "tbIntervalReloadKeysAutoMode").Text);
        }

        [Theory]
        [InlineData("'DRV1', 'NONE2'", true)]
        [InlineData("'NONE1'", false)]
        public void DriverCodesAreCheckedAgainstElObject(string codes, bool found)
        {
            MainForm.fbcon.Open();
            new FbCommand("insert into el_object (el_object_id, el_object_tcp_code) values (1, 'DRV1')", MainForm.fbcon).ExecuteNonQuery();
            Param p = new Param();
            Field<TextBox>(p, "txtDrvCodes").Text = codes;
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();   // closes the "not found" message
            closer.Interval = 300;
            closer.Tick += delegate { foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) if (f != p) f.Close(); };
            closer.Start();
            Assert.Equal(found, (bool)Call(p, "checkDrvCodes"));
            closer.Stop();
        }

        [Fact]
        public void ALoneCopyFindsNoRunningInstance()
        {
            MethodInfo m = typeof(MainForm).Assembly.GetType("ALBETRA.Program").GetMethod("RunningInstance");
            Assert.Null(m.Invoke(null, null));
        }
    }
}
