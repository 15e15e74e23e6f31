using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using VALNOTRA;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class VALNOTRATests
    {
        static readonly string Shablons = Path.Combine(TestDb.Root, "VALNOTRA", "VALNOTRA_Shablons.xml");

        // Answers the next modal windows (dialogs or message boxes) in turn while the code under test waits in them.
        static void Answer(Action<Form> fill, params DialogResult[] results)
        {
            Timer t = new Timer();
            int n = 0;
            Form last = null;
            t.Interval = 200;
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x != last);
                if (f == null) return;
                if (n == 0 && fill != null) fill(f);
                f.DialogResult = results[n++];
                last = f;
                if (n == results.Length) t.Stop();
            };
            t.Start();
        }

        // Stops the form's socket, database and status threads (as its closing does) and disposes it.
        internal static void Done(MainForm f)
        {
            foreach (string e in new[] { "socketThreadStopEvent", "dbThreadStopEvent", "updateThreadStopEvent" })
                ((System.Threading.AutoResetEvent)typeof(MainForm).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Set();
            for (int i = 0; i < 100 && MainForm.socketThread != null; i++) System.Threading.Thread.Sleep(100);
            f.Dispose();
        }

        static string Template(string nodeType, string subType)
        {
            XmlDocument x = new XmlDocument();
            x.Load(Shablons);
            return x.SelectSingleNode("/Shablons/Node[@NodeType='" + nodeType + "' and @NodeSubType='" + subType + "']").OuterXml;
        }

        static MainForm NewForm(string db)
        {
            VALNOTRA.Global.WriteToReg("dbPath", db, "");
            VALNOTRA.Global.WriteToReg("dbUser", "SYSDBA", "");
            VALNOTRA.Global.WritePassToReg("masterkey", "5");
            MainForm f = new MainForm();
            f.Show();
            return f;
        }

        static string NewScript(MainForm f)
        {
            string file = Path.Combine(Path.GetTempPath(), "valnotra-" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.True(f.newScriptFile(file));
            return file;
        }

        internal static string Attr(string file, string xpath)
        {
            XmlDocument x = new XmlDocument();
            x.Load(file);
            XmlNode n = x.SelectSingleNode(xpath);
            return n == null ? null : n.Value;
        }

        static MainForm formWithScript(out string file, out TreeView tv)
        {
            MainForm f = NewForm(TestDb.Create("valnotra", "db/main.sql"));
            file = NewScript(f);
            tv = Field<TreeView>(f, "tvScript");
            return f;
        }

        [Fact]
        public void NewLoadRefreshAndAutoRun()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            Assert.Equal(file, MainForm.currentDocName);
            Assert.Equal(0, tv.Nodes.Count);

            File.WriteAllText(file, File.ReadAllText(file).Replace("</Scripts>", "<Node ID=\"3\" NodeType=\"Event\" NodeSubType=\"3\" Value=\"E\" ImageIndex=\"5\"><Param ID=\"4\" Name=\"P\" Value=\"1\" CaptionValue=\"один\" /></Node></Scripts>"));
            Call(f, "nRefreshScriptFile_Click", null, EventArgs.Empty);
            Assert.Equal("P: один", tv.Nodes[0].Nodes[0].Text);

            VALNOTRA.Global.WriteToReg("ScriptAutoRun", file, "");
            Call(f, "tAutoLaunchScript_Tick", null, EventArgs.Empty);
            for (int i = 0; i < 50 && !Field<bool>(f, "isRuningScript"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            Assert.True(Field<bool>(f, "isRuningScript"));
            Call(f, "tsbStopRunScript_Click", null, EventArgs.Empty);
            for (int i = 0; i < 100 && MainForm.runScriptThread != null; i++) System.Threading.Thread.Sleep(100);
            Assert.Null(MainForm.runScriptThread);
            VALNOTRA.Global.WriteToReg("ScriptAutoRun", "", "");
            Done(f);
        }

        [Fact]
        public void AddMoveDisableEnableDelete()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            Assert.True(f.addNodeFromShablon(Template("Event", "2")));
            Assert.True(f.addNodeFromShablon(Template("Command", "1")));
            Assert.Equal("1", Attr(file, "/Scripts/Node[1]/@ID"));
            Assert.Equal("3", Attr(file, "/Scripts/Node[1]/Param[2]/@ID"));
            Assert.Equal("4", Attr(file, "/Scripts/Node[2]/@ID"));

            // The last node cannot go down; the first cannot go up.
            tv.SelectedNode = tv.Nodes[1];
            f.treeNodeDown();
            Assert.Equal("4", Attr(file, "/Scripts/Node[2]/@ID"));
            f.treeNodeUp();
            Assert.Equal("4", Attr(file, "/Scripts/Node[1]/@ID"));
            f.treeNodeUp();
            Assert.Equal("4", Attr(file, "/Scripts/Node[1]/@ID"));
            Assert.Equal("4", tv.Nodes[0].Tag);

            Call(f, "disableElementToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("8", Attr(file, "/Scripts/Node[@ID='4']/@ImageIndex"));
            Call(f, "enableElementToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("7", Attr(file, "/Scripts/Node[@ID='4']/@ImageIndex"));

            Answer(null, DialogResult.Yes);
            f.treeNodeDelete();
            Assert.Null(Attr(file, "/Scripts/Node[@ID='4']/@ID"));
            Assert.Equal(1, tv.Nodes.Count);
            Done(f);
        }

        [Fact]
        public void AttributesByIdAndParameterForms()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            f.addNodeFromShablon(Template("Event", "2"));
            Assert.Equal("Время", f.getAttribute(2, "Name"));
            Assert.Equal("", f.getAttribute(99, "Name"));
            Assert.True(f.setAttribute(3, "Value", "5"));
            Assert.False(f.setAttribute(99, "Value", "5"));
            Assert.Equal("5", Attr(file, "//*[@ID='3']/@Value"));

            System.Xml.XPath.XPathNodeIterator it = new System.Xml.XPath.XPathDocument(file).CreateNavigator().Select("/Scripts/Node");
            it.MoveNext();
            Assert.Equal("5", f.getParamAttribute(it, "2", "Value"));
            Assert.Equal("TIME", f.getParamAttribute("1", "1", "RefType"));
            bool exists = true;
            Assert.Equal("", f.getParamAttribute("1", "3", "Value", ref exists));
            Assert.False(exists);
            Assert.Equal("0", f.getParamAttribute("1", "1", "Value", ref exists));
            Assert.True(exists);
            Done(f);
        }

        static void edit(MainForm f, TreeView tv, int paramIndex, Action<Form> fill, DialogResult result)
        {
            tv.SelectedNode = tv.Nodes[0].Nodes[paramIndex];
            Answer(fill, result);
            Call(f, "bbSelectClick");
        }

        static void setControl(Form d, string name, string prop, object value)
        {
            object c = d.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
            c.GetType().GetProperty(prop).SetValue(c, value);
        }

        static void check(Form d, params int[] items)
        {
            CheckedListBox l = (CheckedListBox)d.GetType().GetField("clbValues", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
            foreach (int i in items) l.SetItemChecked(i, true);
        }

        [Fact]
        public void EditParametersThroughTheirDialogs()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            f.addNodeFromShablon(Template("Command", "4"));
            edit(f, tv, 1, d => setControl(d, "tbValue", "Text", "12"), DialogResult.OK);
            Assert.Equal("12", Attr(file, "//*[@ID='3']/@Value"));
            edit(f, tv, 2, d => setControl(d, "tbValue", "Text", "0A0B0C0D0E0F10"), DialogResult.OK);
            Assert.Equal("0A0B0C0D0E0F10", Attr(file, "//*[@ID='4']/@CaptionValue"));
            edit(f, tv, 1, d => setControl(d, "tbValue", "Text", "77"), DialogResult.Cancel);
            Assert.Equal("12", Attr(file, "//*[@ID='3']/@Value"));

            f.addNodeFromShablon(Template("Command", "5"));
            tv.SelectedNode = tv.Nodes[1];
            tv.Nodes.RemoveAt(0);
            edit(f, tv, 1, d => check(d, 2), DialogResult.OK);
            Assert.Equal("2", Attr(file, "//*[@ID='7']/@Value"));
            Assert.Equal("Разблокировать", Attr(file, "//*[@ID='7']/@CaptionValue"));

            f.addNodeFromShablon(Template("Event", "2"));
            tv.Nodes.RemoveAt(0);
            tv.Nodes.RemoveAt(0);
            // The template's 127 (every day) comes checked; Sunday is bit 0.
            edit(f, tv, 1, d => { CheckedListBox l = (CheckedListBox)d.GetType().GetField("clbValues", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d); for (int i = 0; i < 7; i++) l.SetItemChecked(i, i == 0 || i == 1 || i == 6); }, DialogResult.OK);
            Assert.Equal("67", Attr(file, "//*[@ID='10']/@Value"));
            edit(f, tv, 0, d => setControl(d, "dtpValue", "Value", DateTime.Today.AddHours(8.5)), DialogResult.OK);
            Assert.Equal("08:30", Attr(file, "//*[@ID='9']/@Value"));
            Assert.Equal(DateTime.Today.AddDays(-1), Convert.ToDateTime(Attr(file, "//*[@ID='8']/@LastRunValue")).Date);
            Done(f);
        }

        [Fact]
        public void FindWrapsAroundAndJumpsToId()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            f.addNodeFromShablon(Template("Command", "1"));
            f.addNodeFromShablon(Template("Command", "1"));
            TextBox find = Field<TextBox>(f, "textBoxFind");
            find.Text = "пауза";
            string[] seen = new string[5];
            for (int i = 0; i < 5; i++) { Call(f, "buttonFind_Click", null, EventArgs.Empty); seen[i] = tv.SelectedNode.Tag.ToString(); }
            Assert.Equal(new[] { "1", "2", "3", "4", "1" }, seen);
            find.Text = "#4";
            Call(f, "buttonFind_Click", null, EventArgs.Empty);
            Assert.Equal("4", tv.SelectedNode.Tag);
            Done(f);
        }

        [Fact]
        public void SettingsMinimiseAndCounters()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            Param p = new Param();
            setControl(p, "txtIPPort", "Text", "1051");
            setControl(p, "txtScriptAutoRun", "Text", "/tmp/x.xml");
            Call(p, "bbOK_Click", null, EventArgs.Empty);
            Assert.Equal("1051", VALNOTRA.Global.ReadFromReg("IPPort", "", ""));
            Assert.Equal("/tmp/x.xml", VALNOTRA.Global.ReadFromReg("ScriptAutoRun", "", ""));
            VALNOTRA.Global.WriteToReg("ScriptAutoRun", "", "");
            new About().Dispose();

            Call(f, "timerMinimized_Tick", null, EventArgs.Empty);
            // (Without a window manager Mono keeps reporting Normal; the timer's one-shot rule is what is checked.)
            Assert.False(Field<Timer>(f, "timerMinimize").Enabled);

            Call(f, "resetStatusToolStripMenuItem_Click", null, EventArgs.Empty);
            f.ToLog("x", "e");
            f.ToLog("y", "W");
            Assert.Equal(1, Field<int>(f, "globalWarningsCount"));
            Call(f, "resetStatusToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(0, Field<int>(f, "globalErrorsCount") + Field<int>(f, "globalWarningsCount"));
            Done(f);
        }

        // Part 2: objects, check, runner and the SS frames.

        static string ObjectsDb()
        {
            string db = TestDb.Create("valnotra", "db/main.sql");
            foreach (string sql in new[] {
                "insert into object_type (object_type_id, object_type_numcode, object_type_name) values (1000000000001, 1, 'Объект')",
                "insert into object_type (object_type_id, object_type_numcode, object_type_name, object_type_isobj) values (1000000000009, 9, 'Прибор', 1)",
                "insert into object_type (object_type_id, object_type_numcode, object_type_name) values (1000000000003, 3, 'Зона')",
                "insert into object (object_id, object_name, object_type_id, equipment_code) values (1000000000100, 'Объект 1', 1000000000001, '0000000000000000')",
                "insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, object_id) values (1000000000200, 'Прибор 1', 'DRV1', '0000000100000000', 1000000000009, 1000000000100)",
                "insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, object_id, el_object_del_fl) values (1000000000201, 'Прибор старый', 'DRV1', '0000000200000000', 1000000000009, 1000000000100, 1)",
                "insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, object_id) values (1000000000202, 'Прибор новый', 'DRV1', '0000000200000000', 1000000000009, 1000000000100)",
                "insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, object_id, el_object_del_fl) values (1000000000203, 'Прибор снятый', 'DRV1', '0000000300000000', 1000000000009, 1000000000100, 1)",
                "insert into zone (zone_id, zone_name, zone_tcp_code, equipment_code, object_type_id) values (1000000000300, 'Зона 1', 'DRV1', '0000000100000001', 1000000000003)",
                "insert into obj_status_type (obj_status_type_id, object_type_id, obj_status_type_nm, obj_status_type_stflag, obj_status_type_code) values (1000000000401, 1000000000009, 'Не норма', 0, '51')",
                "insert into obj_status_type (obj_status_type_id, object_type_id, obj_status_type_nm, obj_status_type_stflag, obj_status_type_code) values (1000000000402, 1000000000009, 'Норма', 1, '52')",
                "insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (1000000000777, 'Тест', 777)",
                "insert into elog_type_gr (elog_type_gr_id, elog_type_gr_name, elog_type_gr_numcode) values (1000000000888, 'Группа', 1)",
                "insert into local_elog (local_elog_id, elog_type_id) values (1000000900005, 1000000000777)" })
                TestDb.Scalar(db, sql);
            return db;
        }

        internal static MainForm formWithObjects(string xml, out string file, out TreeView tv)
        {
            MainForm f = NewForm(ObjectsDb());
            file = NewScript(f);
            File.WriteAllText(file, "<Scripts>" + xml + "</Scripts>");
            Assert.True(f.loadScriptFile(file));
            tv = Field<TreeView>(f, "tvScript");
            return f;
        }

        [Fact]
        public void ReferencePickerListsEveryKindFromTheCaches()
        {
            string file; TreeView tv;
            MainForm f = formWithObjects("<Node ID=\"1\" NodeType=\"Command\" NodeSubType=\"2\" Value=\"C\"><Param ID=\"2\" Name=\"Реле\" RefType=\"EL_OBJECTS_1\" Value=\"\" /></Node>", out file, out tv);
            Assert.Equal(4, MainForm.ObjRecs.Length);
            string[] kinds = { "EL_OBJECTS_1", "ELOG_TYPE", "DIRECTION", "ZONES_DIRECTIONS_BIRUZA", "DEVICES", "ZONES_DIRECTIONS", "ELOG_TYPE_GR", "DEV_KSO_BIRUZA", "DEV_VPIU", "DEV_BIRUZA", "RELAY_NETA", "ZONES_NETA", "ZONES_777", "DEV_KSD_KSO", "DEV_KSD", "RELAY_AB4_SZU", "RELAY_AIU", "ALL_ELEMENTS", "OBJ_STATUS_TYPE" };
            foreach (string kind in kinds)
            {
                int count = -1;
                string ids = "", names = "", hidden = "";
                Answer(d =>
                {
                    count = d is selRef ? Field<TreeView>(d, "tvUnSel").Nodes.Count : -2;
                    hidden = string.Join(" ", d.Controls.Cast<Control>().Where(c => !d.ClientRectangle.Contains(c.Bounds)).Select(c => c.Name));
                }, DialogResult.Cancel);
                new selRef().EditFormShow("", "", ref ids, ref names, kind, kind);
                Assert.True(count > 0, kind);
                Assert.Equal("", hidden);   // every control in view at the first size (420 x 300)
            }

            tv.SelectedNode = tv.Nodes[0].Nodes[0];
            Answer(d =>
            {
                TreeNode n = VALNOTRA.Global.SearchNode2("1000000000200", Field<TreeView>(d, "tvUnSel").Nodes[0]);
                n.Checked = true;
                Call(d, "bbSel_Click", null, EventArgs.Empty);
                Call(d, "bbOK_Click", null, EventArgs.Empty);
            }, DialogResult.OK);
            Call(f, "bbSelectClick");
            Assert.Equal("1000000000200", Attr(file, "//*[@ID='2']/@Value"));
            Assert.StartsWith("Прибор 1", Attr(file, "//*[@ID='2']/@CaptionValue"));

            // DEVICES hands back quoted equipment-code prefixes; reopened with them it lists the device and gives them back
            string devIds = "", devNames = "";
            Answer(d => Call(d, "bbOK_Click", null, EventArgs.Empty), DialogResult.OK);
            Assert.True(new selRef().EditFormShow("'00000001'", "", ref devIds, ref devNames, "DEVICES", "DEVICES"));
            Assert.Equal("'00000001'", devIds);
            Assert.Equal("Прибор 1", devNames);
            Done(f);
        }

        [Fact]
        public void CheckReplacesDeletedObjectsByTheirLiveCounterpart()
        {
            string file; TreeView tv;
            MainForm f = formWithObjects("<Node ID=\"1\" NodeType=\"Command\" NodeSubType=\"2\" Value=\"C\"><Param ID=\"2\" Name=\"P\" Value=\"1000000000200,1000000000201,1000000000203\" /><Param ID=\"3\" Name=\"T\" Value=\"1000000000777\" /></Node>", out file, out tv);
            // Begin? yes; offer stops? no; replace 201 by 202? yes; 203 has no counterpart: ok; complete: ok.
            Answer(null, DialogResult.Yes, DialogResult.No, DialogResult.Yes, DialogResult.OK, DialogResult.OK);
            f.checkScript();
            Assert.Equal("1000000000200,1000000000202", Attr(file, "//*[@ID='2']/@Value"));
            Assert.Contains("Прибор новый", Attr(file, "//*[@ID='2']/@CaptionValue"));
            Assert.Equal("1000000000777", Attr(file, "//*[@ID='3']/@Value"));
            Done(f);
        }

        // Command numbers of the queued frames, without the timer's pings (0x08).
        static int[] cmds(System.Collections.ArrayList frames)
        {
            lock (frames) return frames.Cast<MainForm.Data>().Select(d => d.InBuff[2] + (d.InBuff[3] << 8)).Where(c => c != 8).ToArray();
        }

        [Fact]
        public void RunnerFiresEventsByTheirRulesAndQueuesFrames()
        {
            VALNOTRA.Global.WriteToReg("IPAddress", "127.0.0.1", "");
            VALNOTRA.Global.WriteToReg("IPPort", "9", "");
            int today = 1 << (int)DateTime.Now.DayOfWeek;
            string now = DateTime.Now.ToString("HH:mm:ss");
            string xml =
                "<Node ID=\"33\" NodeType=\"Event\" NodeSubType=\"1\" Value=\"Пусто\" LastRunValue=\"\" InSQL=\"select local_elog_id from local_elog where 1=0\" />" +
                "<Node ID=\"1\" NodeType=\"Event\" NodeSubType=\"1\" Value=\"Рост\" LastRunValue=\"0\" InSQL=\"select max(local_elog.local_elog_id) from local_elog where 1=1\"><Param ID=\"2\" SQL=\"and local_elog.elog_type_id\" Type=\"in\" Value=\"1000000000777\" /></Node>" +
                "<Node ID=\"3\" NodeType=\"Command\" NodeSubType=\"2\" CommandNum=\"4\" Value=\"Реле\"><Param ID=\"4\" Value=\"1000000000200\" /><Param ID=\"5\" Value=\"1\" /></Node>" +
                "<Node ID=\"6\" NodeType=\"Command\" NodeSubType=\"4\" CommandNum=\"23\" Value=\"Ключ\"><Param ID=\"7\" Value=\"1000000000200\" /><Param ID=\"8\" Value=\"3\" /><Param ID=\"9\" Value=\"10203040506070\" /></Node>" +
                "<Node ID=\"10\" NodeType=\"Command\" NodeSubType=\"5\" Value=\"Блок\"><Param ID=\"11\" Value=\"1000000000200\" /><Param ID=\"12\" Value=\"1\" /></Node>" +
                "<Node ID=\"13\" NodeType=\"Event\" NodeSubType=\"2\" Value=\"Время\" LastRunValue=\"\"><Param ID=\"14\" Value=\"" + now + "\" /><Param ID=\"15\" Value=\"" + today + "\" /></Node>" +
                "<Node ID=\"16\" NodeType=\"Command\" NodeSubType=\"3\" CommandNum=\"50\" Value=\"Сброс\"><Param ID=\"17\" Value=\"1000000000300\" /></Node>" +
                "<Node ID=\"18\" NodeType=\"Event\" NodeSubType=\"2\" Value=\"Не сегодня\" LastRunValue=\"\"><Param ID=\"19\" Value=\"" + now + "\" /><Param ID=\"20\" Value=\"" + (127 ^ today) + "\" /></Node>" +
                "<Node ID=\"21\" NodeType=\"Command\" NodeSubType=\"3\" CommandNum=\"51\" Value=\"Нет\"><Param ID=\"22\" Value=\"1000000000300\" /></Node>" +
                "<Node ID=\"23\" NodeType=\"Event\" NodeSubType=\"3\" Value=\"Раз\" LastRunValue=\"1\"><Param ID=\"24\" Value=\"7\" /></Node>" +
                "<Node ID=\"25\" NodeType=\"Event\" NodeSubType=\"4\" Value=\"Окно\"><Param ID=\"26\" Value=\"1\" /><Param ID=\"27\" Value=\"1000000000200\" /></Node>" +
                "<Node ID=\"28\" NodeType=\"Command\" NodeSubType=\"3\" CommandNum=\"52\" Value=\"В окне\"><Param ID=\"29\" Value=\"1000000000300\" /></Node>" +
                "<Node ID=\"30\" NodeType=\"Event\" NodeSubType=\"5\" Value=\"Конец окна\" />" +
                "<Node ID=\"31\" NodeType=\"Command\" NodeSubType=\"3\" CommandNum=\"53\" Value=\"После окна\"><Param ID=\"32\" Value=\"1000000000300\" /></Node>";
            string file; TreeView tv;
            MainForm f = formWithObjects(xml.Replace("<Param ID", "<Param Name=\"P\" ID"), out file, out tv);
            System.Collections.ArrayList frames = Field<System.Collections.ArrayList>(f, "DataList");
            System.Threading.Thread.Sleep(500);
            f.GetType().GetField("isRegInSCS", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, true);

            Call(f, "tsbStartRunScript_Click", null, EventArgs.Empty);
            for (int i = 0; i < 150 && cmds(frames).Length < 6; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            // No row: nothing fires and the pass goes on. Growth (4, 23, lock 0x15 + direct 0x16), today's time (50), not the other weekday (51),
            // not the closed window (52), after the window (53).
            Assert.Equal(new[] { 4, 23, 0x15, 0x16, 50, 53 }, cmds(frames));
            Assert.Equal("1000000900005", Attr(file, "//*[@ID='1']/@LastRunValue"));
            Assert.Equal("2", Attr(file, "//*[@ID='23']/@LastRunValue"));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Attr(file, "//*[@ID='13']/@LastRunValue")).Date);

            MainForm.Data[] fs = frames.Cast<MainForm.Data>().Where(d => d.InBuff[2] != 8).ToArray();
            byte[] b = fs[0].InBuff;
            Assert.Equal(32, fs[0].InBuffLen);
            Assert.Equal("VALNDRV1", System.Text.Encoding.ASCII.GetString(b, 5, 8));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 1 }, b.Skip(19).Take(9).ToArray());
            Assert.Equal(new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70 }, fs[1].InBuff.Skip(28).Take(7).ToArray());
            Assert.Equal(1, fs[2].InBuff[27]);

            // A second pass: nothing grows, the day has fired, the one-shot flag is cleared.
            for (int i = 0; i < 100 && Attr(file, "//*[@ID='23']/@LastRunValue") != ""; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("", Attr(file, "//*[@ID='23']/@LastRunValue"));
            Assert.Equal(6, cmds(frames).Length);
            Call(f, "tsbStopRunScript_Click", null, EventArgs.Empty);
            for (int i = 0; i < 100 && MainForm.runScriptThread != null; i++) System.Threading.Thread.Sleep(100);
            // journal rows in branch 1's id range; the start row has no node id
            Assert.Equal(5L, Convert.ToInt64(new FirebirdSql.Data.FirebirdClient.FbCommand("select count(*) from local_elog where elog_type_id = 904 and local_elog_id > 1000000000000", MainForm.fbcon).ExecuteScalar()));
            Assert.Equal(1L, Convert.ToInt64(new FirebirdSql.Data.FirebirdClient.FbCommand("select count(*) from local_elog where elog_type_id = 901 and elog_note not starting with ':'", MainForm.fbcon).ExecuteScalar()));

            // Run one event now: only its own commands.
            frames.Clear();
            tv.SelectedNode = tv.Nodes[1];
            Call(f, "runEventToolStripMenuItem_Click", null, EventArgs.Empty);
            for (int i = 0; i < 150 && MainForm.runScriptThread != null; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            Assert.Equal(new[] { 4, 23, 0x15, 0x16 }, cmds(frames));
            Done(f);
        }

        [Fact]
        public void FramesSurviveCrcStuffingAndCipher()
        {
            Func<string, MethodInfo> m = n => typeof(MainForm).GetMethod(n, BindingFlags.Static | BindingFlags.NonPublic);
            byte[] frame = new byte[2048];
            byte[] stuffed = new byte[2048];
            byte[] back = new byte[2048];
            frame[0] = 1; frame[1] = 2; frame[2] = 3; frame[19] = 1; frame[27] = 5; frame[30] = 1; frame[31] = 3;
            object[] a = { frame, 32, true };
            Assert.True((bool)m("ProcCRC").Invoke(null, a));
            object[] s = { frame, 32, stuffed, 0, true };
            Assert.Equal(0, m("Proc_0x01_0x04").Invoke(null, s));
            int len = (int)s[3];
            Assert.Equal(4, stuffed[20]);
            object[] c = { stuffed, len };
            m("CryptPocket").Invoke(null, c);
            m("DeCryptPocket").Invoke(null, c);
            object[] u = { stuffed, (int)c[1], back, 0, false };
            Assert.Equal(0, m("Proc_0x01_0x04").Invoke(null, u));
            Assert.Equal(32, (int)u[3]);
            Assert.True((bool)m("ProcCRC").Invoke(null, new object[] { back, 32, false }));
            back[27] = 6;
            Assert.False((bool)m("ProcCRC").Invoke(null, new object[] { back, 32, false }));
        }
    }

    // VALNOTRA's runner against GalvaTec's SS server (behind its licence gate with the fixture's own key): the command
    // frames of an event reach a second client registered under the device's driver code.
    public class VALNOTRAWithSsServerTests : IClassFixture<GalvaTecService>
    {
        [Fact]
        public void EventFramesReachTheDriverThroughTheSsServer()
        {
            VALNOTRA.Global.WriteToReg("IPAddress", "127.0.0.1", "");
            VALNOTRA.Global.WriteToReg("IPPort", GalvaTecService.Fixture.SsPort.ToString(), "");
            using (SsClient drv = SsClient.Reg("DRV1"))
            {
                string file; TreeView tv;
                MainForm f = VALNOTRATests.formWithObjects(
                    "<Node ID=\"1\" NodeType=\"Event\" NodeSubType=\"3\" Value=\"E\"><Param ID=\"2\" Name=\"P\" Value=\"1\" /></Node>" +
                    "<Node ID=\"3\" NodeType=\"Command\" NodeSubType=\"2\" CommandNum=\"4\" Value=\"Реле\"><Param ID=\"4\" Name=\"P\" Value=\"1000000000200\" /><Param ID=\"5\" Name=\"P\" Value=\"1\" /></Node>" +
                    "<Node ID=\"6\" NodeType=\"Command\" NodeSubType=\"5\" Value=\"Блок\"><Param ID=\"7\" Name=\"P\" Value=\"1000000000200\" /><Param ID=\"8\" Name=\"P\" Value=\"2\" /></Node>", out file, out tv);
                Assert.True(GalvaTecService.Wait(() => Field<bool>(f, "isRegInSCS"), 20));
                tv.SelectedNode = tv.Nodes[0];
                Call(f, "runEventToolStripMenuItem_Click", null, EventArgs.Empty);

                SsClient.Frame relay = drv.Receive(15000), unlock = drv.Receive(5000);
                Assert.Equal(new object[] { 4, "VALN", "DRV1", "0000000100000000", (byte)1 }, new object[] { relay.Cmd, relay.From, relay.To, relay.Equ, relay.Data[0] });
                Assert.Equal(new object[] { 0x15, "DRV1", (byte)0 }, new object[] { unlock.Cmd, unlock.To, unlock.Data[0] });
                for (int i = 0; i < 100 && MainForm.runScriptThread != null; i++) System.Threading.Thread.Sleep(100);
                VALNOTRATests.Done(f);
            }
            VALNOTRA.Global.WriteToReg("IPPort", "9", "");
        }
    }
}
