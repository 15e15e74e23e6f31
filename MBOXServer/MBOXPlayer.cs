using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MBOXServer.Properties;

namespace MBOXServer
{
    /// <summary>
    /// Modal player of one .wav/.mp3 file through MBOXAudio: play, pause, stop, position and volume.
    /// Playback starts when the window is shown; a file that cannot be played is logged.
    /// </summary>
    public class MBOXPlayer : Form
    {
        private string filePath = "";
        private TrackBar tbPosition = new TrackBar();
        private TrackBar tbVolume = new TrackBar();
        private Label lStatus = new Label();
        private Timer tPosition = new Timer();

        public MBOXPlayer()
        {
            Button bbPlay = new Button();
            bbPlay.Text = "Играть";
            bbPlay.SetBounds(8, 8, 80, 26);
            bbPlay.Click += new EventHandler(bbPlay_Click);
            Button bbPause = new Button();
            bbPause.Text = "Пауза";
            bbPause.SetBounds(94, 8, 80, 26);
            bbPause.Click += delegate { MBOXAudio.plyPause(); };
            Button bbStop = new Button();
            bbStop.Text = "Стоп";
            bbStop.SetBounds(180, 8, 80, 26);
            bbStop.Click += delegate { MBOXAudio.plyStop(); };
            tbPosition.SetBounds(8, 40, 330, 45);
            tbPosition.Maximum = 100;
            tbPosition.TickStyle = TickStyle.None;
            tbPosition.Scroll += delegate { MBOXAudio.plySetTrackPosition(MBOXAudio.plyGetTrackLength() / 100 * tbPosition.Value); };
            tbVolume.SetBounds(266, 8, 72, 30);
            tbVolume.Maximum = 10;
            tbVolume.Value = 10;
            tbVolume.TickStyle = TickStyle.None;
            tbVolume.Scroll += delegate { MBOXAudio.plySetVolume(tbVolume.Value / 10f); };
            lStatus.SetBounds(8, 80, 330, 17);
            Button bbClose = new Button();
            bbClose.Text = "Закрыть";
            bbClose.DialogResult = DialogResult.Cancel;
            bbClose.SetBounds(263, 100, 75, 26);
            CancelButton = bbClose;
            tPosition.Interval = 500;
            tPosition.Tick += new EventHandler(tPosition_Tick);
            Controls.AddRange(new Control[] { bbPlay, bbPause, bbStop, tbVolume, tbPosition, lStatus, bbClose });
            ClientSize = new Size(346, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Shown += new EventHandler(bbPlay_Click);
            FormClosing += delegate { tPosition.Enabled = false; MBOXAudio.plyDeInit(); };
        }

        public void EditFormShow(string id, string caption, string filePath)
        {
            Text = caption;
            this.filePath = filePath;
            ShowDialog();
        }

        private void bbPlay_Click(object sender, EventArgs e)
        {
            if (MBOXAudio.plyPlay(filePath))
            {
                MBOXAudio.plySetVolume(tbVolume.Value / 10f);
                lStatus.Text = Path.GetFileName(filePath);
                tPosition.Enabled = true;
            }
            else
            {
                lStatus.Text = Resources.Error + ": " + Path.GetFileName(filePath);
                MainForm mf = Application.OpenForms["MainForm"] as MainForm;
                if (mf != null) mf.ToLog(lStatus.Text + " (" + Text + ")", "E");
            }
        }

        private void tPosition_Tick(object sender, EventArgs e)
        {
            long _len = MBOXAudio.plyGetTrackLength();
            tbPosition.Value = _len > 0 ? (int)(MBOXAudio.plyGetTrackPosition() * 100 / _len) : 0;
        }
    }
}
