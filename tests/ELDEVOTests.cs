using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELDEVO;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class ELDEVOTests : IDisposable
    {
        readonly string db;

        public ELDEVOTests()
        {
            db = TestDb.Create("eldevo", "db/main.sql");
            fMainForm.fbcon = new FbConnection(TestDb.ConnectionString(db));
            fMainForm.fbcon.Open();
        }

        public void Dispose()
        {
            fMainForm.fbcon.Close();
        }

        static void Shown(Form f)
        {
            Call(f, f.GetType().Name + "_Shown", f, EventArgs.Empty);
        }

        // Runs the action while a timer answers the modal windows it opens (message boxes, the lamp panel):
        // each is passed to inspect on every tick and closed once inspect returns true; returns their texts.
        static List<string> Modal(Action action, Func<Form, bool> inspect = null)
        {
            List<string> texts = new List<string>();
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                {
                    if (inspect != null && !inspect(f)) continue;
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    f.Close();
                }
            };
            t.Start();
            try { action(); }
            finally { t.Stop(); t.Dispose(); }
            return texts;
        }

        // Fills and saves the panel dialog as a user would; returns the messages shown.
        static List<string> SavePanel(edrefVPIU f, string name, string drv, string num)
        {
            Shown(f);
            if (name != null) Field<TextBox>(f, "tbNM").Text = name;
            Field<TextBox>(f, "tbDRIVER_CODE").Text = drv;
            Field<ComboBox>(f, "cbVPIU_NUM").Text = num;
            return Modal(delegate { Call(f, "SaveData"); });
        }

        string AddPanel(string name, string drv, string num)
        {
            edrefVPIU f = new edrefVPIU();
            f.ACTION = "Add";
            Assert.Empty(SavePanel(f, name, drv, num));
            return f.UID;
        }

        [Fact]
        public void PanelIsAddedWithItsLampsAndEdited()
        {
            string id = AddPanel(" Пульт 1 ", "DRV1", "10");
            Assert.Equal("Пульт 1|2100000A00000000|ELDEVO1|DRV1",
                TestDb.Scalar(db, "select vpiu_nm || '|' || vpiu_equ_code || '|' || vpiu_tcp_code || '|' || vpiu_drv_tcp_code from vpiu where vpiu_id = " + id));
            Assert.Equal(224L, TestDb.Scalar(db, "select count(*) from vpiu_ind where vpiu_id = " + id));
            Assert.Equal(10L, TestDb.Scalar(db, "select count(*) from vpiu_sys_ind where vpiu_id = " + id));

            edrefVPIU e = new edrefVPIU();
            e.ACTION = "Edit";
            e.UID = id;
            Assert.Empty(SavePanel(e, null, "DRV1", "11"));
            Assert.Equal("Пульт 1|2100000B00000000", TestDb.Scalar(db, "select vpiu_nm || '|' || vpiu_equ_code from vpiu where vpiu_id = " + id));
        }

        [Theory]
        [InlineData("1", "2100000100000000")]
        [InlineData("255", "210000FF00000000")]
        public void EquipmentCodeCarriesTheNumberInHex(string num, string code)
        {
            string id = AddPanel("П", "DRV1", num);
            Assert.Equal(code, TestDb.Scalar(db, "select vpiu_equ_code from vpiu where vpiu_id = " + id));
        }

        [Fact]
        public void TakenAddressesAreRefused()
        {
            string id = AddPanel("П1", "DRV1", "10");
            AddPanel("П2", "DRV2", "10");
            TestDb.Scalar(db, "insert into el_object (el_object_id, el_object_name, equipment_code, el_object_tcp_code) values (5, 'Прибор', '2100000C00000000', 'DRV1')");

            edrefVPIU f = new edrefVPIU();
            f.ACTION = "Add";
            Assert.Equal(new[] { ELDEVO.Properties.Resources.ExistsVPIUAddr }, SavePanel(f, "П3", "DRV1", "10"));
            Assert.Equal(new[] { ELDEVO.Properties.Resources.ExistsDevAddr }, SavePanel(f, "П3", "DRV1", "12"));
            Assert.Equal("0", f.UID);
            Assert.Equal(2L, TestDb.Scalar(db, "select count(*) from vpiu"));

            edrefVPIU e = new edrefVPIU();
            e.ACTION = "Edit";
            e.UID = id;
            Assert.Equal(new[] { ELDEVO.Properties.Resources.ExistsDevAddr }, SavePanel(e, null, "DRV1", "12"));
            Assert.Equal(new[] { ELDEVO.Properties.Resources.ExistsVPIUAddr }, SavePanel(e, null, "DRV2", "10"));
            Assert.Empty(SavePanel(e, null, "DRV1", "10"));
        }

        [Fact]
        public void NewPanelNeedsNameAndDriverCode()
        {
            edrefVPIU f = new edrefVPIU();
            f.ACTION = "Add";
            Assert.Equal(new[] { ELDEVO.Properties.Resources.IncorrectVPIUName }, SavePanel(f, "  ", "DRV1", "1"));
            Assert.Equal(new[] { ELDEVO.Properties.Resources.IncorrectDriverCode }, SavePanel(f, "П", " ", "1"));
            Assert.Equal(0L, TestDb.Scalar(db, "select count(*) from vpiu"));
        }

        [Fact]
        public void LampGetsNameObjectsAndZones()
        {
            string vpiu = AddPanel("П", "DRV1", "1");
            string ind = TestDb.Scalar(db, "select vpiu_ind_id from vpiu_ind where vpiu_ind_num = 5 and vpiu_id = " + vpiu).ToString();
            TestDb.Scalar(db, "insert into el_object (el_object_id, el_object_name, equipment_code, vpiu_ind_id) values (901, 'Дверь', '0100000100000000', " + ind + ")");
            TestDb.Scalar(db, "insert into el_object (el_object_id, el_object_name, equipment_code) values (902, 'Окно', '0100000200000000')");
            TestDb.Scalar(db, "insert into zone (zone_id, zone_name, equipment_code) values (903, 'Зона 1', '0200000100000000')");

            edrefVPIU_IND f = new edrefVPIU_IND();
            f.ACTION = "Edit";
            f.UID = ind;
            ListView sel = Field<ListView>(f, "listViewSelElObj"), unsel = Field<ListView>(f, "listViewUnSelElObj");
            ListView unselZone = Field<ListView>(f, "listViewUnSelZone");
            // Mono keeps a list's selection only once the list has its handle.
            IntPtr h = sel.Handle; h = unsel.Handle; h = unselZone.Handle;
            Shown(f);
            Assert.Equal("Дверь", sel.Items[0].Text);
            Assert.Equal("Индикатор 5", Field<TextBox>(f, "tbNM").Text);

            Field<TextBox>(f, "tbNM").Text = "Вход";
            unsel.Items[0].Selected = true;
            Call(f, "bbSelElObj_Click", f, EventArgs.Empty);
            sel.Items[0].Selected = true;
            sel.Items[1].Selected = false;
            Call(f, "bbUnSelElObj_Click", f, EventArgs.Empty);
            unselZone.Items[0].Selected = true;
            Call(f, "bbSelZone_Click", f, EventArgs.Empty);
            Assert.Empty(Modal(delegate { Call(f, "SaveData"); }));

            Assert.Equal("Вход", TestDb.Scalar(db, "select vpiu_ind_nm from vpiu_ind where vpiu_ind_id = " + ind));
            Assert.Equal("902", TestDb.Scalar(db, "select list(el_object_id) from el_object where vpiu_ind_id = " + ind).ToString());
            Assert.Equal("903", TestDb.Scalar(db, "select list(zone_id) from zone where vpiu_ind_id = " + ind).ToString());
        }

        static Color Pixel(Form f, string name)
        {
            return ((Bitmap)((PictureBox)f.Controls[name]).Image).GetPixel(8, 8);
        }

        static List<string> SaveKey(edrefVPIU_KEYS f, string num, string drvCode)
        {
            Shown(f);
            Field<ComboBox>(f, "cbKeyNum").Text = num;
            Field<TextBox>(f, "tbKeyScrDrvCode").Text = drvCode;
            return Modal(delegate { Call(f, "SaveData"); });
        }

        [Fact]
        public void ButtonsAreAddedAndEditedWithoutDuplicateNumbers()
        {
            string p1 = AddPanel("П1", "DRV1", "1"), p2 = AddPanel("П2", "DRV1", "2");
            edrefVPIU_KEYS a = new edrefVPIU_KEYS();
            a.VPIUID = p1;
            a.ACTION = "Add";
            Assert.Empty(SaveKey(a, "3", " AB12 "));
            Assert.Equal("3|AB12|" + p1, TestDb.Scalar(db, "select vpiu_keys_num || '|' || vpiu_keys_scr_drv_code || '|' || vpiu_id from vpiu_keys where vpiu_keys_id = " + a.UID));

            edrefVPIU_KEYS b = new edrefVPIU_KEYS();
            b.VPIUID = p1;
            b.ACTION = "Add";
            Assert.Equal(new[] { ELDEVO.Properties.Resources.IncorrectDriverCode }, SaveKey(b, "4", "AB1"));
            Assert.Equal(new[] { ELDEVO.Properties.Resources.VPIUButtonExist }, SaveKey(b, "3", "AB12"));
            b.VPIUID = p2;
            Assert.Empty(SaveKey(b, "4", "CD34"));

            edrefVPIU_KEYS c = new edrefVPIU_KEYS();
            c.VPIUID = p2;
            c.ACTION = "Add";
            Assert.Empty(SaveKey(c, "5", "GH78"));

            // Editing refuses a number of another button on the same panel, not one of another panel.
            edrefVPIU_KEYS e = new edrefVPIU_KEYS();
            e.UID = b.UID;
            e.ACTION = "Edit";
            Assert.Equal(new[] { ELDEVO.Properties.Resources.VPIUButtonExist }, SaveKey(e, "5", "CD34"));
            Assert.Empty(SaveKey(e, "3", "EF56"));
            Assert.Equal("3|EF56", TestDb.Scalar(db, "select vpiu_keys_num || '|' || vpiu_keys_scr_drv_code from vpiu_keys where vpiu_keys_id = " + b.UID));
            Assert.Equal(3L, TestDb.Scalar(db, "select count(*) from vpiu_keys"));
        }

        [Fact]
        public void MainFormListsPanelsAndLampPanelShowsTheirStates()
        {
            string vpiu = AddPanel("Пульт", "DRV1", "1");
            string ind = TestDb.Scalar(db, "select vpiu_ind_id from vpiu_ind where vpiu_ind_num = 3 and vpiu_id = " + vpiu).ToString();
            TestDb.Scalar(db, "update vpiu_ind set vpiu_ind_nm = 'Вход' where vpiu_ind_id = " + ind);
            TestDb.Scalar(db, "insert into vpiu_stat (vpiu_stat_id, vpiu_id, stat, ind, color) values (1, " + vpiu + ", 7, 1, 2)");
            TestDb.Scalar(db, "insert into el_object (el_object_id, el_object_name, obj_status_type_id, vpiu_ind_id) values (901, 'Дверь', 7, " + ind + ")");
            TestDb.Scalar(db, "update vpiu_sys_ind set ind = 1, vpiu_sys_ind_nm = 'Отказ ВПИУ' where vpiu_sys_ind_num = 2");

            MBOXServer.Global.WriteToReg("dbPath", db, "");
            MBOXServer.Global.WriteToReg("dbUser", "SYSDBA", "");
            MBOXServer.Global.WritePassToReg("masterkey", "5");
            fMainForm.fbcon.Close();
            fMainForm main = new fMainForm();
            Shown(main);
            Assert.Equal("Пульт", Field<ListView>(main, "lvVPIU").Items[0].Text);
            Assert.Equal(224, fMainForm.vpiuArrayList[0].vpiuLedCount);

            Color lamp = Color.Empty, sysLamp = Color.Empty, offLamp = Color.Empty, red = Color.Empty, off = Color.Empty;
            string tip = null, sysName = null;
            int ticks = 0;
            Modal(delegate { new VPIUDetails().ShowForm(vpiu, "Пульт"); }, delegate (Form f)
            {
                red = ((Bitmap)Field<ImageList>(f, "ilVPIUDetail").Images[3]).GetPixel(8, 8);
                off = ((Bitmap)Field<ImageList>(f, "ilVPIUDetail").Images[2]).GetPixel(8, 8);
                lamp = Pixel(f, "Image3");
                offLamp = Pixel(f, "Image4");
                sysLamp = Pixel(f, "SysImage2");
                tip = Field<ToolTip>(f, "toolTip").GetToolTip(f.Controls["Image3"]);
                sysName = f.Controls["SysLabel2"].Text;
                return ++ticks == 4;
            });
            Assert.Equal(red.ToArgb(), lamp.ToArgb());
            Assert.Equal(off.ToArgb(), offLamp.ToArgb());
            Assert.Equal(red.ToArgb(), sysLamp.ToArgb());
            Assert.Equal("Вход", tip);
            Assert.Equal("Отказ ВПИУ", sysName);
            Call(main, "fMainForm_FormClosing", main, new FormClosingEventArgs(CloseReason.UserClosing, false));
        }

        [Fact]
        public void TheDefaultPathShowsTheConnectionErrorAndTheWindowOpens()
        {
            // the path read when no settings are stored (a start from AutoLaunch on a fresh $HOME): refused by the connection string
            MBOXServer.Global.WriteToReg("dbPath", @"c:\Program files\taltelix\777NETA.FDB", "");
            fMainForm.fbcon.Close();
            fMainForm main = null;
            List<string> shown = Modal(delegate { main = new fMainForm(); });
            Assert.Contains(@"c:\Program files\taltelix\777NETA.FDB", Assert.Single(shown));
            main.Show();
            Assert.True(main.Visible);
            main.Close();
        }

        [Fact]
        public void LampDialogKeepsColumnWidths()
        {
            edrefVPIU_IND f = new edrefVPIU_IND();
            Field<ListView>(f, "listViewSelZone").Columns[1].Width = 77;
            Call(f, "edrefVPIU_IND_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false));
            edrefVPIU_IND g = new edrefVPIU_IND();
            Shown(g);
            Assert.Equal(77, Field<ListView>(g, "listViewSelZone").Columns[1].Width);
            Assert.NotEqual(77, Field<ListView>(g, "listViewSelElObj").Columns[1].Width);
        }
    }
}
