using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MBOXServer;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    // MBOXServer: MainForm opened on a fresh MBOX database (db/MBOX.sql), driven through its handlers.
    public class MBOXServerTests : IDisposable
    {
        readonly string db;
        readonly MainForm f;

        public MBOXServerTests()
        {
            Registry.CurrentUser.CreateSubKey("Software").Close();
            db = TestDb.Create("mbox", "db/MBOX.sql");
            Global.WriteToReg("dbPath", db, "");
            Global.WriteToReg("dbUser", "SYSDBA", "");
            Global.WritePassToReg("masterkey", "5");
            f = new MainForm();
            f.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Closing as the program does also closes the log file, which the next test's form opens again.
            if (!f.IsDisposed) { AnswerYes(); f.Close(); }
            // Under Mono a tray icon left to its finalizer fails at exit, once the X connection is gone.
            f.notifyIcon.Dispose();
        }

        // Ends the next modal windows of the given type (Mono's message box: "MessageBoxForm") with the given results, in turn.
        internal static void Answer(string type, params DialogResult[] r)
        {
            Timer t = new Timer();
            int n = 0;
            Form last = null;
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form m in Application.OpenForms)
                    if (m.GetType().Name == type && m != last)
                    {
                        last = m;
                        m.DialogResult = r[n++];
                        if (n == r.Length) t.Stop();
                        return;
                    }
            };
            t.Start();
        }

        internal static void AnswerYes()
        {
            Answer("MessageBoxForm", DialogResult.Yes);
        }

        string AddClient(string name)
        {
            edClients e = new edClients();
            e.Shown += delegate { Field<TextBox>(e, "tbName").Text = name; Call(e, "bbOK_Click", null, EventArgs.Empty); };
            return e.AddFormShow();
        }

        long N(string sql)
        {
            return Convert.ToInt64(TestDb.Scalar(db, sql));
        }

        TreeView Tree { get { return Field<TreeView>(f, "tvClients"); } }
        ListView Tracks { get { return Field<ListView>(f, "lvTracks"); } }

        void Select(string id)
        {
            foreach (TreeNode n in Tree.Nodes) if ((string)n.Tag == id) Tree.SelectedNode = n;
        }

        string NewFile(string name, int size)
        {
            string p = Path.Combine(Path.GetTempPath(), name);
            byte[] b = new byte[size];
            new Random(size).NextBytes(b);
            File.WriteAllBytes(p, b);
            return p;
        }

        [Fact]
        public void ClientsAreAddedEditedAndDeletedWithTheirTracksAndMessages()
        {
            string a = AddClient("Зал 1");
            Assert.NotEqual("0", a);
            Call(f, "fillClients", a);
            Assert.Equal("Зал 1", Tree.SelectedNode.Text);

            edClients e = new edClients();
            e.Shown += delegate { Field<TextBox>(e, "tbName").Text = "Зал 2"; Call(e, "bbOK_Click", null, EventArgs.Empty); };
            Assert.Equal(a, e.EditFormShow(a));
            edClients c = new edClients();
            c.Shown += delegate { c.Close(); };
            Assert.Equal("0", c.EditFormShow(a));
            Assert.Equal("Зал 2", TestDb.Scalar(db, "select clients_nm from clients"));

            f.addTrack(Convert.ToInt64(a), NewFile("t1.mp3", 100));
            File.WriteAllBytes(Path.Combine(Application.StartupPath, "mic_4rec.wav"), new byte[10]);
            Call(f, "bbMicSave_Click", null, EventArgs.Empty);
            Call(f, "fillClients", a);
            AnswerYes();
            Call(f, "delClientsToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(0, N("select count(*) from clients"));
            Assert.Equal(0, N("select count(*) from tracks"));
            Assert.Equal(0, N("select count(*) from mic_mes"));
            Assert.Empty(Tree.Nodes);
        }

        [Fact]
        public void TracksAreImportedMovedDeletedAndPreviewed()
        {
            string a = AddClient("Зал");
            Call(f, "fillClients", a);
            foreach (string n in new[] { "a.mp3", "b.wav", "c.mp3" }) f.addTrack(Convert.ToInt64(a), NewFile(n, n[0]));
            Call(f, "fillTracks", a);
            Call(f, "setTracksPos");
            Assert.Equal("1 2 3", TestDb.Scalar(db, "select list(tracks_num, ' ') from (select tracks_num from tracks order by tracks_nm)"));

            Tracks.Items[2].Selected = true;
            Tracks.Items[0].Selected = false;
            Call(f, "upTrackToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(2, N("select tracks_num from tracks where tracks_nm = 'c.mp3'"));
            Assert.Equal(3, N("select tracks_num from tracks where tracks_nm = 'b.wav'"));

            foreach (ListViewItem i in Tracks.Items) i.Selected = i.Text == "a.mp3";
            AnswerYes();
            Call(f, "delTracksToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("c.mp3 1,b.wav 2", TestDb.Scalar(db, "select list(tracks_nm || ' ' || tracks_num) from (select * from tracks order by tracks_num)"));

            // Preview: the stored file comes back out; the player logs that it cannot play here.
            Tracks.Items[1].Selected = true;
            Tracks.Items[0].Selected = false;
            Answer("MBOXPlayer", DialogResult.Cancel);
            Call(f, "lvTracks_DoubleClick", null, EventArgs.Empty);
            Assert.Equal(File.ReadAllBytes(NewFile("b.wav", 'b')), File.ReadAllBytes(Path.Combine(Application.StartupPath, "track_4playing.wav")));
            Assert.Contains("track_4playing.wav", f.lvLog.Items[0].SubItems[1].Text);
        }

        [Fact]
        public void ImportOfAMissingFileIsLoggedAndAddsNothing()
        {
            string a = AddClient("Зал");
            Assert.False(f.addTrack(Convert.ToInt64(a), "/nonexistent/x.mp3"));
            Assert.Equal(0, N("select count(*) from tracks"));
            Assert.Equal(3, f.lvLog.Items[0].ImageIndex);
        }

        [Fact]
        public void PlayOnClientStoresTheTrackNumber()
        {
            string a = AddClient("Зал");
            Call(f, "fillClients", a);
            f.addTrack(Convert.ToInt64(a), NewFile("a.mp3", 5));
            f.addTrack(Convert.ToInt64(a), NewFile("b.mp3", 6));
            Call(f, "fillTracks", a);
            Tracks.Items[0].Selected = false;
            Tracks.Items[1].Selected = true;
            Call(f, "playOnClientToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(2, N("select clients_must_be_track_num from clients"));
        }

        [Fact]
        public void MonitorShowsClientsThatAnsweredSinceTheLastPoll()
        {
            string a = AddClient("A"), b = AddClient("B");
            Call(f, "fillClients", "");
            TestDb.Scalar(db, "update clients set clients_status = 1 where clients_id = " + a);
            Call(f, "tStatusRequest_Tick", null, EventArgs.Empty);
            Assert.Equal(1, Tree.Nodes[0].ImageIndex);
            Assert.Equal(0, Tree.Nodes[1].ImageIndex);
            Assert.Equal(0, N("select count(*) from clients where clients_status <> 2"));
            Call(f, "tStatusRequest_Tick", null, EventArgs.Empty);
            Assert.Equal(0, Tree.Nodes[0].ImageIndex);
        }

        [Fact]
        public void MicrophoneMessagesAreSavedListedPlayedAndDeleted()
        {
            string a = AddClient("A"), b = AddClient("B");
            Call(f, "fillClients", a);
            string mic = Path.Combine(Application.StartupPath, "mic_4rec.wav");
            // Recording needs Windows' audio DLLs: here it fails without a crash and the status stays empty.
            Call(f, "bbMicRec_Click", null, EventArgs.Empty);
            Assert.Equal("", Field<Label>(f, "lMicStatus").Text);
            // The failed start closes its file: a complete WAV header with no data.
            byte[] wav = File.ReadAllBytes(mic);
            Assert.Equal(wav.Length - 8, BitConverter.ToInt32(wav, 4));
            Call(f, "tMicStop_Tick", null, EventArgs.Empty);
            if (File.Exists(mic)) File.Delete(mic);
            Call(f, "bbMicSave_Click", null, EventArgs.Empty);
            Assert.Equal(2, f.lvLog.Items[0].ImageIndex);

            File.WriteAllBytes(mic, new byte[] { 1, 2, 3 });
            Call(f, "bbMicSaveAll_Click", null, EventArgs.Empty);
            Assert.False(File.Exists(mic));
            Assert.Equal(2, N("select count(distinct clients_id) from mic_mes"));

            refMic r = new refMic();
            int listed = -1;
            r.Shown += delegate
            {
                ListView lv = Field<ListView>(r, "listView");
                listed = lv.Items.Count;
                string nm = "";
                Assert.True(r.getMicTrack(Convert.ToInt64(lv.Items[0].Tag), ref nm));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(nm));
                AnswerYes();
                Call(r, "bbDelete_Click", null, EventArgs.Empty);
                r.Close();
            };
            r.EditFormShow(a);
            Assert.Equal(1, listed);
            Assert.Equal(0, N("select count(*) from mic_mes where clients_id = " + a));
            Assert.Equal(1, N("select count(*) from mic_mes"));
        }

        [Fact]
        public void ParamSavesSettingsAndPassword()
        {
            Param p = new Param();
            ComboBox lang = Field<ComboBox>(p, "cbLang"), mic = Field<ComboBox>(p, "cbMicCh");
            foreach (string l in lang.Items) new System.Globalization.CultureInfo(l);
            foreach (string m in mic.Items) Convert.ToInt16(m);
            lang.SelectedItem = "en-US";
            mic.SelectedItem = "3";
            Field<MaskedTextBox>(p, "txtDBPass").Text = "secret";
            Call(p, "bOK_Click", null, EventArgs.Empty);
            Assert.Equal("en-US", Global.ReadFromReg("Lang", "", ""));
            Assert.Equal("3", Global.ReadFromReg("MicCh", "", ""));
            Assert.Equal(db, Global.ReadFromReg("dbPath", "", ""));
            Assert.Equal("secret", Global.ReadPassFromReg("5"));
            Global.WriteToReg("Lang", "ru-RU", "");
        }

        [Fact]
        public void ClosingKeepsSizesAndFinishesTheLog()
        {
            f.Width = 700;
            AnswerYes();
            f.Close();
            Assert.Equal("700", Global.ReadFromReg("Width", "", "MainForm"));
            Assert.Equal("110", Global.ReadFromReg("Трек", "", "MainForm:lvTracks"));
            string log = File.ReadAllText(Path.Combine(Application.StartupPath, "MBOXServer.txt"));
            Assert.EndsWith("Приложение закрыто" + Environment.NewLine, log);
        }
    }
}
