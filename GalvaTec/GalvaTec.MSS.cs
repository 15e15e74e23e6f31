/*
 * Answers HTTP commands about the server itself, talks to peer servers, and runs a listener that
 * accepts frames those peers send. The command handlers read query parameters with httpGetParam.
 * They look up the target object in dbElObjectList by the numeric id, fill an ssMessage from that
 * object's TCP and equipment codes, and hand it to messToClient; the result decides whether the
 * client gets 200 or 503. mssStart runs mssServerThreadExecute on its own thread. That thread
 * loads the peer list with fillOtherMSS, accepts peer connections, and refreshes peer reachability
 * every 60 seconds. Outgoing frames are encoded by msssendMessage as a hex query string, and
 * mssClientThreadExecute decodes them on the receiving side, so the two formats must stay in step.
 * mssAddressesList is shared by the server thread and any caller of the send and enable methods.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Data;
using System.Linq;
using System.Net;
using System.Management;
using Microsoft.Win32;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace GalvaTec
{
    //------------------------------------------------------------------------------
    // Раздел работы сервера по сети протокол IXTALIA v2
    //------------------------------------------------------------------------------
    public partial class GalvaTec
    {
        #region HTTPcmdмодуля
        /// <summary>
        /// Returns the newest log records as XML, walking LogList backwards so the latest entry
        /// comes first. If count is missing or not an integer, httpLogRecsCountDefault is used. The
        /// limit is tested after a record is added, so a count of 0 or less still yields one
        /// record. With 10 records and count=3, indices 9, 8 and 7 are emitted.
        /// </summary>
        public void httpcmdxmlGetLogDesc(TcpClient _client, string _params)
        {
            try
            {
                LogData logData;
                if (LogList == null)
                {
                    // The status argument here is logListMaxRecs rather than an HTTP code
                    // constant; it is passed as-is to httpSendError.
                    httpSendError(_client, logListMaxRecs, "Лог не инициализирован");
                    return;
                }

                int count = 0;

                // Количество строк в выдачу
                try
                {
                    count = Convert.ToInt32(httpGetParam(_params, "count"));
                } catch
                {
                    count = httpLogRecsCountDefault;
                }

                // Выдача последних записей лога в формате XML
                XDocument doc = new XDocument();
                XElement recs = new XElement("records");
                doc.Add(recs);

                int i = 0;

                // The lock on LogList keeps writers from changing the list while it is walked by
                // index; the XML is sent only after the lock is released.
                lock (LogList)
                {
                    for (int j = LogList.Count - 1; j >= 0; j--)
                    {
                        logData = (LogData)LogList[j];
                        XElement rec = new XElement("rec");
                        rec.Add(new XAttribute("id", logData.id));
                        rec.Add(new XAttribute("parttype", logData.parttype));
                        rec.Add(new XAttribute("messtype", logData.messtype));
                        rec.Add(new XAttribute("channel", logData.channel));
                        rec.Add(new XAttribute("messdt", logData.messdt));
                        rec.Add(new XAttribute("mess", logData.mess));

                        recs.Add(rec);

                        i++;

                        // The check comes after i++, which is why at least one record is always
                        // emitted when the list is non-empty.
                        if (i >= count)
                            break;
                    }
                }
                httpSendXML(_client, (int)HttpStatusCode.OK, doc.ToString());
            }
            catch (Exception e)
            {
                toLog("Ошибка в httpcmdxmlGetLogDesc: " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "Ошибка в httpcmdxmlGetLogDesc: " + e.Message);
            }
        }

        /// <summary>
        /// Renders the protection key fields as a plain HTML table with one row per field. The row
        /// labelled keyDemoMode shows keyMode. Any exception while reading the key, such as
        /// licSentinelKey being null, is logged and turned into an error reply.
        /// </summary>
        public void httpcmdGetLicence(TcpClient _client)
        {
            try
            {
                string responce = "<table border=1> <caption>Информация о ключе защиты</caption> <tr><td>Параметр</td><td>Значение</td></tr>";
                responce += "<tr><td>licSentinelKey.keyPresent</td><td>" + licSentinelKey.keyPresent.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyDemoMode</td><td>" + licSentinelKey.keyMode.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyNumber</td><td>" + licSentinelKey.keyNumber.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyFilialNum</td><td>" + licSentinelKey.keyFilialNum.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyMask</td><td>" + licSentinelKey.keyMask.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyADeviceCount</td><td>" + licSentinelKey.keyADeviceCount.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyDDeviceCount</td><td>" + licSentinelKey.keyDDeviceCount.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyKDeviceCount</td><td>" + licSentinelKey.keyKDeviceCount.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyTvpB1</td><td>" + licSentinelKey.keyTvpB1.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyTvpB2</td><td>" + licSentinelKey.keyTvpB2.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyTvpB3</td><td>" + licSentinelKey.keyTvpB3.ToString() + "</td></tr>";
                responce += "<tr><td>licSentinelKey.keyMemo</td><td>" + licSentinelKey.keyMemo.ToString() + "</td></tr>";
                responce += "</table>";

                httpSend(_client, (int)HttpStatusCode.OK, responce);
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdGetLicence_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdGetLicence error: " + e.Message);
            }
        }

        /// <summary>
        /// Same key fields as the HTML variant, but each one becomes an attribute of a single
        /// licenceKey element. The attribute names match the HTML row labels, including keyDemoMode
        /// carrying keyMode.
        /// </summary>
        public void httpcmdxmlGetLicence(TcpClient _client)
        {
            try
            {
                // Выдача информации о ключе защиты в формате XML
                XDocument doc = new XDocument();
                XElement licKey = new XElement("licenceKey");
                doc.Add(licKey);

                licKey.Add(new XAttribute("licSentinelKey.keyPresent", licSentinelKey.keyPresent.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyDemoMode", licSentinelKey.keyMode.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyNumber", licSentinelKey.keyNumber.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyFilialNum", licSentinelKey.keyFilialNum.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyMask", licSentinelKey.keyMask.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyADeviceCount", licSentinelKey.keyADeviceCount.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyDDeviceCount", licSentinelKey.keyDDeviceCount.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyKDeviceCount", licSentinelKey.keyKDeviceCount.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyTvpB1", licSentinelKey.keyTvpB1.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyTvpB2", licSentinelKey.keyTvpB2.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyTvpB3", licSentinelKey.keyTvpB3.ToString()));
                licKey.Add(new XAttribute("licSentinelKey.keyMemo", licSentinelKey.keyMemo.ToString()));

                httpSendXML(_client, (int)HttpStatusCode.OK, doc.ToString());
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdGetLicence_error + ":: " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdxmlGetLicence error: " + e.Message );
            }
        }
        
        /// <summary>
        /// Returns a JPEG snapshot for the object with the given id. Parsing id and looking it up
        /// share one try, so a non-numeric or out-of-range id becomes a 400 before any network work
        /// starts.
        /// </summary>
        public void httpcmdGetImage(TcpClient _client, string _params)
        {
            int id;
            string equPath;
            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
                equPath = dbElObjectList[id].elObjectName;
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param id:" + e.Message);
                return;
            }

            IPEndPoint ep = (_client.Client.RemoteEndPoint as IPEndPoint);
            string clientIP = ep.Address.ToString();
            int clientPort = ep.Port;
            string clead_str = clientIP + ":" + clientPort.ToString();

            try
            {
                byte[] imageBuff = new byte[0];
                int imageBuffLen = 0;

                // The fetch returns true only when it copied at least one byte, so the Length
                // check below is a second guard on the same condition.
                if (getImageFromAxxonNext(dbElObjectList[id], ref imageBuff, ref imageBuffLen))
                {
                    if (imageBuff.Length > 0)
                    {
                        // The response head is built by hand instead of going through httpSend,
                        // because the body is binary. The UTF-8 header bytes are joined in front
                        // of the image and written in one call.
                        StringBuilder strbld = new StringBuilder();
                        strbld.Append("HTTP/1.1 200 OK\r\n");
                        strbld.Append("Content-Type: image/jpeg\r\n");
                        strbld.Append("Content-Length: " + imageBuff.Length.ToString() + "\r\n\r\n");
                        byte[] arr = System.Text.Encoding.UTF8.GetBytes(strbld.ToString());
                        byte[] BUFFRet = join(arr, imageBuff);
                        _client.GetStream().Write(BUFFRet, 0, BUFFRet.Length);
                    }
                    else
                    {
                        httpSendError(_client, logListMaxRecs, "imageBuffLen = 0");
                    }
                }
                else
                {
                    httpSendError(_client, logListMaxRecs, "getImageFromAxxonNext = false");
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdGetImage_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdGetImage error: " + e.Message);
            }
        }

        /// <summary>
        /// Fetches a snapshot from a camera server over a raw HTTP/1.1 GET on a fresh TcpClient.
        /// The path is elObjectCamUrlName + "/live/media/snapshot/" + elObjectCamVideoSource. It
        /// returns true only with a non-empty body copied into _imageBuff and _imageBuffLen. A bad
        /// port, a connect timeout or any exception gives false, and the finally block always
        /// closes the socket.
        /// </summary>
        public bool getImageFromAxxonNext(dbElObject _elObject, ref byte[] _imageBuff, ref int _imageBuffLen)
        {

            TcpClient tcpClient = new TcpClient();
            string url_name = "";
            string ip = "";
            int port = 0;

            // imageBuff is the per-read scratch buffer and imageBuffRet caps the total image size;
            // bytes beyond httpImageBuffSize are never read.
            byte[] imageBuff = new byte[httpBuffSize];
            byte[] imageBuffRet = new byte[httpImageBuffSize];
            int imageBuffLen = 0;

            int read_bytes = 0;
            try
            {
                ip = _elObject.elObjectCamIP;
                try
                {
                    port = Convert.ToInt32(_elObject.elObjectCamPort);
                }
                catch
                {
                    return false;
                }
                url_name = _elObject.elObjectCamUrlName + "/live/media/snapshot/" + _elObject.elObjectCamVideoSource;
                tcpClient.ReceiveTimeout = vmParam.tcpTimeOut;
                tcpClient.SendTimeout = vmParam.tcpTimeOut;

                // BeginConnect with a wait on its handle bounds the connect time to
                // vmParam.tcpTimeOut; the plain ReceiveTimeout and SendTimeout set above do not
                // cover connecting.
                var result = tcpClient.BeginConnect(ip, port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(vmParam.tcpTimeOut)))
                    return false;

                tcpClient.EndConnect(result);

                if (tcpClient.Connected)
                {
                    string requestHTTP = "GET /" + url_name + " HTTP/1.1\r\n\r\n";

                    byte[] BUFF = Encoding.UTF8.GetBytes(requestHTTP);
                    tcpClient.GetStream().Write(BUFF, 0, BUFF.Length);

                    string recvStr = "";
                    // The header is read one byte at a time so that reading stops exactly at the
                    // blank line. No body bytes are consumed here, and the body loop below starts
                    // at the first image byte.
                    while ((read_bytes = tcpClient.GetStream().Read(imageBuff, 0, 1)) > 0)
                    {
                        recvStr += Encoding.UTF8.GetString(imageBuff, 0, read_bytes);
                        if (recvStr.IndexOf("\r\n\r\n") >= 0)
                            break;
                    }

                    int cont_length = 0;
                    // A Content-Length that cannot be converted throws and ends in the outer
                    // catch, so the result is false.
                    cont_length = Convert.ToInt32(httpGetParam2(recvStr, "Content-Length:"));

                    try
                    {
                        while (true)
                        {
                            // Each read is limited by the scratch buffer, the space left in
                            // imageBuffRet, and, when the length is known, the bytes still
                            // expected. For example, with a 1024-byte scratch buffer and
                            // Content-Length 2500, reads ask for 1024, 1024 and then 452 bytes.
                            int toRead = Math.Min(imageBuff.Length, imageBuffRet.Length - imageBuffLen);
                            // When the length is 0 only the buffer limits apply, and the loop ends
                            // when the peer closes or a read fails.
                            if (cont_length > 0)
                                toRead = Math.Min(toRead, cont_length - imageBuffLen);
                            if (toRead <= 0)
                                break;

                            read_bytes = tcpClient.GetStream().Read(imageBuff, 0, toRead);
                            if (read_bytes <= 0)
                                break;

                            Array.Copy(imageBuff, 0, imageBuffRet, imageBuffLen, read_bytes);
                            imageBuffLen += read_bytes;
                            if (cont_length == imageBuffLen)
                                break;
                        }

                    }
                    catch { }

                    if (imageBuffLen > 0)
                    {
                        // The result is copied into an exactly sized array, so the caller can use
                        // _imageBuff.Length as the image size.
                        _imageBuff = new byte[imageBuffLen];
                        _imageBuffLen = imageBuffLen;
                        Array.Copy(imageBuffRet, 0, _imageBuff, 0, imageBuffLen);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                tcpClient.Close();
                tcpClient = null;
            }
        }

        /// <summary>
        /// Returns a new array holding ar1 followed by ar2; neither input is changed.
        /// </summary>
        private byte[] join(byte[] ar1, byte[] ar2)
        {
            byte[] ret = new byte[ar1.Length + ar2.Length];

            for (int i = 0; i < ar1.Length; i++)
            {
                ret[i] = ar1[i];
            }
            int j = ar1.Length;
            for (int i = 0; i < ar2.Length; i++)
            {
                ret[j] = ar2[i];
                j++;
            }
            return ret;
        }
        /// <summary>
        /// Sends scExecutorSetCommand to the object's controller with the byte cmd as the first
        /// data byte and 0 as the second. A cmd outside 0–255 fails Convert.ToByte and becomes a
        /// 400. The attempt is logged before sending, and success is logged only after messToClient
        /// accepted the message.
        /// </summary>
        public void httpcmdRelay(TcpClient _client, string _params)
        {
            int id;
            byte cmd = 0;
            byte[] recvEquCode = new byte[7];

            string clientIP;
            string clientPort;

            ssMessage mess;

            // Получаем и коввертим параметры
            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param id:" + e.Message);
                return;
            }

            // Получаем cmd для команды
            try
            {
                cmd = Convert.ToByte(httpGetParam(_params, "cmd"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param cmd:" + e.Message);
                return;
            }

            // These lookups and the log line run outside the try, so the object for id must exist
            // at this point.
            clientIP = (_client.Client.RemoteEndPoint as IPEndPoint).Address.ToString();
            clientPort = (_client.Client.RemoteEndPoint as IPEndPoint).Port.ToString();
            toLog(Properties.Resources.httpRelayCmdAttemt + " [" + clientIP + ":" + clientPort + "]" +
                " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                      dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + " (" + cmd.ToString() + "))", "", "ht", "p");

            // Формируем SS и STO сообщение
            mess = new ssMessage();

            try
            {
                // Заполнение профиля
                initMess(ref mess);
                mess.answer = 0;
                mess.command = (int)mmd.ssCommand.scExecutorSetCommand;
                // The sender is always this server's SERVER_TCP_CODE. The receiver is addressed by
                // both its TCP code and its equipment code, each also stored as a byte array that
                // the frame encoder copies from.
                mess.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                mess.senderTcpCode = SERVER_TCP_CODE;
                mess.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                mess.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                mess.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(mess.recvEquCode, ref mess.recvEquCodeAr);
                Array.Clear(mess.Data, 0, 2);
                mess.Data[0] = cmd;
                mess.Data[1] = 0;
                // The payload is always two bytes: the command byte and a zero.
                mess.DataLen = 0 + 2;


                // The first argument -1 is passed the same way by every sender in this file, and
                // the bool result alone decides between 200 and 503.
                if (messToClient(-1, mess))
                {
                    httpSend(_client, (int)HttpStatusCode.OK, "Send ok");
                    toLog(Properties.Resources.httpRelayCmdOk + " [" + clientIP + ":" + clientPort + "]" +
                      " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                            dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");
                }
                else
                {
                    httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                }
            }
            catch (Exception e)
            {

                toLog(Properties.Resources.httpcmdRelay_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdRelay error: " + e.Message);
            }

        }
        /// <summary>
        /// Sends scAlarmOff to the object's controller with two zero data bytes. Only id is read,
        /// so cmd stays 0 and the log line always shows (0).
        /// </summary>
        public void httpcmdAlarmOff(TcpClient _client, string _params)
        {
            int id;
            byte cmd = 0;
            byte[] recvEquCode = new byte[7];

            string clientIP;
            string clientPort;

            ssMessage mess;

            // Получаем и коввертим параметры
            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param id:" + e.Message);
                return;
            }

            clientIP = (_client.Client.RemoteEndPoint as IPEndPoint).Address.ToString();
            clientPort = (_client.Client.RemoteEndPoint as IPEndPoint).Port.ToString();
            toLog(Properties.Resources.httpAlarmOffCmdAttemt + " [" + clientIP + ":" + clientPort + "]" +
                " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                      dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + " (" + cmd.ToString() + "))", "", "ht", "p");

            // Формируем SS и STO сообщение
            mess = new ssMessage();

            try
            {
                // Заполнение профиля
                initMess(ref mess);
                mess.answer = 0;
                mess.command = (int)mmd.ssCommand.scAlarmOff;
                mess.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                mess.senderTcpCode = SERVER_TCP_CODE;
                mess.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                mess.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                mess.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(mess.recvEquCode, ref mess.recvEquCodeAr);
                Array.Clear(mess.Data, 0, 2);
                mess.Data[0] = 0;
                mess.Data[1] = 0;
                mess.DataLen = 0 + 2;


                if (messToClient(-1, mess))
                {
                    httpSend(_client, (int)HttpStatusCode.OK, "Send ok");
                    toLog(Properties.Resources.httpAlarmOffCmdOk + " [" + clientIP + ":" + clientPort + "]" +
                      " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                            dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");
                }
                else
                {
                    httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                }
            }
            catch (Exception e)
            {

                toLog(Properties.Resources.httpcmdAlarmOff_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdAlarmOff error: " + e.Message);
            }

        }

        // Команда прямого управления
        public void httpcmdDirect(TcpClient _client, string _params)
        {
            int id;
            byte direct = 0;
            byte[] recvEquCode = new byte[7];

            string clientIP;
            string clientPort;

            ssMessage messAlarm;
            ssMessage messDirect;

            // Получаем и коввертим параметры
            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param id:" + e.Message);
                return;
            }

            // Получаем cmd для команды
            try
            {
                direct = Convert.ToByte(httpGetParam(_params, "cmd"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param cmd:" + e.Message);
                return;
            }

            clientIP = (_client.Client.RemoteEndPoint as IPEndPoint).Address.ToString();
            clientPort = (_client.Client.RemoteEndPoint as IPEndPoint).Port.ToString();
            toLog(Properties.Resources.httpDirectCmdAttemt + " [" + clientIP + ":" + clientPort + "]" +
                " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                      dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + " (" + direct.ToString() + "))", "", "ht", "p");
            // Формируем SS и STO сообщение
            messAlarm = new ssMessage();
            messDirect = new ssMessage();
            try
            {
                // Заполнение профиля
                initMess(ref messAlarm);
                messAlarm.answer = 0;
                messAlarm.command = (int)mmd.ssCommand.scExecutorSetAlarm;
                messAlarm.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                messAlarm.senderTcpCode = SERVER_TCP_CODE;
                messAlarm.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                messAlarm.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                messAlarm.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(messAlarm.recvEquCode, ref messAlarm.recvEquCodeAr);
                Array.Clear(messAlarm.Data, 0, 2);
                // Data[0] is left for the branch below, which sets it according to cmd.
                messAlarm.Data[1] = 0;
                messAlarm.DataLen = 0 + 2;

                // Заполнение профиля
                initMess(ref messDirect);
                messDirect.answer = 0;
                messDirect.command = (int)mmd.ssCommand.scExecutorSetDirect;
                messDirect.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                messDirect.senderTcpCode = SERVER_TCP_CODE;
                messDirect.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                messDirect.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                messDirect.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(messDirect.recvEquCode, ref messDirect.recvEquCodeAr);
                Array.Clear(messDirect.Data, 0, 2);
                messDirect.Data[1] = 0;
                messDirect.DataLen = 0 + 2;

                if (direct == 0)
                {
                    messAlarm.Data[0] = 1;
                    if (!messToClient(-1, messAlarm))
                    {
                        httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                        return;
                    }
                    // The 100 ms pause spaces the two messages to the same receiver apart.
                    Thread.Sleep(100);

                    messDirect.Data[0] = 0;
                    if (!messToClient(-1, messDirect))
                    {
                        httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                        return;
                    }
                }
                else if (direct == 1)
                {
                    messAlarm.Data[0] = 1;
                    if (!messToClient(-1, messAlarm))
                    {
                        httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                        return;
                    }
                    Thread.Sleep(100);

                    messDirect.Data[0] = 1;
                    if (!messToClient(-1, messDirect))
                    {
                        httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                        return;
                    }
                }
                else
                {
                    messAlarm.Data[0] = 0;
                    if (!messToClient(-1, messAlarm))
                    {
                        httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                        return;
                    }

                }

                httpSend(_client, (int)HttpStatusCode.OK, "Send ok");
                toLog(Properties.Resources.httpDirectCmdOk + " [" + clientIP + ":" + clientPort + "]" +
                    " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                          dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");
            }
            catch (Exception e)
            {

                // The catch logs with the httpcmdRelay_error resource and replies with an
                // httpcmdOnGuard prefix.
                toLog(Properties.Resources.httpcmdRelay_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdOnGuard error: " + e.Message);
            }

        }

        /// <summary>
        /// Sends scExecutorSetMask with the byte cmd as the first data byte. Parameter checking,
        /// addressing and logging follow the same pattern as the relay command.
        /// </summary>
        public void httpcmdMask(TcpClient _client, string _params)
        {
            int id;
            byte cmd = 0;
            byte[] recvEquCode = new byte[7];

            string clientIP;
            string clientPort;

            ssMessage mess;

            // Получаем и коввертим параметры
            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param id:" + e.Message);
                return;
            }

            // Получаем cmd для команды
            try
            {
                cmd = Convert.ToByte(httpGetParam(_params, "cmd"));
            }
            catch (Exception e)
            {
                httpSendError(_client, (int)HttpStatusCode.BadRequest, "Bad param cmd:" + e.Message);
                return;
            }

            clientIP = (_client.Client.RemoteEndPoint as IPEndPoint).Address.ToString();
            clientPort = (_client.Client.RemoteEndPoint as IPEndPoint).Port.ToString();
            toLog(Properties.Resources.httpMaskCmdAttemt + " [" + clientIP + ":" + clientPort + "]" +
                " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                      dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + " (" + cmd.ToString() + "))", "", "ht", "p");

            // Формируем SS и STO сообщение
            mess = new ssMessage();

            try
            {
                // Заполнение профиля
                initMess(ref mess);
                mess.answer = 0;
                mess.command = (int)mmd.ssCommand.scExecutorSetMask;
                mess.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                mess.senderTcpCode = SERVER_TCP_CODE;
                mess.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                mess.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                mess.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(mess.recvEquCode, ref mess.recvEquCodeAr);
                Array.Clear(mess.Data, 0, 2);
                mess.Data[0] = cmd;
                mess.Data[1] = 0;
                mess.DataLen = 0 + 2;


                if (messToClient(-1, mess))
                {
                    httpSend(_client, (int)HttpStatusCode.OK, "Send ok");
                    toLog(Properties.Resources.httpMaskCmdOk + " [" + clientIP + ":" + clientPort + "]" +
                      " - " + "[" + dbElObjectList[id].elObjectEquCode + ":" +
                            dbElObjectList[id].elObjectTcpCode + "]" + " - " + dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");
                }
                else
                {
                    httpSendError(_client, (int)HttpStatusCode.ServiceUnavailable, "Not send");
                }
            }
            catch (Exception e)
            {

                toLog(Properties.Resources.httpcmdMask_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdMask error: " + e.Message);
            }


        }
        /// <summary>
        /// Compares the pass parameter with vmParam.mtbHTTPPass. A match returns an sus element
        /// holding one su entry with Type 0. A mismatch first reports the client through
        /// EncorrectPassDetect and then replies 404. A missing pass is passed on as whatever
        /// httpGetParam returns and is compared like any other value.
        /// </summary>
        public void httpgetAccess(TcpClient _client, string _params)
        {
            string pass = "";

            // Получаем пароль
            pass = httpGetParam(_params, "pass");

            try
            {
                // Формируем ответ в формате XML
                XDocument doc = new XDocument();
                XElement su_el = new XElement("sus");
                doc.Add(su_el);

                // Проверяем пароль, выдаем описание если соответствует
                if (vmParam.mtbHTTPPass == pass)
                {
                    XElement su = new XElement("su");
                    su.Add(new XAttribute("Name", vmParam.mtbHTTPPass + " :)"));
                    su.Add(new XAttribute("Type", "0"));
                    doc.Root.Add(su);
                    httpSendXML(_client, (int)HttpStatusCode.OK, doc.ToString());
                }
                else
                {
                    EncorrectPassDetect(_client);
                    httpSend(_client, (int)HttpStatusCode.NotFound, "Неверный пароль!");
                }

            }
            catch (Exception e)
            {
                toLog("getAccess error: " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpgetAccess error: " + e.Message);
            }
        }
        #endregion HTTPcmdмодуля
        // Запуск сервера
        public bool mssStart()
        {
            try
            {
                // A non-null mssThread means a server thread already exists, so a second start
                // returns false. The thread clears mssThread itself when it exits, which allows a
                // later restart.
                if (mssThread == null)
                {
                    mssThread = new Thread(new ThreadStart(delegate () { this.mssServerThreadExecute(vmParam.mssPort); }));
                    mssThread.Start();
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        // Остановка сервера
        public void mssStop()
        {
            try
            {
                // Setting the stop event ends the server loop within about 100 ms, and Join waits
                // for its finally block to stop the listener. If no thread was started, the
                // exception from Join on null is swallowed.
                mssThreadStopEvent.Set();
                mssThread.Join();
            }
            catch (Exception)
            {}
        }

        // http модуль - проверить наличие другого
        public bool mssPing(string _ip, int _port)
        {
            TcpClient client = new TcpClient();
            try
            {
                var result = client.BeginConnect(_ip, _port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(vmParam.tcpTimeOut)))
                    return false;

                client.EndConnect(result);
                if (client.Connected)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                client.Close();
            }
        }

        /// <summary>
        /// Refreshes mssEnabled for every configured peer by probing it. An unparsable port counts
        /// as unreachable, so msssendtoAll skips that peer until a later probe succeeds.
        /// </summary>
        public void mssPingOtherMSS()
        {
            for (int i = 0; i < mssAddressesList.Count(); i++)
            {
                try
                {
                    if (mssPing(
                        mssAddressesList[i].mssIP,
                        Convert.ToInt32(mssAddressesList[i].mssPort)
                        ))
                    {
                        mssAddressesList[i].mssEnabled = true;
                    }
                    else
                    {
                        mssAddressesList[i].mssEnabled = false;
                    }
                }
                catch
                {
                    mssAddressesList[i].mssEnabled = false;
                }
            }
        }

        /// <summary>
        /// Функция основного потока обработки
        /// </summary>
        public void mssServerThreadExecute(int _port)
        {
            // Описатель присоединенного
            TcpListener mssListener = null;
            // pingTime starts at launch, so the first peer probe runs about 60 seconds after the
            // server starts, not at once.
            DateTime pingTime = DateTime.Now;
            try
            {
                // The worker thread takes the application's Culture so that resource strings and
                // number formatting match the rest of the program.
                Thread.CurrentThread.CurrentCulture = Culture;
                Thread.CurrentThread.CurrentUICulture = Culture;


                //Заполняем адреса об аналогичных серверах
                fillOtherMSS();

                // Создание листнера
                mssListener = new TcpListener(IPAddress.Any, _port);
                mssListener.Start();

                toLog(Properties.Resources.MSS_started_Port + " - " + _port.ToString(), "WI", "ms", "");
                mssStarted = true;
                // Бесконечный цикл пока не придет событие на остановку службы
                while (!mssThreadStopEvent.WaitOne(100))
                {
                    if (mssListener.Pending()) //Есть ожидающий запрос подключения
                    {
                        // AcceptTcpClient runs inside the new thread's delegate, so the connection
                        // is accepted there rather than on this loop. Each peer connection gets
                        // its own thread.
                        Thread mssClientThread = new Thread(new ThreadStart(delegate () { this.mssClientThreadExecute(mssListener.AcceptTcpClient()); }));
                        mssClientThread.Start();
                    }
                    if (pingTime.AddSeconds(60) < DateTime.Now)
                    {
                        pingTime = DateTime.Now;
                        // The peer probes run on this same thread, so while they run, new
                        // connections wait in the listener backlog.
                        mssPingOtherMSS();
                    }
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.MSS_starting_error_Port + " - " + _port.ToString() + " error mess - " + e.Message, "e", "ms", "");
            }
            finally
            {
                // The finally block runs after a normal stop and after a startup error, such as a
                // port that is already in use. Clearing mssThread here lets mssStart create a new
                // thread.
                mssStarted = false;
                if (mssListener != null)
                    mssListener.Stop();
                mssListener = null;
                mssThread = null;
                toLog(Properties.Resources.MSS_stoped, "WI", "ms", "");
            }
        }
       
        #region Многосерверная составляющая
        // Заполнение otherMSS по IP
        public bool fillOtherMSS()
        {
            string ipAddress;
            string port;
            int other_mss_count = 0;

            try
            {
                // CreateSubKey opens the profiles key, creating it if absent, so a missing key
                // gives zero subkeys instead of null.
                RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Drametix\777NETA\IXTALIA\Profiles");

                // Заполняем массив othermss
                // Получение количества otherMSS
                other_mss_count = Global.profileCount();
                mssAddressesList = new mssAddresses[other_mss_count];
                toLog(Properties.Resources.Filled_mssAddresses + ": " + other_mss_count.ToString(), "I", "ms", "");

                if (other_mss_count > 0)
                {
                    int j = 0;
                    foreach (string name in key.GetSubKeyNames())
                    {
                        RegistryKey subKey = key.OpenSubKey(name);
                        ipAddress = (string)subKey.GetValue("IP", "");
                        port = (string)subKey.GetValue("Port", "");
                        // Profiles with no IP are skipped without taking a slot, so the trailing
                        // entries keep their default values.
                        if (ipAddress != "")
                        {
                            mssAddressesList[j].mssIP = ipAddress;
                            mssAddressesList[j].mssPort = port;
                            mssAddressesList[j].mssEnabled = true;
                            j++;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.Filled_mssAddresses_error + ": " + e.Message, "e", "ms", "");
                mssAddressesList = new mssAddresses[0];
                return false;
            }
        }

        // Многосерверная регистрация для работы с другими сервера
        public void msssendtoAll(ssMessage _mess)
        {
            for (int i = 0; i < mssAddressesList.Count(); i++)
            {
                if (mssAddressesList[i].mssEnabled)
                {
                    msssendMessage(
                        mssAddressesList[i].mssIP,
                        Convert.ToInt32(mssAddressesList[i].mssPort),
                        _mess);
                }
            }
        }

        // Установка флага включения выключения otherMSS
        public bool msssetOtherMSSSEnabled(string _ip, int _port, bool _enabled)
        {
            for (int i = 0; i < mssAddressesList.Count(); i++)
            {
                if (mssAddressesList[i].mssIP == _ip && mssAddressesList[i].mssPort == _port.ToString())
                {
                    mssAddressesList[i].mssEnabled = _enabled;
                    return true;
                }
            }
            return false;
        }
        // Прием кадра от другого MSS: "GET /mss?frame=<кадр hex> HTTP/1.1", ответ 200 - передан своему клиенту, 404 - клиента нет
        public void mssClientThreadExecute(TcpClient _client)
        {
            string clientIP = "";
            string clientPort = "";
            string request = "";
            byte[] buffer = new byte[httpBuffSize];
            int i;
            try
            {
                clientIP = (_client.Client.RemoteEndPoint as IPEndPoint).Address.ToString();
                clientPort = (_client.Client.RemoteEndPoint as IPEndPoint).Port.ToString();
                NetworkStream networkStream = _client.GetStream();
                networkStream.ReadTimeout = vmParam.tcpTimeOut;
                // Reading stops at the blank line or when the peer closes. A peer that sends
                // neither within vmParam.tcpTimeOut causes a read timeout exception, which is
                // logged as a warning.
                while (request.IndexOf("\r\n\r\n") < 0 && (i = networkStream.Read(buffer, 0, buffer.Length)) > 0)
                    request += Encoding.ASCII.GetString(buffer, 0, i);
                // Only uppercase hex followed by a space matches. A request that does not match
                // gives an empty string, hence a zero-length frame and a 400 reply.
                string hex = System.Text.RegularExpressions.Regex.Match(request, @"^GET /mss\?frame=([0-9A-F]+) ").Groups[1].Value;
                // Each pair of hex digits becomes one byte, so "0A1B" yields 0x0A, 0x1B. An odd
                // trailing digit is dropped by the integer division.
                byte[] frame = new byte[hex.Length / 2];
                for (i = 0; i < frame.Length; i++)
                    frame[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                ssMessage mess = new ssMessage();
                initMess(ref mess);
                // A negative result from scdecodeMessage means the frame was rejected. Decoding
                // starts from a message already prepared by initMess, the same as for locally
                // built messages.
                if (frame.Length == 0 || scdecodeMessage(-1, clientIP, clientPort, frame, frame.Length, ref mess) < 0)
                    httpSend(_client, (int)HttpStatusCode.BadRequest, "Bad frame");
                else if (messToClient(-1, mess))
                    httpSend(_client, (int)HttpStatusCode.OK, "Send ok");
                else
                    httpSend(_client, (int)HttpStatusCode.NotFound, "No client " + mess.recvTcpCode);
            }
            catch (Exception e)
            {
                toLog(string.Format(Properties.Resources.MSS_client_error, clientIP, clientPort, e.Message), "w", "ms", "");
            }
            finally
            {
                _client.Close();
            }
        }

        // Передача кадра другому MSS
        public bool msssendMessage(string _ip, int _port, ssMessage _mess)
        {
            byte[] buff = new byte[scBuffSize];
            int bufflen;
            byte[] outbuff = new byte[scBuffSize];
            int outbufflen = 0;
            string reply = "";
            try
            {
                // Layout: bytes 0–1 are 0x01 0x02, 2–3 the command low byte first, 4 answer, 5–8
                // sender TCP code, 9–12 receiver TCP code, 19–26 equipment code and the data from
                // 27. Bytes 13–18 stay zero. For a command of 0x0123, byte 2 is 0x23 and byte 3 is
                // 0x01.
                buff[0] = 0x01;
                buff[1] = 0x02;
                buff[2] = (byte)(_mess.command & 0xFF);
                buff[3] = (byte)((_mess.command & 0xFF00) >> 8);
                buff[4] = _mess.answer;
                Array.Copy(_mess.senderTcpCodeAr, 0, buff, 5, 4);
                Array.Copy(_mess.recvTcpCodeAr, 0, buff, 9, 4);
                Array.Copy(_mess.recvEquCodeAr, 0, buff, 19, 8);
                Array.Copy(_mess.Data, 0, buff, 27, _mess.DataLen);
                // Two bytes after the data are left free before the 0x01 0x03 terminator. With
                // DataLen 2, data fills 27–28, 29–30 stay free, the terminator is at 31–32 and
                // bufflen is 33.
                buff[27 + _mess.DataLen + 2] = 0x01;
                buff[27 + _mess.DataLen + 3] = 0x03;
                bufflen = 27 + _mess.DataLen + 4;
                // ProcCRC processes the whole frame, including the two free bytes. Proc_0x01_0x04
                // then writes the form that is actually sent into outbuff and outbufflen.
                ProcCRC(buff, ref bufflen, true);
                Proc_0x01_0x04(buff, ref bufflen, outbuff, ref outbufflen, true);
                using (TcpClient client = new TcpClient())
                {
                    // ConnectAsync with Wait bounds the connect time; a timeout is raised as an
                    // exception so that it reaches the same logging path as other failures.
                    if (!client.ConnectAsync(_ip, _port).Wait(vmParam.tcpTimeOut))
                        throw new Exception("connect timeout");
                    client.ReceiveTimeout = vmParam.tcpTimeOut;
                    byte[] req = Encoding.ASCII.GetBytes("GET /mss?frame=" + Global.BytesToHex(outbuff, outbufflen, "") + " HTTP/1.1\r\n\r\n");
                    client.GetStream().Write(req, 0, req.Length);
                    int i;
                    // The reply is read until the peer closes the connection, which the receiving
                    // side does after answering. buff is reused here because the frame has already
                    // been copied into outbuff.
                    while ((i = client.GetStream().Read(buff, 0, buff.Length)) > 0)
                        reply += Encoding.UTF8.GetString(buff, 0, i);
                }
                if (reply.StartsWith("HTTP/1.1 200"))
                    return true;
                toLog(Properties.Resources.msssendMessageError + " [" + _ip + ":" + _port.ToString() + "] " + reply.Split('\n')[0], "w", "ms", "");
                return false;
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.msssendMessageError + " [" + _ip + ":" + _port.ToString() + "] " + e.Message, "w", "ms", "");
                return false;
            }
        }
        #endregion Многосерверная составляющая
    }
}
