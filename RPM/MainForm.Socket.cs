/*
 * Copies rows for one filialCode between two Firebird databases, and runs a background TCP client
 * that keeps an encrypted, registered session with a remote server; both parts report through a
 * shared log. The two sync methods read source rows in an id range built from filialCode and
 * replay each row into the destination through a stored procedure. They return false after logging
 * on any failure. SocketThreadExecute runs on a worker thread: it connects, sends a registration
 * frame, then loops reading and decoding replies and draining DataList, the queue that
 * SocketThreadAdd fills from other threads such as the ping timer. Outgoing frames pass through
 * ProcCRC, Proc_0x01_0x04 and CryptPocket in that order; incoming ones pass through DeCryptPocket,
 * Proc_0x01_0x04 and ProcCRC. State shared across threads sits in isSocketConnect, isRegInSCS,
 * isRegInSCSSend, DataList and socketThreadStopEvent, and UI changes go through ToLog and
 * SetStatusText.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace RPM
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies each el_object row whose id lies strictly between filialCode followed by twelve
        /// zeros and filialCode plus one followed by twelve zeros. It calls repl_set_el_object on
        /// fbcon_dest once per row, passing every selected column by name. Returns true after the
        /// last row, or false after logging when anything throws, including a filialCode that is
        /// not a number.
        /// </summary>
        private bool syncElObject(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, Boolean _IsPartRepl)
        {
            // Both commands are declared outside the try so the finally can dispose whichever one
            // exists when an exception escapes.
            FbCommand fbcommand = null;
            FbCommand fbcommand_dest = null;

            try
            {
                fbcommand = new FbCommand(" select EL_OBJECT_ID, OBJECT_TYPE_ID, EQUIPMENT_ID, EL_OBJECT_NAME, EL_OBJECT_NAME_RCP, EL_OBJECT_TCP_CODE, OBJECT_ID, SECTOR_ID, OBJ_STATUS_TYPE_ID, EL_OBJECT_STATUS_TIME, EL_OBJECT_STATUS_TIMPER, EQUIPMENT_CODE, OBJECT_SUBTYPE_ID, EL_OBJECT_DEL_FL, EL_OBJECT_NOTE, VPIU_IND_ID, REG_NUM, ZONE_ID, IN_ZONE_ID, OUT_ZONE_ID, EL_OBJECT_DISABLED, NUM_CARD_ALESYA, EL_OBJECT_SAMPLE1, EL_OBJECT_PARENT_ID, EL_OBJECT_CAM_IP, EL_OBJECT_CAM_PORT, EL_OBJECT_CAM_CH, EL_OBJECT_CAM_USER, EL_OBJECT_CAM_PWD, EL_OBJECT_CON_IP_B1, EL_OBJECT_CON_IP_B2, EL_OBJECT_CON_IP_B3, EL_OBJECT_CON_IP_B4, EL_OBJECT_CON_PORT, EL_OBJECT_CON_TYPE, EL_OBJECT_CAM_MODEL, EL_OBJECT_REC_TYPE, EL_OBJECT_REC_TIME_BEFORE, EL_OBJECT_REC_TIME_AFTER from el_object " +
                                          " where el_object_id > @FIRST_ID and el_object_id < @LAST_ID", fbcon);
                // Lower bound: the code with twelve zeros appended, so filialCode "12" gives
                // 12000000000000. The comparison is strict, so that exact id is not copied.
                fbcommand.Parameters.AddWithValue("FIRST_ID", Convert.ToInt64(filialCode + "000000000000"));
                // Upper bound: filialCode parsed as UInt32, plus one, with twelve zeros appended,
                // so "12" gives 13000000000000 and the rows copied are ids 12000000000001 to
                // 12999999999999. A code with a leading zero such as "07" gives 7000000000000 and
                // 8000000000000, the same range as "7".
                fbcommand.Parameters.AddWithValue("LAST_ID", Convert.ToInt64((Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000"));

                // The reader stays open for the whole loop, so source rows are streamed while the
                // destination calls run on the other connection.
                FbDataReader fbdatareader = fbcommand.ExecuteReader();
                try
                {
                    while (fbdatareader.Read())
                    {
                        // A new command is built for each row and disposed after it runs, so
                        // parameters from one row never carry over into the next.
                        fbcommand_dest = new FbCommand("execute procedure repl_set_el_object(@IN_EL_OBJECT_ID, @IN_OBJECT_TYPE_ID, @IN_EQUIPMENT_ID, @IN_EL_OBJECT_NAME, @IN_EL_OBJECT_NAME_RCP, @IN_EL_OBJECT_TCP_CODE, @IN_OBJECT_ID, @IN_SECTOR_ID, @IN_OBJ_STATUS_TYPE_ID, @IN_EL_OBJECT_STATUS_TIME, @IN_EL_OBJECT_STATUS_TIMPER, @IN_EQUIPMENT_CODE, @IN_OBJECT_SUBTYPE_ID, @IN_EL_OBJECT_DEL_FL, @IN_EL_OBJECT_NOTE, @IN_VPIU_IND_ID, @IN_REG_NUM, @IN_ZONE_ID, @IN_IN_ZONE_ID, @IN_OUT_ZONE_ID, @IN_EL_OBJECT_DISABLED, @IN_NUM_CARD_ALESYA, @IN_EL_OBJECT_SAMPLE1, @IN_EL_OBJECT_PARENT_ID, @IN_EL_OBJECT_CAM_IP, @IN_EL_OBJECT_CAM_PORT, @IN_EL_OBJECT_CAM_CH, @IN_EL_OBJECT_CAM_USER, @IN_EL_OBJECT_CAM_PWD, @IN_EL_OBJECT_CON_IP_B1, @IN_EL_OBJECT_CON_IP_B2, @IN_EL_OBJECT_CON_IP_B3, @IN_EL_OBJECT_CON_IP_B4, @IN_EL_OBJECT_CON_PORT, @IN_EL_OBJECT_CON_TYPE, @IN_EL_OBJECT_CAM_MODEL, @IN_EL_OBJECT_REC_TYPE, @IN_EL_OBJECT_REC_TIME_BEFORE, @IN_EL_OBJECT_REC_TIME_AFTER)", fbcon_dest);
                        // Each value is looked up by column name and passed exactly as GetValue
                        // returns it, so database nulls reach the procedure as DBNull.
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_OBJECT_TYPE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("OBJECT_TYPE_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EQUIPMENT_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("EQUIPMENT_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_NAME", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_NAME")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_NAME_RCP", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_NAME_RCP")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_TCP_CODE", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_TCP_CODE")));
                        fbcommand_dest.Parameters.AddWithValue("IN_OBJECT_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("OBJECT_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_SECTOR_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("SECTOR_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_OBJ_STATUS_TYPE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("OBJ_STATUS_TYPE_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_STATUS_TIME", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_STATUS_TIME")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_STATUS_TIMPER", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_STATUS_TIMPER")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EQUIPMENT_CODE", fbdatareader.GetValue(fbdatareader.GetOrdinal("EQUIPMENT_CODE")));
                        fbcommand_dest.Parameters.AddWithValue("IN_OBJECT_SUBTYPE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("OBJECT_SUBTYPE_ID")));
                        // With _IsPartRepl set, every row is sent with the delete flag forced to
                        // the string "1" in place of the source value; otherwise the source flag
                        // is copied unchanged.
                        if (_IsPartRepl)
                            fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_DEL_FL", "1");
                        else
                            fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_DEL_FL", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_DEL_FL")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_NOTE", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_NOTE")));
                        fbcommand_dest.Parameters.AddWithValue("IN_VPIU_IND_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("VPIU_IND_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_REG_NUM", fbdatareader.GetValue(fbdatareader.GetOrdinal("REG_NUM")));
                        fbcommand_dest.Parameters.AddWithValue("IN_ZONE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("ZONE_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_IN_ZONE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("IN_ZONE_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_OUT_ZONE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("OUT_ZONE_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_DISABLED", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_DISABLED")));
                        fbcommand_dest.Parameters.AddWithValue("IN_NUM_CARD_ALESYA", fbdatareader.GetValue(fbdatareader.GetOrdinal("NUM_CARD_ALESYA")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_SAMPLE1", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_SAMPLE1")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_PARENT_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_PARENT_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CAM_IP", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CAM_IP")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CAM_PORT", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CAM_PORT")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CAM_CH", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CAM_CH")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CAM_USER", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CAM_USER")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CAM_PWD", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CAM_PWD")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CON_IP_B1", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CON_IP_B1")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CON_IP_B2", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CON_IP_B2")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CON_IP_B3", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CON_IP_B3")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CON_IP_B4", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CON_IP_B4")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CON_PORT", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CON_PORT")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CON_TYPE", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CON_TYPE")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_CAM_MODEL", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_CAM_MODEL")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_REC_TYPE", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_REC_TYPE")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_REC_TIME_BEFORE", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_REC_TIME_BEFORE")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_REC_TIME_AFTER", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_REC_TIME_AFTER")));
                        // One procedure call per source row. An exception here stops the loop at
                        // this row and the method reports false.
                        fbcommand_dest.ExecuteNonQuery();
                        fbcommand_dest.Dispose();
                    }

                    // Reached only when the reader is exhausted without error; an empty range
                    // returns true with nothing written.
                    return (true);
                }
                finally
                {
                    // The inner finally closes the reader even when a destination call throws,
                    // before the outer catch logs the error.
                    fbdatareader.Close();
                    fbdatareader.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The log entry names the destination by DataSource and Database so a failure can
                // be matched to its target.
                ToLog(RPM.Properties.Resources.ErrorSyncElObjects + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
                return (false);
            }
            finally
            {
                // If the loop failed mid-row, fbcommand_dest still refers to that row's command,
                // and it is released here.
                if (fbcommand != null)
                    fbcommand.Dispose();
                if (fbcommand_dest != null)
                    fbcommand_dest.Dispose();
            }
        }

        /// <summary>
        /// Same copy pattern as syncElObject, applied to zone_el_object links. It uses the same
        /// filialCode id range and makes one repl_set_zone_el_object call per row with its three
        /// columns, with no flag override. Returns true on completion and false after logging on
        /// any error.
        /// </summary>
        private bool syncZoneElObject(FbConnection fbcon, FbConnection fbcon_dest, String filialCode)
        {
            FbCommand fbcommand = null;
            FbCommand fbcommand_dest = null;

            try
            {
                fbcommand = new FbCommand(" select ZONE_EL_OBJECT_ID, ZONE_ID, EL_OBJECT_ID" +
                                          " from zone_el_object " +
                                          " where zone_el_object_id > @FIRST_ID and zone_el_object_id < @LAST_ID", fbcon);
                // Same bounds as in syncElObject, e.g. "12" selects ids strictly between
                // 12000000000000 and 13000000000000.
                fbcommand.Parameters.AddWithValue("FIRST_ID", Convert.ToInt64(filialCode + "000000000000"));
                fbcommand.Parameters.AddWithValue("LAST_ID", Convert.ToInt64((Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000"));

                FbDataReader fbdatareader = fbcommand.ExecuteReader();
                try
                {
                    while (fbdatareader.Read())
                    {
                        // Per-row command, disposed right after it executes.
                        fbcommand_dest = new FbCommand("execute procedure repl_set_zone_el_object(@IN_ZONE_EL_OBJECT_ID, @IN_ZONE_ID, @IN_EL_OBJECT_ID)", fbcon_dest);
                        fbcommand_dest.Parameters.AddWithValue("IN_ZONE_EL_OBJECT_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("ZONE_EL_OBJECT_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_ZONE_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("ZONE_ID")));
                        fbcommand_dest.Parameters.AddWithValue("IN_EL_OBJECT_ID", fbdatareader.GetValue(fbdatareader.GetOrdinal("EL_OBJECT_ID")));
                        fbcommand_dest.ExecuteNonQuery();
                        fbcommand_dest.Dispose();
                    }

                    return (true);
                }
                finally
                {
                    fbdatareader.Close();
                    fbdatareader.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The error text carries the destination server and database so the failing target
                // can be identified.
                ToLog(RPM.Properties.Resources.ErrorSyncZoneElObject + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
                return (false);
            }
            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
                if (fbcommand_dest != null)
                    fbcommand_dest.Dispose();
            }
        }

        /// <summary>
        /// Opens the Param dialog modally; this handler reads nothing back after it closes.
        /// </summary>
        private void paramsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Param f = new Param();
            f.ShowDialog();
        }

        /// <summary>
        /// Callable from any thread. It writes a timestamped line to the shared writer sw, then has
        /// ToLogList add the entry to lvLog. MessType is passed through unchanged, and ToLogList
        /// derives colour, icon and balloon from it.
        /// </summary>
        public void ToLog(String Mess, String MessType)
        {
            // An empty message becomes a single space, so both the file line and the list sub-item
            // still get text.
            if (Mess == "")
                Mess = " ";

            try
            {
                // sw is shared by every thread that logs, so writes are serialized on it. A write
                // failure is swallowed so that a broken log file never stops the message from
                // reaching the list.
                lock (sw) sw.WriteLine(DateTime.Now.ToString() + " " + Mess);
            }
            catch
            {
            }

            // Mono's ListView breaks when the worker threads change it at once: the list and the
            // balloon are updated on the UI thread.
            if (lvLog.InvokeRequired)
                lvLog.BeginInvoke(new Action<String, String>(ToLogList), Mess, MessType);
            else
                ToLogList(Mess, MessType);
        }

        /// <summary>
        /// Runs on the UI thread. Maps MessType case-insensitively to an image index: "E" to 3, "W"
        /// to 2, "WI" to 1, and anything else, such as "I", to 0. That index then picks the balloon
        /// and the row colour.
        /// </summary>
        private void ToLogList(String Mess, String MessType)
        {
            int nIndex = 0;
            if (MessType.ToUpper() == "E")
                nIndex = 3;
            else
                if (MessType.ToUpper() == "W")
                    nIndex = 2;
                else
                    if (MessType.ToUpper() == "WI")
                        nIndex = 1;
                    else
                        nIndex = 0;

            // Only errors raise a tray balloon carrying the message text; warnings take no extra
            // action at this step.
            if (nIndex == 3)
            {
                notifyIcon.BalloonTipTitle = "Error";
                notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Error;
                notifyIcon.BalloonTipText = Mess;
                notifyIcon.ShowBalloonTip(10);
            }
            else
                if (nIndex == 2)
                {
                }

            ListViewItem item1 = new ListViewItem();
            // New entries are inserted at the top, so lvLog shows the newest message first and
            // index 0 is always the item just added.
            lvLog.Items.Insert(0, item1);
            item1.Text = DateTime.Now.ToString();
            item1.SubItems.Add(Mess);
            item1.ImageIndex = nIndex;

            // Row colour by level: Honeydew for 1, LightYellow for 2, Pink for 3, default for 0.
            if (nIndex == 1)
            {
                lvLog.Items[0].BackColor = Color.Honeydew;
            }
            else
                if (nIndex == 2)
                {
                    lvLog.Items[0].BackColor = Color.LightYellow;
                }
                else
                    if (nIndex == 3)
                    {
                        lvLog.Items[0].BackColor = Color.Pink;
                    }
                    else
                    {
                    }

            // Caps the list at 100 rows. One row is added per call, so when the count reaches 101
            // the oldest row, at index 100, is removed.
            if (lvLog.Items.Count > 100)
            {
                lvLog.Items[100].Remove();
            }
        }

        /// <summary>
        /// Sets the status bar text from any thread. Off the UI thread it posts the change with
        /// BeginInvoke and returns at once, so the label may update slightly after the call.
        /// </summary>
        private void SetStatusText(String text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { toolStripStatusLabel1.Text = text; }));
                return;
            }
            toolStripStatusLabel1.Text = text;
        }

        /// <summary>
        /// Queues a raw frame for the socket thread and returns true when it is accepted or the
        /// thread is stopping. It returns false after a warning when there is no socket thread or
        /// the session is not yet registered, and false on any exception. Because of the
        /// registration check, the registration frame cannot use this path; SocketThreadExecute
        /// sends that frame directly.
        /// </summary>
        public Boolean SocketThreadAdd(byte[] _InBuff, Int32 _InBuffLen)
        {
            try
            {
                if (socketThread == null)
                {
                    ToLog(RPM.Properties.Resources.ImpossibleSendCmd1, "W");
                    return (false);
                }

                if (!isRegInSCS)
                {
                    ToLog(RPM.Properties.Resources.ImpossibleSendCmd2, "W");
                    return (false);
                }

                // If the stop event turns out to be set within 5 ms, the frame is dropped without
                // a message but true is still returned.
                if (!socketThreadStopEvent.WaitOne(5, false))
                {
                    Data t = new Data();
                    t.InBuffLen = _InBuffLen;
                    // The array is cloned so the caller may reuse or change its own buffer after
                    // this returns; all later processing works on the clone.
                    t.InBuff = (Byte[])_InBuff.Clone();

                    // DataList is shared with the socket thread, which reads and removes the head
                    // under this same lock.
                    lock (DataList)
                    {
                        DataList.Add(t);
                    }
                }

                return (true);
            }
            catch { return (false); }
        } //SocketThreadAdd()

        /// <summary>
        /// Body of the socket worker thread. Each pass of the loop, run about every 100 ms until
        /// socketThreadStopEvent is set, does one of three things. When not connected it connects.
        /// When connected but neither registered nor awaiting a reply, it sends a registration
        /// frame. Otherwise it handles incoming data and then sends at most one queued frame.
        /// Losing the socket resets the flags, so the next pass reconnects and registers again.
        /// </summary>
        public void SocketThreadExecute(MainForm f)
        {
            SocketFlags sf = SocketFlags.None;
            // Buffers are allocated once per run and reused, each MAX_BUFF_LEN bytes. InBuffBuff
            // takes raw socket data, InBuff gathers one frame, SocketBuff holds a frame after
            // Proc_0x01_0x04, and OutBuff holds an outgoing encrypted frame.
            Byte[] InBuff = new Byte[MAX_BUFF_LEN];
            int InBuffLen = 0;
            Byte[] OutBuff = new Byte[MAX_BUFF_LEN];
            int OutBuffLen = 0;
            Byte[] InBuffBuff = new Byte[MAX_BUFF_LEN];
            int InBuffBuffLen = 0;
            Byte[] SocketBuff = new Byte[MAX_BUFF_LEN];
            int SocketBuffLen = 0;
            int nbySent = 0;
            Byte[] EquAddressB = new Byte[4];
            String EquAddressS = "";
            Byte[] EquCodeBuff = new Byte[8];
            String EquCodeS = "";

            // Session state starts cleared on every run, so a restarted thread always connects and
            // registers afresh.
            isSocketConnect = false;
            isRegInSCS = false;
            isRegInSCSSend = false;
            // DateTime(0) lies far in the past, so the 20-second registration timeout treats it as
            // already expired.
            SendRegInSCSTime = new DateTime(0);

            Socket ThreadSocket = null;

            try
            {
                // Sets the thread culture to ci so resource strings logged from this thread use
                // the same language as the UI.
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

                SetStatusText(RPM.Properties.Resources.SCSNotConnected2);

                // WaitOne with a 100 ms timeout acts as both the loop delay and the stop check.
                while (!socketThreadStopEvent.WaitOne(100, false))
                {
                    if (!isSocketConnect)
                    {
                        try
                        {
                            ThreadIPAddress = Global.ReadFromReg("IPAddress", "127.0.0.1", "");
                            ThreadIPPort = Convert.ToInt32(Global.ReadFromReg("IPPort", "1050", ""));

                            IPHostEntry hostInfo = Dns.Resolve(ThreadIPAddress);
                            // Only the first resolved address is tried, and the socket is IPv4
                            // only, so a name whose first address is IPv6 makes Connect throw and
                            // the attempt is retried later.
                            IPAddress ipaddr = hostInfo.AddressList[0];
                            IPEndPoint ipept = new IPEndPoint(ipaddr, ThreadIPPort);

                            ThreadSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                            ThreadSocket.Connect(ipept);
                            // Flags and log change only after a successful Connect; a failure goes
                            // to the catch instead.
                            if (ThreadSocket.Connected)
                            {
                                isSocketConnect = true;
                                ToLog(RPM.Properties.Resources.SCSConnected, "I");
                                ToLog(RPM.Properties.Resources.IPAddress + ": " + ThreadIPAddress + " " + RPM.Properties.Resources.IPPort + ": " + ThreadIPPort.ToString(), "I");
                            }
                        }
                        catch
                        {
                            // Any failure to read settings, resolve or connect waits 10 seconds
                            // before the next attempt. If the stop event fires during that wait,
                            // the thread ends at once through the finally.
                            if (socketThreadStopEvent.WaitOne(10000, false))
                                return;
                        }
                    }
                    else
                    {
                        try
                        {
                            if (ThreadSocket != null)
                            {
                                // A registration sent more than 20 seconds ago without a positive
                                // answer is treated as lost. Clearing isRegInSCSSend sends the
                                // loop back to the branch that sends a new one.
                                if ((isRegInSCSSend) && (!isRegInSCS) && (SendRegInSCSTime < DateTime.Now.AddSeconds(-20)))
                                {
                                    isRegInSCSSend = false;
                                }

                                // Replies are read only once a registration has been sent or
                                // confirmed; before that, the else branch sends one.
                                if ((isRegInSCSSend) || (isRegInSCS))
                                {
                                    // Available is checked first so that Receive never blocks the
                                    // loop. One Receive takes whatever has arrived, up to
                                    // MAX_BUFF_LEN bytes, which may hold several frames or only
                                    // part of one.
                                    if (ThreadSocket.Available > 0)
                                    {
                                        InBuffBuffLen = ThreadSocket.Receive(InBuffBuff);
                                        // The whole chunk is decoded in place before it is split
                                        // into frames. DeCryptPocket may shorten InBuffBuffLen by
                                        // one when the chunk ends in a pad byte.
                                        if (DeCryptPocket(InBuffBuff, ref InBuffBuffLen))
                                        {
                                            // InBuff gathers the current frame and is reset for
                                            // each chunk, so bytes of a frame left unfinished in
                                            // one chunk are dropped when the next chunk starts.
                                            Array.Clear(InBuff, 0, InBuff.Length);
                                            InBuffLen = 0;

                                            for (int i = 0; i < InBuffBuffLen; i++)
                                            {
                                                // A frame ends at the pair 0x01 0x03. Both bytes are
                                                // kept in InBuff, and i is moved past the 0x03.
                                                if ((InBuffBuff[i] == 0x01) && (InBuffBuff[i + 1] == 0x03))
                                                {
                                                    InBuff[InBuffLen] = InBuffBuff[i];
                                                    InBuffLen++;
                                                    i++;
                                                    InBuff[InBuffLen] = InBuffBuff[i];
                                                    InBuffLen++;

                                                    // A 0xFF right after the terminator is the pad byte
                                                    // CryptPocket adds to odd-length frames, so it is
                                                    // skipped rather than taken as the start of the next
                                                    // frame.
                                                    if (InBuffBuff[i + 1] == 0xff)
                                                        i++;
                                                    // In receive mode, Proc_0x01_0x04 turns the raw
                                                    // frame in InBuff into SocketBuff. A result other
                                                    // than 0 is logged with the CalcInByteStafError
                                                    // warning.
                                                    if (Proc_0x01_0x04(InBuff, ref InBuffLen, SocketBuff, ref SocketBuffLen, false) == 0)
                                                    {
                                                        // ProcCRC in check mode must accept SocketBuff
                                                        // before any field is read from it.
                                                        if (ProcCRC(SocketBuff, ref SocketBuffLen, false))
                                                        {
                                                            // Fixed offsets in the decoded frame: bytes 5 to 8
                                                            // hold the equipment address, the same position
                                                            // RegInSCS writes, and bytes 19 to 26 hold the
                                                            // equipment code.
                                                            Array.Copy(SocketBuff, 5, EquAddressB, 0, 4);
                                                            Array.Copy(SocketBuff, 19, EquCodeBuff, 0, 8);
                                                            EquAddressS = Global.BytestoString(EquAddressB);
                                                            EquCodeS = Global.BytesToEquCode(EquCodeBuff);

                                                            // The command code is bytes 2 and 3 read
                                                            // little-endian, and byte 4 is the status. A reply
                                                            // starting 0x03, 0x00 gives 3, the registration
                                                            // command.
                                                            switch (SocketBuff[2] + (SocketBuff[3] << 8))
                                                            {
                                                                case 0x03: // регистрация в ЦСО
                                                                    // Status 0x10 confirms registration, and the log and
                                                                    // status bar change only on the first confirmation.
                                                                    // Any other status clears both flags, so the next
                                                                    // pass sends a new registration.
                                                                    if (SocketBuff[4] == 0x10)
                                                                    {
                                                                        if (!isRegInSCS)
                                                                        {
                                                                            ToLog(RPM.Properties.Resources.SCSRegOK, "WI");
                                                                            SetStatusText(RPM.Properties.Resources.SCSConnected2);
                                                                        }
                                                                        isRegInSCS = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        isRegInSCS = false;
                                                                        isRegInSCSSend = false;
                                                                    }
                                                                    break;
                                                                case 0x38: // выполнение команды ping	
                                                                    // A ping reply with any status other than 0x10 is
                                                                    // logged as a warning; success is silent.
                                                                    if (SocketBuff[4] == 0x10)
                                                                    {
                                                                    }
                                                                    else
                                                                    {
                                                                        ToLog(RPM.Properties.Resources.ExecErrorPingCmd, "W");
                                                                    }
                                                                    break;
                                                            }

                                                            // Status codes are handled apart from the command.
                                                            // 0x00, 0x10 and unlisted codes log nothing, and
                                                            // 0x11 is logged as an error. 0x20, 0x21, 0x22, 0x24
                                                            // and 0x27 are logged as warnings with the session
                                                            // kept.
                                                            switch (SocketBuff[4])
                                                            {
                                                                case 0x00:
                                                                    break;
                                                                case 0x11:
                                                                    ToLog(RPM.Properties.Resources.AnsErr, "E");
                                                                    break;
                                                                case 0x20:
                                                                    ToLog(RPM.Properties.Resources.AnsNotRespond, "W");
                                                                    break;
                                                                // 0x23, 0x25 and 0x26 end the registration and hold
                                                                // the thread for 10 seconds before it registers
                                                                // again. The thread leaves early if the stop event
                                                                // fires during that wait.
                                                                case 0x23:
                                                                    ToLog(RPM.Properties.Resources.AnsRegInCSErr, "E");
                                                                    isRegInSCS = false;
                                                                    isRegInSCSSend = false;
                                                                    if (socketThreadStopEvent.WaitOne(10000, false))
                                                                        return;
                                                                    break;
                                                                case 0x26:
                                                                    ToLog(RPM.Properties.Resources.AnsProtectProblem, "E");
                                                                    isRegInSCS = false;
                                                                    isRegInSCSSend = false;
                                                                    if (socketThreadStopEvent.WaitOne(10000, false))
                                                                        return;
                                                                    break;
                                                                case 0x25:
                                                                    ToLog(RPM.Properties.Resources.AnsRegInCSExists, "E");
                                                                    isRegInSCS = false;
                                                                    isRegInSCSSend = false;
                                                                    if (socketThreadStopEvent.WaitOne(10000, false))
                                                                        return;
                                                                    break;
                                                                case 0x21:
                                                                    ToLog(RPM.Properties.Resources.AnsCmdErr, "W");
                                                                    break;
                                                                case 0x27:
                                                                    ToLog(RPM.Properties.Resources.AnsTimeoutErr, "W");
                                                                    break;
                                                                case 0x24:
                                                                    ToLog(RPM.Properties.Resources.AnsDevNotRespond, "W");
                                                                    break;
                                                                case 0x22:
                                                                    ToLog(RPM.Properties.Resources.AnsCmdUnk, "W");
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ToLog(RPM.Properties.Resources.CalcInCRCError, "W");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ToLog(RPM.Properties.Resources.CalcInByteStafError, "W");
                                                    }

                                                    // The frame buffer is cleared after each terminator,
                                                    // whatever the outcome, so the next frame starts
                                                    // empty.
                                                    Array.Clear(InBuff, 0, InBuff.Length);
                                                    InBuffLen = 0;
                                                }
                                                else
                                                {
                                                    // Bytes outside a terminator are appended to the
                                                    // frame being gathered.
                                                    InBuff[InBuffLen] = InBuffBuff[i];
                                                    InBuffLen++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ToLog(RPM.Properties.Resources.CalcInDeCryptError, "W");
                                        }
                                    }

                                    // At most one queued frame is sent per pass, so the queue
                                    // drains at roughly one frame per loop pass.
                                    if (DataList.Count > 0)
                                    {
                                        Data p;
                                        lock (DataList)
                                        {
                                            // Only the head is read under the lock, and it stays
                                            // queued until it is sent. A frame whose send throws
                                            // therefore remains at the head for the next
                                            // connection.
                                            p = (Data)DataList[0];
                                        }

                                        // The CRC is added in place on the queued buffer.
                                        // Proc_0x01_0x04 then writes the result into OutBuff,
                                        // which is encrypted before sending.
                                        if (ProcCRC(p.InBuff, ref p.InBuffLen, true))
                                        {
                                            if (Proc_0x01_0x04(p.InBuff, ref p.InBuffLen, OutBuff, ref OutBuffLen, true) == 0)
                                            {
                                                if (CryptPocket(OutBuff, ref OutBuffLen))
                                                {
                                                    try
                                                    {
                                                        nbySent = ThreadSocket.Send(OutBuff, OutBuffLen, sf);
                                                        // The head is removed only after Send reports that
                                                        // bytes were written.
                                                        if (nbySent > 0)
                                                        {
                                                            lock (DataList)
                                                            {
                                                                DataList.RemoveAt(0);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // A send failure tears down the socket and clears
                                                        // all session flags, so the next pass reconnects and
                                                        // registers. Shutdown errors are ignored because the
                                                        // socket may already be unusable.
                                                        try { ThreadSocket.Shutdown(SocketShutdown.Both); } catch { }
                                                        ThreadSocket.Close();
                                                        ThreadSocket = null;
                                                        isSocketConnect = false;
                                                        isRegInSCS = false;
                                                        isRegInSCSSend = false;
                                                        SetStatusText(RPM.Properties.Resources.SCSNotConnected2);
                                                        ToLog(RPM.Properties.Resources.SCSNotConnected, "E");
                                                    }
                                                }
                                                else
                                                {
                                                    // Frames that fail encryption are dropped with a
                                                    // warning rather than retried, as are frames that
                                                    // fail stuffing or CRC below, so one bad frame
                                                    // cannot block the queue.
                                                    ToLog(RPM.Properties.Resources.CalcOutCryptError, "W");
                                                    lock (DataList)
                                                    {
                                                        DataList.RemoveAt(0);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ToLog(RPM.Properties.Resources.CalcOutByteStafError, "W");
                                                lock (DataList)
                                                {
                                                    DataList.RemoveAt(0);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ToLog(RPM.Properties.Resources.CalcOutCRCError, "W");
                                            lock (DataList)
                                            {
                                                DataList.RemoveAt(0);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Not registered and nothing pending, so the registration
                                    // frame is built in InBuff and passed through CRC,
                                    // Proc_0x01_0x04 and encryption into OutBuff.
                                    RegInSCS(InBuff, ref InBuffLen);
                                    ProcCRC(InBuff, ref InBuffLen, true);
                                    Proc_0x01_0x04(InBuff, ref InBuffLen, OutBuff, ref OutBuffLen, true);
                                    CryptPocket(OutBuff, ref OutBuffLen);

                                    try
                                    {
                                        // The send time starts the 20-second window checked at the
                                        // top of the connected branch. From now on, replies are
                                        // read on each pass.
                                        nbySent = ThreadSocket.Send(OutBuff, OutBuffLen, sf);
                                        isRegInSCSSend = true;
                                        SendRegInSCSTime = DateTime.Now;
                                    }
                                    catch
                                    {
                                        try { ThreadSocket.Shutdown(SocketShutdown.Both); } catch { }
                                        ThreadSocket.Close();
                                        ThreadSocket = null;
                                        isSocketConnect = false;
                                        isRegInSCS = false;
                                        isRegInSCSSend = false;
                                        SetStatusText(RPM.Properties.Resources.SCSNotConnected2);
                                        ToLog(RPM.Properties.Resources.SCSNotConnected, "E");
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any other exception during a pass is logged, and the loop continues
                            // with the socket state as it was.
                            ToLog(RPM.Properties.Resources.ThreadError2 + ": " + e.Message, "E");
                        }
                    }
                }

            }
            finally
            {
                // On exit, a socket that is still connected is shut down and closed.
                if (ThreadSocket != null && ThreadSocket.Connected)
                {
                    ThreadSocket.Shutdown(SocketShutdown.Both);
                    ThreadSocket.Close();
                    ThreadSocket = null;
                }
                // Clearing socketThread makes SocketThreadAdd refuse new frames once the thread
                // has ended.
                socketThread = null;
            }
        }

        /// <summary>
        /// Timer handler that pings only while registered. The ping goes through the queue, so the
        /// socket thread sends it on a later pass.
        /// </summary>
        private void tPingSocket_Tick(object sender, EventArgs e)
        {
            if (isRegInSCS)
            {
                SendPingSCS();
            }
        }

        /// <summary>
        /// Fills the first 32 bytes of OutBuff with the registration request and sets OutBuffLen to
        /// 32, so the caller's buffer must hold at least 32 bytes. The equipment address comes from
        /// registry value IPCode, default "RPM1", converted by Global.StringToBytes, whose result
        /// must have at least four bytes.
        /// </summary>
        private void RegInSCS(Byte[] OutBuff, ref int OutBuffLen)
        {
            //Регистрация в ЦСО
            Byte[] EquAddress = new Byte[4];
            EquAddress = Global.StringToBytes(Global.ReadFromReg("IPCode", "RPM1", ""));
            //Запрос
            OutBuff[0] = 0x01;
            // Bytes 0 and 1 open the frame. Bytes 2 and 3 carry command 0x03 little-endian,
            // matching the registration case on receive, and byte 4 is the status, zero in a
            // request.
            OutBuff[1] = 0x02;
            OutBuff[2] = 0x03;
            OutBuff[3] = 0x00;
            OutBuff[4] = 0x00;
            //Адрес оборудования
            OutBuff[5] = EquAddress[0];
            OutBuff[6] = EquAddress[1];
            OutBuff[7] = EquAddress[2];
            OutBuff[8] = EquAddress[3];
            //код ЦСО
            OutBuff[9] = 0x53;  
            OutBuff[10] = 0x52;
            OutBuff[11] = 0x56;
            OutBuff[12] = 0x52;
            //код оборудования
            OutBuff[13] = 0x00;
            OutBuff[14] = 0x00;
            OutBuff[15] = 0x00;
            OutBuff[16] = 0x00;
            OutBuff[17] = 0x00;
            OutBuff[18] = 0x00;
            OutBuff[19] = 0x00;
            OutBuff[20] = 0x00;
            //пароль 
            OutBuff[21] = 0x00;
            OutBuff[22] = 0x00;
            OutBuff[23] = 0x00;
            OutBuff[24] = 0x00;
            OutBuff[25] = 0x00;
            OutBuff[26] = 0x00;
            OutBuff[27] = 0x05;
            //ping рег.в ЦСО
            OutBuff[28] = 0x00;
            OutBuff[29] = 0x00;
            //CRC
            OutBuff[30] = 0x01;
            // Bytes 30 and 31 hold 0x01 0x03, the same pair the receiver treats as end of frame.
            // ProcCRC runs on this frame next in SocketThreadExecute.
            OutBuff[31] = 0x03;

            // The length of 32 counts every byte set above, including the closing pair.
            OutBuffLen = 32;
        }

        /// <summary>
        /// Builds a 32-byte request with the same layout as RegInSCS but command byte 0x08, and
        /// queues it through SocketThreadAdd, which clones it. A frame offered before registration
        /// is dropped with a warning.
        /// </summary>
        private void SendPingSCS()
        {
            Byte[] OutBuff = new Byte[MAX_BUFF_LEN];
            int OutBuffLen = 0;

            Byte[] EquAddress = new Byte[4];
            EquAddress = Global.StringToBytes(Global.ReadFromReg("IPCode", "RPM1", ""));
            //Заголовок запроса
            OutBuff[0] = 0x01;
            OutBuff[1] = 0x02;
            // Command code 0x08 goes in byte 2, with byte 3 left zero.
            OutBuff[2] = 0x08;
            OutBuff[3] = 0x00;
            OutBuff[4] = 0x00;
            //Адрес оборудования
            OutBuff[5] = EquAddress[0];
            OutBuff[6] = EquAddress[1];
            OutBuff[7] = EquAddress[2];
            OutBuff[8] = EquAddress[3];
            //код ЦСО
            OutBuff[9] = 0x53;  
            OutBuff[10] = 0x52;
            OutBuff[11] = 0x56;
            OutBuff[12] = 0x52;
            //код оборудования
            OutBuff[13] = 0x00;
            OutBuff[14] = 0x00;
            OutBuff[15] = 0x00;
            OutBuff[16] = 0x00;
            OutBuff[17] = 0x00;
            OutBuff[18] = 0x00;
            OutBuff[19] = 0x00;
            OutBuff[20] = 0x00;
            //пароль 
            OutBuff[21] = 0x00;
            OutBuff[22] = 0x00;
            OutBuff[23] = 0x00;
            OutBuff[24] = 0x00;
            OutBuff[25] = 0x00;
            OutBuff[26] = 0x00;
            OutBuff[27] = 0x05;
            //ping рег.в ЦСО
            OutBuff[28] = 0x00;
            OutBuff[29] = 0x00;
            //CRC
            OutBuff[30] = 0x01;
            OutBuff[31] = 0x03;
            OutBuffLen = 32;

            // The return value is not used; a rejected ping shows up only as the warning
            // SocketThreadAdd logs.
            SocketThreadAdd(OutBuff, OutBuffLen);
        }

        /// <summary>
        /// Encrypts OutBuff in place as big-endian 16-bit words. An odd length is first padded with
        /// 0xFF, so 31 bytes become 32 and 16 words are encoded; the buffer needs room for that
        /// extra byte. Returns false if any step throws.
        /// </summary>
        static Boolean CryptPocket(Byte[] OutBuff, ref int OutBuffLen)
        {
            try
            {
                if (OutBuffLen % 2 > 0)
                {
                    OutBuff[OutBuffLen] = 0xFF;
                    OutBuffLen++;
                }

                UInt16 R;

                for (int i = 0; i < OutBuffLen / 2; i++)
                {
                    // Bytes 2i and 2i+1 form one word with the high byte first, e.g. 0x12 and 0x34
                    // give 0x1234, and the result is split back the same way.
                    R = Code((UInt16)((OutBuff[i * 2] << 8) + OutBuff[i * 2 + 1]));
                    OutBuff[i * 2] = (Byte)((R & 0xFF00) >> 8);
                    OutBuff[i * 2 + 1] = (Byte)(R & 0x00FF);
                }

                return (true);
            }
            catch { return (false); }
        }

        /// <summary>
        /// Encodes one word in 16 rounds. Each round XORs in the KeyData entry picked by bits 8 to
        /// 10 of the current value, an index from 0 to 7, then rotates right by one bit with bit 0
        /// wrapping to bit 15.
        /// </summary>
        private static UInt16 Code(UInt16 AData)
        {
            UInt16 carry_1;
            UInt16 R = AData;

            for (int i = 0; i < 16; i++)
            {
                R ^= KeyData[(R >> 8) & 7];
                carry_1 = (UInt16)((R << 15) & 0x8000);
                R >>= 1;
                R |= carry_1;
            }
            return (R);
        }

        /// <summary>
        /// Decodes OutBuff in place, word by word, with Decode; with an odd length the last byte is
        /// left as it is. A zero length throws on the trailing check and returns false.
        /// </summary>
        static Boolean DeCryptPocket(Byte[] OutBuff, ref int OutBuffLen)
        {
            UInt16 B = 0;
            try
            {
                for (int i = 0; i < OutBuffLen / 2; i++)
                {
                    B = Decode((UInt16)((OutBuff[i * 2] << 8) + OutBuff[i * 2 + 1]));
                    OutBuff[i * 2] = (Byte)((B & 0xFF00) >> 8);
                    OutBuff[i * 2 + 1] = (Byte)(B & 0x00FF);
                }

                // If the data ends in 0x01 0x03 0xFF, the pad is zeroed and the length cut by one,
                // so a 32-byte chunk ending that way becomes 31 bytes. Only a pad at the very end
                // is removed here; pads after earlier frames in the chunk are skipped by the frame
                // splitter in SocketThreadExecute.
                if ((OutBuff[OutBuffLen - 1] == 0xFF) && (OutBuff[OutBuffLen - 2] == 0x03) && (OutBuff[OutBuffLen - 3] == 0x01))
                {
                    OutBuff[OutBuffLen - 1] = 0x00;
                    OutBuffLen--;
                }
                return (true);
            }
            catch { return (false); }
        }

        /// <summary>
        /// Mirrors the round of Code in reverse order: it rotates left by one bit with bit 15
        /// wrapping to bit 0, then XORs in the KeyData entry picked by bits 8 to 10 of the rotated
        /// value.
        /// </summary>
        private static UInt16 Decode(UInt16 AData)
        {
            UInt16 carry_1;
            UInt16 R = AData;

            for (int i = 0; i < 16; i++)
            {
                carry_1 = (UInt16)((R >> 15) & 1);
                R <<= 1;
                R |= carry_1;

                R ^= KeyData[(R >> 8) & 7];

            }
            return (R);
        }
    } //MainForm
}
