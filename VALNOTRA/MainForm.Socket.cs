using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;

namespace VALNOTRA
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Записать событие сценария в журнал
        /// </summary>
        public bool ToDBLog(int _code, string _nodeID, string _mess)
        {
            FbCommand fbcommand = null;
            try
            {
                fbcommand = new FbCommand("execute procedure ADD_ELOGJOURNAL_VALNOTRA(@inelog_type_numcode, @in_message, @in_node_id)", fbcon);
                fbcommand.Parameters.AddWithValue("@inelog_type_numcode", _code);
                fbcommand.Parameters.AddWithValue("@in_message", _mess);
                fbcommand.Parameters.AddWithValue("@in_node_id", _nodeID);
                fbcommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                ToLog(Properties.Resources.ErrorToDBJournal + ": " + ex.Message, "E");
                return false;
            }
            finally
            {
                if (fbcommand != null) fbcommand.Dispose();
            }
        }

        /// <summary>
        /// Подготовить LastRunValue событий перед запуском: пустое значение события по записи
        /// получает текущее значение запроса, события по времени - вчерашнюю дату.
        /// </summary>
        public bool setLastRunValues()
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(currentDocName);
                foreach (XmlElement xNode in xdoc.SelectNodes("/Scripts/Node[@NodeType='Event' or @NodeType='event']"))
                {
                    string lastRunValue = xNode.GetAttribute("LastRunValue");
                    if (xNode.GetAttribute("NodeSubType") == "1")
                    {
                        ulong u;
                        if (ulong.TryParse(lastRunValue, out u)) continue;
                        string sqlVal = "0";
                        System.Xml.XPath.XPathNodeIterator iter = xNode.CreateNavigator().Select(".");
                        iter.MoveNext();
                        FbCommand fbcommand = new FbCommand(makeNodeSQLString(iter), fbcon);
                        try
                        {
                            object o = fbcommand.ExecuteScalar();
                            if (o != null && o != DBNull.Value) sqlVal = o.ToString();
                        }
                        finally
                        {
                            fbcommand.Dispose();
                        }
                        xNode.SetAttribute("LastRunValue", sqlVal);
                    }
                    else if (xNode.GetAttribute("NodeSubType") == "2")
                    {
                        DateTime d;
                        if (DateTime.TryParse(lastRunValue, out d)) continue;
                        xNode.SetAttribute("LastRunValue", DateTime.Now.AddDays(-1).ToString());
                    }
                }
                xdoc.Save(currentDocName);
                return true;
            }
            catch (Exception ex)
            {
                ToLog(Properties.Resources.ErrorSetLastRunValues + ": " + ex.Message, "E");
                return false;
            }
        }

        public static Thread socketThread;
        public static Thread dbThread;
        public static Thread updateThread;
        private ArrayList DataList = new ArrayList();

        private bool isSocketConnect = false;
        private bool isRegInSCSSend = false;       //  Была ли послана команда регистрации в КСЦ.
        private DateTime SendRegInSCSTime;         //  Время отправки команды регистрации.

        private const byte CMD_ST_LOCK = 0x15;
        private const byte CMD_ST_DIRECT = 0x16;

        void startThreads()
        {
            socketThread = new Thread(() => SocketThreadExecute(this));
            socketThread.Start();
            dbThread = new Thread(() => dbThreadExecute(this));
            dbThread.Start();
            updateThread = new Thread(() => updateThreadExecute(this));
            updateThread.Start();
        }

        /// <summary>
        /// Поток соединения с БД: раз в 10 с проверяет сервер отдельным соединением и, когда он
        /// снова доступен, переоткрывает fbcon (и загружает объекты, если их ещё нет).
        /// </summary>
        public void dbThreadExecute(MainForm f)
        {
            while (!dbThreadStopEvent.WaitOne(10000, false))
            {
                bool up = false;
                try
                {
                    using (FbConnection con = new FbConnection(fbcon.ConnectionString))
                    {
                        con.Open();
                        up = true;
                    }
                }
                catch { }
                if (!up)
                {
                    if (isDBConection) ToLog(Properties.Resources.DBConnectError, "E");
                    isDBConection = false;
                }
                else if (!isDBConection)
                {
                    try
                    {
                        fbcon.Close();
                        fbcon.Open();
                        isDBConection = true;
                        ToLog(Properties.Resources.DBConnected, "WI");
                        if (ObjRecs.Length == 0)
                        {
                            fillObjectSubType();
                            fillStatus();
                            fillObjects();
                        }
                    }
                    catch (Exception e)
                    {
                        ToLog(Properties.Resources.DBConnectError + ": " + e.Message, "E");
                    }
                }
            }
        }

        /// <summary>
        /// Поток состояния объектов: раз в 5 с переносит текущий статус и блокировку элементов и
        /// зон из БД в ObjRecs (по ним проверяются интервалы событий 4/5).
        /// </summary>
        public void updateThreadExecute(MainForm f)
        {
            FbConnection con = new FbConnection(fbcon.ConnectionString);
            try
            {
                do
                {
                    try
                    {
                        if (con.State != ConnectionState.Open) con.Open();
                        FbCommand com = new FbCommand("select el_object.el_object_id, obj_status_type.obj_status_type_code, el_object.el_object_bloked " +
                            "from el_object left join obj_status_type on obj_status_type.obj_status_type_id = el_object.obj_status_type_id " +
                            "union all select zone.zone_id, obj_status_type.obj_status_type_code, 0 " +
                            "from zone left join obj_status_type on obj_status_type.obj_status_type_id = zone.obj_status_type_id", con);
                        FbDataReader r = com.ExecuteReader();
                        while (r.Read())
                        {
                            if (r[1] == DBNull.Value) continue;
                            for (int i = 0; i < ObjRecs.Length; i++)
                            {
                                if (ObjRecs[i].ObjID != r[0].ToString()) continue;
                                ObjRecs[i].OldCurrStatusTypeCode = ObjRecs[i].CurrStatusTypeCode;
                                ObjRecs[i].CurrStatusTypeCode = Convert.ToInt32(r[1].ToString());
                                ObjRecs[i].CurrStFlag = getStatusStFlag(ObjRecs[i].CurrStatusTypeCode);
                                ObjRecs[i].BlockedOld = ObjRecs[i].Blocked;
                                ObjRecs[i].Blocked = r[2] == DBNull.Value ? 0 : Convert.ToInt32(r[2]);
                                break;
                            }
                        }
                        r.Close();
                        com.Dispose();
                    }
                    catch (Exception e)
                    {
                        ToLog(Properties.Resources.ThreadError3 + ": " + e.Message, "E");
                        try { con.Close(); } catch { }
                    }
                } while (!updateThreadStopEvent.WaitOne(5000, false));
            }
            finally
            {
                con.Dispose();
            }
        }

        public bool SocketThreadAdd(byte[] _InBuff, int _InBuffLen)
        {
            try
            {
                if (socketThread == null)
                {
                    ToLog(Properties.Resources.ImpossibleSendCmd1, "W");
                    return false;
                }
                if (!isRegInSCS)
                {
                    ToLog(Properties.Resources.ImpossibleSendCmd2, "W");
                    return false;
                }
                Data t = new Data();
                t.InBuffLen = _InBuffLen;
                t.InBuff = (byte[])_InBuff.Clone();
                lock (DataList)
                {
                    DataList.Add(t);
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Поток связи с КСЦ: соединение, регистрация под IPCode, приём ответов и отправка очереди.
        /// </summary>
        public void SocketThreadExecute(MainForm f)
        {
            byte[] InBuff = new byte[MAX_BUFF_LEN];
            int InBuffLen = 0;
            byte[] OutBuff = new byte[MAX_BUFF_LEN];
            int OutBuffLen = 0;
            byte[] InBuffBuff = new byte[MAX_BUFF_LEN];
            int InBuffBuffLen = 0;
            byte[] SocketBuff = new byte[MAX_BUFF_LEN];
            int SocketBuffLen = 0;
            string ThreadIPAddress = "";
            int ThreadIPPort = 0;

            isSocketConnect = false;
            isRegInSCS = false;
            isRegInSCSSend = false;
            Socket ThreadSocket = null;
            try
            {
                Thread.CurrentThread.CurrentCulture = ci;
                Thread.CurrentThread.CurrentUICulture = ci;
                while (!socketThreadStopEvent.WaitOne(100, false))
                {
                    if (!isSocketConnect)
                    {
                        try
                        {
                            ThreadIPAddress = Global.ReadFromReg("IPAddress", "127.0.0.1", "");
                            ThreadIPPort = Convert.ToInt32(Global.ReadFromReg("IPPort", "1050", ""));
                            ThreadSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                            ThreadSocket.Connect(new IPEndPoint(Dns.GetHostAddresses(ThreadIPAddress)[0], ThreadIPPort));
                            isSocketConnect = true;
                            ToLog(Properties.Resources.SCSConnected + ": " + Properties.Resources.IPAddress + " " + ThreadIPAddress + " " + Properties.Resources.IPPort + " " + ThreadIPPort.ToString(), "I");
                        }
                        catch
                        {
                            if (socketThreadStopEvent.WaitOne(10000, false)) return;
                        }
                        continue;
                    }
                    try
                    {
                        if (isRegInSCSSend && !isRegInSCS && SendRegInSCSTime < DateTime.Now.AddSeconds(-20)) isRegInSCSSend = false;

                        if (isRegInSCSSend || isRegInSCS)
                        {
                            if (ThreadSocket.Available > 0)
                            {
                                InBuffBuffLen = ThreadSocket.Receive(InBuffBuff);
                                if (DeCryptPocket(InBuffBuff, ref InBuffBuffLen))
                                {
                                    InBuffLen = 0;
                                    for (int i = 0; i < InBuffBuffLen; i++)
                                    {
                                        InBuff[InBuffLen] = InBuffBuff[i];
                                        InBuffLen++;
                                        if (InBuffBuff[i] == 0x01 && InBuffBuff[i + 1] == 0x03)
                                        {
                                            i++;
                                            InBuff[InBuffLen] = InBuffBuff[i];
                                            InBuffLen++;
                                            if (InBuffBuff[i + 1] == 0xff) i++;
                                            if (Proc_0x01_0x04(InBuff, ref InBuffLen, SocketBuff, ref SocketBuffLen, false) == 0)
                                            {
                                                if (ProcCRC(SocketBuff, ref SocketBuffLen, false)) procAnswer(SocketBuff);
                                                else ToLog(Properties.Resources.CalcInCRCError, "W");
                                            }
                                            else ToLog(Properties.Resources.CalcInByteStafError, "W");
                                            InBuffLen = 0;
                                        }
                                    }
                                }
                                else ToLog(Properties.Resources.CalcInDeCryptError, "W");
                            }

                            if (DataList.Count > 0)
                            {
                                Data p;
                                lock (DataList)
                                {
                                    p = (Data)DataList[0];
                                    DataList.RemoveAt(0);
                                }
                                if (!ProcCRC(p.InBuff, ref p.InBuffLen, true)) ToLog(Properties.Resources.CalcOutCRCError, "W");
                                else if (Proc_0x01_0x04(p.InBuff, ref p.InBuffLen, OutBuff, ref OutBuffLen, true) != 0) ToLog(Properties.Resources.CalcOutByteStafError, "W");
                                else if (!CryptPocket(OutBuff, ref OutBuffLen)) ToLog(Properties.Resources.CalcOutCryptError, "W");
                                else ThreadSocket.Send(OutBuff, OutBuffLen, SocketFlags.None);
                            }
                        }
                        else
                        {
                            RegInSCS(InBuff, ref InBuffLen);
                            ProcCRC(InBuff, ref InBuffLen, true);
                            Proc_0x01_0x04(InBuff, ref InBuffLen, OutBuff, ref OutBuffLen, true);
                            CryptPocket(OutBuff, ref OutBuffLen);
                            ThreadSocket.Send(OutBuff, OutBuffLen, SocketFlags.None);
                            isRegInSCSSend = true;
                            SendRegInSCSTime = DateTime.Now;
                        }
                    }
                    catch (Exception e)
                    {
                        ToLog(Properties.Resources.ThreadError2 + ": " + e.Message, "E");
                        try { ThreadSocket.Close(); } catch { }
                        isSocketConnect = false;
                        isRegInSCS = false;
                        isRegInSCSSend = false;
                        ToLog(Properties.Resources.SCSNotConnected, "E");
                    }
                }
            }
            finally
            {
                if (ThreadSocket != null) ThreadSocket.Close();
                isRegInSCS = false;
                socketThread = null;
                ToLog(Properties.Resources.StopSocketThread, "I");
            }
        }

        /// <summary>
        /// Ответ КСЦ: регистрация (0x03), ping (0x08) и коды ошибок.
        /// </summary>
        void procAnswer(byte[] SocketBuff)
        {
            switch (SocketBuff[2] + (SocketBuff[3] << 8))
            {
                case 0x03:
                    if (SocketBuff[4] == 0x10)
                    {
                        if (!isRegInSCS) ToLog(Properties.Resources.SCSRegOK, "WI");
                        isRegInSCS = true;
                    }
                    else
                    {
                        isRegInSCS = false;
                        isRegInSCSSend = false;
                    }
                    break;
                case 0x08:
                    if (SocketBuff[4] != 0x10 && SocketBuff[4] != 0x00) ToLog(Properties.Resources.ExecErrorPingCmd, "W");
                    break;
            }
            switch (SocketBuff[4])
            {
                case 0x11: ToLog(Properties.Resources.AnsErr, "E"); break;
                case 0x20: ToLog(Properties.Resources.AnsNotRespond, "W"); break;
                case 0x21: ToLog(Properties.Resources.AnsCmdErr, "W"); break;
                case 0x22: ToLog(Properties.Resources.AnsCmdUnk, "W"); break;
                case 0x24: ToLog(Properties.Resources.AnsDevNotRespond, "W"); break;
                case 0x27: ToLog(Properties.Resources.AnsTimeoutErr, "W"); break;
                case 0x23:
                case 0x25:
                case 0x26:
                    ToLog(SocketBuff[4] == 0x23 ? Properties.Resources.AnsRegInCSErr : SocketBuff[4] == 0x25 ? Properties.Resources.AnsRegInCSExists : Properties.Resources.AnsProtectProblem, "E");
                    isRegInSCS = false;
                    isRegInSCSSend = false;
                    socketThreadStopEvent.WaitOne(10000, false);
                    break;
            }
        }

        /// <summary>
        /// Кадр к КСЦ ("SRVR") с командой _cmd от IPCode (регистрация 0x03, ping 0x08).
        /// </summary>
        private void RegInSCS(byte[] OutBuff, ref int OutBuffLen, byte _cmd = 0x03)
        {
            byte[] EquAddress = Global.StringToBytes(Global.ReadFromReg("IPCode", "VALNOTRA1", ""));
            Array.Clear(OutBuff, 0, 32);
            OutBuff[0] = 0x01;
            OutBuff[1] = 0x02;
            OutBuff[2] = _cmd;
            //Адрес оборудования
            Array.Copy(EquAddress, 0, OutBuff, 5, 4);
            //код ЦСО
            OutBuff[9] = 0x53;
            OutBuff[10] = 0x52;
            OutBuff[11] = 0x56;
            OutBuff[12] = 0x52;
            OutBuff[27] = APP_TYPE;
            OutBuff[30] = 0x01;
            OutBuff[31] = 0x03;
            OutBuffLen = 32;
        }

        public void SendPingSCS()
        {
            byte[] OutBuff = new byte[MAX_BUFF_LEN];
            int OutBuffLen = 0;
            RegInSCS(OutBuff, ref OutBuffLen, 0x08);
            SocketThreadAdd(OutBuff, OutBuffLen);
        }

        /// <summary>
        /// Кадр команды _cmd устройству: код драйвера _tcpCode (4 байта), код оборудования _eqCode
        /// (8 байт), два байта данных.
        /// </summary>
        public bool sendST_CMD(byte _cmd, byte[] _tcpCode, byte[] _eqCode, byte _b1, byte _b2)
        {
            byte[] CommandData = new byte[MAX_BUFF_LEN];
            byte[] IPCode = Global.StringToBytes(Global.ReadFromReg("IPCode", "VALNOTRA1", ""));
            CommandData[0] = 0x01;
            CommandData[1] = 0x02;
            CommandData[2] = _cmd;
            Array.Copy(IPCode, 0, CommandData, 5, 4);
            Array.Copy(_tcpCode, 0, CommandData, 9, Math.Min(4, _tcpCode.Length));
            Array.Copy(_eqCode, 0, CommandData, 19, Math.Min(8, _eqCode.Length));
            CommandData[27] = _b1;
            CommandData[28] = _b2;
            CommandData[31] = 0x01;
            CommandData[32] = 0x03;
            return SocketThreadAdd(CommandData, 33);
        }

        public bool sendST_LOCK_CMD(byte[] _tcpCode, byte[] _eqCode, byte _mode, byte _x)
        {
            return sendST_CMD(CMD_ST_LOCK, _tcpCode, _eqCode, _mode, _x);
        }

        public bool sendST_DIRECT_CMD(byte[] _tcpCode, byte[] _eqCode, byte _value, byte _x)
        {
            return sendST_CMD(CMD_ST_DIRECT, _tcpCode, _eqCode, _value, _x);
        }

        static bool CryptPocket(byte[] OutBuff, ref int OutBuffLen)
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
                    R = Code((UInt16)((OutBuff[i * 2] << 8) + OutBuff[i * 2 + 1]));
                    OutBuff[i * 2] = (byte)((R & 0xFF00) >> 8);
                    OutBuff[i * 2 + 1] = (byte)(R & 0x00FF);
                }
                return true;
            }
            catch { return false; }
        }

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
            return R;
        }

        static bool DeCryptPocket(byte[] OutBuff, ref int OutBuffLen)
        {
            UInt16 B = 0;
            try
            {
                for (int i = 0; i < OutBuffLen / 2; i++)
                {
                    B = Decode((UInt16)((OutBuff[i * 2] << 8) + OutBuff[i * 2 + 1]));
                    OutBuff[i * 2] = (byte)((B & 0xFF00) >> 8);
                    OutBuff[i * 2 + 1] = (byte)(B & 0x00FF);
                }
                if (OutBuff[OutBuffLen - 1] == 0xFF && OutBuff[OutBuffLen - 2] == 0x03 && OutBuff[OutBuffLen - 3] == 0x01)
                {
                    OutBuff[OutBuffLen - 1] = 0x00;
                    OutBuffLen--;
                }
                return true;
            }
            catch { return false; }
        }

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
            return R;
        }

        /// <summary>
        /// Байтстаффинг: isIns - после каждого 0x01 внутри кадра вставляется 0x04, иначе удаляется.
        /// </summary>
        private static int Proc_0x01_0x04(byte[] OutBuff, ref int OutBuffLen, byte[] InBuff, ref int InBuffLen, bool isIns)
        {
            int stopCounter = 0;
            Array.Clear(InBuff, 0, InBuff.Length);
            InBuffLen = 0;
            if (OutBuffLen < 19) return -2;
            try
            {
                if (OutBuff[0] != 0x01 || OutBuff[1] != 0x02) return isIns ? -3 : -4;
                if (OutBuff[OutBuffLen - 1] == 0x03 && OutBuff[OutBuffLen - 2] == 0x01) stopCounter = OutBuffLen - 2;
                else return -5;
                InBuff[0] = OutBuff[0];
                InBuff[1] = OutBuff[1];
                InBuffLen = 2;
                for (int j = 2; j < stopCounter; j++)
                {
                    InBuff[InBuffLen] = OutBuff[j];
                    InBuffLen++;
                    if (OutBuff[j] == 0x01)
                    {
                        if (isIns)
                        {
                            InBuff[InBuffLen] = 0x04;
                            InBuffLen++;
                        }
                        else j++;
                    }
                }
                InBuff[InBuffLen] = 0x01;
                InBuff[InBuffLen + 1] = 0x03;
                InBuffLen += 2;
                return 0;
            }
            catch { return -1; }
        }

        /// <summary>
        /// CRC16 (0x1021) байтов 2..len-5: isIns - записать в len-4/len-3 (младший первым), иначе сверить.
        /// </summary>
        private static bool ProcCRC(byte[] OutBuff, ref int OutBuffLen, bool isIns)
        {
            UInt16 crc = 0;
            byte dat, i;
            if (OutBuffLen < 19) return false;
            try
            {
                for (int j = 2; j < OutBuffLen - 4; j++)
                {
                    dat = OutBuff[j];
                    for (i = 8; i > 0; i--)
                    {
                        if ((((dat & 0x80) ^ ((crc >> 8) & 0x80)) & 0xFF) != 0) crc = (UInt16)((crc << 1) ^ 0x1021);
                        else crc = (UInt16)(crc << 1);
                        dat <<= 1;
                    }
                }
                if (isIns)
                {
                    OutBuff[OutBuffLen - 4] = (byte)(crc & 0xff);
                    OutBuff[OutBuffLen - 3] = (byte)((crc & 0xff00) >> 8);
                    return true;
                }
                return OutBuff[OutBuffLen - 4] == (byte)(crc & 0xff) && OutBuff[OutBuffLen - 3] == (byte)((crc & 0xff00) >> 8);
            }
            catch { return false; }
        }
    }
}
