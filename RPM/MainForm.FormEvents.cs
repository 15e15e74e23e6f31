/*
 * Handles the main window's lifecycle and menu events and holds two static helpers for framed byte
 * packets. When the form is first shown it starts a socket worker, a ping timer, one worker thread
 * for each profile number 1 to 40 whose dbPath setting is non-empty, and a system replication
 * worker. When it closes, after the user confirms, it signals each worker's stop event and joins
 * it, closes the shared Firebird connection if open, and closes the log writer last. Minimizing
 * hides the window from the taskbar, and the tray icon or the restore menu item brings it back.
 * Proc_0x01_0x04 adds or removes escape bytes in a packet framed by 0x01 0x02 and 0x01 0x03, and
 * ProcCRC writes or checks a CRC-16 stored just before the end marker.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using RPM.Properties;
using System.Data;

namespace RPM
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Copies the packet in OutBuff into InBuff, escaping or unescaping the 0x01 byte inside
        /// the body. With isIns true, a 0x04 is inserted after each 0x01; otherwise the byte after
        /// each 0x01 is dropped. Returns 0 on success, -2 if shorter than 19 bytes, -3 or -4 when
        /// the start marker 0x01 0x02 is missing, -5 when the end marker 0x01 0x03 is missing, -6
        /// if the markers overlap, and -1 on any exception, such as InBuff being too small for the
        /// grown packet.
        /// </summary>
        private static int Proc_0x01_0x04(
            byte[] OutBuff,
            ref int OutBuffLen,
            byte[] InBuff,
            ref int InBuffLen,
            bool isIns)
        {
            int startIndex = 0;
            int stopCounter = 0;
            // InBuff is wiped and InBuffLen reset before any check, so every early error return
            // leaves an empty result; after an exception, InBuffLen counts only the bytes copied
            // so far.
            Array.Clear(InBuff, 0, InBuff.Length);
            InBuffLen = 0;
            // 19 bytes is the shortest accepted frame; ProcCRC uses the same limit.
            if (OutBuffLen < 19) return -2;
            try
            {
                // Определяем индекс начала пакета
                if (OutBuff[1] == 0x02 && OutBuff[0] == 0x01)
                {
                    // The two-byte start marker is copied unchanged, and the body begins at index
                    // 2.
                    startIndex = 2;
                }
                else
                {
                    // The error code depends on direction: -3 when adding escapes, -4 when
                    // removing them.
                    if (isIns) return -3;
                    return -4;
                }
                // Определяем индекс конца пакета (индекс символа перед символом окончания пакета)
                if (OutBuff[OutBuffLen - 1] == 0x03 && OutBuff[OutBuffLen - 2] == 0x01)
                {
                    // stopCounter points at the 0x01 of the end marker, so that byte is never
                    // escaped. The two CRC bytes that ProcCRC places at OutBuffLen-4 and
                    // OutBuffLen-3 fall inside the body, so they are escaped like any other byte
                    // when one of them is 0x01.
                    stopCounter = OutBuffLen - 2;
                }
                else
                {
                    return -5;
                }
                if (startIndex > stopCounter) return -6;
                // Начало пакета
                for (int j = 0; j < startIndex; j++)
                {
                    InBuff[InBuffLen] = OutBuff[j];
                    InBuffLen++;
                }
                // Тело пакета
                for (int j = startIndex; j < stopCounter; j++)
                {
                    InBuff[InBuffLen] = OutBuff[j];
                    InBuffLen++;
                    // Example: the body 05 01 07 becomes 05 01 04 07 when inserting. When
                    // removing, 05 01 04 07 is read as 05, then 01 is copied and the 04 after it
                    // skipped, then 07, giving 05 01 07. Whatever byte follows a 0x01 is skipped
                    // in removal mode.
                    if (OutBuff[j] == 0x01)
                    {
                        if (isIns)
                        {
                            InBuff[InBuffLen] = 0x04;
                            InBuffLen++;
                        }
                        else
                        {
                            // This increment plus the loop's own j++ skips exactly one byte after
                            // the 0x01.
                            j++;
                        }
                    }
                }
                // Конец пакета
                for (int j = stopCounter; j < OutBuffLen; j++)
                {
                    // The end marker 0x01 0x03 is copied unchanged.
                    InBuff[InBuffLen] = OutBuff[j];
                    InBuffLen++;
                }
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Computes a CRC-16 with polynomial 0x1021 and start value 0, one bit at a time from the
        /// most significant bit, over bytes 2 through OutBuffLen-5: everything between the start
        /// marker and the CRC field. With isIns true it stores the result and returns true;
        /// otherwise it returns whether the stored bytes match. OutBuff is read as given, so any
        /// escape bytes present are included in the sum. Frames shorter than 19 bytes and any
        /// exception give false.
        /// </summary>
        private static bool ProcCRC(byte[] OutBuff, ref int OutBuffLen, bool isIns)
        {
            UInt16 crc;
            byte dat, i;
            crc = 0;
            byte crc_low, crc_high;
            if (OutBuffLen < 19) return false;
            try
            {
                for (int j = 2; j < OutBuffLen - 4; j++)
                {
                    dat = OutBuff[j];
                    i = 8;
                    while (i > 0)
                    {
                        // Each pass shifts in one data bit: when the data bit and the register's
                        // top bit differ, the shifted register is XORed with 0x1021. Example: for
                        // the single byte 0x80 the register goes 0x1021, 0x2042, 0x4084, 0x8108,
                        // 0x1231, 0x2462, 0x48C4, 0x9188.
                        if ((((dat & 0x80) ^ ((crc >> 8) & 0x80)) & 0xFF) != 0)
                        {
                            // The UInt16 cast drops the bit shifted out of the top, keeping the
                            // register at 16 bits; from 0x8108 the shift gives 0x0210 before the
                            // XOR.
                            crc = (UInt16)((crc << 1) ^ 0x1021);
                        }
                        else
                        {
                            crc = (UInt16)(crc << 1);
                        }
                        dat <<= 1;
                        i -= 1;
                    }
                }
                // Continuing the example, 0x9188 splits into low byte 0x88 and high byte 0x91.
                crc_low = (byte)(crc & 0xff);
                crc_high = (byte)((crc & 0xff00) >> 8);
                if (isIns)
                {
                    // The low byte goes first, at OutBuffLen-4, followed by the high byte; the end
                    // marker fills the last two bytes.
                    OutBuff[OutBuffLen - 4] = crc_low;
                    OutBuff[OutBuffLen - 3] = crc_high;
                    return true;
                }
                else
                {
                    // Verification recomputes the sum and compares both bytes in the same
                    // low-then-high order, without modifying the buffer.
                    if (OutBuff[OutBuffLen - 4] == crc_low && OutBuff[OutBuffLen - 3] == crc_high)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gives static code outside the form the string form of APP_TYPE.
        /// </summary>
        public static string get_APP_TYPE()
        {
            return APP_TYPE.ToString();
        }

        #region MainForm Events

        /// <summary>
        /// Reverses the tray hiding done in MainForm_Resize: the window is shown, put back on the
        /// taskbar, restored from minimized and raised. These are the same steps as
        /// notifyIcon_DoubleClick.
        /// </summary>
        private void RestoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.ShowInTaskbar = true;
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        /// <summary>
        /// Close raises FormClosing, so the confirmation prompt and worker shutdown in
        /// MainForm_FormClosing still apply.
        /// </summary>
        private void closeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on each close attempt, including Close calls from the menus. After confirmation the
        /// steps run on the UI thread in a fixed order: stop the ping timer, save window and log
        /// list sizes, stop the profile workers, then the replication and socket workers, close the
        /// database connection, and close the log writer. Each Join blocks until its worker
        /// returns, so the window stays unresponsive until every worker has reacted to its stop
        /// event.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show(Resources.QuestionCloseApp, "Info",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                // Cancelling leaves all workers, the timer and the connection running; none of the
                // shutdown below runs.
                e.Cancel = true;
                return;
            }

            // The ping timer is disabled before the socket worker is stopped further down.
            tPingSocket.Enabled = false;

            // Сохраняем размеры главной формы
            Global.SaveFormSize(this);
            // Sizes are saved while the form and list still exist, before any worker is stopped.
            Global.SaveListViewSize(this, lvLog);

            #region Correct closing SubEls
            // MainForm_Shown creates a thread only for profiles with a dbPath, so unused slots are
            // null and skipped. Each worker is signalled and joined in turn, so the total wait is
            // the sum of each one's reaction time. Threads made with new Thread are foreground
            // threads, and any worker still running would keep the process alive after the form
            // closes.
            if (El1_Thread != null)
            {
                El1_ThreadStopEvent.Set();
                El1_Thread.Join();
            }
            if (El2_Thread != null)
            {
                El2_ThreadStopEvent.Set();
                El2_Thread.Join();
            }
            if (El3_Thread != null)
            {
                El3_ThreadStopEvent.Set();
                El3_Thread.Join();
            }
            if (El4_Thread != null)
            {
                El4_ThreadStopEvent.Set();
                El4_Thread.Join();
            }
            if (El5_Thread != null)
            {
                El5_ThreadStopEvent.Set();
                El5_Thread.Join();
            }
            if (El6_Thread != null)
            {
                El6_ThreadStopEvent.Set();
                El6_Thread.Join();
            }
            if (El7_Thread != null)
            {
                El7_ThreadStopEvent.Set();
                El7_Thread.Join();
            }
            if (El8_Thread != null)
            {
                El8_ThreadStopEvent.Set();
                El8_Thread.Join();
            }
            if (El9_Thread != null)
            {
                El9_ThreadStopEvent.Set();
                El9_Thread.Join();
            }
            if (El10_Thread != null)
            {
                El10_ThreadStopEvent.Set();
                El10_Thread.Join();
            }
            if (El11_Thread != null)
            {
                El11_ThreadStopEvent.Set();
                El11_Thread.Join();
            }
            if (El12_Thread != null)
            {
                El12_ThreadStopEvent.Set();
                El12_Thread.Join();
            }
            if (El13_Thread != null)
            {
                El13_ThreadStopEvent.Set();
                El13_Thread.Join();
            }
            if (El14_Thread != null)
            {
                El14_ThreadStopEvent.Set();
                El14_Thread.Join();
            }
            if (El15_Thread != null)
            {
                El15_ThreadStopEvent.Set();
                El15_Thread.Join();
            }
            if (El16_Thread != null)
            {
                El16_ThreadStopEvent.Set();
                El16_Thread.Join();
            }
            if (El17_Thread != null)
            {
                El17_ThreadStopEvent.Set();
                El17_Thread.Join();
            }
            if (El18_Thread != null)
            {
                El18_ThreadStopEvent.Set();
                El18_Thread.Join();
            }
            if (El19_Thread != null)
            {
                El19_ThreadStopEvent.Set();
                El19_Thread.Join();
            }
            if (El20_Thread != null)
            {
                El20_ThreadStopEvent.Set();
                El20_Thread.Join();
            }
            if (El21_Thread != null)
            {
                El21_ThreadStopEvent.Set();
                El21_Thread.Join();
            }
            if (El22_Thread != null)
            {
                El22_ThreadStopEvent.Set();
                El22_Thread.Join();
            }
            if (El23_Thread != null)
            {
                El23_ThreadStopEvent.Set();
                El23_Thread.Join();
            }
            if (El24_Thread != null)
            {
                El24_ThreadStopEvent.Set();
                El24_Thread.Join();
            }
            if (El25_Thread != null)
            {
                El25_ThreadStopEvent.Set();
                El25_Thread.Join();
            }
            if (El26_Thread != null)
            {
                El26_ThreadStopEvent.Set();
                El26_Thread.Join();
            }
            if (El27_Thread != null)
            {
                El27_ThreadStopEvent.Set();
                El27_Thread.Join();
            }
            if (El28_Thread != null)
            {
                El28_ThreadStopEvent.Set();
                El28_Thread.Join();
            }
            if (El29_Thread != null)
            {
                El29_ThreadStopEvent.Set();
                El29_Thread.Join();
            }
            if (El30_Thread != null)
            {
                El30_ThreadStopEvent.Set();
                El30_Thread.Join();
            }
            if (El31_Thread != null)
            {
                El31_ThreadStopEvent.Set();
                El31_Thread.Join();
            }
            if (El32_Thread != null)
            {
                El32_ThreadStopEvent.Set();
                El32_Thread.Join();
            }
            if (El33_Thread != null)
            {
                El33_ThreadStopEvent.Set();
                El33_Thread.Join();
            }
            if (El34_Thread != null)
            {
                El34_ThreadStopEvent.Set();
                El34_Thread.Join();
            }
            if (El35_Thread != null)
            {
                El35_ThreadStopEvent.Set();
                El35_Thread.Join();
            }
            if (El36_Thread != null)
            {
                El36_ThreadStopEvent.Set();
                El36_Thread.Join();
            }
            if (El37_Thread != null)
            {
                El37_ThreadStopEvent.Set();
                El37_Thread.Join();
            }
            if (El38_Thread != null)
            {
                El38_ThreadStopEvent.Set();
                El38_Thread.Join();
            }
            if (El39_Thread != null)
            {
                El39_ThreadStopEvent.Set();
                El39_Thread.Join();
            }
            if (El40_Thread != null)
            {
                El40_ThreadStopEvent.Set();
                El40_Thread.Join();
            }
            #endregion

            #region Correct closing sysRepl and Socket
            // Any exception from signalling or joining the replication worker, such as the thread
            // field never having been assigned, is ignored so shutdown continues.
            try
            {
                sysReplThreadStopEvent.Set();
                sysReplThread.Join();
            }
            catch { }
            try
            {
                // The stop message is logged before the socket worker is signalled.
                ToLog(Resources.StopSocketThread, "I");
                socketThreadStopEvent.Set();
                socketThread.Join();
            }
            catch { }
            #endregion

            #region Close DBConnection
            // fbcon_main is a static connection. It is closed only after all workers above have
            // been joined, and only when its state is Open.
            if (MainForm.fbcon_main.State == ConnectionState.Open)
            {
                ToLog(Resources.StopDBConnection, "I");
                MainForm.fbcon_main.Close();
            }
            #endregion

            // This is the last log entry; sw is closed only after it.
            ToLog(Resources.AppClosed, "I");
            // Закрываем файл журнала
            if (sw != null) sw.Close();
        }

        /// <summary>
        /// Minimizing sends the window to the tray by hiding it and removing it from the taskbar;
        /// other window state changes do nothing here.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Shown fires only the first time the form is displayed, so each worker is started once
        /// per run. Window and list sizes are restored first, and DataList is assigned before any
        /// thread is started.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            Global.LoadFormSize(this);
            Global.LoadListViewSize(this, lvLog);
            DataList = new ArrayList();

            #region Создание и запуск потока для Socket
            // The lambda captures the form so the socket worker can reach its members; the ping
            // timer is enabled only after this thread is started.
            socketThread = new Thread(() => SocketThreadExecute(this));
            socketThread.Start();
            tPingSocket.Enabled = true;
            #endregion

            #region Создание и запуск потоков для подчиненных ПЭЛ
            // 1.
            if (Global.Profiles_getParamValue("1", "dbPath") != "")
            {
                // Profile slot n (1 to 40) gets a worker only when its dbPath setting is not an
                // empty string. The key passed to El_ThreadExecute equals n, and each thread
                // receives its own stop event, the same one MainForm_FormClosing sets. Example: if
                // only profiles 3 and 7 have a dbPath, El3_Thread and El7_Thread are started and
                // the other 38 thread fields are not created here.
                El1_Thread = new Thread(() => El_ThreadExecute(this, "1", El1_ThreadStopEvent));
                El1_Thread.Start();
            }
            // 2.
            if (Global.Profiles_getParamValue("2", "dbPath") != "")
            {
                El2_Thread = new Thread(() => El_ThreadExecute(this, "2", El2_ThreadStopEvent));
                El2_Thread.Start();
            }
            // 3.
            if (Global.Profiles_getParamValue("3", "dbPath") != "")
            {
                El3_Thread = new Thread(() => El_ThreadExecute(this, "3", El3_ThreadStopEvent));
                El3_Thread.Start();
            }
            // 4.
            if (Global.Profiles_getParamValue("4", "dbPath") != "")
            {
                El4_Thread = new Thread(() => El_ThreadExecute(this, "4", El4_ThreadStopEvent));
                El4_Thread.Start();
            }
            // 5.
            if (Global.Profiles_getParamValue("5", "dbPath") != "")
            {
                El5_Thread = new Thread(() => El_ThreadExecute(this, "5", El5_ThreadStopEvent));
                El5_Thread.Start();
            }
            // 6.
            if (Global.Profiles_getParamValue("6", "dbPath") != "")
            {
                El6_Thread = new Thread(() => El_ThreadExecute(this, "6", El6_ThreadStopEvent));
                El6_Thread.Start();
            }
            // 7.
            if (Global.Profiles_getParamValue("7", "dbPath") != "")
            {
                El7_Thread = new Thread(() => El_ThreadExecute(this, "7", El7_ThreadStopEvent));
                El7_Thread.Start();
            }
            // 8.
            if (Global.Profiles_getParamValue("8", "dbPath") != "")
            {
                El8_Thread = new Thread(() => El_ThreadExecute(this, "8", El8_ThreadStopEvent));
                El8_Thread.Start();
            }
            // 9.
            if (Global.Profiles_getParamValue("9", "dbPath") != "")
            {
                El9_Thread = new Thread(() => El_ThreadExecute(this, "9", El9_ThreadStopEvent));
                El9_Thread.Start();
            }
            // 10.
            if (Global.Profiles_getParamValue("10", "dbPath") != "")
            {
                El10_Thread = new Thread(() => El_ThreadExecute(this, "10", El10_ThreadStopEvent));
                El10_Thread.Start();
            }
            // 11.
            if (Global.Profiles_getParamValue("11", "dbPath") != "")
            {
                El11_Thread = new Thread(() => El_ThreadExecute(this, "11", El11_ThreadStopEvent));
                El11_Thread.Start();
            }
            // 12.
            if (Global.Profiles_getParamValue("12", "dbPath") != "")
            {
                El12_Thread = new Thread(() => El_ThreadExecute(this, "12", El12_ThreadStopEvent));
                El12_Thread.Start();
            }
            // 13.
            if (Global.Profiles_getParamValue("13", "dbPath") != "")
            {
                El13_Thread = new Thread(() => El_ThreadExecute(this, "13", El13_ThreadStopEvent));
                El13_Thread.Start();
            }
            // 14.
            if (Global.Profiles_getParamValue("14", "dbPath") != "")
            {
                El14_Thread = new Thread(() => El_ThreadExecute(this, "14", El14_ThreadStopEvent));
                El14_Thread.Start();
            }
            // 15.
            if (Global.Profiles_getParamValue("15", "dbPath") != "")
            {
                El15_Thread = new Thread(() => El_ThreadExecute(this, "15", El15_ThreadStopEvent));
                El15_Thread.Start();
            }
            // 16.
            if (Global.Profiles_getParamValue("16", "dbPath") != "")
            {
                El16_Thread = new Thread(() => El_ThreadExecute(this, "16", El16_ThreadStopEvent));
                El16_Thread.Start();
            }
            // 17.
            if (Global.Profiles_getParamValue("17", "dbPath") != "")
            {
                El17_Thread = new Thread(() => El_ThreadExecute(this, "17", El17_ThreadStopEvent));
                El17_Thread.Start();
            }
            // 18.
            if (Global.Profiles_getParamValue("18", "dbPath") != "")
            {
                El18_Thread = new Thread(() => El_ThreadExecute(this, "18", El18_ThreadStopEvent));
                El18_Thread.Start();
            }
            // 19.
            if (Global.Profiles_getParamValue("19", "dbPath") != "")
            {
                El19_Thread = new Thread(() => El_ThreadExecute(this, "19", El19_ThreadStopEvent));
                El19_Thread.Start();
            }
            // 20.
            if (Global.Profiles_getParamValue("20", "dbPath") != "")
            {
                El20_Thread = new Thread(() => El_ThreadExecute(this, "20", El20_ThreadStopEvent));
                El20_Thread.Start();
            }
            // 21.
            if (Global.Profiles_getParamValue("21", "dbPath") != "")
            {
                El21_Thread = new Thread(() => El_ThreadExecute(this, "21", El21_ThreadStopEvent));
                El21_Thread.Start();
            }
            // 22.
            if (Global.Profiles_getParamValue("22", "dbPath") != "")
            {
                El22_Thread = new Thread(() => El_ThreadExecute(this, "22", El22_ThreadStopEvent));
                El22_Thread.Start();
            }
            // 23.
            if (Global.Profiles_getParamValue("23", "dbPath") != "")
            {
                El23_Thread = new Thread(() => El_ThreadExecute(this, "23", El23_ThreadStopEvent));
                El23_Thread.Start();
            }
            // 24.
            if (Global.Profiles_getParamValue("24", "dbPath") != "")
            {
                El24_Thread = new Thread(() => El_ThreadExecute(this, "24", El24_ThreadStopEvent));
                El24_Thread.Start();
            }
            // 25.
            if (Global.Profiles_getParamValue("25", "dbPath") != "")
            {
                El25_Thread = new Thread(() => El_ThreadExecute(this, "25", El25_ThreadStopEvent));
                El25_Thread.Start();
            }
            // 26.
            if (Global.Profiles_getParamValue("26", "dbPath") != "")
            {
                El26_Thread = new Thread(() => El_ThreadExecute(this, "26", El26_ThreadStopEvent));
                El26_Thread.Start();
            }
            // 27.
            if (Global.Profiles_getParamValue("27", "dbPath") != "")
            {
                El27_Thread = new Thread(() => El_ThreadExecute(this, "27", El27_ThreadStopEvent));
                El27_Thread.Start();
            }
            // 28.
            if (Global.Profiles_getParamValue("28", "dbPath") != "")
            {
                El28_Thread = new Thread(() => El_ThreadExecute(this, "28", El28_ThreadStopEvent));
                El28_Thread.Start();
            }
            // 29.
            if (Global.Profiles_getParamValue("29", "dbPath") != "")
            {
                El29_Thread = new Thread(() => El_ThreadExecute(this, "29", El29_ThreadStopEvent));
                El29_Thread.Start();
            }
            // 30.
            if (Global.Profiles_getParamValue("30", "dbPath") != "")
            {
                El30_Thread = new Thread(() => El_ThreadExecute(this, "30", El30_ThreadStopEvent));
                El30_Thread.Start();
            }
            // 31.
            if (Global.Profiles_getParamValue("31", "dbPath") != "")
            {
                El31_Thread = new Thread(() => El_ThreadExecute(this, "31", El31_ThreadStopEvent));
                El31_Thread.Start();
            }
            // 32.
            if (Global.Profiles_getParamValue("32", "dbPath") != "")
            {
                El32_Thread = new Thread(() => El_ThreadExecute(this, "32", El32_ThreadStopEvent));
                El32_Thread.Start();
            }
            // 33.
            if (Global.Profiles_getParamValue("33", "dbPath") != "")
            {
                El33_Thread = new Thread(() => El_ThreadExecute(this, "33", El33_ThreadStopEvent));
                El33_Thread.Start();
            }
            // 34.
            if (Global.Profiles_getParamValue("34", "dbPath") != "")
            {
                El34_Thread = new Thread(() => El_ThreadExecute(this, "34", El34_ThreadStopEvent));
                El34_Thread.Start();
            }
            // 35.
            if (Global.Profiles_getParamValue("35", "dbPath") != "")
            {
                El35_Thread = new Thread(() => El_ThreadExecute(this, "35", El35_ThreadStopEvent));
                El35_Thread.Start();
            }
            // 36.
            if (Global.Profiles_getParamValue("36", "dbPath") != "")
            {
                El36_Thread = new Thread(() => El_ThreadExecute(this, "36", El36_ThreadStopEvent));
                El36_Thread.Start();
            }
            // 37.
            if (Global.Profiles_getParamValue("37", "dbPath") != "")
            {
                El37_Thread = new Thread(() => El_ThreadExecute(this, "37", El37_ThreadStopEvent));
                El37_Thread.Start();
            }
            // 38.
            if (Global.Profiles_getParamValue("38", "dbPath") != "")
            {
                El38_Thread = new Thread(() => El_ThreadExecute(this, "38", El38_ThreadStopEvent));
                El38_Thread.Start();
            }
            // 39.
            if (Global.Profiles_getParamValue("39", "dbPath") != "")
            {
                El39_Thread = new Thread(() => El_ThreadExecute(this, "39", El39_ThreadStopEvent));
                El39_Thread.Start();
            }
            // 40.
            if (Global.Profiles_getParamValue("40", "dbPath") != "")
            {
                El40_Thread = new Thread(() => El_ThreadExecute(this, "40", El40_ThreadStopEvent));
                El40_Thread.Start();
            }
            #endregion

            #region Создание и запуск потока для ReplicateSystems
            // The replication worker starts after every profile worker, and MainForm_FormClosing
            // stops it after them.
            sysReplThread = new Thread(() => sysRepl_ThreadExecute(this));
            sysReplThread.Start();
            #endregion
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks the main window until the About box is closed.
            var f = new About();
            f.ShowDialog();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Same restore sequence as RestoreToolStripMenuItem_Click, reached by double-clicking
            // the tray icon.
            this.Show();
            this.ShowInTaskbar = true;
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        private void statToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new Stat instance is created on every click.
            Stat f = new Stat();
            f.FormShow();
        }

        private void usedFilialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new UsedFilials instance is created on every click.
            UsedFilials f = new UsedFilials();
            f.FormShow();
        }
        #endregion

        #region nHomePage
        private void nHomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The page opens through the shell with its default handler; any failure, such as
                // no handler being registered, is silently ignored.
                Process.Start("http://vendor.example/production/complex.html");
            }
            catch { }
        }
        #endregion

        #region nSupport
        private void nSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opened the same way as the home page item, with errors swallowed.
                Process.Start("http://vendor-support.example/forum/");
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Standard disposal: the designer's component container is disposed only when disposing is
        /// true, not on the finalizer path, and the base Form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
