/*
 * Answers client requests, writes client journal events to a Firebird database, and runs the HTTP
 * listener thread. The device-list handler reads counts and rows through the shared fbcon
 * connection and splits them into reply packets. The journal handlers decode event messages, may
 * trigger key lookups or anti-passback notices, and pass journal-insert SQL to addToDB. Each
 * scClient has its own connection and statement queue (indbMessList): addToDB appends to it under
 * a lock, and scdbThreadExecute takes entries off the front one at a time through scrunSQL,
 * probing the connection every 20 seconds via testDB. httpStart launches a listener that hands
 * each pending TCP connection to its own thread until httpThreadStopEvent is set.
 */
using System;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Management;
using Newtonsoft.Json;

using FirebirdSql.Data.FirebirdClient;

namespace GalvaTec
{
    public partial class GalvaTec : ServiceBase
    {
        #region ServiceControl

        // Команда серверу о списке устройств из базы
        public int sscmdGetDeviceList(ref scClient _sc, ssMessage _mess)
        {
            // cmd and dr are declared outside the try so the finally block can release whichever
            // command and reader were created last, including on the early return for an empty
            // list.
            FbCommand cmd = null;
            FbDataReader dr = null;
            ssMessage mess = new ssMessage();

            // isdevMessLen is the maximum number of records per packet; each record takes 19 bytes
            // after a 9-byte header, so a full packet fills Data up to 9 + 100 * 19 = 1909 bytes.
            int isdevMessLen = 100;     // Длина пакета

            // isEmDevCount counts only EL_OBJECT rows whose type has object_type_isobj = 1 and is
            // sent in header bytes 5–6; unlike the other queries, its query has no filialCode
            // range.
            int isEmDevCount = 0;       // elObject
            int isZoneCount = 0;

            // isdevTotalCount comes from the combined count query; isdevCount is the 1-based
            // packet number; isdevTempCount counts records in the current packet; ibytepos is a
            // running record index that continues across packets.
            int isdevTotalCount = 0;    // Всего элементов
            int isdevCount = 0;         // Пакетов для передачи
            int isdevcurCount = 0;      // Текущий пакет
            int isdevTempCount = 0;
            int ibytepos = 0;

            // equcode is reassigned only when EquCodeToBytes succeeds, so a failed conversion
            // copies whatever bytes it held from the previous row (zeros for the first row).
            byte[] equcode = new byte[8];
            byte addrModBoardIP_b1 = 0, addrModBoardIP_b2 = 0, addrModBoardIP_b3 = 0, addrModBoardIP_b4 = 0;
            int addrModBoardPort_b1 = 0;
            byte addrModBoardType = 0;

            bool isNext;

            int iret;
            try
            {
                // Количество выходных устройств
                cmd = new FbCommand(@"  select count(EL_OBJECT.el_object_id) as ID from EL_OBJECT
                                        LEFT JOIN OBJECT_TYPE on EL_OBJECT.object_type_id = OBJECT_TYPE.object_type_id
                                        LEFT JOIN OBJECT_SUBTYPE on EL_OBJECT.object_subtype_id = OBJECT_SUBTYPE.object_subtype_id
                                      where EL_OBJECT.el_object_del_fl is null
                                      and ((EL_OBJECT.EL_OBJECT_DISABLED <> 1) or (EL_OBJECT.EL_OBJECT_DISABLED is null))
                                      and OBJECT_TYPE.object_type_isobj = 1
                                      and EL_OBJECT.el_object_tcp_code = @tcpCode", fbcon);
                // The TCP code is bound as a parameter, while filialCode is concatenated into the
                // id bounds of the later queries: for filialCode 3 they accept ids with
                // 3000000000000 < id < 4000000000000.
                cmd.Parameters.AddWithValue("@tcpCode", _sc.tcpClientCode);
                dr = cmd.ExecuteReader();
                // The count is read through ToString and Convert; if no row comes back, the count
                // stays 0.
                if (dr.Read()) { isEmDevCount = Convert.ToInt32(dr[0].ToString()); }
                dr.Close();

                // Количество входных устройств (b2)
                cmd = new FbCommand(@"  select     ((select count(EL_OBJECT.el_object_id)
                                      from EL_OBJECT LEFT JOIN OBJECT_TYPE on EL_OBJECT.object_type_id = OBJECT_TYPE.object_type_id
                                                     LEFT JOIN OBJECT_SUBTYPE on EL_OBJECT.object_subtype_id = OBJECT_SUBTYPE.object_subtype_id 
                                     where EL_OBJECT.el_object_tcp_code = @tcpCode
                                      and ((EL_OBJECT.EL_OBJECT_DISABLED <> 1) or (EL_OBJECT.EL_OBJECT_DISABLED is null))
                                      and EL_OBJECT.el_object_del_fl is null 
                                      and el_object.el_object_id > " + filialCode.ToString() + @"000000000000 
                                      and el_object.el_object_id < " + (filialCode + 1).ToString() + @"000000000000 
                                                  ) +  (select count(ZONE.zone_id) 
                                    from ZONE LEFT JOIN OBJECT_TYPE on ZONE.object_type_id = OBJECT_TYPE.object_type_id
                                         LEFT JOIN OBJECT_SUBTYPE on ZONE.object_subtype_id = OBJECT_SUBTYPE.object_subtype_id
                                    where ZONE.zone_tcp_code = @tcpCode 
                                      and ZONE.zone_del_fl is null  
                                      and zone.zone_id > " + filialCode.ToString() + @"000000000000  
                                      and zone.zone_id < " + (filialCode + 1).ToString() + @"000000000000 
                                                )) as ID
                            from RDB$DATABASE", fbcon);
                cmd.Parameters.AddWithValue("@tcpCode", _sc.tcpClientCode);
                dr = cmd.ExecuteReader();
                if (dr.Read()) isdevTotalCount = Convert.ToInt32(dr[0].ToString());
                dr.Close();


                // Количество пакетов
                if (isdevTotalCount == 0)
                {
                    // With nothing to send, one reply goes out: packet number 1 (bytes 0–1), last
                    // flag 1 (byte 2), total 0 (bytes 3–4), object count 0 (bytes 5–6) and record
                    // count 0 (bytes 7–8).
                    initMess(ref mess);
                    // Sender and receiver codes are swapped from the request so the reply goes
                    // back to the requester.
                    mess.senderTcpCodeAr = _mess.recvTcpCodeAr;
                    mess.recvTcpCodeAr = _mess.senderTcpCodeAr;
                    mess.command = _mess.command;
                    mess.answer = ANS_OK;
                    mess.Data[0] = 01;
                    mess.Data[1] = 00;
                    mess.Data[2] = 01;
                    mess.Data[3] = 00;
                    mess.Data[4] = 0x00;
                    mess.Data[5] = 0x00;
                    mess.Data[6] = 0x00;
                    mess.Data[7] = 0x00;
                    mess.Data[8] = 0x00;
                    mess.DataLen = 9;
                    iret = scsendMessage(ref _sc, mess);
                    return iret;
                }

                // Returns objects and zones under the same filters as the count query; zones fill
                // the connection columns with nulls. Rows are sorted by column 3 (type numcode)
                // and then column 5 (address from get_address_from_equcode).
                cmd = new FbCommand(@"
         select EL_OBJECT.el_object_id, EL_OBJECT.equipment_code, OBJECT_TYPE.object_type_numcode, OBJECT_SUBTYPE.object_subtype_numcode,
                (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR,
                el_object.el_object_con_ip_b1, el_object.el_object_con_ip_b2, el_object.el_object_con_ip_b3,
                el_object.el_object_con_ip_b4, el_object.el_object_con_port, el_object.el_object_con_type
           from EL_OBJECT LEFT JOIN OBJECT_TYPE on EL_OBJECT.object_type_id = OBJECT_TYPE.object_type_id
                          LEFT JOIN OBJECT_SUBTYPE on EL_OBJECT.object_subtype_id = OBJECT_SUBTYPE.object_subtype_id
          where EL_OBJECT.el_object_tcp_code = @tcpCode
           and EL_OBJECT.el_object_del_fl is null  
           and el_object.el_object_id > " + filialCode.ToString() + @"000000000000 
           and el_object.el_object_id < " + (filialCode + 1).ToString() + @"000000000000 
           and ((EL_OBJECT.EL_OBJECT_DISABLED <> 1) or (EL_OBJECT.EL_OBJECT_DISABLED is null))  
   union all
         select ZONE.zone_id as ID, ZONE.equipment_code, OBJECT_TYPE.object_type_numcode, OBJECT_SUBTYPE.object_subtype_numcode,
                (select OUT_ADDRESS from get_address_from_equcode(EQUIPMENT_CODE)) as EQU_ADDR,
                null, null, null, null, null, null
           from ZONE LEFT JOIN OBJECT_TYPE on ZONE.object_type_id = OBJECT_TYPE.object_type_id 
                     LEFT JOIN OBJECT_SUBTYPE on ZONE.object_subtype_id = OBJECT_SUBTYPE.object_subtype_id
          where ZONE.zone_tcp_code = @tcpCode
           and ZONE.zone_del_fl is null  
           and zone.zone_id > " + filialCode.ToString() + @"000000000000 
           and zone.zone_id < " + (filialCode + 1).ToString() + @"000000000000
        order by 3,5 asc   ", fbcon);
                cmd.Parameters.AddWithValue("@tcpCode", _sc.tcpClientCode);

                dr = cmd.ExecuteReader();
                // isNext carries the reader state between packets: the inner loop reads the next
                // row after each record, so the outer loop ends once the reader is exhausted.
                isNext = dr.Read();

                while (isNext)
                {
                    isdevTempCount = 0;

                    // Обработка пакета
                    isdevCount++;
                    initMess(ref mess);
                    mess.senderTcpCodeAr = _mess.recvTcpCodeAr;
                    mess.recvTcpCodeAr = _mess.senderTcpCodeAr;
                    mess.command = _mess.command;
                    mess.answer = ANS_OK;
                    mess.Data[0] = (Byte)(isdevCount & scCount);
                    mess.Data[1] = (Byte)((isdevCount & 0xFF00) >> 8);
                    mess.Data[2] = 0;                                   // Последний
                    mess.Data[3] = (Byte)(isdevTotalCount & scCount);
                    mess.Data[4] = (Byte)((isdevTotalCount & 0xFF00) >> 8);
                    mess.Data[5] = (Byte)(isEmDevCount & scCount);
                    mess.Data[6] = (Byte)((isEmDevCount & 0xFF00) >> 8);
                    mess.Data[7] = 0;
                    mess.Data[8] = 0;
                    mess.DataLen = 9;

                    // Record layout at offset p = DataLen: p..p+1 ibytepos, p+2 type numcode,
                    // p+3..p+10 the 8-byte equipment code, p+11 subtype numcode, p+12..p+15 IP
                    // octets, p+16..p+17 port, p+18 connection type. The second record of a packet
                    // starts at 9 + 19 = 28.
                    for (int i = 0; i < isdevMessLen; i++)
                    {
                        mess.Data[mess.DataLen] = (Byte)(ibytepos & scCount);
                        mess.Data[mess.DataLen + 1] = (Byte)((ibytepos & 0xFF00) >> 8);
                        // A type value that cannot be converted to a byte is logged, and that Data
                        // byte keeps the value it already had.
                        try { mess.Data[mess.DataLen + 2] = Convert.ToByte(dr[2].ToString()); } catch { toLog("getDeviceList error object type ", "e", "sc", _sc.scid.ToString()); }
                        try { equcode = Global.EquCodeToBytes(dr[1].ToString()); } catch { toLog("getDeviceList error equcode convert ", "e", "sc", _sc.scid.ToString()); }
                        Array.Copy(equcode, 0, mess.Data, mess.DataLen + 3, 8);
                        try { mess.Data[mess.DataLen + 11] = Convert.ToByte(dr[3].ToString()); } catch { mess.Data[mess.DataLen + 11] = 0x00; }

                        // Null or non-numeric connection columns fall to 0 through the catch. Zone
                        // rows always carry nulls here, so every zone record has a zero address,
                        // port and type.
                        try { addrModBoardIP_b1 = Convert.ToByte(dr[5].ToString()); } catch { addrModBoardIP_b1 = 0; }
                        try { addrModBoardIP_b2 = Convert.ToByte(dr[6].ToString()); } catch { addrModBoardIP_b2 = 0; }
                        try { addrModBoardIP_b3 = Convert.ToByte(dr[7].ToString()); } catch { addrModBoardIP_b3 = 0; }
                        try { addrModBoardIP_b4 = Convert.ToByte(dr[8].ToString()); } catch { addrModBoardIP_b4 = 0; }
                        try { addrModBoardPort_b1 = Convert.ToInt32(dr[9].ToString()); } catch { addrModBoardPort_b1 = 0; }
                        try { addrModBoardType = Convert.ToByte(dr[10].ToString()); } catch { addrModBoardType = 0; }


                        mess.Data[mess.DataLen + 12] = addrModBoardIP_b1;
                        mess.Data[mess.DataLen + 13] = addrModBoardIP_b2;
                        mess.Data[mess.DataLen + 14] = addrModBoardIP_b3;
                        mess.Data[mess.DataLen + 15] = addrModBoardIP_b4;
                        mess.Data[mess.DataLen + 16] = (Byte)(addrModBoardPort_b1 & scCount);
                        mess.Data[mess.DataLen + 17] = (Byte)((addrModBoardPort_b1 & 0xFF00) >> 8);
                        mess.Data[mess.DataLen + 18] = addrModBoardType;
                        mess.DataLen = mess.DataLen + 19;

                        isdevTempCount++;
                        ibytepos++;
                        isNext = dr.Read();
                        // When the rows run out, the packet is flagged last and the loop stops
                        // early. Otherwise it stops after 100 records with the flag still 0.
                        // Example: 250 rows give packets of 100, 100 and 50 records, only the
                        // third flagged last, with ibytepos running 0..249.
                        if (!isNext)
                        {
                            mess.Data[2] = 0x01;
                            break;
                        }
                    }

                    // The record count can only be written after the loop, once it is known how
                    // many rows went into this packet.
                    mess.Data[7] = (Byte)(isdevTempCount & scCount);
                    mess.Data[8] = (Byte)((isdevTempCount & 0xFF00) >> 8);

                    // Послать пакет
                    iret = scsendMessage(ref _sc, mess);
                    // A failed send stops the remaining packets and returns the negative send
                    // result; the finally block still closes the reader.
                    if (iret < 0) return iret;
                }
                dr.Close();

                return 0;
            }
            catch (Exception ex)
            {
                // Ошибка обработки запроса
                toLog(Properties.Resources.getDeviceList_error+@": "+ex.Message, "e", "sc", _sc.scid.ToString());

                // Отправить сообщение об ошибке
                try { ssswapMessSend(ref _sc, _mess, 17, false); }
                catch { }

                return -1;
            }
            finally
            {
                // This runs on every exit path, including the early return for an empty list.
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                if (cmd != null) { cmd.Dispose(); }
            }
        }


        // Команда серверу о журнале workingMode = 0
        public int sscmdJournalNA(ref scClient _sc, ssMessage _mess)
        {
            // Data layout: byte 1 day, 2 month, 3 year minus 2000, 4–6 hour, minute and second;
            // 7–8 event type; the top bit of byte 8 is the ifnonq flag; 9–16 equipment code; 17–18
            // user code.
            DateTime eventTime;                 // Дата-время записи в журнал
            int elogType = 0;                   // Тип записи в журнале
            string sqlText = "";    // Текст запроса
            string tmpEquCode;      // EquCodeс объекта ТСОИ
            int tmpUserCode;        // UserCode объекта ТСОИ            
            byte[] tmpEqCodeAr = new byte[8];

            string atiEqCode = "";
            string agrEqCode = "";
            int param = 0;
            bool isDo = false;

            try
            {
                // The DateTime constructor throws on out-of-range fields (for example month 0),
                // which sends control to the catch and its error reply.
                eventTime = new DateTime(_mess.Data[3+0] + 2000, _mess.Data[2 + 0], _mess.Data[1 + 0], _mess.Data[4+0], _mess.Data[5+0], _mess.Data[6+0]);
                // The type keeps 15 bits, and bit 7 of byte 8 becomes ifnonq. Example: Data[7] =
                // 0xB2 and Data[8] = 0x84 give elogType 0xB2 + (0x04 << 8) = 1202 and ifnonq 1.
                elogType = _mess.Data[7 + 0] + ((_mess.Data[8 + 0] & 0x7F) << 8);
                int ifnonq = (_mess.Data[8 + 0] & 0x80) >> 7;

                Array.Copy(_mess.Data, 9 + 0, tmpEqCodeAr, 0, 8);
                tmpEquCode = Global.BytesToEquCode(tmpEqCodeAr);
                tmpUserCode = _mess.Data[17 + 0] + ((_mess.Data[18 + 0] & 0xFF) << 8);

                // Запись  в журнале
                if (getElogTypeDo(elogType, ref agrEqCode, ref atiEqCode))
                {
                    // Only types 1202 and 1203 pass isDo = true, with param 1 and 0 respectively;
                    // every other type handled here passes isDo false and param 0.
                    if (elogType == 1202) { param = 1; isDo = true; }
                    else if (elogType == 1203) { param = 0; isDo = true; }

                    // Может быть GoUnDo
                    procStatusElObject(_sc.scid, _mess.senderTcpCode, tmpEquCode, agrEqCode, atiEqCode, isDo, param);
                }
                else
                {
                    // Event types that getElogTypeDo rejects are only logged; the journal write
                    // below still happens.
                    toLog(Properties.Resources.getElogTypeDo_warning_elog_type + @" elog_type = " + elogType.ToString(), "", "sc", _sc.scid.ToString());
                }

                // Группы  - будут дополнительные записи
                if (ifnonq == 0)
                {
                    // Запись в БД
                    sqlText += " execute procedure add_ELOGJournal '" + eventTime.ToString() + 
                        "',  '" + DateTime.Now.ToString() +
                        "',  " + elogType.ToString() +
                        ",  '" + tmpUserCode.ToString() +
                        "',  '" + sqlQuote(_mess.senderTcpCode) +
                        "',  '" + sqlQuote(tmpEquCode) +
                        "',  '" + sqlQuote(tmpEquCode.Substring(0, 8)) + "00000000'  " +
                        ",  " + filialCode.ToString() + "; ";

                    // addToDB only queues the statement, so code 16 confirms queuing, not
                    // execution; a refused queue answers with code 17 and returns -2.
                    if (addToDB(ref _sc, sqlText))
                    {
                        return ssswapMessSend(ref _sc, _mess, 16, true);
                    }
                    else
                    {
                        ssswapMessSend(ref _sc, _mess, 17, true);
                        return -2;
                    }
                }
                else
                {
                    // With the flag set, no journal row is written and the request is answered
                    // with code 16.
                    return ssswapMessSend(ref _sc, _mess, 16, true);
                }
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.sscmdJournal+@": "+ex.Message, "E", "sc", _sc.scid.ToString());

                // Отправить сообщение об ошибке
                try { ssswapMessSend(ref _sc, _mess, 17, true); }
                catch { }

                return -1;
            }
        }

        // Команда серверу о журнале workingMode = 1
        public int sscmdJournalBID(ref scClient _sc, ssMessage _mess)
        {
            // Same event data as sscmdJournalNA shifted down one byte: bytes 0–5 date and time,
            // 6–7 type and flag, 8–14 a 7-byte identifier. The equipment code comes from the
            // message header, not the data.
            DateTime eventTime;                 // Дата-время записи в журнал
            int elogType = 0;                   // Тип записи в журнале
            string sqlText = "";    // Текст запроса
            string tmpEquCode;      // EquCodeс объекта ТСОИ
            string hex;          // HEX код
            byte[] tmpEqCodeAr = new byte[7];

            string atiEqCode = "";
            string agrEqCode = "";
            int param = 0;
            bool isDo = false;

            byte typeNumcode = 0;

            try
            {
                eventTime = new DateTime(_mess.Data[2 + 0] + 2000, _mess.Data[1 + 0], _mess.Data[0 + 0], _mess.Data[3 + 0], _mess.Data[4 + 0], _mess.Data[5 + 0]);
                elogType = _mess.Data[6 + 0] + ((_mess.Data[7 + 0] & 0x7F) << 8);
                int ifnonq = (_mess.Data[7 + 0] & 0x80) >> 7;
                tmpEquCode = _mess.recvEquCode;

                Array.Copy(_mess.Data, 8 + 0, tmpEqCodeAr, 0, 7);
                // The 7-byte identifier becomes a hex string that is used both for the key lookup
                // and for the journal row.
                hex = Global.BytesToHex(tmpEqCodeAr, 7, "");

                // For types 1117 and 1118, command 0x13 goes back to the sender with Data[0] = 1
                // if get_keys_old returned a row (otherwise 0) and Data[1] = 1 for 1117 or 2 for
                // 1118.
                if ((elogType == 1117) || (elogType == 1118))
                {
                    ssMessage mess = new ssMessage();
                    initMess(ref mess);
                    mess.answer = 0;
                    mess.command = 0x13;
                    mess.senderTcpCodeAr = _mess.recvTcpCodeAr;
                    mess.senderTcpCode = _mess.recvTcpCode;
                    mess.recvTcpCodeAr = _mess.senderTcpCodeAr;
                    mess.recvTcpCode = _mess.senderTcpCode;
                    mess.recvEquCode = _mess.recvEquCode;
                    mess.recvEquCodeAr = _mess.recvEquCodeAr;
                    mess.DataLen = 2;
                    if (elogType == 1117) typeNumcode = 0x01; else typeNumcode = 0x02;

                    if (getKeysOld(ref _sc, hex, _mess.recvEquCode, _mess.senderTcpCode))
                    { mess.Data[0] = 0x01; mess.Data[1] = typeNumcode; }
                    else
                    { mess.Data[0] = 0x00; mess.Data[1] = typeNumcode; }
                    messToClient(-1, mess);
                }

                // ДТИ - старое Антипасбэк
                if ((elogType == 1012) || (elogType == 1013))
                {
                    // Если запрос прошёл успешно - сделать АнтиПаббэк
                    if (isAntiPassBack(_mess.recvEquCode, _mess.senderTcpCode))
                    {
                        sscmdAntiPassBack(ref _sc, elogType, tmpEqCodeAr, _mess.recvEquCode, _mess.senderTcpCode);
                    }
                }

                // Запись  в журнале
                if (getElogTypeDo(elogType, ref agrEqCode, ref atiEqCode))
                {
                    if (elogType == 1202) { param = 1; isDo = true; }
                    else if (elogType == 1203) { param = 0; isDo = true; }

                    // Может быть GoUnDo
                    procStatusElObject(_sc.scid, _mess.senderTcpCode, _mess.recvEquCode, agrEqCode, atiEqCode, isDo, param);
                }
                else
                {
                    toLog(Properties.Resources.getElogTypeDo_warning_elog_type + @" Elog_Type = " + elogType.ToString(), "", "sc", _sc.scid.ToString());
                }


                // Группы  - будут дополнительные записи
                if (ifnonq == 0)
                {
                    // Запись в БД
                    sqlText += " execute procedure add_ELOGJournal_BID '" + eventTime.ToString()
                        + "',  '" + DateTime.Now.ToString()
                        + "',  " + elogType.ToString()
                        + ",  '" + hex
                        + "',  '" + sqlQuote(_mess.senderTcpCode)
                        + "',  '" + sqlQuote(tmpEquCode)
                        + "',  " + filialCode.ToString() + "; ";
                    if (addToDB(ref _sc, sqlText))
                    {
                        return 0;
                    }
                    else
                    {
                        return -2;
                    }
                }
                else
                {
                    return 0;
                }


            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.sscmdJournal+@":: "+ex.Message, "E", "sc", _sc.scid.ToString());

                // Отправить сообщение об ошибке
                try { ssswapMessSend(ref _sc, _mess, 17, true); }
                catch { }

                return -1;
            }
        }




