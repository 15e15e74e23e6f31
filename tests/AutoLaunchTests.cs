using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AutoLaunch;
using Xunit;
using Global = MBOXServer.Global;

namespace Tests
{
    public class AutoLaunchTests
    {
        static string Script(string mark)
        {
            string path = "/tmp/suite-tests/autolaunch-" + Guid.NewGuid().ToString("N") + ".sh";
            File.WriteAllText(path, "#!/bin/sh\ntouch " + mark + "\n");
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        static fMain Run(string delay, params string[] apps)
        {
            Global.WriteToReg("Delay", delay, "");
            Global.WriteToReg("DelayApp", "-1", "");
            Global.WriteToReg("Lang", "ru-RU", "");
            for (int i = 0; i < 7; i++) Global.WriteToReg("App" + (i + 1), i < apps.Length ? apps[i] : "", "");
            typeof(fMain).GetField("areStopWork", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new AutoResetEvent(false));
            return new fMain();
        }

        [Fact]
        public void StartsEachProgramInTurnThenClosesAndKeepsThePosition()
        {
            string m1 = "/tmp/suite-tests/al-" + Guid.NewGuid().ToString("N"), m3 = m1 + "-3";
            Global.WriteToReg("Left", "150", "fMain");
            Global.WriteToReg("Top", "120", "fMain");
            fMain f = Run("0", Script(m1), " ", Script(m3));
            Application.Run(f);
            Thread.Sleep(500);
            Assert.True(File.Exists(m1));
            Assert.True(File.Exists(m3));
            Assert.True(f.IsDisposed);
            Assert.Equal("150", Global.ReadFromReg("Left", "", "fMain"));
            Assert.Equal("120", Global.ReadFromReg("Top", "", "fMain"));
        }

        [Fact]
        public void AProgramThatFailsToStartStopsTheRunAndTheWindowStays()
        {
            string m2 = "/tmp/suite-tests/al-" + Guid.NewGuid().ToString("N");
            fMain f = Run("-1", "/nonexistent/Prog.exe", Script(m2));
            string shown = null;
            var t = Ui.Answer(w => { if (w != f || !w.Visible) return false; shown = Ui.Field<Label>(f, "lLog").Text; f.Close(); return true; });
            Application.Run(f);
            t.Stop();
            Assert.Equal("Ошибка запуска - /nonexistent/Prog.exe", shown);
            Thread.Sleep(500);
            Assert.False(File.Exists(m2));
        }

        [Fact]
        public void CtrlAltEnterOpensTheSettings()
        {
            fMain f = Run("30");
            bool opened = false;
            var t = Ui.Answer(w => { if (!(w is Param)) return false; opened = true; w.Close(); return true; });
            Ui.Call(f, "fMain_KeyUp", f, new KeyEventArgs(Keys.Control | Keys.Alt | Keys.Enter));
            t.Stop();
            f.Dispose();
            Assert.True(opened);
        }

        [Fact]
        public void SettingsBrowseFillsTheProgramPath()
        {
            Param p = new Param();
            string exe = typeof(fMain).Assembly.Location;
            var t = Ui.Answer(w =>
            {
                if (w.GetType().Name != "DialogForm") return false;
                // Mono's dialog: the file name typed into its box, then its Open button.
                Func<string, object> part = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Ui.Field<OpenFileDialog>(p, "openFileDialog"));
                ((ComboBox)part("fileNameComboBox")).Text = exe;
                ((Button)part("openSaveButton")).PerformClick();
                return true;
            });
            Ui.Call(p, "pictureBox3_Click", p, EventArgs.Empty);
            t.Stop();
            Assert.Equal(exe, Ui.Field<TextBox>(p, "txtApp1").Text);
            p.Dispose();
        }

        [Theory]
        [InlineData("10", "5", true)]
        [InlineData("120", "30", true)]
        [InlineData("9", "10", false)]
        [InlineData("121", "10", false)]
        [InlineData("x", "10", false)]
        [InlineData("30", "4", false)]
        [InlineData("30", "31", false)]
        public void SettingsAreSavedOnlyWithinTheBounds(string delay, string delayApp, bool saved)
        {
            Global.WriteToReg("Delay", "33", "");
            Global.WriteToReg("DelayApp", "7", "");
            Global.WriteToReg("App1", "", "");
            Global.WriteToReg("Lang", "ru-RU", "");
            Param p = new Param();
            Ui.Field<TextBox>(p, "txtDelay").Text = delay;
            Ui.Field<TextBox>(p, "txtDelayApp").Text = delayApp;
            Ui.Field<TextBox>(p, "txtApp1").Text = "/opt/x.exe";
            Ui.Call(p, "bOK_Click", p, EventArgs.Empty);
            Assert.Equal(saved ? delay : "33", Global.ReadFromReg("Delay", "", ""));
            Assert.Equal(saved ? delayApp : "7", Global.ReadFromReg("DelayApp", "", ""));
            Assert.Equal(saved ? "/opt/x.exe" : "", Global.ReadFromReg("App1", "", ""));
            Assert.Equal("ru-RU", Global.ReadFromReg("Lang", "", ""));
            p.Dispose();
        }
    }
}
