/*
 * Runs the per-connection TCP sessions of a Windows service and the wire format they use. Each
 * session thread reads raw socket bytes, decrypts them in 16-bit words and cuts the stream into
 * frames that run from 0x01 0x02 to 0x01 0x03. Each frame is then unstuffed, CRC-checked and
 * parsed into a message. Messages addressed to SERVER_TCP_CODE are handled here (registration,
 * version, echo, device list, journals); others are copied into the inbound queue of the session
 * whose client code matches. Each loop pass also sends at most one message from the session's own
 * queue, and sending runs the receive pipeline in reverse. The shared scClients array, read
 * through tcpInUse and tcpClientCode, is the registry that every lookup and kill method scans, and
 * each queue is guarded by locking the list object itself.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Security.Cryptography;
using Microsoft.SqlServer.Server;
using System.Security.Policy;
using System.ServiceProcess;
using System.Security.Principal;
using System.Management;
using System.Linq;
using System.Configuration.Install;
using System.Data.Common;

using FirebirdSql.Data.FirebirdClient;

namespace GalvaTec
{
    public partial class GalvaTec: ServiceBase
    {
        /// <summary>
        /// Scans the first scCount slots and stops every in-use session whose last valid message is
        /// older than _secs seconds. Example: with _secs = 60, a session last heard at 10:00:00 and
        /// checked at 10:01:01 gives 10:01:00 &lt; now, so it is stopped. The caller blocks in Join
        /// until that session's loop next wakes and finishes its cleanup.
        /// </summary>
        public void killscClients(int _secs)
        {
            for (int i = 0; i < scCount; i++)
            {
                if (scClients[i].tcpInUse && scClients[i].tcpLastMessTime.AddSeconds(_secs) < DateTime.Now)
                {
                    if (scClients[i].scThread != null)
                    {
                        // Setting the event makes WaitOne in that session's loop return true, so
                        // the loop exits and its finally block releases the socket and queue. Join
                        // waits for that to finish before the slot is marked free here as well.
                        scClients[i].scThreadStopEvent?.Set();
                        scClients[i].scThread?.Join();
                    }
                    scClients[i].tcpInUse = false;
                    toLog(Properties.Resources.scKilling, "", "ss", i.ToString());
                }

            }
        }

        /// <summary>
        /// Works like killscClients but only on slots holding _scClientCode, and it skips the
        /// caller's own slot _scid. Registration calls it so that a device reconnecting on a new
        /// socket removes its older, silent session. A duplicate that has sent a valid message
        /// within _secs seconds keeps running.
        /// </summary>
        public void killscDubClient(int _scid, string _scClientCode, int _secs)
        {
            for (int i = 0; i < scCount; i++)
            {
                if (scClients[i].tcpClientCode == _scClientCode && i != _scid
                    && scClients[i].tcpInUse && scClients[i].tcpLastMessTime.AddSeconds(_secs) < DateTime.Now)
                {
                    if (scClients[i].scThread != null)
                    {
                        scClients[i].scThreadStopEvent?.Set();
                        scClients[i].scThread?.Join();
                    }
                    scClients[i].tcpInUse = false;
                    toLog(Properties.Resources.scKilling, "", "ss", i.ToString());
                }
            }
        }

        /// <summary>
        /// Returns true if any other in-use slot already holds this client code. The caller's own
        /// slot is excluded, so a session never conflicts with itself.
        /// </summary>
        public bool findscClient(int _scid, string _scClientCode)
        {
            for (int i = 0; i < scCount; i++)
            {
                if (scClients[i].tcpClientCode == _scClientCode && i != _scid
                    && scClients[i].tcpInUse)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the first in-use slot with this code, or -1 if there is none. No
        /// slot is excluded, so when a code is held twice the lower index is returned.
        /// </summary>
        public int findscClientPos(string _scClientCode)
        {
            for (int i = 0; i < scCount; i++)
            {
                if (scClients[i].tcpClientCode == _scClientCode && scClients[i].tcpInUse)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Delivers a copy of _mess to the first other in-use session whose tcpClientCode equals
        /// the message's recvTcpCode. It returns false when no session matches, which lets the
        /// caller fall back to another route or send an error answer.
        /// </summary>
        public bool messToClient(int _scid, ssMessage _mess)
        {
            for (int i = 0; i < scCount; i++)
            {
                if (scClients[i].tcpClientCode == _mess.recvTcpCode && i != _scid
                    && scClients[i].tcpInUse)
                {
                    // The list reference is read once, then checked and locked. This matters
                    // because the owning thread's finally block sets inscMessList to null when it
                    // ends. A slot caught in that state is skipped and the search goes on.
                    ArrayList targetList = scClients[i].inscMessList;
                    if (targetList == null)
                        continue;
                    Monitor.Enter(targetList);
                    try
                    {
                        // The queued copy gets the fresh message's own arrays, filled by copying
                        // only the used lengths. The sender reuses its _mess for every decode, so
                        // without the copy the next decode could overwrite the queued bytes.
                        ssMessage omess = new ssMessage();
                        copyssMessage(_mess, ref omess);
                        targetList.Add(omess);
                    }
                    finally
                    {
                        Monitor.Exit(targetList);
                    }

                    // Only the first matching session receives the message, even if the code is
                    // held by more than one slot.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Body of one session thread. It initialises the slot, then loops: wait on the stop event
        /// with a timeout, read and frame any available bytes, decode and dispatch each frame, send
        /// one queued message, and check the socket. The loop ends on the stop event, on a
        /// disconnect, or by returning when registration fails. The finally block always releases
        /// the helper thread, the queue and the socket.
        /// </summary>
        public void scThreadExecute(ref scClient _sc)
        {

            // Decryption works on 2-byte words, so recvPend carries one odd trailing byte into the
            // next read. globrecvBuff carries the bytes of a frame that has not ended yet from one
            // procReceiveData call to the next.
            byte[] recvBuff = new byte[scBuffSize];
            int recvBuffLen = 0;
            int recvPend = 0;
            ssBuff oBuff = new ssBuff();
            byte[] globrecvBuff = new byte[scBuffSize];
            int globrecvBuffLen = 0;
            int current_socketTimeOut = 0;
            // One default value serves both as the wait time in milliseconds and as the queue
            // length that triggers the faster 25 ms pass.
            int httpLogRecsCount = httpLogRecsCountDefault;
            int socketTimeOut_Min = 25;
            int inscMessList_CriticalSize = httpLogRecsCountDefault;
            ArrayList intcpDataList = new ArrayList();

            try
            {
                Thread.CurrentThread.CurrentCulture = Culture;
                Thread.CurrentThread.CurrentUICulture = Culture;
                toLog(Properties.Resources.sc_started, "WI", "sc", _sc.scid.ToString());
                ssMessage _mess = new ssMessage();
                initMess(ref _mess);
                _sc.scTcpClient.ReceiveTimeout = vmParam.tcpTimeOut;
                _sc.scTcpClient.SendTimeout = vmParam.tcpTimeOut;
                // The peer address and port are kept as strings because scdecodeMessage stamps
                // them on every decoded message and the logs print them.
                _sc.tcpAddr = ((IPEndPoint)_sc.scTcpClient.RemoteEndPoint).Address.ToString();
                _sc.tcpPort = ((IPEndPoint)_sc.scTcpClient.RemoteEndPoint).Port.ToString();
                _sc.tcpInUse = true;
                _sc.tcpIsRegister = false;
                _sc.tcpClientCode = "";
                _sc.tcpLastMessTime = DateTime.Now;
                toLog(Properties.Resources.sc_started + " - " + _sc.tcpAddr + ":" + _sc.tcpPort, "WI", "sc", _sc.scid.ToString());



                // Each pass sends at most one queued message, so when the queue grows past the
                // threshold the wait drops to 25 ms to drain it faster. Example: with a default
                // of, say, 100, a 150-message queue switches to 25 ms passes, which is about 40
                // sends a second instead of about 10.
                current_socketTimeOut = httpLogRecsCount;
                // WaitOne(ms, false) returns true only when the stop event is set, which ends the
                // loop. A timeout returns false and runs one pass.
                while (!_sc.scThreadStopEvent.WaitOne(current_socketTimeOut, false))
                {
                    // Count is read without the lock; it is only used for this threshold test.
                    if (_sc.inscMessList.Count > inscMessList_CriticalSize)
                    {
                        current_socketTimeOut = socketTimeOut_Min;
                    }
                    else
                    {
                        current_socketTimeOut = httpLogRecsCount;
                    }

                    // Checking Available first means Receive is called only when data is waiting,
                    // so the loop does not block on reads and can still service the send queue.
                    if (_sc.scTcpClient.Available > 0)
                    {
                        // New bytes are written after any pending odd byte, so recvBuffLen counts
                        // both. Example: with 0 pending and 7 bytes received, the length is 7 and
                        // pending becomes 1, so 6 bytes are processed and byte 7 moves to index 0.
                        // If the next read brings 5 bytes, the length is 6 and pending is 0.
                        recvBuffLen = recvPend + _sc.scTcpClient.Receive(recvBuff, recvPend, scBuffSize - recvPend, SocketFlags.None);
                        recvPend = recvBuffLen % 2;
                        // Only an even byte count is passed on, because DeCryptPocket decodes
                        // whole 16-bit words in place.
                        if (recvBuffLen - recvPend > 0)
                            procReceiveData(_sc.scid, recvBuff, recvBuffLen - recvPend, ref globrecvBuff, ref globrecvBuffLen, ref intcpDataList);
                        // The unprocessed last byte moves to the front so that it pairs with the
                        // first byte of the next read. Decryption never touched it because it lay
                        // beyond the even length.
                        if (recvPend > 0)
                            recvBuff[0] = recvBuff[recvBuffLen - 1];
                        // Drains every complete frame that procReceiveData queued from this read.
                        // Frames that fail to decode are dropped here; scdecodeMessage has already
                        // logged them.
                        while (intcpDataList.Count > 0)
                        {
                            Monitor.Enter(intcpDataList);
                            try
                            {
                                oBuff = (ssBuff)intcpDataList[0];
                                intcpDataList.RemoveAt(0);
                            }
                            finally
                            {
                                Monitor.Exit(intcpDataList);
                            }
                            if (scdecodeMessage(_sc.scid, _sc.tcpAddr, _sc.tcpPort, oBuff.recvBuff, oBuff.recvBuffLen, ref _mess) >= 0)
                            {
                                // Only a frame that decodes correctly refreshes tcpLastMessTime,
                                // and that time is what the kill methods compare against their
                                // timeouts.
                                _sc.tcpLastMessTime = DateTime.Now;
                                // Registration is handled before the registration check. It must
                                // be addressed to the server, and checkLicence must return 0 for
                                // the first data byte. When sscmdReg returns a negative value (the
                                // code is busy elsewhere, or the reply could not be sent), the
                                // thread returns, and the finally block closes the connection.
                                if (_mess.command == ((int)ssCommand.command_0x1001_Reg))
                                {
                                    if (_mess.recvTcpCode == SERVER_TCP_CODE)
                                    {
                                        if (checkLicence(fbcon, licSentinelKey, _mess.Data[0]) == 0)
                                        {
                                            if (sscmdReg(ref _sc, _mess) < 0)
                                                return;
                                        }
                                        else ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x6_DeviceNotFound), false);
                                    }
                                    else ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x3_DeviceNotRegister), false);
                                    // continue moves on to the next queued frame, skipping the
                                    // registration gate below.
                                    continue;
                                }
                                // This command is answered even before the client registers.
                                if (_mess.command == ((int)ssCommand.command_0x4C_ReqModuleParam))
                                {
                                    sscmdConfTVP(ref _sc, _mess);
                                    continue;
                                }

                                // A registered client's message is either handled locally
                                // (addressed to the server) or forwarded to another client.
                                // Everything else gets a DeviceNotRegister answer.
                                if (_sc.tcpIsRegister)
                                {
                                    if (_mess.recvTcpCode == SERVER_TCP_CODE)
                                    {
                                        switch (_mess.command)
                                        {
                                            // Ping sends no reply; its only effect is the
                                            // tcpLastMessTime refresh above. break only leaves the
                                            // switch, and since nothing follows in the loop body
                                            // it acts like continue.
                                            case ((int)ssCommand.command_0x1009_Ping): break;
                                            case ((int)ssCommand.command_0x1_Ver):
                                                CmdVersion(ref _sc, _mess);
                                                break;
                                            // Echo mirrors the message back with an OK answer and
                                            // keeps its data, because _isnoData is false.
                                            case ((int)ssCommand.command_0x000A_Echo):
                                                ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x10_OK), false);
                                                break;
                                            case ((int)ssCommand.command_0x12_GetDeviceList):
                                                sscmdGetDeviceList(ref _sc, _mess);
                                                break;
                                            case ((int)ssCommand.command_0x2_ReqLogNA):
                                                sscmdJournalNA(ref _sc, _mess);
                                                continue;
                                            case ((int)ssCommand.command_0x0B_ReqLogBID):
                                                sscmdJournalBID(ref _sc, _mess);
                                                continue;
                                            case ((int)ssCommand.command_0x4C_ReqModuleParam):
                                                sscmdConfTVP(ref _sc, _mess);
                                                continue;
                                            // Any other command addressed to the server is
                                            // answered with UnknownRequest.
                                            default:
                                                ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x22_UnknownRequest), false);
                                                continue;
                                        }
                                    }
                                    else
                                    {
                                        // Forwarding: if no other local session holds the target
                                        // code, the message goes to msssendtoAll when UseMSS is
                                        // set. Otherwise the sender receives a DialerDisconnected
                                        // answer.
                                        if (!messToClient(_sc.scid, _mess))
                                        {
                                            if (vmParam.UseMSS) msssendtoAll(_mess);
                                            else ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x20_DialerDisconnected), false);
                                        }

                                        continue;
                                    }

                                }
                                else
                                {
                                    // Messages from a client that has not registered are answered
                                    // with DeviceNotRegister and otherwise ignored.
                                    ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x3_DeviceNotRegister), false);
                                    continue;
                                }

                            }
                        }
                    }
                    // The queue head is read under the lock but sent outside it, so other sessions
                    // can keep appending during the network write. messToClient only appends, so
                    // the head read here is still the head when it is removed below.
                    if (_sc.inscMessList.Count > 0)
                    {
                        Monitor.Enter(scClients[_sc.scid].inscMessList);
                        try
                        {
                            _mess = (ssMessage)scClients[_sc.scid].inscMessList[0];
                        }
                        finally
                        {
                            Monitor.Exit(scClients[_sc.scid].inscMessList);
                        }
                        // A message that is already a DialerDisconnected answer is sent with no
                        // fallback. If it fails, no further disconnect notice is generated, which
                        // stops such notices from bouncing between sessions.
                        if (_mess.answer == (int)(ssAnswerCode.answer_0x20_DialerDisconnected))
                        {
                            scsendMessage(ref _sc, _mess);
                        }
                        else
                        {
                            // When delivery to this client fails, ssswapMess swaps the addresses
                            // and marks the message DialerDisconnected. It is then routed back to
                            // the original sender, whose code is now the receiver code, or to
                            // msssendtoAll.
                            if (scsendMessage(ref _sc, _mess) < 0)
                            {
                                ssswapMess(_sc.scid, ref _mess, (byte)(ssAnswerCode.answer_0x20_DialerDisconnected), false);
                                if (!messToClient(_sc.scid, _mess))
                                {
                                    if (vmParam.UseMSS) msssendtoAll(_mess);
                                }
                            }
                        }
                        Monitor.Enter(scClients[_sc.scid].inscMessList);
                        try
                        {
                            // The head is removed whether or not the send succeeded, so each
                            // queued message gets exactly one attempt.
                            scClients[_sc.scid].inscMessList.RemoveAt(0);
                        }
                        finally
                        {
                            Monitor.Exit(scClients[_sc.scid].inscMessList);
                        }
                    }

                    // The session ends when the peer has closed or the socket reports that it is
                    // no longer connected.
                    if (!isSocketConnected(_sc.scTcpClient))
                        break;

                }
                // Reached only when the loop exits normally, on the stop event or a disconnect. It
                // is skipped when registration fails and returns, or when an exception escapes.
                setElObjectsStatusWithDB(ref _sc, 0);

            }
            finally
            {


                // There is no catch, so exceptions still propagate after this cleanup. The helper
                // thread is stopped and joined before the queue is nulled. Setting inscMessList to
                // null is why messToClient checks the list for null.
                intcpDataList.Clear();
                intcpDataList = null;
                _sc.scdbThreadStopEvent?.Set();
                _sc.scdbThread?.Join();
                _sc.tcpIsRegister = false;
                _sc.tcpClientCode = "";
                _sc.inscMessList.Clear();
                _sc.inscMessList = null;
                _sc.scTcpClient.Close();
                _sc.scTcpClient = null;


                _sc.scThread = null;
                _sc.scThreadStopEvent = null;

                // tcpInUse is cleared last, so the slot reports free only after its socket, queue
                // and helper thread have been released.
                _sc.tcpInUse = false;
                toLog(Properties.Resources.sc_stoped, "WI", "sc", _sc.scid.ToString());
            }
        }

        /// <summary>
        /// Decrypts one even-length chunk in place and joins it after any unfinished frame left
        /// from the previous call. It scans for frames from 0x01 0x02 to 0x01 0x03 and queues each
        /// complete one as an ssBuff. The trailing partial frame is stored back in _glbuff. It
        /// returns false only when decryption fails or an exception occurs; discarded data is
        /// logged but still returns true.
        /// </summary>
        public bool procReceiveData(int _scid, byte[] _buff, int _bufflen, ref byte[] _glbuff, ref int _glbufflen, ref ArrayList _intcpDataList)
        {
            byte[] buff = new byte[scBuffSize];
            int bufflen = 0;
            byte[] outbuff = new byte[scBuffSize];
            int outbufflen = 0;
            bool isMessStart = false;
            int proc_result = 0;

            try
            {
                // DeCryptPocket may shorten _bufflen by one when it strips a 0xFF pad byte after
                // an end marker.
                if (!DeCryptPocket(_buff, ref _bufflen))
                {
                    toLog(Properties.Resources.procReceiveData_Decpypt_error, "W", "sc", _scid.ToString());
                    return false;
                }
                //start add garbage
                if (_glbufflen > 0)
                {
                    // The carried bytes are an unfinished frame that starts with its own 0x01 0x02
                    // marker. The rescan below therefore rebuilds that frame from the beginning
                    // when the rest of it arrives.
                    Array.Copy(_glbuff, 0, buff, 0, _glbufflen);
                    bufflen = _glbufflen;
                    Array.Clear(_glbuff, 0, scBuffSize);
                    _glbufflen = 0;
                }
                Array.Copy(_buff, 0, buff, bufflen, _bufflen);
                bufflen = bufflen + _bufflen;
                //end add garbage
                for (int i = 0; i < bufflen; i++)
                {
                    //start STX ETX without escape
                    if (buff[i] == 0xFF && buff[i + 1] == 0x01 && buff[i + 2] == 0x02)
                    {
                        // A 0xFF just before a start marker is skipped. CryptPocket pads
                        // odd-length frames with 0xFF after the end marker, and DeCryptPocket
                        // strips that pad only at the very end of a chunk. A pad lying between two
                        // frames in the same read is therefore dropped here.
                        continue;
                    }
                    else
                    {
                        //start STX but stop ETX - it's OK
                        if (buff[i] == 0x01 && buff[i + 1] == 0x02 && !isMessStart)
                        {
                            // Both marker bytes are copied, and i skips over the second one.
                            outbuff[outbufflen] = buff[i]; outbufflen++; i++;
                            outbuff[outbufflen] = buff[i]; outbufflen++;
                            isMessStart = true;
                        }
                        else
                        {
                            //start STX but start again - it's KO
                            if (buff[i] == 0x01 && buff[i + 1] == 0x01 && isMessStart)
                            {
                                // Inside a frame, a 0x01 is always followed by 0x04 from byte
                                // stuffing, so 0x01 0x01 means corrupt data. Zeroing bufflen ends
                                // the scan after this step, discards the rest of the chunk, and
                                // sets the -1 code that is logged below.
                                Array.Clear(buff, 0, scBuffSize);
                                bufflen = 0;
                                outbuff[outbufflen] = buff[i]; outbufflen++; i++;
                                outbuff[outbufflen] = buff[i]; outbufflen++;
                                isMessStart = true;
                                proc_result = -1;
                            }
                            else
                            {
                                // The end marker completes the frame: its bytes, markers included,
                                // go into a new ssBuff. outbuff is then reset so that a later
                                // frame in the same chunk starts empty.
                                if (buff[i] == 0x01 && buff[i + 1] == 0x03 && isMessStart == true)
                                {
                                    isMessStart = false;
                                    outbuff[outbufflen] = buff[i]; outbufflen++; i++;
                                    outbuff[outbufflen] = buff[i]; outbufflen++;
                                    Monitor.Enter(_intcpDataList);
                                    try
                                    {
                                        ssBuff omess = new ssBuff();
                                        omess.recvBuff = new byte[scBuffSize];
                                        Array.Copy(outbuff, 0, omess.recvBuff, 0, outbufflen);
                                        omess.recvBuffLen = outbufflen;
                                        _intcpDataList.Add(omess);
                                        Array.Clear(outbuff, 0, scBuffSize);
                                        outbufflen = 0;
                                    }
                                    finally
                                    {
                                        Monitor.Exit(_intcpDataList);
                                    }
                                    continue;
                                }
                                else
                                {

                                    // Bytes inside a frame are copied. A byte outside any frame
                                    // sets -2 so that the chunk is logged as incorrect, but
                                    // scanning continues.
                                    if (isMessStart)
                                    {
                                        outbuff[outbufflen] = buff[i]; outbufflen++;
                                    }
                                    else
                                    {
                                        if (isMessStart == false)
                                        {
                                            proc_result = -2;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Logged once per call, using the last error code that was set.
                if (proc_result < 0)
                {
                    toLog(Properties.Resources.IncorrectData + " (" + proc_result.ToString() + ")", "W", "sc", _scid.ToString());
                }
                // Whatever remains in outbuff becomes the carry-over: a frame still waiting for
                // its end marker, or nothing. Example: the chunk 01 02 AA 01 03 01 02 BB queues
                // the first frame and carries 01 02 BB.
                Array.Copy(outbuff, 0, _glbuff, 0, outbufflen);
                _glbufflen = outbufflen;
                return true;
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.procReceiveData_error + " :" + ex.Message, "e", "sc", _scid.ToString());
                return false;
            }

        }

        /// <summary>
        /// Unstuffs a received frame, checks its CRC and parses the fixed layout into _mess. The
        /// layout is: start marker at bytes 0–1, command at 2–3 (low byte first), answer at 4,
        /// sender code at 5–8, receiver code at 9–12, equipment code at 19–26 and data from 27. Two
        /// CRC bytes and the end marker follow the data. Returns 0 on success, -40 on a stuffing
        /// error, -30 on a CRC mismatch and -10 on an exception.
        /// </summary>
        public int scdecodeMessage(int _scid, string _ipAddr, string _ipPort, byte[] _buff, int _bufflen, ref ssMessage _mess)
        {

            byte[] outbuff = new byte[scBuffSize];
            int outbufflen = 0;
            try
            {

                // With isIns false, Proc_0x01_0x04 drops the byte that follows each 0x01 between
                // the markers.
                if (Proc_0x01_0x04(_buff, ref _bufflen, outbuff, ref outbufflen, false) == 0)
                {
                    if (ProcCRC(outbuff, ref outbufflen, false) == true)
                    {
                        if (enabledDebug) Global.debugPrint("[sc][R][" + _scid + "][" + outbufflen + "] " + Global.BytesToHex(outbuff, outbufflen, " "));
                        _mess.scid = _scid;
                        _mess.scIPAddr = _ipAddr;
                        _mess.scIPPort = _ipPort;
                        _mess.recvMessTime = DateTime.Now;
                        Array.Copy(outbuff, 0, _mess.recvBuff, 0, outbufflen);
                        _mess.recvBuffLen = outbufflen;
                        // Data length is the frame length minus 27 header bytes and 4 trailer
                        // bytes. Example: a 35-byte frame has 4 data bytes. A frame of 19–30 bytes
                        // gives a negative count, Array.Copy throws, and the catch returns -10.
                        Array.Copy(outbuff, 27, _mess.Data, 0, outbufflen - 31);
                        _mess.DataLen = outbufflen - 31;
                        Array.Copy(outbuff, 5, _mess.senderTcpCodeAr, 0, 4);
                        Array.Copy(outbuff, 9, _mess.recvTcpCodeAr, 0, 4);
                        Array.Copy(outbuff, 19, _mess.recvEquCodeAr, 0, 8);
                        _mess.senderTcpCode = Global.BytestoString(_mess.senderTcpCodeAr);
                        _mess.recvTcpCode = Global.BytestoString(_mess.recvTcpCodeAr);
                        _mess.recvEquCode = Global.BytesToEquCode(_mess.recvEquCodeAr);
                        // The command is read low byte first. Example: bytes 0x09 0x10 give
                        // 0x1009.
                        _mess.command = outbuff[2] + (outbuff[3] << 8);
                        _mess.answer = outbuff[4];
                    }
                    else
                    {
                        toLog(Properties.Resources.CalcInCRCError, "W", "sc", _scid.ToString());
                        return -30;
                    }
                }
                else
                {
                    toLog(Properties.Resources.CalcInByteStafError, "W", "sc", _scid.ToString());
                    return -40;
                }
                return 0;
            }
            catch
            {
                toLog(Properties.Resources.decodeMessage_error, "W", "sc", _scid.ToString());
                return -10;
            }

        }

        /// <summary>
        /// Builds a frame from _mess, writes its CRC, stuffs it, encrypts it and sends it on the
        /// session socket. Returns 0 when sent, -60 if Send reports no bytes, -50 if Send throws,
        /// -20 on an encryption error, -40 on a stuffing error, -30 on a CRC error and -10 on any
        /// other exception. The debug print shows the frame before stuffing and encryption.
        /// </summary>
        public int scsendMessage(ref scClient _sc, ssMessage _mess)
        {
            byte[] buff = new byte[scBuffSize];
            int bufflen = 0;
            byte[] outbuff = new byte[scBuffSize];
            int outbufflen = 0;

            try
            {

                buff[0] = 0x01;
                buff[1] = 0x02;
                buff[2] = (byte)(_mess.command & 0xFF);
                buff[3] = (byte)((_mess.command & 0xFF00) >> 8);
                buff[4] = _mess.answer;
                Array.Copy(_mess.senderTcpCodeAr, 0, buff, 5, 4);
                Array.Copy(_mess.recvTcpCodeAr, 0, buff, 9, 4);
                // Bytes 13–18 are always sent as zero; scdecodeMessage does not read them.
                buff[13] = 0; buff[14] = 0; buff[15] = 0; buff[16] = 0; buff[17] = 0; buff[18] = 0;
                Array.Copy(_mess.recvEquCodeAr, 0, buff, 19, 8);
                Array.Copy(_mess.Data, 0, buff, 27, _mess.DataLen);
                // The two zero bytes hold the CRC place; ProcCRC with isIns true overwrites them.
                // Example: with DataLen 4, bufflen = 27 + 4 + 4 = 35.
                buff[27 + _mess.DataLen] = 0;
                buff[27 + _mess.DataLen + 1] = 0;
                buff[27 + _mess.DataLen + 2] = 0x01;
                buff[27 + _mess.DataLen + 3] = 0x03;
                bufflen = 27 + _mess.DataLen + 4;
                if (ProcCRC(buff, ref bufflen, true))
                {
                    // Stuffing comes after the CRC, so CRC bytes equal to 0x01 are escaped as
                    // well. The receiver mirrors this by unstuffing before it checks the CRC.
                    if (Proc_0x01_0x04(buff, ref bufflen, outbuff, ref outbufflen, true) == 0)
                    {
                        // Encryption runs last and may append a pad byte, so outbufflen can grow
                        // by one.
                        if (CryptPocket(outbuff, ref outbufflen))
                        {
                            try
                            {
                                if (_sc.scTcpClient.Send(outbuff, outbufflen, SocketFlags.None) <= 0)
                                {
                                    toLog(Properties.Resources.sendMessage_not_send, "E", "sc", _sc.scid.ToString());
                                    return -60;
                                }
                                if (enabledDebug) Global.debugPrint("[sc][W][" + _sc.scid + "][" + bufflen + "] " + Global.BytesToHex(buff, bufflen, " "));
                                return 0;
                            }
                            catch (Exception ex)
                            {
                                toLog(Properties.Resources.sendMessageError + "::: " + ex.Message, "E", "sc", _sc.scid.ToString());
                                return -50;
                            }
                        }
                        else
                        {
                            toLog(Properties.Resources.OutCrypt_eror, "E", "sc", _sc.scid.ToString());
                            return -20;
                        }
                    }
                    else
                    {
                        toLog(Properties.Resources.OutProc_0x01_0x04_eror, "E", "sc", _sc.scid.ToString());
                        return -40;
                    }
                }
                else
                {
                    toLog(Properties.Resources.OutCRC_error, "E", "sc", _sc.scid.ToString());
                    return -30;
                }
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.sendMessageError + ": " + ex.Message, "E", "sc", _sc.scid.ToString());
                return -10;
            }
        }

        /// <summary>
        /// Poll with 1000 microseconds in read mode returns true when data is readable or the peer
        /// has closed. Readable with zero bytes available therefore means the connection was
        /// closed. The method also returns false when Connected is false.
        /// </summary>
        public bool isSocketConnected(Socket s)
        {
            return !((s.Poll(1000, SelectMode.SelectRead) && (s.Available == 0)) || !s.Connected);
        }

        /// <summary>
        /// Answers a received message. It swaps the sender and receiver codes, sets the answer
        /// byte, optionally clears the data, and sends through scsendMessage. The command,
        /// equipment code and, unless cleared, the data are returned as they came. Returns the send
        /// result, or -1 on an exception.
        /// </summary>
        public int ssswapMessSend(ref scClient _sc, ssMessage _mess, byte _answer_code, bool _isnoData)
        {
            try
            {
                ssMessage _retmess = new ssMessage();
                initMess(ref _retmess);
                _retmess = _mess;
                _retmess.senderTcpCodeAr = _mess.recvTcpCodeAr;
                _retmess.senderTcpCode = _mess.recvTcpCode;
                _retmess.recvTcpCodeAr = _mess.senderTcpCodeAr;
                _retmess.recvTcpCode = _mess.senderTcpCode;
                _retmess.answer = _answer_code;
                // With _isnoData set, the reply carries no data; otherwise the request's data is
                // echoed back.
                if (_isnoData)
                {
                    _retmess.DataLen = 0;
                    Array.Clear(_retmess.Data, 0, scBuffSize);
                }
                return scsendMessage(ref _sc, _retmess);
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.sscmdAnswerMirror_error + ": " + ex.Message, "E", "sc", _sc.scid.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Performs the same address swap and answer change as ssswapMessSend, but on _mess itself
        /// and without sending. scThreadExecute uses it to turn an undeliverable message into a
        /// reply to its originator. Returns 0, or -1 after logging an exception.
        /// </summary>
        public int ssswapMess(int _scid, ref ssMessage _mess, byte _answer_code, bool _isnoData)
        {
            try
            {
                ssMessage retmess = new ssMessage();
                initMess(ref retmess);
                retmess = _mess;
                _mess.recvTcpCodeAr = retmess.senderTcpCodeAr;
                _mess.recvTcpCode = retmess.senderTcpCode;
                _mess.senderTcpCodeAr = retmess.recvTcpCodeAr;
                _mess.senderTcpCode = retmess.recvTcpCode;
                _mess.answer = _answer_code;
                if (_isnoData)
                {
                    _mess.DataLen = 0;
                    Array.Clear(_mess.Data, 0, scBuffSize);
                }
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.ssswapMess_error + ": " + ex.Message, "E", "sc", _scid.ToString());
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Copies each field of _mess into newmess after initMess has reset newmess. Arrays are
        /// copied by content up to their used lengths, so newmess's arrays, which initMess
        /// allocates when they are null, must be at least as long as those lengths.
        /// </summary>
        public void copyssMessage(ssMessage _mess, ref ssMessage newmess)
        {
            initMess(ref newmess);
            newmess.answer = _mess.answer;
            newmess.command = _mess.command;
            Array.Copy(_mess.Data, newmess.Data, _mess.DataLen);
            newmess.DataLen = _mess.DataLen;
            Array.Copy(_mess.recvBuff, newmess.recvBuff, _mess.recvBuffLen);
            newmess.recvBuffLen = _mess.recvBuffLen;
            newmess.recvEquCode = _mess.recvEquCode;
            Array.Copy(_mess.recvEquCodeAr, newmess.recvEquCodeAr, 8);
            newmess.recvMessTime = _mess.recvMessTime;
            newmess.recvtcpAddr = _mess.recvtcpAddr;
            newmess.recvTcpCode = _mess.recvTcpCode;
            Array.Copy(_mess.recvTcpCodeAr, newmess.recvTcpCodeAr, 4);
            newmess.recvtcpPort = _mess.recvtcpPort;
            newmess.scid = _mess.scid;
            newmess.scIPAddr = _mess.scIPAddr;
            newmess.scIPPort = _mess.scIPPort;
            newmess.senderTcpCode = _mess.senderTcpCode;
            Array.Copy(_mess.senderTcpCodeAr, newmess.senderTcpCodeAr, 4);
        }

        /// <summary>
        /// Pads an odd-length buffer with one 0xFF byte, so the buffer needs room for it. Each
        /// big-endian 16-bit word is then replaced in place by Code. Returns false if an exception
        /// occurs, such as an index outside the buffer.
        /// </summary>
        private static bool CryptPocket(byte[] OutBuff, ref int OutBuffLen)
        {
            ushort tmp;

            try
            {
                if ((OutBuffLen % 2) > 0)
                {
                    OutBuff[OutBuffLen] = 0xFF;
                    OutBuffLen = OutBuffLen + 1;
                }
                for (int i = 0; i < (OutBuffLen / 2); i++)
                {
                    tmp = Code((ushort)((OutBuff[i * 2] << 8) + OutBuff[(i * 2) + 1]));
                    OutBuff[i * 2] = (byte)((tmp & 0xFF00) >> 8);
                    OutBuff[(i * 2) + 1] = (byte)(tmp & 0xFF);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs 16 rounds on one word. Each round XORs the word with the KeyData entry chosen by
        /// bits 8–10 of the current value, then rotates it right by one bit.
        /// </summary>
        static ushort Code(ushort AData)
        {
            ushort bit_v;
            ushort ENDma = AData;
            for (int j = 0; j < 16; j++)
            {
                ENDma ^= KeyData[(ENDma >> 8) & 7];
                bit_v = (ushort)((ENDma << 15) & 0x8000);
                ENDma = (ushort)(ENDma >> 1);
                ENDma |= bit_v;
            }
            return ENDma;
        }

        /// <summary>
        /// Decodes each big-endian word in place with Decode; an odd trailing byte is left as it
        /// is. It then removes a 0xFF pad that directly follows a final 0x01 0x03. Returns false if
        /// an exception occurs.
        /// </summary>
        static bool DeCryptPocket(byte[] OutBuff, ref int OutBuffLen)
        {
            ushort tmp = 0;
            try
            {
                for (int i = 0; i < (OutBuffLen / 2); i++)
                {
                    tmp = Decode((ushort)((OutBuff[i * 2] << 8) + OutBuff[(i * 2) + 1]));
                    OutBuff[i * 2] = (byte)((tmp & 0xFF00) >> 8);
                    OutBuff[(i * 2) + 1] = (byte)(tmp & 0xFF);
                }
                if ((OutBuff[OutBuffLen - 1] == 0xFF) && (OutBuff[OutBuffLen - 2] == 0x03) && (OutBuff[OutBuffLen - 3] == 0x01))
                {
                    OutBuff[OutBuffLen - 1] = 0x00;
                    OutBuffLen = OutBuffLen - 1;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs 16 rounds in the mirrored order of Code: rotate left by one bit, then XOR with the
        /// KeyData entry chosen by bits 8–10 of the rotated value.
        /// </summary>
        static ushort Decode(ushort AData)
        {
            ushort bit_v;
            ushort ENDma = AData;
            for (int j = 0; j < 16; j++)
            {
                bit_v = (ushort)((ENDma >> 15) & 1);
                ENDma = (ushort)((ENDma) << 1);
                ENDma |= bit_v;
                ENDma ^= KeyData[(ENDma >> 8) & 7];
            }
            return ENDma;
        }

        /// <summary>
        /// Byte stuffing between the start and end markers, which are copied unchanged. With isIns
        /// true, 0x04 is inserted after every 0x01; with isIns false, the byte after every 0x01 is
        /// dropped without checking its value. Example: 05 01 07 becomes 05 01 04 07 when sending.
        /// Returns 0 on success, -2 if shorter than 19 bytes, -3 or -4 without a start marker, -5
        /// without an end marker and -1 on an exception.
        /// </summary>
        private static int Proc_0x01_0x04(byte[] OutBuff, ref int OutBuffLen, byte[] InBuff, ref int InBuffLen, bool isIns)
        {
            //STX
            int start_pos = 0;
            int stop_pos = 0;

            Array.Clear(InBuff, 0, InBuff.Length);
            InBuffLen = 0;
            // The target buffer is cleared and its length reset even when the input is rejected.
            if (OutBuffLen < 19) return -2;
            try
            {
                if ((OutBuff[1] == 0x02) && (OutBuff[0] == 0x01))
                {
                    start_pos = 2;
                }
                else
                {
                    if (isIns) return -3;
                    return -4;
                }
                //ETX
                if ((OutBuff[OutBuffLen - 1] == 0x03) && (OutBuff[OutBuffLen - 2] == 0x01)) //ETX
                {
                    stop_pos = OutBuffLen - 2;
                }
                else return -5;
                if (start_pos > stop_pos) return -6;
                for (int i = 0; i < start_pos; i++) { InBuff[InBuffLen] = OutBuff[i]; InBuffLen++; }
                for (int i = start_pos; i < stop_pos; i++)
                {
                    InBuff[InBuffLen] = OutBuff[i]; InBuffLen++;
                    // Only bytes between the markers are processed, so the 0x01 in each marker is
                    // never escaped or skipped.
                    if (OutBuff[i] == 0x01)
                    {
                        if (isIns)
                        {
                            InBuff[InBuffLen] = 0x04;
                            InBuffLen++;
                        }
                        else i++;
                    }
                }
                for (int i = stop_pos; i < OutBuffLen; i++) { InBuff[InBuffLen] = OutBuff[i]; InBuffLen++; }
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Computes a CRC-16 with polynomial 0x1021, initial value 0, most significant bit first
        /// and no final XOR (the XMODEM form). It runs from byte 2 up to the four trailer bytes, so
        /// it covers the command through the end of the data. The CRC is stored low byte first at
        /// len-4 and len-3. With isIns true it writes those bytes; otherwise it compares them.
        /// Frames shorter than 19 bytes fail.
        /// </summary>
        private static bool ProcCRC(byte[] OutBuff, ref int OutBuffLen, bool isIns)
        {
            ushort wCrc;
            byte bData = 0, idx = 0;

            wCrc = 0;

            byte byte1 = 0, byte2 = 0;



            if (OutBuffLen < 19) return false;
            try
            {
                // The range leaves out the start marker and the last four bytes, which are the CRC
                // itself and the end marker.
                for (int i = 2; i < OutBuffLen - 4; i++)
                {
                    bData = OutBuff[i];
                    for (idx = 8; idx > 0; idx--)
                    {
                        if (((bData & 0x80) ^ ((wCrc >> 8) & 0x80)) > 0)
                        {
                            wCrc = (ushort)((wCrc << 1) ^ 0x1021);
                        }
                        else
                        {
                            wCrc = (ushort)(wCrc << 1);
                        }
                        bData = (byte)(bData << 1);

                    }

                }

                // Low byte first: a CRC of 0x1234 is stored as 0x34 0x12.
                byte1 = (byte)(wCrc & 0xFF);
                byte2 = (byte)((wCrc & 0xFF00) >> 8);
                if (isIns)
                {
                    OutBuff[OutBuffLen - 4] = byte1;
                    OutBuff[OutBuffLen - 3] = byte2;
                    return true;
                }

                else
                {
                    if ((OutBuff[OutBuffLen - 4] == byte1) && (OutBuff[OutBuffLen - 3] == byte2)) return true;
                    else return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Allocates each buffer only when it is null, then zeros every buffer and both lengths.
        /// Command, answer and the string codes are left as they were, so a reused message keeps
        /// its old command until the next decode overwrites it.
        /// </summary>
        public void initMess(ref ssMessage _mess)
        {
            if (_mess.recvBuff == null) _mess.recvBuff = new byte[scBuffSize];
            Array.Clear(_mess.recvBuff, 0, _mess.recvBuff.Length);
            _mess.recvBuffLen = 0;
            if (_mess.Data == null) _mess.Data = new byte[scBuffSize];
            Array.Clear(_mess.Data, 0, _mess.Data.Length);
            _mess.DataLen = 0;
            if (_mess.recvEquCodeAr == null) _mess.recvEquCodeAr = new byte[8];
            Array.Clear(_mess.recvEquCodeAr, 0, _mess.recvEquCodeAr.Length);
            if (_mess.recvTcpCodeAr == null) _mess.recvTcpCodeAr = new byte[4];
            Array.Clear(_mess.recvTcpCodeAr, 0, _mess.recvTcpCodeAr.Length);
            if (_mess.senderTcpCodeAr == null) _mess.senderTcpCodeAr = new byte[4];
            Array.Clear(_mess.senderTcpCodeAr, 0, _mess.senderTcpCodeAr.Length);
        }

        /// <summary>
        /// Counts the in-use slots among the first scCount entries.
        /// </summary>
        public int getscClientsInUseCount()
        {
            int res = 0;
            for (int i = 0; i < scCount; i++)
                if (scClients[i].tcpInUse) res++;
            return res;
        }

        /// <summary>
        /// Answers a registration request and records the client code on success. It returns 1 if
        /// this session was already registered (OK is resent), 0 for a new registration, -1 if
        /// another recently active session holds the code (answer 37), a negative send code if the
        /// reply fails, and -2 on an exception. scThreadExecute closes the connection on any
        /// negative result.
        /// </summary>
        public int sscmdReg(ref scClient _sc, ssMessage _mess)
        {
            int res = 0;
            ssMessage retmess = new ssMessage();
            initMess(ref retmess);
            retmess.senderTcpCodeAr = _mess.recvTcpCodeAr;
            retmess.recvTcpCodeAr = _mess.senderTcpCodeAr;
            retmess.command = _mess.command;

            try
            {
                // A repeated registration on the same session is simply confirmed again, and its
                // state is not changed.
                if (_sc.tcpIsRegister)
                {//if registered and try again
                    retmess.answer = (byte)(ssAnswerCode.answer_0x10_OK);
                    res = scsendMessage(ref _sc, retmess);
                    if (res < 0)
                        return res;
                    return 1;
                }
                //if client try to connect another client socket - kill old connection (as much as 60 second it is a normal).
                killscDubClient(_mess.scid, _mess.senderTcpCode, 60);
                // After stale duplicates have been stopped, any remaining holder of this code has
                // been heard from within 60 seconds, so the new connection is refused.
                if (findscClient(_mess.scid, _mess.senderTcpCode))
                {//dialer was registered
                    retmess.answer = (byte)(37);
                    res = scsendMessage(ref _sc, retmess);
                    if (res < 0)
                        return res;
                    return -1;
                }
                //else new dialer
                retmess.answer = (byte)(ssAnswerCode.answer_0x10_OK);
                res = scsendMessage(ref _sc, retmess);
                if (res >= 0)
                {
                    // The code and registered flag are set only after the OK reply has actually
                    // been sent.
                    _sc.tcpClientCode = _mess.senderTcpCode;
                    _sc.tcpIsRegister = true;
                    return 0;
                }
                return res;

            }
            catch (Exception ex)
            {
                // Sends a ServerError reply as a best effort; a failure of that send is ignored so
                // that the original error is still logged.
                try
                {
                    retmess.answer = (byte)(ssAnswerCode.answer_0x23_ServerError);
                    scsendMessage(ref _sc, retmess);
                }
                catch { }
                toLog(Properties.Resources.sscmdReg_error + ": " + ex.Message, "E", "sc", _sc.scid.ToString());
                return -2;
            }
        }

        /// <summary>
        /// Replies OK with four fixed data bytes, using swapped addresses and the request's
        /// command. On an exception it logs the error and tries a CommandError answer, and it
        /// returns the send result or -1.
        /// </summary>
        public int CmdVersion(ref scClient _sc, ssMessage _mess)
        {
            try
            {
                ssMessage retmess = new ssMessage();
                initMess(ref retmess);
                retmess.senderTcpCodeAr = _mess.recvTcpCodeAr;
                retmess.recvTcpCodeAr = _mess.senderTcpCodeAr;
                retmess.command = _mess.command;
                retmess.answer = (byte)(ssAnswerCode.answer_0x10_OK);
                retmess.Data[0] = 1;
                retmess.Data[1] = 0;
                retmess.Data[2] = 0;
                retmess.Data[3] = 1;
                retmess.DataLen = 4;
                return scsendMessage(ref _sc, retmess);
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.sscmdVer_error + ": " + ex.Message, "E", "sc", _sc.scid.ToString());
                try
                {
                    ssswapMessSend(ref _sc, _mess, (byte)(ssAnswerCode.answer_0x5_CommandError), false);
                }
                catch { }
                return -1;
            }
        }
    }
}