        // Команда серверу о отправке настроек ТВП
        public int sscmdConfTVP(ref scClient _sc, ssMessage _mess)
        {
            // The reply starts with Data[0] = 1, followed by the three 16-bit key values B1, B2
            // and B3, each high byte first (the device-list header puts the low byte first).
            try
            {
                ssMessage mess = new ssMessage();
                initMess(ref mess);
                mess.senderTcpCodeAr = _mess.recvTcpCodeAr;
                mess.recvTcpCodeAr = _mess.senderTcpCodeAr;
                mess.command = _mess.command;                               //функция, byte
                mess.answer = ANS_OK;                                           //answer, byte
                mess.Data[0] = 0x01;
                mess.Data[1] = Convert.ToByte((licSentinelKey.keyTvpB1 & 0xFF00)>>8);          //B1, byte
                mess.Data[2] = Convert.ToByte((licSentinelKey.keyTvpB1 & scCount));          //B1, byte
                mess.Data[3] = Convert.ToByte((licSentinelKey.keyTvpB2 & 0xFF00)>>8);          //B2, byte
                mess.Data[4] = Convert.ToByte((licSentinelKey.keyTvpB2 & scCount));          //B2, byte
                mess.Data[5] = Convert.ToByte((licSentinelKey.keyTvpB3 & 0xFF00)>>8);          //B3, byte
                mess.Data[6] = Convert.ToByte((licSentinelKey.keyTvpB3 & scCount));          //B3, byte
                mess.DataLen = 7;

                return scsendMessage(ref _sc, mess);
            }
            catch (Exception ex)
            {
                // Ошибка обработки запроса
                toLog(Properties.Resources.sscmdConfTVP_error+@": "+ex.Message, "E", "sc", _sc.scid.ToString()); 

                // Отправить сообщение об ошибке
                try { ssswapMessSend(ref _sc, _mess, 17, false); }
                catch { }

                return -1;
            }
        }

