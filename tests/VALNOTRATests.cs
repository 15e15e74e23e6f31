using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using VALNOTRA;
using Xunit;

namespace Tests
{
    public class VALNOTRATests
    {
        static readonly string Shablons = Path.Combine(TestDb.Root, "009_VALNOTRA", "VALNOTRA_Shablons.xml");

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        // Answers the next modal window (dialog or message box) while the code under test waits in it.
        static void Answer(Action<Form> fill, DialogResult result)
        {
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                if (f == null) return;
                t.Stop();
                if (fill != null) fill(f);
                f.DialogResult = result;
            };
            t.Start();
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

        static string Attr(string file, string xpath)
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
            tv = Get<TreeView>(f, "tvScript");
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
            for (int i = 0; i < 50 && !Get<bool>(f, "isRuningScript"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            Assert.True(Get<bool>(f, "isRuningScript"));
            Call(f, "tsbStopRunScript_Click", null, EventArgs.Empty);
            for (int i = 0; i < 100 && MainForm.runScriptThread != null; i++) System.Threading.Thread.Sleep(100);
            Assert.Null(MainForm.runScriptThread);
            VALNOTRA.Global.WriteToReg("ScriptAutoRun", "", "");
            f.Dispose();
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
            f.Dispose();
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
            f.Dispose();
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
            f.Dispose();
        }

        [Fact]
        public void FindWrapsAroundAndJumpsToId()
        {
            string file; TreeView tv;
            MainForm f = formWithScript(out file, out tv);
            f.addNodeFromShablon(Template("Command", "1"));
            f.addNodeFromShablon(Template("Command", "1"));
            TextBox find = Get<TextBox>(f, "textBoxFind");
            find.Text = "пауза";
            string[] seen = new string[5];
            for (int i = 0; i < 5; i++) { Call(f, "buttonFind_Click", null, EventArgs.Empty); seen[i] = tv.SelectedNode.Tag.ToString(); }
            Assert.Equal(new[] { "1", "2", "3", "4", "1" }, seen);
            find.Text = "#4";
            Call(f, "buttonFind_Click", null, EventArgs.Empty);
            Assert.Equal("4", tv.SelectedNode.Tag);
            f.Dispose();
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
            Assert.False(Get<Timer>(f, "timerMinimize").Enabled);

            f.ToLog("x", "e");
            f.ToLog("y", "W");
            Assert.Equal(1, Get<int>(f, "globalWarningsCount"));
            Call(f, "resetStatusToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(0, Get<int>(f, "globalErrorsCount") + Get<int>(f, "globalWarningsCount"));
            f.Dispose();
        }
    }
}
