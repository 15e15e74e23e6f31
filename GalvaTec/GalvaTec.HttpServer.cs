/*
 * Serves one TCP connection as a small HTTP server and dispatches each request to a command
 * handler. The request is read until the blank line that ends the headers or until a timeout. The
 * client IP is checked against the filter and the request is URL-unescaped. When encryption is on,
 * the part ending in "==" is decrypted and the "utc" timestamp is checked. The command word and
 * query string are then parsed and the password is checked. Every handler writes its HTML or XML
 * reply straight to the socket through the shared send helpers, reading lists held by the service
 * instance.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace GalvaTec
{
    public partial class GalvaTec : ServiceBase
    {
        /// <summary>
        /// Handles exactly one request on the accepted connection, and the finally block closes the
        /// client on every path. An exception is logged together with executeIND, the last stage
        /// reached.
        /// </summary>
        public void httpClientThreadExecute(TcpClient _tcpClient)
        {
            string clientIP = "";
            string clientPort = "";
            string request = "";
            // Each read fills at most httpBuffSize bytes. The text of the request builds up across
            // reads in request.
            byte[] buffer = new byte[httpBuffSize];
            int i;
            string reqcmd = "";
            string parameters = "";
            string crypteddata2 = "";
            string crypteddata3 = "";
            string cryptedprefix = "";
            string cryptedsufix = "";
            DateTime crypteddate=DateTime.MinValue;
            // Stage marker raised as processing moves on, so a logged failure such as "(8)" shows
            // the request got as far as decryption.
            int executeIND = 0;

            try
            {
                // Sets the culture of the current thread to the service's Culture, so the Convert
                // and ToString calls in the handlers parse and format with it.
                System.Threading.Thread.CurrentThread.CurrentCulture = Culture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;

                // The address and port are taken before any other work so the catch block can
                // include them in its log entry.
                clientIP = ((System.Net.IPEndPoint)_tcpClient.Client.RemoteEndPoint).Address.ToString();
                clientPort = ((System.Net.IPEndPoint)_tcpClient.Client.RemoteEndPoint).Port.ToString();

                // tcpTimeOut is used here as milliseconds. Poll below takes microseconds, so it
                // multiplies by 1000: for example 5000 ms becomes 5,000,000 µs.
                _tcpClient.ReceiveTimeout = this.vmParam.tcpTimeOut;
                _tcpClient.SendTimeout = this.vmParam.tcpTimeOut;

                // проверяем есть ли в фильтре текущий ip-адрес 
                executeIND = 1;
                // The filter runs before any data is read. A denied client gets no HTTP reply,
                // only a log entry and the closed connection.
                if (!(checktcpFilters(clientIP)))
                {
                    toLog(Properties.Resources.tcpFilter_Denied + " [" + clientIP + "]", "w", "ht", "");
                    return;
                }

                executeIND = 2;
                // Читаем то что прислал клиент
                executeIND = 3;
                // Goes on only if bytes are already buffered or arrive within the timeout.
                // Otherwise nothing is sent and finally closes the socket.
                if (_tcpClient.Available > 0 || _tcpClient.Client.Poll(this.vmParam.tcpTimeOut * 1000, SelectMode.SelectRead))
                {
                    executeIND = 4;
                    try
                    {
                        NetworkStream networkStream = _tcpClient.GetStream();
                        networkStream.ReadTimeout = this.vmParam.tcpTimeOut;
                        networkStream.WriteTimeout = this.vmParam.tcpTimeOut;
                        i = 1;
                        // i starts at 1 so the loop is entered. It ends when a read returns 0
                        // bytes (peer closed), when a wait times out (i is set to 0), or once the
                        // header terminator has arrived.
                        while (i > 0)
                        {
                            // BeginRead with a bounded WaitOne gives every single read its own
                            // timeout, separate from the stream's ReadTimeout.
                            IAsyncResult asyncResult = networkStream.BeginRead(buffer, 0, buffer.Length, null, null);

                            if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(this.vmParam.tcpTimeOut)))
                            {
                                i = 0;
                            }
                            else
                            {
                                i = networkStream.EndRead(asyncResult);
                                // Only the headers are awaited: the loop stops at the first
                                // "\r\n\r\n", and any body after it is kept only if it came in the
                                // same chunks.
                                request += Encoding.UTF8.GetString(buffer, 0, i);
                                if (request.IndexOf("\r\n\r\n") >= 0)
                                    break;
                            }
                        }

                    }
                    catch
                    {
                        // Any read error ends the request without a reply; finally still closes
                        // the connection.
                        return;
                    }
                    executeIND = 5;
                    // Percent-escapes are decoded across the whole request first. That way
                    // "%2E%2E" turns into ".." and is caught by the next check, and encoded
                    // commands and parameters match the regexes in plain form.
                    request = Uri.UnescapeDataString(request);

                    // Looks through the whole unescaped text, headers included, so any ".."
                    // anywhere gets a 400 reply.
                    if (request.IndexOf("..") >= 0)
                    {
                        httpSendError(_tcpClient, 400, "Finded '..' symbols");
                        return;
                    }

                    executeIND = 6;
                    if (this.vmParam.httpCryptData)
                    {
                        // Group 1 is the method, the spaces and the leading slash. Group 2 runs
                        // greedily to the last "==" in the request, and group 3 is the rest.
                        // Example: "GET /abc==?x HTTP/1.1" gives "GET /", "abc==" and "?x
                        // HTTP/1.1".
                        Match reqMatch = Regex.Match(request, @"^(\w+\s+\/)([\w,\W]*==)(.*)", RegexOptions.IgnoreCase);
                        if (reqMatch == Match.Empty)
                        {
                            httpSendError(_tcpClient, 400, "Parsing crypt error");
                            return;
                        }
                        executeIND = 7;
                        cryptedprefix = reqMatch.Groups[1].Value;
                        crypteddata2 = reqMatch.Groups[2].Value;
                        cryptedsufix = reqMatch.Groups[3].Value;
                        // Reached only when the pattern matched; an empty encrypted part is turned
                        // down before Decrypt is called.
                        if (crypteddata2 == "")
                        {
                            httpSendError(_tcpClient, 400, "No crypt data");
                            return;
                        }
                        executeIND = 8;
                        // An empty string from Decrypt counts as failure, so a payload that
                        // decrypts to nothing is also rejected.
                        crypteddata3 = classCryptKey.Decrypt(crypteddata2, this.vmParam.cryptKey);
                        if (crypteddata3 == "")
                        {
                            httpSendError(_tcpClient, 400, "Decrypt error");
                            return;
                        }
                        // The decrypted text goes back between the prefix and the suffix, so the
                        // parsing below sees an ordinary request line.
                        request = cryptedprefix + crypteddata3 + cryptedsufix;
                        executeIND = 9;
                    }

                    // Парсим команду из запроса   GET /attr/63515547 HTTP/1.1
                    Match reqMatch1 = Regex.Match(request, @"^\w+\s+([^\s]+)[^\s]*\s+HTTP/.*|");
                    executeIND = 10;
                    // Group 1 of the pattern above is the request target: "GET /attr/63515547
                    // HTTP/1.1" gives "/attr/63515547".
                    if (reqMatch1 == Match.Empty)
                    {
                        httpSendError(_tcpClient, 400, "Parsing error");
                        return;
                    }

                    executeIND = 11;
                    // Получаем команду и параметры
                    Match reqMatch2 = Regex.Match(reqMatch1.Groups[1].Value, @"^\/(\w+)([\w|\/|\-|\,|\s]*)\??(.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                    // The target is split into group 1, the command word after the first slash,
                    // and group 2, path characters (word characters, slashes, dashes, commas,
                    // spaces, pipes) that are not used. Group 3 is everything after an optional
                    // "?". Example: "/getelements?id=5&pass=x" gives "getelements" and
                    // "id=5&pass=x". The command is lowercased so the dispatch ignores case.
                    if (reqMatch2.Success)
                    {
                        reqcmd = reqMatch2.Groups[1].Value;
                        parameters = reqMatch2.Groups[3].Value;
                        reqcmd = reqcmd.ToLower();
                    }
                    else
                    {
                        httpSendError(_tcpClient, 400, "Request parsing error");
                        return;
                    }

                    executeIND = 12;
                    //Check crypted time
                    if (this.vmParam.httpCryptData)
                    {
                        try
                        {
                            // "utc" must hold the Int64 form of a DateTime as produced by
                            // ToBinary. A missing or unparsable value falls back to MinValue,
                            // which then fails the window check.
                            crypteddate = DateTime.FromBinary(Convert.ToInt64(httpGetParam(parameters, "utc"))).ToLocalTime();
                        }
                        catch
                        {
                            crypteddate=DateTime.MinValue;
                        }
                        // Only timestamps in the range [now − 5 min, now + 5 min) against the
                        // server clock are accepted. A captured encrypted request therefore stops
                        // working after about five minutes.
                        if (crypteddate >= DateTime.Now.AddMinutes(5) || crypteddate < DateTime.Now.AddMinutes(-5))
                        {
                            httpSendError(_tcpClient, 400, "Not valid UTC");
                            return;
                        }
                    }

                    // When access is denied, httpcheckAccess has already sent its own reply, so
                    // nothing more is written here.
                    executeIND = 13;
                    //Check auth for old command
                    if (httpcheckAccess(_tcpClient, reqcmd, parameters))
                    {
                        executeIND = 14;
                        // Each handler writes the complete response itself. Commands that take
                        // parameters get the raw query string and pull values out with
                        // httpGetParam.
                        switch (reqcmd)
                        {
                            //get devices
                            case "getdevices": httpcmdGetDevices(_tcpClient); break;
                            case "xmlgetdevices": httpcmdxmlGetDevices(_tcpClient); break;
                            case "xmlgetdevicesshort": httpcmdxmlGetDevicesShort(_tcpClient); break;
                            case "getelements": httpcmdGetElements(_tcpClient, parameters); break;
                            case "xmlgetelements": httpcmdxmlGetElements(_tcpClient, parameters); break;
                            case "xmlgetelementsshort": httpcmdxmlGetElementsShort(_tcpClient, parameters); break;
                            //get journal
                            case "getjournal": httpcmdGetJournal(_tcpClient, parameters); break;
                            case "xmlgetjournal": httpcmdxmlGetJournal(_tcpClient, parameters); break;
                            case "cmdguardon": httpcmdGuardOn(_tcpClient, parameters); break;
                            case "cmdguardoff": httpcmdGuardOff(_tcpClient, parameters); break;
                            case "getstat": httpcmdGetStat(_tcpClient); break;
                            case "xmlgetlogdesc": httpcmdxmlGetLogDesc(_tcpClient, parameters); break;
                            case "xmlgetstat": httpcmdxmlGetStat(_tcpClient); break;
                            case "xmlgetlog": httpcmdxmlGetLog(_tcpClient, parameters); break;
                            case "getlog": httpcmdGetLog(_tcpClient, parameters); break;
                            case "killclient": httpcmdKillClient(_tcpClient, parameters); break;
                            case "sson": httpcmdSSOn(_tcpClient); break;
                            case "ssoff": httpcmdSSOff(_tcpClient); break;
                            case "debugon": httpcmdDebugOn(_tcpClient); break;
                            case "debugoff": httpcmdDebugOff(_tcpClient); break;
                            case "getothermss": httpcmdGetOtherMSS(_tcpClient); break;
                            case "xmlgetothermss": httpcmdxmlGetOtherMSS(_tcpClient); break;
                            case "getlicence": httpcmdGetLicence(_tcpClient); break;
                            case "xmlgetlicence": httpcmdxmlGetLicence(_tcpClient); break;
                            case "xmlgetjournaltypesref": httpcmdxmlGetJournalTypesRef(_tcpClient); break;
                            case "xmlgetelementsref": httpcmdxmlGetElementsRef(_tcpClient); break;
                            case "xmlgetstatustypesref": httpcmdxmlGetStatusTypesRef(_tcpClient); break;
                            case "getimage": httpcmdGetImage(_tcpClient, parameters); break;
                            //commands
                            case "cmdrelay": httpcmdRelay(_tcpClient, parameters); break;
                            case "cmdalarmoff": httpcmdAlarmOff(_tcpClient, parameters); break;
                            case "cmddirect": httpcmdDirect(_tcpClient, parameters); break;
                            case "cmdmask": httpcmdMask(_tcpClient, parameters); break;
                            case "xmlgetaccess": httpgetAccess(_tcpClient, parameters); break;
                            // Any command not listed gets a 404 page that repeats the lowercased
                            // name.
                            default: httpSend(_tcpClient, 404, "Unknown command - '" + reqcmd + "'"); break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs with clientIP and clientPort as captured at the start of the method, plus
                // the stage number.
                toLog(Properties.Resources.HTTP_client_error + "[" + clientIP + ":" + clientPort + "](" + executeIND.ToString() + "): " + e.Message, "w", "ht", "");
            }
            finally
            {
                // Закрываем соединение с клиентом
                _tcpClient.Close();
            }
        }

        /// <summary>
        /// Returns true straight away for xmlgetaccess and when no password is configured.
        /// Otherwise it compares the "pass" query value; on a mismatch it sends a 404 page itself
        /// and returns false.
        /// </summary>
        public bool httpcheckAccess(TcpClient _client, string _reqcmd, string _params)
        {
            string clientPassword = "";
            bool ans;
            if (_reqcmd == "xmlgetaccess")
                return true;
            if (this.vmParam.mtbHTTPPass == "")
                return true;//если нет пароля на доступ

            // Определяем пароль
            clientPassword = httpGetParam(_params, "pass");

            try
            {
                //Проверяем на правильность пароля
                ans = httpPasswordEquals(this.vmParam.mtbHTTPPass, clientPassword);
                // A mismatch feeds the failed-attempt counter and then falls through to the 404
                // reply; a match returns at once.
                if (!ans) EncorrectPassDetect(_client); else return true;

                httpSend(_client, 404, "Неверный пароль");
                return false;
            }
            catch (Exception e)
            {
                // An exception during the check is answered with an error page and counts as
                // denied access.
                httpSendError(_client, logListMaxRecs, "Ошибка в httpcheckAccess: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Looks at every byte up to the longer length with no early exit, so the time taken does
        /// not depend on where the first difference is. Different lengths are folded into diff by
        /// XOR. Example: "abc" against "abd" starts with diff 0, then 'c'^'d' = 7, so the result is
        /// false; "ab" against "abc" gives 2^3 = 1, also false.
        /// </summary>
        private static bool httpPasswordEquals(string _expected, string _actual)
        {
            // With a null on either side, the result is true only when both are null.
            if (_expected == null || _actual == null)
                return _expected == _actual;
            byte[] a = Encoding.UTF8.GetBytes(_expected);
            byte[] b = Encoding.UTF8.GetBytes(_actual);
            int diff = a.Length ^ b.Length;
            int len = Math.Max(a.Length, b.Length);
            for (int k = 0; k < len; k++)
            {
                // The shorter input is padded with zeros so both are read over the same count; the
                // length check above still tells "ab" apart from "ab\0".
                int x = k < a.Length ? a[k] : 0;
                int y = k < b.Length ? b[k] : 0;
                diff |= x ^ y;
            }
            return diff == 0;
        }

        /// <summary>
        /// httpEncorrectpassCount is one counter on the service instance, shared by all connections
        /// and not kept per IP. Every third failure, from any client, writes a warning naming the
        /// client that made that third attempt, and the count is reset.
        /// </summary>
        private void EncorrectPassDetect(TcpClient _client)
        {
            string clientIP = "?";
            string clientPort = "?";

            // Проверка на попытку подбора пароля
            httpEncorrectpassCount++;
            if (httpEncorrectpassCount >= 3)
            {
                httpEncorrectpassCount = 0;
                // Определяем ip-адрес запроса
                try
                {
                    // The endpoint is read inside a try; if that fails, the log line shows "?" for
                    // address and port.
                    clientIP = ((System.Net.IPEndPoint)_client.Client.RemoteEndPoint).Address.ToString();
                    clientPort = ((System.Net.IPEndPoint)_client.Client.RemoteEndPoint).Port.ToString();
                }
                catch { }
                toLog("Попытка подбора пароля [" + clientIP + ":" + clientPort + "]", "w", "ht", "");
            }
        }

        /// <summary>
        /// Finds the first occurrence of the name in the query text and skips the name plus one
        /// character, the '=' separator. It returns the characters up to the next '&amp;' or the
        /// end. Example: "id=5&amp;pass=x" with "pass" gives "x"; a name that isn't found gives "".
        /// </summary>
        public string httpGetParam(string _params, string _paramname)
        {
            int i;
            string s1;
            string ret = "";
            i = _params.IndexOf(_paramname);
            if (i >= 0)
            {
                s1 = _params.Substring(i + _paramname.Length + 1);
                // An empty value, as in "pass=" at the end, returns "".
                if (s1.Length > 0)
                {
                    for (int j = 0; j < s1.Length; j++)
                    {
                        if (s1[j].ToString() == "&")
                            return ret;
                        ret += s1[j].ToString();
                    }
                    return ret;
                }
                else
                    return "";
            }
            return "";
        }

        /// <summary>
        /// Returns the digits that follow a whitespace-preceded "Content-Length:" header in the
        /// given text, or "" when there is no such header.
        /// </summary>
        public string httpGetParam2(string _params, string _paramname)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(_params, @"\sContent-Length:\s(\d+)*", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (m.Success)
                return m.Groups[1].Value;
            else return "";
        }

        /// <summary>
        /// One "equCode:tcpCode&lt;br&gt;" line per device in the channel's syncDevList, in list
        /// order; an empty list gives "".
        /// </summary>
        public string httpgetSyncDevices(syncdbChannel _ch)
        {
            string ret = "";

            foreach (syncDev i in _ch.syncDevList)
            {
                ret += i.syncDevEquCode + ":" + i.syncDevTcpCode + "<br>";
            }
            return ret;
        }

        /// <summary>
        /// The XML form of the channel's device list: one syncdbChDev element per device, with its
        /// numCode, equCode and tcpCode attributes.
        /// </summary>
        public XElement httpgetxmlSyncDevices(syncdbChannel _ch)
        {
            XElement ret = new XElement("syncdbChDevs");
            foreach (syncDev i in _ch.syncDevList)
            {
                XElement sd = new XElement("syncdbChDev");
                sd.Add(new XAttribute("numCode", i.syncDevObjectTypeNumCode));
                sd.Add(new XAttribute("equCode", i.syncDevEquCode));
                sd.Add(new XAttribute("tcpCode", i.syncDevTcpCode));
                ret.Add(sd);
            }
            return ret;
        }

        #region httpSendFunctions
        /// <summary>
        /// The reason text is the HttpStatusCode enum name, so 400 becomes "400 BadRequest".
        /// Content-Length counts the UTF-8 bytes of the body, not its characters, so a Cyrillic
        /// letter counts as 2. The headers are separated by bare "\n".
        /// </summary>
        public void httpSendError(TcpClient Client, int Code)
        {
            // Формируем запрос
            string Str = Code.ToString() + " " + ((HttpStatusCode)Code).ToString();
            string Buffer = "<html><body><h1>" + Str + "</h1></body></html>";
            byte[] bbuffer = Encoding.UTF8.GetBytes(Buffer);
            Str = "HTTP/1.1 " + Str + "\nContent-type: text/html; charset=utf-8\nContent-Length:" + bbuffer.Length.ToString() + "\n\n" + Buffer;

            // Отправляем его клиенту
            byte[] Buf = Encoding.UTF8.GetBytes(Str);
            Client.GetStream().Write(Buf, 0, Buf.Length);
        }

        /// <summary>
        /// Same layout as the overload above, with the message added in brackets after the status
        /// inside the heading.
        /// </summary>
        public void httpSendError(TcpClient Client, int Code, string _mess)
        {
            // Формируем запрос
            string Str = Code.ToString() + " " + ((System.Net.HttpStatusCode)Code).ToString();
            string Buffer = "<html><body><h1>" + Str + " (" + _mess + ")</h1></body></html>";
            byte[] bbuffer = Encoding.UTF8.GetBytes(Buffer);
            Str = "HTTP/1.1 " + Str + "\nContent-type: text/html; charset=utf-8\nContent-Length:" + bbuffer.Length.ToString() + "\n\n" + Buffer;

            // Отправляем его клиенту
            byte[] Buf = Encoding.UTF8.GetBytes(Str);
            Client.GetStream().Write(Buf, 0, Buf.Length);
        }

        /// <summary>
        /// Used for normal HTML replies and for the 404 pages alike: the message goes into one
        /// paragraph as given, without escaping, so handlers can pass ready-made HTML tables.
        /// </summary>
        public void httpSend(TcpClient _client, int Code, string _mess)
        {
            string downst = Code.ToString() + " " + ((System.Net.HttpStatusCode)Code).ToString();
            string downpar = "<html><body><p>" + _mess + "</p></body></html>";
            byte[] bbuffer = Encoding.UTF8.GetBytes(downpar);
            string upst = "HTTP/1.1 " + downst + "\nContent-type: text/html; charset=utf-8\nContent-Length:" + bbuffer.Length.ToString() + "\n\n" + downpar;
            byte[] Buf = Encoding.UTF8.GetBytes(upst);
            _client.GetStream().Write(Buf, 0, Buf.Length);
        }

        /// <summary>
        /// Sends the message unchanged as a text/xml body. Its Content-Length is counted in UTF-8
        /// bytes, the same way as the HTML helpers.
        /// </summary>
        public void httpSendXML(TcpClient _client, int Code, string _mess)
        {
            string downst = Code.ToString() + " " + ((System.Net.HttpStatusCode)Code).ToString();
            string downpar = _mess;
            byte[] bbuffer = Encoding.UTF8.GetBytes(downpar);
            string upst = "HTTP/1.1 " + downst + "\nContent-type: text/xml; charset=utf-8\nContent-Length:" + bbuffer.Length.ToString() + "\n\n" + downpar;
            byte[] Buf = Encoding.UTF8.GetBytes(upst);
            _client.GetStream().Write(Buf, 0, Buf.Length);
        }
        #endregion

        /// <summary>
        /// Writes a journalTypes document with one element per entry of dbElogTypeList, in list
        /// order. Any failure is logged and answered with an error page instead.
        /// </summary>
        public void httpcmdxmlGetJournalTypesRef(TcpClient _client)
        {
            try
            {
                XDocument xmldoc = new XDocument();
                XElement el = new XElement("journalTypes");
                xmldoc.Add(el);
                foreach (dbElogType i in this.dbElogTypeList)
                {
                    XElement lt = new XElement("journalType");
                    lt.Add(new XAttribute("elogTypeID", i.elogTypeID));
                    lt.Add(new XAttribute("elogTypeName", i.elogTypeName));
                    lt.Add(new XAttribute("elogTypeNumCode", i.elogTypeNumCode));
                    lt.Add(new XAttribute("elogTypeColor", i.elogTypeColor));
                    lt.Add(new XAttribute("elogTypeAlarm", i.elogTypeAlarm));
                    lt.Add(new XAttribute("elogTypeAlarmFl", i.elogTypeAlarmFl));
                    xmldoc.Root.Add(lt);
                }
                httpSendXML(_client, 200, xmldoc.ToString());
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.httpcmdGetJournalTypes_error + ":: " + ex.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdxmlGetJournalTypes error: " + ex.Message);
            }

        }

        /// <summary>
        /// Writes a statusTypes document with one element per entry of dbStatusTypeList, handled
        /// the same way as the journal type reference.
        /// </summary>
        public void httpcmdxmlGetStatusTypesRef(TcpClient _client)
        {
            try
            {
                XDocument xmldoc = new XDocument();
                XElement el = new XElement("statusTypes");
                xmldoc.Add(el);
                foreach (dbStatusType i in this.dbStatusTypeList)
                {
                    XElement lt = new XElement("statusType");
                    lt.Add(new XAttribute("statusTypeID", i.statusTypeID));
                    lt.Add(new XAttribute("statusObjectTypeID", i.statusObjectTypeID));
                    lt.Add(new XAttribute("statusTypeName", i.statusTypeName));
                    lt.Add(new XAttribute("statusTypeStFlag", i.statusTypeStFlag));
                    xmldoc.Root.Add(lt);
                }
                httpSendXML(_client, 200, xmldoc.ToString());
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.httpcmdGetStatusTypes_error + ":: " + ex.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdxmlGetStatusTypes error: " + ex.Message);
            }

        }

        /// <summary>
        /// Builds an HTML table of only those dbElObjectList entries whose elObjectTypeIsObj is the
        /// string "1". Names are put into the cells as they stand.
        /// </summary>
        public void httpcmdGetDevices(TcpClient _client)
        {

            try
            {
                string ret = "<table border=1> <caption>Список приборов</caption> <tr><td>Код</td><td>Наименование</td><td>Тип</td><td>Состояние</td></tr>";
                for (int i = 0; i < dbElObjectList.Count; i++)
                {
                    if (dbElObjectList[i].elObjectTypeIsObj == "1")
                    {
                        ret = ret + "<tr><td>" + dbElObjectList[i].id.ToString() + "</td><td>" + dbElObjectList[i].elObjectName + "</td><td>" + dbElObjectList[i].elObjectTypeName + "</td><td>" + dbElObjectList[i].elObjectStatusTypeName + "</td></tr>";
                    }
                }
                ret += "</table>";
                httpSend(_client, 200, ret);
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.httpcmdGetDevices_error + ": " + ex.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdGetDevices error: " + ex.Message);
            }

        }

        /// <summary>
        /// Puts out the same entries as the HTML device list, as device elements carrying id,
        /// names, type and subtype codes, status and blocked flag.
        /// </summary>
        public void httpcmdxmlGetDevices(TcpClient _client)
        {
            try
            {
                XDocument xmldoc = new XDocument();
                XElement el = new XElement("devices");
                xmldoc.Add(el);
                for (int i = 0; i < dbElObjectList.Count; i++)
                {
                    if (dbElObjectList[i].elObjectTypeIsObj == "1")
                    {
                        XElement dev = new XElement("device");
                        dev.Add(new XAttribute("id", dbElObjectList[i].id));
                        dev.Add(new XAttribute("elObjectName", dbElObjectList[i].elObjectName));
                        dev.Add(new XAttribute("elObjectTypeName", dbElObjectList[i].elObjectTypeName));
                        dev.Add(new XAttribute("elObjectStatusTypeName", dbElObjectList[i].elObjectStatusTypeName));
                        dev.Add(new XAttribute("elObjectTypeNumCode", dbElObjectList[i].elObjectTypeNumCode));
                        dev.Add(new XAttribute("elObjectStatusTypeID", dbElObjectList[i].elObjectStatusTypeID));
                        dev.Add(new XAttribute("elObjectStatusTypeStFlag", dbElObjectList[i].elObjectStatusTypeStFlag));
                        dev.Add(new XAttribute("elObjectSubTypeNumCode", dbElObjectList[i].elObjectSubTypeNumCode));
                        dev.Add(new XAttribute("elObjectSubTypeName", dbElObjectList[i].elObjectSubTypeName));
                        dev.Add(new XAttribute("elObjectBlocked", dbElObjectList[i].elObjectBlocked));
                        // AxxMask is always written as an empty attribute.
                        dev.Add(new XAttribute("AxxMask", ""));
                        xmldoc.Root.Add(dev);
                    }
                }
                httpSendXML(_client, 200, xmldoc.ToString());
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.httpcmdGetDevices_error + ":: " + ex.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdxmlGetDevices error: " + ex.Message);
            }

        }
        
        /// <summary>
        /// A lighter form of xmlgetdevices for the same entries, carrying only id, status ID,
        /// blocked flag and the empty AxxMask.
        /// </summary>
        public void httpcmdxmlGetDevicesShort(TcpClient _client)
        {
            try
            {
                XDocument xmldoc = new XDocument();
                XElement el = new XElement("devices");
                xmldoc.Add(el);
                for (int i = 0; i < dbElObjectList.Count; i++)
                {
                    if (dbElObjectList[i].elObjectTypeIsObj == "1")
                    {
                        XElement dev = new XElement("device");
                        dev.Add(new XAttribute("id", dbElObjectList[i].id));
                        dev.Add(new XAttribute("elObjectStatusTypeID", dbElObjectList[i].elObjectStatusTypeID));
                        dev.Add(new XAttribute("elObjectBlocked", dbElObjectList[i].elObjectBlocked));
                        dev.Add(new XAttribute("AxxMask", ""));
                        xmldoc.Root.Add(dev);
                    }
                }
                httpSendXML(_client, 200, xmldoc.ToString());
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.httpcmdGetDevices_error + ": " + ex.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdxmlGetDevicesShort error: " + ex.Message);
            }
        }

        /// <summary>
        /// "id" is used as an index into dbElObjectList, not compared with the id field of the
        /// entries.
        /// </summary>
        public void httpcmdGetElements(TcpClient _client, string _params)
        {

            try
            {
                int parid;
                try
                {
                    // A missing or non-numeric "id" makes Convert throw, which picks -1 and lists
                    // every entry.
                    parid = Convert.ToInt32(httpGetParam(_params, "id"));
                }
                catch
                {
                    parid = -1;
                }
                string ret = "<table border=1> <caption>Список элементов</caption> <tr><td>Код</td><td>Наименование</td><td>Тип</td><td>Состояние</td></tr>";
                for (int i = 0; i < dbElObjectList.Count; i++)
                {
                    // An index outside the list throws when dbElObjectList[parid] is read. The
                    // outer catch turns that into a logged error page.
                    if (parid == -1)
                    {
                        ret = ret + "<tr><td>" + dbElObjectList[i].id.ToString() + "</td><td>" + dbElObjectList[i].elObjectName + "</td><td>" + dbElObjectList[i].elObjectTypeName + "</td><td>" + dbElObjectList[i].elObjectStatusTypeName + "</td></tr>";
                    }
                    else
                        if (dbElObjectList[parid].elObjectEquCode.Contains("00000000"))
                        {
                            // When the chosen entry's equ code contains "00000000", the entries
                            // listed are those whose getParent result equals that code, its
                            // children. Otherwise the listed entries are those with the same
                            // getParent result, its siblings and itself. Both cases also require
                            // the same tcp code.
                            if ((getParent(dbElObjectList[i].elObjectEquCode) == dbElObjectList[parid].elObjectEquCode) && (dbElObjectList[i].elObjectTcpCode == dbElObjectList[parid].elObjectTcpCode))
                            {
                                ret = ret + "<tr><td>" + dbElObjectList[i].id.ToString() + "</td><td>" + dbElObjectList[i].elObjectName + "</td><td>" + dbElObjectList[i].elObjectTypeName + "</td><td>" + dbElObjectList[i].elObjectStatusTypeName + "</td></tr>";
                            }
                        }
                        else
                        {
                            if ((getParent(dbElObjectList[i].elObjectEquCode) == getParent(dbElObjectList[parid].elObjectEquCode)) && (dbElObjectList[i].elObjectTcpCode == dbElObjectList[parid].elObjectTcpCode))
                            {
                                ret = ret + "<tr><td>" + dbElObjectList[i].id.ToString() + "</td><td>" + dbElObjectList[i].elObjectName + "</td><td>" + dbElObjectList[i].elObjectTypeName + "</td><td>" + dbElObjectList[i].elObjectStatusTypeName + "</td></tr>";
                            }
                        }
                }
                // The table is closed and sent even when no rows matched, giving just the caption
                // and header row.
                ret += "</table>";
                httpSend(_client, 200, ret);
            }
            catch (Exception ex)
            {
                toLog(Properties.Resources.httpcmdGetElements_error + ": " + ex.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdGetElements error: " + ex.Message);
            }
        }
    }
}