        // АнтиПаббэк     
        public void sscmdAntiPassBack(ref scClient _sc, int _et_num, byte[] _bid, string _equcode, string _tcpcode)
        {
            // A single message object is reused for every target.
            ssMessage mess = new ssMessage();
            initMess(ref mess);

            // Перебор устройств с признаком АПБ

            for (int i = 0; i < dbElObjectList.Count; i++)
            {
                // Every object with a positive anti-passback flag is notified except the device
                // that reported the event, matched on both equipment code and TCP code.
                if (dbElObjectList[i].elObjectApbFl > 0)
                {
                    if ((dbElObjectList[i].elObjectEquCode != _equcode) || (dbElObjectList[i].elObjectTcpCode != _tcpcode))
                    {
                        mess.answer = 00;
                        // Command 0x17 comes from SERVER_TCP_CODE and carries the 7-byte
                        // identifier plus a flag: 1 for type 1012, 0 otherwise.
                        mess.command = 0x17;
                        mess.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                        mess.senderTcpCode = SERVER_TCP_CODE;
                        mess.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[i].elObjectTcpCode);
                        mess.recvTcpCode = dbElObjectList[i].elObjectTcpCode;
                        mess.recvEquCode = dbElObjectList[i].elObjectEquCode;
                        Global.equCodeToArray(mess.recvEquCode, ref mess.recvEquCodeAr);
                        mess.DataLen = 8;

                        Array.Copy(_bid, 0, mess.Data, 0, 7);
                        if (_et_num == 1012) { mess.Data[7] = 1; }
                        else { mess.Data[7] = 0; }

                        // Every notice is sent through the reporting client's _sc, whatever the
                        // target's TCP code; send results are ignored.
                        scsendMessage(ref _sc, mess);


                    }
                }
            }
        }


