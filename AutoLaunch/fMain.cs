/*
 * Launches up to seven programs, in a fixed order and with paced delays, while a small
 * borderless-menu, always-on-top form shows a countdown. The Shown handler reads the delays and
 * then calls StartRun on the UI thread; StartRun keeps the form responsive by polling a shared
 * stop event in 100 ms slices and pumping messages with Application.DoEvents. Closing the form
 * signals that event, so the next poll makes StartRun return at once. The form closes itself after
 * a full run or a cancel, and stays open showing the error if a launch fails.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace AutoLaunch
{
    public partial class fMain : Form
    {
        /// <summary>
        /// Static, auto-reset stop signal: Set by FormClosing and consumed by the first WaitOne
        /// that sees it. A Set that lands between polls stays pending until the next WaitOne picks
        /// it up.
        /// </summary>
        private static AutoResetEvent areStopWork = new AutoResetEvent(false);
        /// <summary>
        /// Culture read from the registry in the constructor and applied to this thread, so the
        /// localized resource strings used below follow it.
        /// </summary>
        public static System.Globalization.CultureInfo ci;

        /// <summary>
        /// Number of countdown steps before the first launch; each step lasts about 1.1 s (11 waits
        /// of 100 ms).
        /// </summary>
        private int firstDelay;
        private int nextDelay;

        public fMain()
        {
            // Установка локали
            string lang = Global.ReadFromReg("Lang", "ru-RU", "");
            // The registry value "Lang" defaults to "ru-RU". An unknown culture name makes this
            // constructor throw.
            ci = new System.Globalization.CultureInfo(lang);
            //учтановить в текущий поток локаль CultureInfo
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            // Turns off WinForms cross-thread checks globally for the process.
            Control.CheckForIllegalCrossThreadCalls = false;
            //установить все формы
            InitializeComponent();
        }


        /// <summary>
        /// Процесс запуска
        /// </summary>
        private bool StartRun()
        {
            // Each entry App1..App7 is read into s in turn; an empty or whitespace-only entry is
            // skipped without any delay.
            string s = "";
            // первоначальная задержка
            Application.DoEvents();
            // Counts down from firstDelay to 0 inclusive, so firstDelay=30 gives 31 steps, roughly
            // 34 s. A negative value skips the wait entirely.
            for (int i = firstDelay; i >= 0; i--)
            {
                lLog.Text = Properties.Resources.Wait1 + " "+i.ToString();
                // Eleven 100 ms polls form one visible step; returning true here means the form is
                // closing and the launch is cancelled.
                for (int j = 0; j <= 10; j++)
                {
                    if (areStopWork.WaitOne(100))
                        return true;
                    Application.DoEvents();
                }
            }
            // запуск программ
            s = Global.ReadFromReg("App1", "", "").Trim();
            // Process.Start receives the whole trimmed string, so it must be a single file,
            // document or URL with no separate arguments.
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    // Any exception from Process.Start is caught below, and the sequence stops at
                    // this entry.
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        // A fixed pause of 21 × 100 ms (about 2.1 s) after each launch, separate
                        // from nextDelay.
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    Application.DoEvents();
                    // Per-application countdown from nextDelay to 0 inclusive: nextDelay=10 gives
                    // 11 steps, about 12 s, before the next entry.
                    for (int i = nextDelay; i >= 0; i--)
                    {
                        lLog.Text = Properties.Resources.Wait1 + " "+i.ToString();
                        for (int j = 0; j <= 10; j++)
                        {
                            if (areStopWork.WaitOne(100))
                                return true;
                            Application.DoEvents();
                        }
                    }
                }
                catch
                {
                    // Returning false leaves the form open, showing which command failed.
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            // App2 to App6 repeat the same launch-and-wait block as App1.
            s = Global.ReadFromReg("App2", "", "").Trim();
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    Application.DoEvents();
                    for (int i = nextDelay; i >= 0; i--)
                    {
                        lLog.Text = Properties.Resources.Wait1 + " " + i.ToString();
                        for (int j = 0; j <= 10; j++)
                        {
                            if (areStopWork.WaitOne(100))
                                return true;
                            Application.DoEvents();
                        }
                    }
                }
                catch
                {
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            s = Global.ReadFromReg("App3", "", "").Trim();
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    Application.DoEvents();
                    for (int i = nextDelay; i >= 0; i--)
                    {
                        lLog.Text = Properties.Resources.Wait1 + " " + i.ToString();
                        for (int j = 0; j <= 10; j++)
                        {
                            if (areStopWork.WaitOne(100))
                                return true;
                            Application.DoEvents();
                        }
                    }
                }
                catch
                {
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            s = Global.ReadFromReg("App4", "", "").Trim();
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    Application.DoEvents();
                    for (int i = nextDelay; i >= 0; i--)
                    {
                        lLog.Text = Properties.Resources.Wait1 + " " + i.ToString();
                        for (int j = 0; j <= 10; j++)
                        {
                            if (areStopWork.WaitOne(100))
                                return true;
                            Application.DoEvents();
                        }
                    }
                }
                catch
                {
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            s = Global.ReadFromReg("App5", "", "").Trim();
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    Application.DoEvents();
                    for (int i = nextDelay; i >= 0; i--)
                    {
                        lLog.Text = Properties.Resources.Wait1 + " " + i.ToString();
                        for (int j = 0; j <= 10; j++)
                        {
                            if (areStopWork.WaitOne(100))
                                return true;
                            Application.DoEvents();
                        }
                    }
                }
                catch
                {
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            s = Global.ReadFromReg("App6", "", "").Trim();
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    Application.DoEvents();
                    for (int i = nextDelay; i >= 0; i--)
                    {
                        lLog.Text = Properties.Resources.Wait1 + " " + i.ToString();
                        for (int j = 0; j <= 10; j++)
                        {
                            if (areStopWork.WaitOne(100))
                                return true;
                            Application.DoEvents();
                        }
                    }
                }
                catch
                {
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            // App7 is the last entry, so it gets only the short post-launch pause and no nextDelay
            // countdown.
            s = Global.ReadFromReg("App7", "", "").Trim();
            if (s != "")
            {
                lLog.Text = Properties.Resources.AppStart + " " + s;
                try
                {
                    Process.Start(s);
                    // внутренняя задержка
                    for (int j = 0; j <= 20; j++)
                    {
                        if (areStopWork.WaitOne(100))
                            return true;
                        Application.DoEvents();
                    }
                    // Reaching the end counts as success, so the caller closes the form.
                    return true;
                }
                catch
                {
                    lLog.Text = Properties.Resources.ErrorStart + " - " + s;
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Runs after the form is first displayed, so the countdown label is visible while StartRun
        /// blocks inside this handler.
        /// </summary>
        private void fMain_Shown(object sender, EventArgs e)
        {
            // Restores the saved form size before the long-running loop starts.
            Global.LoadFormSize(this);
            //Получение задержки запуска из реестра
            try
            {
                // A non-numeric or out-of-range registry value makes Convert throw, and the catch
                // falls back to 30.
                firstDelay = Convert.ToInt32(Global.ReadFromReg("Delay", "30", ""));
            }
            catch { firstDelay = 30; }
            //Получение задержки запуска программ из реестра
            try
            {
                // Same fallback rule for the per-application delay, with a default of 10.
                nextDelay = Convert.ToInt32(Global.ReadFromReg("DelayApp", "10", ""));
            }
            catch { nextDelay = 10; }
            //Начать выполнение
            if (StartRun())
                Close();
        }

        /// <summary>
        /// Fires from inside StartRun's DoEvents calls when the user closes the window mid-run, as
        /// well as after a normal finish.
        /// </summary>
        private void fMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Запись размеров формы в реестр
            Global.SaveFormSize(this);
            // Signals the stop event so the polling loop in StartRun returns on its next WaitOne.
            areStopWork.Set();
        }

        private void fMain_KeyUp(object sender, KeyEventArgs e)
        {
            // Opens the settings dialog only on Alt+Ctrl+Enter.
            if (e.Alt)
            {
                //Вызов параметров программы
                if (e.Alt && e.Control && e.KeyCode == Keys.Enter)
                {
                    // If the key press arrives during a countdown, ShowDialog blocks inside that
                    // DoEvents call, so the launch sequence pauses until the dialog closes.
                    Param fp = new Param();
                    fp.ShowDialog();
                }
            }
        }
    }
}
