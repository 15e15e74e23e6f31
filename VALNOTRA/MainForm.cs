/*
 * Runs a user-built XML script on a background thread and keeps the form's controls in step with
 * it. The start handler checks that a script is loaded and has nodes, then starts one worker
 * thread running runScriptThreadExecute. The worker re-reads the script file every five seconds
 * and walks its nodes in document order. Each event node decides whether the command nodes after
 * it run, by timer, by a SQL result or by a stored toggle. Commands either wait or go through the
 * helper methods below, which look up a target's codes in Firebird and build byte packets for
 * SocketThreadAdd or call the lock and direct senders. The stop button signals
 * runScriptThreadStopEvent, which every wait in the worker watches.
 */
using System;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.Xml.XPath;

namespace VALNOTRA
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the Start toolbar button. It refuses to start when no document name is set or
        /// the script tree is empty, and shows an info box in either case.
        /// </summary>
        private void tsbStartRunScript_Click(object sender, EventArgs e)
        {
            if (currentDocName == "")
            {
                MessageBox.Show(Properties.Resources.ScriptMustBeLoaded, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (tvScript.Nodes.Count == 0)
            {
                MessageBox.Show(Properties.Resources.MustBeNodes, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The toolbar is switched to running mode on the UI thread here, before the worker
                // starts. The worker sets the same mode again, and that second call is marshalled
                // through BeginInvoke.
                runScriptControls(1);
                refreshScriptFile();
                showPropertyValue();
                // The null check keeps one worker at a time. The worker's finally block sets
                // runScriptThread back to null, so Start works again only after the previous run
                // has fully ended.
                if (runScriptThread == null)
                {
                    // Passing 0 as the forced node ID selects normal mode: every enabled event is
                    // checked against its own trigger rule on each pass.
                    runScriptThread = new Thread(() => { runScriptThreadExecute(this, 0); });
                    runScriptThread.Start();
                }
            }
        }

        /// <summary>
        /// Handles the Stop toolbar button. It only signals the stop event. The worker sees the
        /// signal at its next wait, and its finally block then restores the controls.
        /// </summary>
        private void tsbStopRunScript_Click(object sender, EventArgs e)
        {
            if (runScriptThread != null)
            {
                runScriptThreadStopEvent.Set();
            }
        }



        /// <summary>
        /// Switches the script editing and run controls between three states. Mode 1 is a running
        /// script: only Stop is enabled. Mode 0 is idle: editing and run tools are enabled. Mode 2
        /// disables everything except the check-stop items. Any other value changes nothing.
        /// </summary>
        public void runScriptControls(int _mode)
        {
            // The worker thread also calls this method. Calls from a thread other than the UI
            // thread are re-posted asynchronously to the UI thread with the same mode, and return
            // at once.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(runScriptControls), _mode);
                return;
            }
            // Mode 1 also hides the attribute value group box and disables every item of the
            // script's popup menu, so nodes can't be edited while the script runs.
            if (_mode == 1)
            {
                tsbStartRunScript.Enabled = false;
                tsbStopRunScript.Enabled = true;
                tsbNewScript.Enabled = false;
                tsbLoadScript.Enabled = false;
                tsbRefreshScript.Enabled = false;
                nNewScriptFile.Enabled = false;
                nLoadScriptFile.Enabled = false;
                paramsToolStripMenuItem.Enabled = false;
                groupBoxAttrValue.Visible = false;
                tsbMoveUp.Enabled = false;
                tsbMoveDown.Enabled = false;
                toolStripDropDownButtonAddEvent.Enabled = false;
                toolStripDropDownButtonAddCommand.Enabled = false;
                toolStripButtonDelete.Enabled = false;
                nRefreshScriptFile.Enabled = false;
                ChecktoolStripMenuItem.Enabled = false;
                toolStripCheck.Enabled = false;
                checkStopToolStripMenuItem.Enabled = false;
                toolStripCheckStop.Enabled = false;
                toolStripRunEvent.Enabled = false;
                for (int i = 0; i < pmScript.Items.Count; i++) {
                    pmScript.Items[i].Enabled = false;
                }
            }
            else if (_mode == 0)
            {
                tsbStartRunScript.Enabled = true;
                tsbStopRunScript.Enabled = false;
                tsbNewScript.Enabled = true;
                tsbLoadScript.Enabled = true;
                tsbRefreshScript.Enabled = true;
                nNewScriptFile.Enabled = true;
                nLoadScriptFile.Enabled = true;
                paramsToolStripMenuItem.Enabled = true;
                groupBoxAttrValue.Visible = true;
                tsbMoveUp.Enabled = true;
                tsbMoveDown.Enabled = true;
                toolStripDropDownButtonAddEvent.Enabled = true;
                toolStripDropDownButtonAddCommand.Enabled = true;
                toolStripButtonDelete.Enabled = true;
                nRefreshScriptFile.Enabled = true;
                ChecktoolStripMenuItem.Enabled = true;
                toolStripCheck.Enabled = true;
                // The check-stop items stay disabled in idle mode. They are enabled only by mode
                // 2.
                checkStopToolStripMenuItem.Enabled = false;
                toolStripCheckStop.Enabled = false;
                toolStripRunEvent.Enabled = true;
                for (int i = 0; i < pmScript.Items.Count; i++)
                {
                    pmScript.Items[i].Enabled = true;
                }
            }

            // This is a separate if rather than another else-if, but the modes don't overlap, so
            // at most one block runs. Mode 2 leaves the attribute value group box as it was.
            if (_mode == 2)
            {
                tsbStartRunScript.Enabled = false;
                tsbStopRunScript.Enabled = false;
                tsbNewScript.Enabled = false;
                tsbLoadScript.Enabled = false;
                tsbRefreshScript.Enabled = false;
                nNewScriptFile.Enabled = false;
                nLoadScriptFile.Enabled = false;
                paramsToolStripMenuItem.Enabled = false;
                tsbMoveUp.Enabled = false;
                tsbMoveDown.Enabled = false;
                toolStripDropDownButtonAddEvent.Enabled = false;
                toolStripDropDownButtonAddCommand.Enabled = false;
                toolStripButtonDelete.Enabled = false;
                nRefreshScriptFile.Enabled = false;
                ChecktoolStripMenuItem.Enabled = false;
                toolStripCheck.Enabled = false;
                checkStopToolStripMenuItem.Enabled = true;
                toolStripCheckStop.Enabled = true;
                toolStripRunEvent.Enabled = false;
                for (int i = 0; i < pmScript.Items.Count; i++) {
                    pmScript.Items[i].Enabled = false;
                }
            }
        }



        /// <summary>
        /// Worker loop that interprets the script until the stop event is signalled. With
        /// _mustRunNodeID greater than 0, only the event node with that ID fires, without checking
        /// its trigger, and the method returns after one full pass over the document. With 0, each
        /// enabled event's subtype rule decides whether it fires. Command nodes run only while the
        /// most recent event node has fired.
        /// </summary>
        public void runScriptThreadExecute(MainForm f, int _mustRunNodeID)
        {            
            // These locals are declared outside the polling loop. Their values carry from the end
            // of one pass into the start of the next, until the next event node resets them.
            string sqlS = "";
            string eventName = "";
            string lastRunValue = "";
            string sqlVal = "";
            string nodeID = "";
            bool flagRunEvents = false;
            string cmdName = "";
            bool needRun = false;

            string V1 = "";
            string V2 = "";
            string C1 = "";
            string C2 = "";
            string sqlS_V1 = "";
            string sqlS_V2 = "";

            // The worker thread gets the form's culture, so resource strings are in that culture
            // and the Convert calls below parse dates, times and numbers with its rules.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            // The try opens before setLastRunValues, so the finally block still restores the
            // controls and logs the stop even when that call returns false and the method exits at
            // once.
            try {
                if (!setLastRunValues()) return;

                isRuningScript = true;
                runScriptControls(1);

                ToLog(Properties.Resources.ScriptThreadStarted + ": " + currentDocName, "WI");
                ToDBLog(EV_SCRIPT_START, "", Properties.Resources.ScriptThreadStarted + ": " + currentDocName);

                // Each pass starts only after a five-second wait on the stop event times out. A
                // signal ends the loop immediately, including during the wait before the first
                // pass.
                while (!runScriptThreadStopEvent.WaitOne(5000, false)) {
                    // When either the database flag or the registration flag is false, the pass is
                    // skipped and the loop just waits another five seconds.
                    if (isDBConection && isRegInSCS) {
                        try {
                            // The script is reloaded from disk on each pass, so attribute values
                            // such as LastRunValue are read fresh from the file every time.
                            XPathDocument xpathdoc = new XPathDocument(currentDocName);
                            XPathNavigator xnav = xpathdoc.CreateNavigator();
                            XPathNodeIterator xpni;

                            xpni = xnav.Select("/Scripts/Node");
                            while (xpni.MoveNext()) {
                                nodeID = xpni.Current.GetAttribute("ID", "");

                                // An event node is either a sub-event (subtypes 4 and 5), which
                                // only matters inside a block whose event has fired, or a trigger
                                // that starts a new block and decides whether the following
                                // commands run.
                                if (xpni.Current.GetAttribute("NodeType", "").ToLower() == "event") {
                                    if (xpni.Current.GetAttribute("NodeSubType", "") == "4" || xpni.Current.GetAttribute("NodeSubType", "") == "5") {
                                        if (flagRunEvents) {
                                            if (xpni.Current.GetAttribute("ImageIndex", "") != imageIndexDisable.ToString()) {
                                                switch (xpni.Current.GetAttribute("NodeSubType", "")) {
                                                    case "4":
                                                        // A start sub-event stores the values and captions
                                                        // of its params 1 and 2. Commands that follow pass
                                                        // them to checkEvent, together with needRun set to
                                                        // true.
                                                        needRun = true;
                                                        V1 = getParamAttribute(xpni, "1", "Value");
                                                        V2 = getParamAttribute(xpni, "2", "Value");
                                                        C1 = getParamAttribute(xpni, "1", "CaptionValue");
                                                        C2 = getParamAttribute(xpni, "2", "CaptionValue");
                                                        ToLog(Properties.Resources.StartEvent + ": " + C2 + " -  " + C1 + " (#" + nodeID + ")", "I");
                                                        break;
                                                    case "5":
                                                        // The stop log line uses the captions stored by the
                                                        // previous start sub-event, and only then are they
                                                        // cleared. Later commands then call checkEvent with
                                                        // needRun false and empty values.
                                                        ToLog(Properties.Resources.StopEvent + ": " + C2 + " -  " + C1 + " (#" + nodeID + ")", "I");
                                                        needRun = false;
                                                        V1 = "";
                                                        V2 = "";
                                                        C1 = "";
                                                        C2 = "";
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        // Each trigger event starts a new block. The fired flag
                                        // and any stored sub-event values are cleared first, so a
                                        // block whose trigger doesn't fire skips every command up
                                        // to the next trigger event.
                                        flagRunEvents = false;
                                        eventName = xpni.Current.GetAttribute("Value", "");
                                        lastRunValue = xpni.Current.GetAttribute("LastRunValue", "");
                                        needRun = false;
                                        V1 = "";
                                        V2 = "";
                                        C1 = "";
                                        C2 = "";
                                        // A node whose ImageIndex equals the disable image index
                                        // is treated as disabled and never fires, in either mode.
                                        if (xpni.Current.GetAttribute("ImageIndex", "") == imageIndexDisable.ToString()) { }
                                        else if (_mustRunNodeID > 0) {
                                            if (_mustRunNodeID == System.Convert.ToInt32(nodeID)) {
                                                flagRunEvents = true;
                                                ToLog(Properties.Resources.RunEvent + ": " + eventName + " (#" + nodeID + ")", "I");
                                                ToDBLog(EV_SCRIPT_EVENT_RUN, nodeID, Properties.Resources.RunEvent + ": " + eventName);
                                            }
                                        }
                                        else {
                                            switch (xpni.Current.GetAttribute("NodeSubType", "")) {
                                                case "1":
                                                    // Subtype 1 fires when a query result grows. The
                                                    // query comes from makeNodeSQLString, and the first
                                                    // column of the first row is read as text. No row,
                                                    // or an empty value, never fires.
                                                    sqlS = makeNodeSQLString(xpni);
                                                    FbCommand fbcommand = new FbCommand(sqlS, fbcon);
                                                    FbDataReader fbreader = fbcommand.ExecuteReader();
                                                    try {
                                                        sqlVal = fbreader.Read() ? fbreader[0].ToString() : "";
                                                        if (sqlVal != "") {
                                                            // A blank stored value counts as a first run: the
                                                            // event fires at once and remembers the current
                                                            // result as the baseline.
                                                            if (lastRunValue.Trim() == "") {
                                                                setAttribute(System.Convert.ToInt32(nodeID), "LastRunValue", sqlVal);
                                                                flagRunEvents = true;
                                                                ToLog(Properties.Resources.RunEvent + ": " + eventName + " (#" + nodeID + ")", "I");
                                                                ToDBLog(EV_SCRIPT_EVENT_RUN, nodeID, Properties.Resources.RunEvent + ": " + eventName);
                                                            }
                                                            else if (System.Convert.ToUInt64(sqlVal) > System.Convert.ToUInt64(lastRunValue)) {
                                                                setAttribute(System.Convert.ToInt32(nodeID), "LastRunValue", sqlVal);
                                                                flagRunEvents = true;
                                                                ToLog(Properties.Resources.RunEvent + ": " + eventName + " (#" + nodeID + ")", "I");
                                                                ToDBLog(EV_SCRIPT_EVENT_RUN, nodeID, Properties.Resources.RunEvent + ": " + eventName);
                                                            }
                                                        }
                                                    } finally {
                                                        // The reader and the command are released in
                                                        // finally, so a parse exception in the comparison
                                                        // above doesn't leave the reader open on the shared
                                                        // connection.
                                                        fbreader.Close();
                                                        fbreader.Dispose();
                                                        if (fbcommand != null) fbcommand.Dispose();
                                                    }
                                                    break;
                                                case "2":
                                                    // Subtype 2 is a daily timer. Param 1 holds a time
                                                    // of day, and the value "0" disables the event.
                                                    // Param 2 is a byte that Global.isDayOfWeek checks
                                                    // against today's DayOfWeek number.
                                                    sqlS_V1 = getParamAttribute(nodeID, "1", "Value");
                                                    sqlS_V2 = getParamAttribute(nodeID, "2", "Value");
                                                    if (sqlS_V1 != "0") {
                                                        DateTime dataTS = System.DateTime.Now;
                                                        TimeSpan curTS = dataTS.TimeOfDay;
                                                        dataTS = System.Convert.ToDateTime(sqlS_V1);
                                                        TimeSpan cmpTS = dataTS.TimeOfDay;
                                                        // The event fires only inside the minute after the
                                                        // set time, and only the time of day is compared.
                                                        // Example: set 08:30, now 08:30:40. Then 08:30:40 is
                                                        // at least 08:30, and 08:29:40 is below 08:30, so it
                                                        // fires. At 08:31:05 the second test fails.
                                                        if ((curTS >= cmpTS) && (System.DateTime.Now.AddMinutes(-1).TimeOfDay < System.Convert.ToDateTime(sqlS_V1).TimeOfDay)) {
                                                            // The event must not have run today. Because passes
                                                            // come every five seconds, several passes fall
                                                            // inside the one-minute window, and this date test
                                                            // is what keeps the event from firing on each of
                                                            // them.
                                                            if (System.Convert.ToDateTime(lastRunValue).Date < System.DateTime.Now.Date) {
                                                                if (Global.isDayOfWeek(System.Convert.ToByte(sqlS_V2), System.Convert.ToByte(System.DateTime.Now.DayOfWeek))) {
                                                                    // After firing, LastRunValue is set to the current
                                                                    // date and time, in the thread culture's format.
                                                                    // That is the value the date test above parses
                                                                    // later.
                                                                    setAttribute(System.Convert.ToInt32(nodeID), "LastRunValue", System.DateTime.Now.ToString());
                                                                    flagRunEvents = true;
                                                                    ToLog(Properties.Resources.RunEvent + ": " + eventName + " (#" + nodeID + ")", "I");
                                                                    ToDBLog(EV_SCRIPT_EVENT_RUN, nodeID, Properties.Resources.RunEvent + ": " + eventName);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case "3":
                                                    // Subtype 3 is a one-shot toggle. A stored "1" fires
                                                    // the block once and moves to "2". A stored "2" is
                                                    // cleared back to an empty value without firing. Any
                                                    // other value neither fires nor changes anything.
                                                    if (lastRunValue == "1") {
                                                        setAttribute(System.Convert.ToInt32(nodeID), "LastRunValue", "2");
                                                        flagRunEvents = true;
                                                        ToLog(Properties.Resources.RunEvent + ": " + eventName + " (#" + nodeID + ")", "I");
                                                        ToDBLog(EV_SCRIPT_EVENT_RUN, nodeID, Properties.Resources.RunEvent + ": " + eventName);
                                                    }
                                                    else if (lastRunValue == "2") {
                                                        setAttribute(System.Convert.ToInt32(nodeID), "LastRunValue", "");
                                                        flagRunEvents = false;
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                                else if (xpni.Current.GetAttribute("NodeType", "").ToLower() == "command") {
                                    cmdName = xpni.Current.GetAttribute("Value", "");
                                    // A command runs only when the block's event fired in this
                                    // pass or in forced mode, the command isn't disabled, and
                                    // checkEvent accepts the sub-event values stored so far.
                                    if (flagRunEvents) {
                                        if (xpni.Current.GetAttribute("ImageIndex", "") != imageIndexDisable.ToString()) {
                                            if (checkEvent(needRun, V2, V1, C2, C1)) {
                                                switch (xpni.Current.GetAttribute("NodeSubType", "")) {
                                                    case "1":
                                                        ToLog(Properties.Resources.ExecutingCommand + ": " + cmdName + " (#" + nodeID + ")", "I");
                                                        // Subtype 1 is a delay of param 1 in seconds, for
                                                        // example "3" waits 3000 ms. It waits on the stop
                                                        // event, so a Stop press ends the worker at once,
                                                        // and the finally block still runs.
                                                        if (runScriptThreadStopEvent.WaitOne(System.Convert.ToInt32(getParamAttribute(xpni, "1", "Value")) * 1000, false)) return;
                                                        ToLog(Properties.Resources.ExecutedCommand + ": " + cmdName + " (#" + nodeID + ")", "I");
                                                        ToDBLog(EV_SCRIPT_CMD_EXECUTED, nodeID, Properties.Resources.ExecutedCommand + ": " + cmdName);
                                                        break;
                                                    case "2":
                                                        runComandSubtype_2(nodeID);
                                                        break;
                                                    case "3":
                                                        runComandSubtype_3(nodeID);
                                                        break;
                                                    case "4":
                                                        runComandSubtype_4(nodeID);
                                                        break;
                                                    case "5":
                                                        runComandSubtype_5(nodeID);
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // In forced mode the method stops after one complete pass. A pass that
                            // throws is not complete, so forced mode keeps retrying after the
                            // error pause.
                            if (_mustRunNodeID > 0) return;
                        } catch (Exception ex) {
                            ToLog(Properties.Resources.ErrorScriptThread + ":" + ex.Message, "E");
                            ToDBLog(EV_SCRIPT_ERROR, "", Properties.Resources.ErrorScriptThread + ":" + ex.Message);
                            // After an error there is an extra ten-second pause before the usual
                            // five-second wait. A stop signal during this pause ends the worker.
                            if (runScriptThreadStopEvent.WaitOne(10000, false)) return;
                        }
                    }
                }
            } finally {
                // The thread reference is cleared first, so the Start handler can create a new
                // worker, and the controls return to idle mode through BeginInvoke.
                runScriptThread = null;
                isRuningScript = false;
                runScriptControls(0);

                ToLog(Properties.Resources.ScriptThreadStoped + ": " + currentDocName, "WI");
                ToDBLog(EV_SCRIPT_STOP, "", Properties.Resources.ScriptThreadStoped + ": " + currentDocName);
            }
        }

        /// <summary>
        /// Builds and queues a 32-byte packet for the node's target and a one-byte value. The
        /// target is param 1, resolved through getFullAdress. The value is param 2. The packet goes
        /// to SocketThreadAdd. Returns true only when SocketThreadAdd accepts it. A lookup failure,
        /// a conversion exception or a rejected packet logs an error and returns false.
        /// </summary>
        public bool runComandSubtype_2(string _rootNodeID)
        {
            byte[] CommandData = new byte[MAX_BUFF_LEN];
            byte[] IPCode = new byte[4];
            byte[] tcpCodeBytes = new byte[4];
            byte[] equCodeBytes = new byte[8];
            int Lenght = 0;
            int commandNum = 0;
            string val = "";
            string tcpCode = "";
            string equCode = "";
            FbCommand fb = null;
            try
            {
                ToLog(Properties.Resources.ExecutingCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I"); 
                // The buffer is zeroed so that every byte the layout below doesn't set, for
                // example the gap before offset 19, is sent as 0.
                System.Array.Clear(CommandData, 0, CommandData.Length);

                val = getParamAttribute(_rootNodeID, "1", "Value");
                // A target ID that matches no el_object or zone row, or a failed query, stops the
                // command here before any packet is built.
                if (!getFullAdress(val, ref equCode, ref tcpCode))
                {
                    ToLog(Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr + " (#" + _rootNodeID + ")", "E");
                    ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr);
                    return false;
                }

                // The IPCode bytes come from a registry value through Global.StringToBytes, and
                // the TCP and equipment codes come from the lookup. All three are copied at fixed
                // offsets below.
                IPCode = Global.StringToBytes(Global.ReadFromReg("IPCode", "VALNOTRA1", ""));
                tcpCodeBytes = Global.StringToBytes(tcpCode);
                equCodeBytes = Global.EquCodeToBytes(equCode);
                commandNum = System.Convert.ToInt32(getAttribute(System.Convert.ToInt32(_rootNodeID), "CommandNum"));

                // Packet layout: bytes 0 and 1 are fixed, 2 and 3 hold the command number, 4 is
                // zero, IPCode starts at 5, the TCP code at 9, the equipment code at 19, the
                // parameter byte is at 27, and four fixed bytes end the packet.
                CommandData[0] = 0x01;
                CommandData[1] = 0x02;
                // The node's CommandNum is stored low byte first, and bits above 16 are dropped.
                // Example: 300 is 0x012C, so byte 2 is 0x2C and byte 3 is 0x01.
                CommandData[2] = (byte)(commandNum & 0xFF);
                CommandData[3] = (byte)((commandNum & 0xFF00) >> 8);
                CommandData[4] = 0;
                System.Array.Copy(IPCode, 0, CommandData, 5, IPCode.Length);
                System.Array.Copy(tcpCodeBytes, 0, CommandData, 9, tcpCodeBytes.Length);

                System.Array.Copy(equCodeBytes, 0, CommandData, 19, equCodeBytes.Length);

                // Param 2 must be a number from 0 to 255. Convert.ToByte throws otherwise, and the
                // catch turns that into a logged failure.
                CommandData[27] = System.Convert.ToByte(getParamAttribute(_rootNodeID, "2", "Value"));
                CommandData[28] = 0x00;
                CommandData[29] = 0x00;
                CommandData[30] = 0x01;
                CommandData[31] = 0x03;
                // Only the first Lenght bytes of the MAX_BUFF_LEN buffer are handed to
                // SocketThreadAdd.
                Lenght = 32;

                if (SocketThreadAdd(CommandData, Lenght)) {
                    ToLog(Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I"); 
                    ToDBLog(EV_SCRIPT_CMD_EXECUTED, _rootNodeID, Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                    return true;
                }
                ToLog(Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                return false;
            }
            catch (Exception ex)
            {
                ToLog(Properties.Resources.ExecutingCommandError + ": " + ex.Message + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + ex.Message);
                return false;
            }
            finally {
                if (fb != null) fb.Dispose();
            }
        }

        /// <summary>
        /// Same lookup, header and addressing as runComandSubtype_2, but with no parameter byte.
        /// The four-byte trailer moves to offsets 27 to 30, and the packet is 31 bytes long.
        /// </summary>
        public bool runComandSubtype_3(string _rootNodeID)
        {
            byte[] CommandData = new byte[MAX_BUFF_LEN];
            byte[] IPCode = new byte[4];
            byte[] tcpCodeBytes = new byte[4];
            byte[] equCodeBytes = new byte[8];
            int Lenght = 0;
            int commandNum = 0;
            string val = "";
            string tcpCode = "";
            string equCode = "";
            FbCommand fb = null;
            try
            {
                ToLog(Properties.Resources.ExecutingCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I"); 
                System.Array.Clear(CommandData, 0, CommandData.Length);

                val = getParamAttribute(_rootNodeID, "1", "Value");
                if (!getFullAdress(val, ref equCode, ref tcpCode))
                {
                    ToLog(Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr + " (#" + _rootNodeID + ")", "E");
                    ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr);
                    return false;
                }

                IPCode = Global.StringToBytes(Global.ReadFromReg("IPCode", "VALNOTRA1", ""));
                tcpCodeBytes = Global.StringToBytes(tcpCode);
                equCodeBytes = Global.EquCodeToBytes(equCode);
                commandNum = System.Convert.ToInt32(getAttribute(System.Convert.ToInt32(_rootNodeID), "CommandNum"));

                CommandData[0] = 0x01;
                CommandData[1] = 0x02;
                CommandData[2] = (byte)(commandNum & 0xFF);
                CommandData[3] = (byte)((commandNum & 0xFF00) >> 8);
                CommandData[4] = 0;
                System.Array.Copy(IPCode, 0, CommandData, 5, IPCode.Length);
                System.Array.Copy(tcpCodeBytes, 0, CommandData, 9, tcpCodeBytes.Length);

                System.Array.Copy(equCodeBytes, 0, CommandData, 19, equCodeBytes.Length);

                CommandData[27] = 0x00;
                CommandData[28] = 0x00;
                CommandData[29] = 0x01;
                CommandData[30] = 0x03;
                Lenght = 31;

                if (SocketThreadAdd(CommandData, Lenght)) {
                    ToLog(Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I"); 
                    ToDBLog(EV_SCRIPT_CMD_EXECUTED, _rootNodeID, Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                    return true;
                }
                ToLog(Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                return false;
            }
            catch (Exception ex)
            {
                ToLog(Properties.Resources.ExecutingCommandError + ": " + ex.Message + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + ex.Message);
                return false;
            }
            finally {
                if (fb != null) fb.Dispose();
            }
        }

        /// <summary>
        /// Same as runComandSubtype_2, plus a 7-byte code taken from param 3, so the packet grows
        /// to 39 bytes. Returns true only when SocketThreadAdd accepts the packet.
        /// </summary>
        public bool runComandSubtype_4(string _rootNodeID)
        {
            byte[] CommandData = new byte[MAX_BUFF_LEN];
            byte[] IPCode = new byte[4];
            byte[] tcpCodeBytes = new byte[4];
            byte[] equCodeBytes = new byte[8];
            byte[] bbCodeBytes = new byte[7];
            string val = "";
            int Lenght = 0;
            int commandNum = 0;
            string tcpCode = "";
            string equCode = "";
            string val1 = "";
            FbCommand fb = null;
            try
            {
                ToLog(Properties.Resources.ExecutingCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I"); 
                System.Array.Clear(CommandData, 0, CommandData.Length);

                val = getParamAttribute(_rootNodeID, "1", "Value");
                if (!getFullAdress(val, ref equCode, ref tcpCode))
                {
                    ToLog(Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr + " (#" + _rootNodeID + ")", "E");
                    ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr);
                    return false;
                }

                IPCode = Global.StringToBytes(Global.ReadFromReg("IPCode", "VALNOTRA1", ""));
                tcpCodeBytes = Global.StringToBytes(tcpCode);
                equCodeBytes = Global.EquCodeToBytes(equCode);
                commandNum = System.Convert.ToInt32(getAttribute(System.Convert.ToInt32(_rootNodeID), "CommandNum"));

                // Global.KeyBIDToArray fills the 7-byte array from param 3's text. The full seven
                // bytes are copied whatever it writes.
                val1 = getParamAttribute(_rootNodeID, "3", "Value");
                Global.KeyBIDToArray(val1, ref bbCodeBytes);

                CommandData[0] = 0x01;
                CommandData[1] = 0x02;
                CommandData[2] = (byte)(commandNum & 0xFF);
                CommandData[3] = (byte)((commandNum & 0xFF00) >> 8);
                CommandData[4] = 0;
                System.Array.Copy(IPCode, 0, CommandData, 5, IPCode.Length);
                System.Array.Copy(tcpCodeBytes, 0, CommandData, 9, tcpCodeBytes.Length);

                System.Array.Copy(equCodeBytes, 0, CommandData, 19, equCodeBytes.Length);

                // Layout after the equipment code: param 2 as one byte at 27, the 7-byte code at
                // 28 to 34, and the trailer at 35 to 38.
                CommandData[27] = System.Convert.ToByte(getParamAttribute(_rootNodeID, "2", "Value"));

                System.Array.Copy(bbCodeBytes, 0, CommandData, 28, bbCodeBytes.Length);

                CommandData[35] = 0x00;
                CommandData[36] = 0x00;
                CommandData[37] = 0x01;
                CommandData[38] = 0x03;
                Lenght = 39;

                if (SocketThreadAdd(CommandData, Lenght)) {
                    ToLog(Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I"); 
                    ToDBLog(EV_SCRIPT_CMD_EXECUTED, _rootNodeID, Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                    return true;
                }
                ToLog(Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                return false;
            }
            catch (Exception ex)
            {
                ToLog(Properties.Resources.ExecutingCommandError + ": " + ex.Message + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + ex.Message);
                return false;
            }
            finally {
                if (fb != null) fb.Dispose();
            }
        }

        /// <summary>
        /// Sends direct lock and direct commands to the node's target and uses neither a socket
        /// packet nor IPCode. Param 2 picks the action. The value 2 sends only a lock call with 0.
        /// Any other byte value sends a lock call with 1, waits a second, then sends that value as
        /// a direct command.
        /// </summary>
        public bool runComandSubtype_5(string _rootNodeID)
        {
            byte[] tcpCodeBytes = new byte[4];
            byte[] equCodeBytes = new byte[8];
            string val = "";
            string tcpCode = "";
            string equCode = "";
            byte val1 = 0;
            FbCommand fb = null;
            try
            {
                ToLog(Properties.Resources.ExecutingCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I");

                val = getParamAttribute(_rootNodeID, "1", "Value");
                if (!getFullAdress(val, ref equCode, ref tcpCode)) {
                    ToLog(Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr + " (#" + _rootNodeID + ")", "E");
                    ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + " - " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + ": " + Properties.Resources.NotFindElementAddr);
                    return false;
                }

                tcpCodeBytes = Global.StringToBytes(tcpCode);
                equCodeBytes = Global.EquCodeToBytes(equCode);

                // Param 2 must parse as a byte. Otherwise the catch logs the error and the method
                // returns false.
                val1 = System.Convert.ToByte(getParamAttribute(_rootNodeID, "2", "Value"));
                if (val1 == 2) {
                    if (sendST_LOCK_CMD(tcpCodeBytes, equCodeBytes, 0, 0)) {
                        ToLog(Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I");
                        ToDBLog(EV_SCRIPT_CMD_EXECUTED, _rootNodeID, Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                        return true;
                    }
                    ToLog(Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "E");
                    ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                    return false;
                } else {
                    // If the lock call with 1 fails, the direct command is never sent, and a
                    // failure is logged.
                    if (sendST_LOCK_CMD(tcpCodeBytes, equCodeBytes, 1, 0)) {
                        // This one-second sleep doesn't watch the stop event, so a Stop pressed
                        // now takes effect only after the command completes.
                        System.Threading.Thread.Sleep(1000);
                        if (sendST_DIRECT_CMD(tcpCodeBytes, equCodeBytes, val1, 0)) {
                            ToLog(Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "I");
                            ToDBLog(EV_SCRIPT_CMD_EXECUTED, _rootNodeID, Properties.Resources.ExecutedCommand + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                            return true;
                        }
                        ToLog(Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "E");
                        ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                        return false;
                    }
                    ToLog(Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value") + " (#" + _rootNodeID + ")", "E");
                    ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + getAttribute(System.Convert.ToInt32(_rootNodeID), "Value"));
                    return false;
                }
            }
            catch (Exception ex)
            {
                ToLog(Properties.Resources.ExecutingCommandError + ": " + ex.Message + " (#" + _rootNodeID + ")", "E");
                ToDBLog(EV_SCRIPT_CMD_EXECUTING_ERROR, _rootNodeID, Properties.Resources.ExecutingCommandError + ": " + ex.Message);
                return false;
            }
            finally {
                if (fb != null) fb.Dispose();
            }
        }

        /// <summary>
        /// Looks up the equipment code and TCP code for an ID that may name either an el_object row
        /// or a zone row. On success it writes both codes to the ref arguments and returns true.
        /// When no row is found, or the query throws, it returns false and leaves the ref arguments
        /// as they were.
        /// </summary>
        public bool getFullAdress(string _ID, ref string _equ_code, ref string _tcp_code)
        {
            FbCommand fb = null;
            try
            {
                // UNION ALL searches both tables with one parameter. If the ID exists in both, two
                // rows come back and only the first one read is used.
                fb = new FbCommand(" select " +
                                            "el_object.equipment_code as equ_code, " +
                                            "el_object.el_object_tcp_code as tcp_code " +
                                            "from el_object " +
                                            "where el_object.el_object_id = @ID " +
                                            "union all select " +
                                            "zone.equipment_code as equ_code, " +
                                            "zone.zone_tcp_code as tcp_code " +
                                            "from zone " +
                                            "where zone.zone_id = @ID", fbcon);
                // The ID is sent as a parameter, not spliced into the SQL text, so its value can't
                // change the statement.
                fb.Parameters.AddWithValue("@ID", _ID);
                FbDataReader fbreader = fb.ExecuteReader();
                try
                {
                    // Only the first row is read. Both columns are converted with ToString, so a
                    // NULL code becomes an empty string and still counts as found.
                    if (fbreader.Read())
                    {
                        _equ_code = fbreader[0].ToString();
                        _tcp_code = fbreader[1].ToString();
                        return true;
                    }
                }
                finally
                {
                    fbreader.Close();
                    fbreader.Dispose();
                }
                return false;
            }
            catch
            {
                // Every exception, such as a closed connection or a bad ID type, is reported only
                // as false. The caller logs that as an address-not-found error.
                return false;
            }
            finally
            {
                if (fb != null) fb.Dispose();
            }
        }
    }
}