        // Экранирование кавычек для текста SQL
        private static string sqlQuote(string _s)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; null
            // stays null.
            return (_s == null) ? null : _s.Replace("'", "''");
        }

        // Добавить в очередь сообщений потока к БД
        public bool addToDB(ref scClient _sc, string _sql)
        {
            // Statements are queued only while this client's database flag is set and its
            // connection is open; otherwise the statement is dropped and false is returned.
            try
            {
                if ((_sc.scisdbConnected) && (_sc.scdbcon.State == ConnectionState.Open))
                {
                    // The lock matches the one scdbThreadExecute holds while removing entries.
                    // Once that thread has finished, the list is null, so this throws and the
                    // catch returns false.
                    lock (_sc.indbMessList)
                    {
                        ssdbMessage tmpmess = new ssdbMessage();
                        tmpmess.scid = _sc.scid;
                        tmpmess.sccreateTime = DateTime.Now;
                        tmpmess.scSQL = _sql;
                        _sc.indbMessList.Add(tmpmess);
                    }
                    return true;
                }
                else { return false; }

            }
            catch { return false; }
        }

        // Поток работы с базой
        public void scdbThreadExecute(ref scClient _sc)
        {
            // The thread normally waits httpLogRecsCountDefault milliseconds per iteration, and
            // only 25 ms while more than that many statements are queued. Since each iteration
            // runs at most one statement, the wait limits throughput.
            int sleepConstParam = httpLogRecsCountDefault;
            int sleepSmallParam = 25;
            int sleepBigParam = httpLogRecsCountDefault;
            int sleepBuffer = 0;



            try
            {
                // Устанавливаем культуру интерфейса. Это нужно делать в каждом потоке. 
                // (Текущая культура в других потоках сбрасывается на системную.)
                Thread.CurrentThread.CurrentCulture = Culture;
                Thread.CurrentThread.CurrentUICulture = Culture;
                ssdbMessage scdbmessage = new ssdbMessage();

                toLog(Properties.Resources.SCDB_started, "WI", "sc", _sc.scid.ToString());


                _sc.scisdbConnected = false;

                // Builds a connection string for this client with no pooling, a 2-second connect
                // timeout, dialect 3, WIN1251 text and scBuffSize packets.
                FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
                cs.UserID = this.vmParam.dbUser;
                cs.Password = this.vmParam.dbPass;
                cs.Database = this.vmParam.dbPath;
                cs.ConnectionTimeout = 2;
                cs.ServerType = FbServerType.Default;
                cs.ConnectionLifeTime = 0;
                cs.Dialect = 3;
                cs.Charset = "WIN1251";
                cs.Pooling = false;
                cs.MinPoolSize = 0;
                cs.MaxPoolSize = 100;
                cs.PacketSize = scBuffSize;

                _sc.scdbcon = new FbConnection(cs.ToString());

                // Соединение
                try
                {
                    // Both timestamps are set before Open, so the 20-second probe counts from
                    // thread start even if this first connection fails.
                    _sc.scdbTestCatchtLastTime = DateTime.Now;
                    _sc.scdbTestLastTime = DateTime.Now;
                    _sc.scdbcon.Open();
                    if ((_sc.scdbcon.State == ConnectionState.Open) && (!_sc.scisdbConnected))
                    {
                        _sc.scisdbConnected = true;
                        _sc.scdbTestLastTime = DateTime.Now;
                        toLog(Properties.Resources.SCDB_connected, "WI", "sc", _sc.scid.ToString());
                    }
                }
                catch (Exception ex)
                {
                    _sc.scisdbConnected = false;
                    _sc.scdbTestCatchtLastTime = DateTime.Now;
                    toLog(Properties.Resources.SCDB_connected_error+@": "+ex.Message, "WI", "sc", _sc.scid.ToString());
                }


                sleepBuffer = sleepConstParam;
                // WaitOne returns true once the stop event is set, which ends the loop; otherwise
                // it times out after sleepBuffer milliseconds and one iteration runs.
                while (!_sc.scdbThreadStopEvent.WaitOne(sleepBuffer, false))
                {
                    if (_sc.indbMessList.Count > sleepBigParam) { sleepBuffer = sleepSmallParam; }
                    else { sleepBuffer = sleepConstParam; }

                    // Проверка если соединение открыто
                    if (_sc.scdbTestLastTime.AddSeconds(20) < DateTime.Now)
                    {
                        testDB(ref _sc);
                        _sc.scdbTestLastTime = DateTime.Now;
                    }


                    // Если есть что выполнять - выполнять
                    if ((_sc.scisdbConnected) && (_sc.scdbcon.State == ConnectionState.Open))
                    {
                        if (_sc.indbMessList.Count > 0)
                        {
                            lock (_sc.indbMessList)
                            {
                                // The head entry is taken under the lock, and RemoveAt sits in
                                // finally so the entry is removed even if the cast throws. The SQL
                                // itself runs outside the list lock.
                                try { scdbmessage = (ssdbMessage)_sc.indbMessList[0]; }
                                finally { _sc.indbMessList.RemoveAt(0); }
                            }

                            scrunSQL(ref _sc, _sc.scid, scdbmessage, "2");
                        }
                    }
                }

                // After stop, the queue is drained without waiting, but only while connected;
                // otherwise the finally block discards the remaining statements.
                if ((_sc.scisdbConnected) && (_sc.scdbcon.State == ConnectionState.Open))
                {
                    while (_sc.indbMessList.Count > 0)
                    {
                        lock (_sc.indbMessList)
                        {
                            try { scdbmessage = (ssdbMessage)_sc.indbMessList[0]; }
                            finally { _sc.indbMessList.RemoveAt(0); }
                        }

                        scrunSQL(ref _sc, _sc.scid, scdbmessage, "3");
                    }

                }



            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.SCDB_thread_error+": "+ex.Message, "WI", "sc", _sc.scid.ToString());
            }
            finally
            {
                // Teardown nulls the queue, connection, thread and stop-event fields. Afterwards
                // addToDB returns false for this client.
                _sc.indbMessList.Clear();
                _sc.indbMessList = null;

                _sc.scisdbConnected = false;
                _sc.scdbcon.Close();
                _sc.scdbcon.Dispose();
                _sc.scdbcon = null;

                _sc.scdbThread = null;
                _sc.scdbThreadStopEvent = null;

                toLog(Properties.Resources.SCDB_stoped, "WI", "sc", _sc.scid.ToString());
            }
        }

        // Поиск по таблице EL_OBJECT записи по BID - если найдена запись, то перезаписать BID
        public bool getKeysOld(ref scClient _sc, string _bid, string _equcode, string _tcpcode)
        {
            // Locking the connection object serialises this query with testDB and scrunSQL on the
            // same client connection. Any returned row means true; errors or no connection mean
            // false.
            if ((_sc.scisdbConnected) && (_sc.scdbcon.State == ConnectionState.Open))
            lock (_sc.scdbcon)
            {
                FbCommand cmd = null;
                try
                {
                    cmd = new FbCommand(@" select * from get_keys_old(@bid, @equcode, @tcpcode)", _sc.scdbcon);
                    cmd.Parameters.AddWithValue("@bid", _bid);
                    cmd.Parameters.AddWithValue("@equcode", _equcode);
                    cmd.Parameters.AddWithValue("@tcpcode", _tcpcode);
                    FbDataReader dr = cmd.ExecuteReader();
                    try
                    {
                        if (dr.Read()) return true;
                    }
                    finally
                    {
                        dr.Close();
                        dr.Dispose();
                    }
                    return false;
                }
                catch { return false; }
                finally { if (cmd != null) { cmd.Dispose(); } }
            }
            else
            {
                return false;
            }
        }



        // Проверка если соединение открыто
        public bool testDB(ref scClient _sc)
        {
            // The lock covers both the probe and the reconnect. A failed probe closes and reopens
            // the connection, and the method returns the connected flag after either branch.
            lock (_sc.scdbcon)
            if (testsendDB(ref _sc.scdbcon))
            {
                if (!_sc.scisdbConnected)
                {
                    _sc.scisdbConnected = true;
                    toLog(Properties.Resources.SCDB_connected+@" [" + _sc.scid.ToString() + "]", "WI", "sc", _sc.scid.ToString());
                }
            }
            else
            {
                //Закрыть если открыт
                _sc.scdbcon.Close();

                try
                {
                    _sc.scdbcon.Open();
                    // If Open succeeds while the flag is already true, nothing is logged and the
                    // flag stays true.
                    if ((_sc.scdbcon.State == ConnectionState.Open) && (!_sc.scisdbConnected))
                    {
                        _sc.scisdbConnected = true;
                        toLog(Properties.Resources.SCDB_connected+@" [" + _sc.scid.ToString() + "]", "WI", "sc", _sc.scid.ToString());
                    }
                }
                catch (Exception ex)
                {
                    _sc.scisdbConnected = false;
                    _sc.scdbTestCatchtLastTime = DateTime.Now;
                    toLog(Properties.Resources.SCDB_connected_error+@" [" + _sc.scid.ToString() + "] :" + ex.Message, "WI", "sc", _sc.scid.ToString());
                }
            }

            return _sc.scisdbConnected;
        }

        // Пробное обращение к БД
        public bool testsendDB(ref FbConnection _fbcon)
        {
            FbCommand cmd = null;
            try
            {
                // A one-row query with a 1-second command timeout; any exception counts as
                // failure.
                cmd = new FbCommand(" select current_date from RDB$DATABASE ", _fbcon);
                cmd.CommandTimeout = 1;
                FbDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (dr.Read()) return true;
                }
                finally
                {
                    dr.Close();
                    dr.Dispose();
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
        }



        // Отправка запроса на сервер
        public bool scrunSQL(ref scClient _sc, int _scid, ssdbMessage _mess, string _p)
        {
            FbCommand cmd = null;
            try
            {
                // A successful statement refreshes scdbTestLastTime, which postpones the periodic
                // probe. A failed statement is logged with its text and the _p tag ("2" from the
                // main loop, "3" from the final drain) and is not queued again.
                cmd = new FbCommand(_mess.scSQL, _sc.scdbcon);
                lock (_sc.scdbcon) { cmd.ExecuteNonQuery(); }
                _sc.scdbTestLastTime = DateTime.Now;
                return true;
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.runSQL_error+ @" - sqltext: " + _mess.scSQL, "e", "sc", _sc.scid.ToString());
                toLog(Properties.Resources.runSQL_error+ @" (" + _p + @") sqlerror: " + ex.Message, "e", "sc", _sc.scid.ToString());
                return false;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
        }
        #endregion


        #region HTTP thread

        // Http - нить
        public bool httpStart()
        {

            try
            {
                // A new thread starts only while httpThread is null; the thread clears the field
                // when it ends, which allows another start.
                if (httpThread == null)
                {	// Формирование параметров нити
                    httpThread = new Thread(() => httpServerThreadExecute(vmParam.httpPort));
                    // Запуск нити
                    httpThread.Start();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        // Http -нить: закрыть
        public void httpStop()
        {
            try
            {
                // Signals the listener loop and waits for it to finish; any exception, such as a
                // null thread, is ignored.
                httpThreadStopEvent.Set();
                httpThread.Join();
            }
            catch
            {
            }
        }

        // Нить опроса входящих HTTP запросов
        public void httpServerThreadExecute(int _port)
        {
            TcpListener httpListener = null;

            // The failed-password counter is reset at each listener start.
            httpEncorrectpassCount = 0;

            try
            {
                // Устанавливаем культуру интерфейса. Это нужно делать в каждом потоке. 
                // (Текущая культура в других потоках сбрасывается на системную.)
                Thread.CurrentThread.CurrentCulture = Culture;
                Thread.CurrentThread.CurrentUICulture = Culture;

                httpListener = new TcpListener(IPAddress.Any, _port);
                httpListener.Start();
                httpPort = _port;
                toLog(Properties.Resources.HTTP_started_Port +@" - " + _port.ToString(), "WI", "ht", "");


                // The stop event is polled every 100 ms. Pending is checked first, so the loop
                // never blocks in an accept and still notices a stop request. AcceptTcpClient runs
                // on the new client thread.
                while (!httpThreadStopEvent.WaitOne(100, false))
                {
                    if (httpListener.Pending())
                    {
                        Thread t;
                        t = new Thread(() => httpClientThreadExecute(httpListener.AcceptTcpClient()));
                        t.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.HTTP_starting_error_Port + @" - " + _port.ToString() + " error mess - " + ex.Message, "e", "ht", "");
            }
            finally
            {
                // The listener is stopped and httpThread cleared whether the loop ended by a stop
                // request or an exception, such as the port being unavailable.
                if (httpListener != null) httpListener.Stop();
                httpListener = null;
                httpThread = null;
                toLog(Properties.Resources.HTTP_stoped, "WI", "ht", "");
            }

        }

        #endregion
    }
}
