/*
 * Serves the administrative HTTP commands of the service. Each public method takes the
 * already-accepted TcpClient, and where needed the raw query string. It reads or changes shared
 * state of the GalvaTec partial class and answers through httpSend, httpSendXML or httpSendError.
 * The report commands come in HTML and XML pairs built from the same fields: server statistics,
 * the in-memory activity log and the list of other servers. The control commands start or stop the
 * server, toggle debug mode, drop a local client, or build an ssMessage that puts an object under
 * guard or takes it off and hand it to messToClient. Report and guard failures are logged through
 * toLog under the "ht" part before an error status is returned.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace GalvaTec
{
    public partial class GalvaTec : ServiceBase
    {
        //HTTP команды

        //Запрос статистики запущенного сервака
        public void httpcmdGetStat(TcpClient _client)
        {
            // i is reused as the index of every table loop below, and s accumulates the whole HTML
            // fragment. The fragment is sent only after all tables are built, so a failure midway
            // sends nothing but the 500 error.
            int i = 0;
            string s = "";
            try
            {
                // The first block writes one "name = value<br>" line per setting or counter, read
                // straight from fields and vmParam at the moment of the request. No lock is taken,
                // so counts can change while the page is being built.
                s = s + "SSstarted = " + ssStarted.ToString() + "<br>";
                s = s + "dbElObjectList.Count = " + dbElObjectList.Count.ToString() + "<br>";
                s = s + "dbElogTypeList.Count = " + dbElogTypeList.Count.ToString() + "<br>";
                s = s + "dbStatusTypeList.Count = " + dbStatusTypeList.Count.ToString() + "<br>";
                s = s + "ssPort = " + ssPort.ToString() + "<br>";
                s = s + "httpPort = " + httpPort.ToString() + "<br>";
                s = s + "tcpTimeOut = " + vmParam.tcpTimeOut.ToString() + "<br>";
                s = s + "httpCryptData = " + vmParam.httpCryptData.ToString() + "<br>";
                s = s + "tcpFilterFlag = " + vmParam.tcpFilter.ToString() + "<br>";
                s = s + "dbUser = " + vmParam.dbUser + "<br>";
                s = s + "dbPath = " + vmParam.dbPath + "<br>";
                s = s + "devsinSyncChannel = " + vmParam.devsinSyncChannel.ToString() + "<br>";
                s = s + "Lang = " + vmParam.Lang + "<br>";
                // SCInUseCount comes from getscClientsInUseCount, while SCCount is the upper bound
                // of the slot loop below. The SC table shows only slots whose tcpInUse is set, so
                // its row count can be below SCCount.
                s = s + "SCInUseCount = " + getscClientsInUseCount().ToString() + "<br>";
                s = s + "SCCount = " + scCount.ToString() + "<br>";
                s = s + "SyncCount = " + syncdbChannelList.Count.ToString() + "<br>";
                s = s + "isdbConnected = " + isdbConnected.ToString() + "<br>";
                s = s + "EnableDelArcJournalDays = " + vmParam.EnableDelArcJournalDays.ToString() + "<br>";
                s = s + "DelArcJournalDays = " + vmParam.DelArcJournalDays.ToString() + "<br>";
                s = s + "backupOn1 = " + vmParam.BackupOn1.ToString() + "<br>";
                s = s + "backupHour1 = " + vmParam.BackupHour1.ToString() + "<br>";
                s = s + "backupMin1 = " + vmParam.BackupMin1.ToString() + "<br>";

                s = s + "backupOn2 = " + vmParam.BackupOn2.ToString() + "<br>";
                s = s + "backupHour2 = " + vmParam.BackupHour2.ToString() + "<br>";
                s = s + "backupMin2 = " + vmParam.BackupMin2.ToString() + "<br>";

                s = s + "mssUse = " + vmParam.UseMSS.ToString() + "<br>";
                s = s + "mssStarted = " + mssStarted.ToString() + "<br>";
                s = s + "mssPort = " + vmParam.mssPort.ToString() + "<br>";

                // The header row is written as ordinary td cells, and its column order must match
                // the cell order of the row built inside the loop, or values land under the wrong
                // heading.
                s = s + "<table border=1> <caption>" + "SC" + "</caption>" + "<tr><td>scid</td><td>tcpAddr</td><td>tcpPort</td><td>tcpCode</td><td>isReg</td><td>tcpLastMessTime</td><td>isdbCon</td><td>scdbTestLastTime</td><td>scdbTestCatchtLastTime</td><td>inscMessList.Count</td><td>indbMessList.Count</td></tr>";
                // Slots 0 to scCount-1 of scClients are scanned and free slots are skipped. For
                // example, with scCount 5 and only slots 1 and 3 in use, the table gets two rows.
                for (i = 0; i < scCount; i++)
                    if (scClients[i].tcpInUse)
                        s = s + "<tr>" + "<td>" + scClients[i].scid.ToString() + "</td>" + "<td>" + scClients[i].tcpAddr + "</td>" + "<td>" + scClients[i].tcpPort + "</td>" + "<td>" + scClients[i].tcpClientCode + "</td>" + "<td>" + scClients[i].tcpIsRegister.ToString() + "</td>" + "<td>" + scClients[i].tcpLastMessTime.ToString() + "</td>" + "<td>" + scClients[i].scisdbConnected.ToString() + "</td>" + "<td>" + scClients[i].scdbTestLastTime.ToString() + "</td>" + "<td>" + scClients[i].scdbTestCatchtLastTime.ToString() + "</td>" + "<td>" + scClients[i].inscMessList.Count.ToString() + "</td>" + "<td>" + scClients[i].indbMessList.Count.ToString() + "</td>" + "</tr>";
                s = s + "</table>";

                s = s + "<table border=1> <caption>" + "syncdbChannelList" + "</caption>" + "<tr><td>scid</td><td>syncdbTestLastTime</td><td>syncdbTestCatchtLastTime</td><td>syncisdbConnected</td><td>Devices</td></tr>";
                // One row per sync channel. The Devices cell is whatever string httpgetSyncDevices
                // renders for that channel, inserted into the cell as returned.
                foreach (syncdbChannel ch in syncdbChannelList)
                    s = s + "<tr>" + "<td>" + ch.scid.ToString() + "</td>" + "<td>" + ch.syncdbTestLastTime.ToString() + "</td>" + "<td>" + ch.syncdbTestCatchtLastTime.ToString() + "</td>" + "<td>" + ch.syncisdbConnected.ToString() + "</td>" + "<td>" + httpgetSyncDevices(ch) + "</td>" + "</tr>";
                s = s + "</table>";

                s = s + "<table border=1> <caption>" + "mssAddressesList" + "</caption>" + " <tr><td>mssIP</td><td>mssPort</td><td>mssEnabled</td></tr>";
                // One row per configured peer server, in list order. An empty list leaves just the
                // caption and header row.
                for (i = 0; i < mssAddressesList.Count(); i++)
                    s = s + "<tr>" + "<td>" + mssAddressesList[i].mssIP + "</td>" + "<td>" + mssAddressesList[i].mssPort + "</td>" + "<td>" + mssAddressesList[i].mssEnabled.ToString() + "</td>" + "</tr>";
                s = s + "</table>";

                s = s + "<table border=1> <caption>" + "tcpfilterAddressesList" + "</caption>" + " <tr><td>tcpfilterIP</td><td>tcpfilterComment</td></tr>";
                // The filter list is printed the same way, with one address and its free-text
                // comment per row.
                for (i = 0; i < tcpfilterAddressesList.Count(); i++)
                    s = s + "<tr>" + "<td>" + tcpfilterAddressesList[i].tcpfilterIP + "</td>" + "<td>" + tcpfilterAddressesList[i].tcpfilterComment + "</td>" + "</tr>";
                s = s + "</table>";

                // Status 200 is sent only once the whole fragment has been assembled.
                httpSend(_client, 200, s);
            }
            catch (Exception e)
            {
                // The failure is logged under the "ht" part, and the exception message is also
                // returned to the HTTP caller with status 500.
                toLog(Properties.Resources.httpcmdGetStat_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, 500, "httpcmdGetStat error: " + e.Message);
            }
        }

        //Запрос статистики запущенного сервака (Xml)
        public void httpcmdxmlGetStat(TcpClient _client)
        {
            // Builds the same statistics as httpcmdGetStat as a statistic root with settings,
            // scclients, syncdbChs, othermss and tcpfilters children. The element and attribute
            // names are what XML consumers read, so renaming one changes the output format they
            // parse.
            int i = 0;
            try
            {
                XDocument doc = new XDocument();
                XElement root = new XElement("statistic");

                XElement settings = new XElement("settings");
                // Values wrapped in ToString keep .NET text such as True. Values passed directly
                // are converted by XAttribute with XML rules, so a bool becomes lowercase true and
                // a DateTime an ISO 8601 string, unlike the HTML page.
                settings.Add(new XAttribute("ssstarted", ssStarted.ToString()));
                // Attribute names such as dbElObjectList.Count contain a dot, which XML names
                // allow, so they pass XAttribute's name check.
                settings.Add(new XAttribute("dbElObjectList.Count", dbElObjectList.Count.ToString()));
                settings.Add(new XAttribute("dbElogTypeList.Count", dbElogTypeList.Count.ToString()));
                settings.Add(new XAttribute("dbStatusTypeList.Count", dbStatusTypeList.Count.ToString()));
                settings.Add(new XAttribute("ssPort", ssPort.ToString()));
                settings.Add(new XAttribute("httpPort", httpPort.ToString()));
                settings.Add(new XAttribute("tcpTimeOut", vmParam.tcpTimeOut.ToString()));
                settings.Add(new XAttribute("httpCryptData", vmParam.httpCryptData));
                settings.Add(new XAttribute("tcpFilterFlag", vmParam.tcpFilter));
                settings.Add(new XAttribute("dbUser", vmParam.dbUser));
                settings.Add(new XAttribute("dbPath", vmParam.dbPath));
                settings.Add(new XAttribute("devsinSyncChannel", vmParam.devsinSyncChannel));
                settings.Add(new XAttribute("Lang", vmParam.Lang));
                settings.Add(new XAttribute("SCInUseCount", getscClientsInUseCount().ToString()));
                settings.Add(new XAttribute("SCCount", scCount.ToString()));
                settings.Add(new XAttribute("SyncCount", syncdbChannelList.Count.ToString()));
                settings.Add(new XAttribute("isdbConnected", isdbConnected.ToString()));
                settings.Add(new XAttribute("EnableDelArcJournalDays", vmParam.EnableDelArcJournalDays));
                settings.Add(new XAttribute("DelArcJournalDays", vmParam.DelArcJournalDays.ToString()));

                settings.Add(new XAttribute("backupOn1", vmParam.BackupOn1.ToString()));
                settings.Add(new XAttribute("backupHour1", vmParam.BackupHour1.ToString()));
                settings.Add(new XAttribute("backupMin1", vmParam.BackupMin1.ToString()));

                settings.Add(new XAttribute("backupOn2", vmParam.BackupOn2.ToString()));
                settings.Add(new XAttribute("backupHour2", vmParam.BackupHour2.ToString()));
                settings.Add(new XAttribute("backupMin2", vmParam.BackupMin2.ToString()));

                settings.Add(new XAttribute("mssUse", vmParam.UseMSS));
                settings.Add(new XAttribute("mssStarted", mssStarted.ToString()));
                settings.Add(new XAttribute("mssPort", vmParam.mssPort));

                root.Add(settings);

                XElement scclients = new XElement("scclients");
                // Only in-use client slots become sc elements. The scclients element is still
                // added when none are in use, as an empty element.
                for (i = 0; i < scCount; i++)
                    if (scClients[i].tcpInUse)
                    {
                        XElement sc = new XElement("sc");
                        sc.Add(new XAttribute("scid", scClients[i].scid));
                        sc.Add(new XAttribute("tcpAddr", scClients[i].tcpAddr));
                        sc.Add(new XAttribute("tcpPort", scClients[i].tcpPort));
                        sc.Add(new XAttribute("tcpClientCode", scClients[i].tcpClientCode));
                        sc.Add(new XAttribute("tcpIsRegister", scClients[i].tcpIsRegister));
                        sc.Add(new XAttribute("tcpLastMessTime", scClients[i].tcpLastMessTime));
                        sc.Add(new XAttribute("scisdbConnected", scClients[i].scisdbConnected));
                        sc.Add(new XAttribute("scdbTestLastTime", scClients[i].scdbTestLastTime));
                        sc.Add(new XAttribute("scdbTestCatchtLastTime", scClients[i].scdbTestCatchtLastTime));
                        sc.Add(new XAttribute("inscMessList.Count", scClients[i].inscMessList.Count));
                        sc.Add(new XAttribute("indbMessList.Count", scClients[i].indbMessList.Count));

                        scclients.Add(sc);
                    }
                root.Add(scclients);

                XElement syncdbChannels = new XElement("syncdbChs");
                foreach (syncdbChannel ch in syncdbChannelList)
                {
                    XElement sync = new XElement("syncdbCh");
                    sync.Add(new XAttribute("scid", ch.scid));
                    sync.Add(new XAttribute("syncisdbConnected", ch.syncisdbConnected));
                    sync.Add(new XAttribute("syncdbTestLastTime", ch.syncdbTestLastTime));
                    sync.Add(new XAttribute("syncdbTestCatchtLastTime", ch.syncdbTestCatchtLastTime));
                    // httpgetxmlSyncDevices supplies the channel's device content, which is added
                    // as child content of the syncdbCh element rather than as an attribute.
                    sync.Add(httpgetxmlSyncDevices(ch));

                    syncdbChannels.Add(sync);
                }
                root.Add(syncdbChannels);

                XElement otherMss = new XElement("othermss");
                // Peer servers become mss elements with ip, port and enabled attributes, the same
                // shape httpcmdxmlGetOtherMSS produces under its own othermss root.
                for (i = 0; i < mssAddressesList.Count(); i++)
                {
                    XElement mss = new XElement("mss");
                    mss.Add(new XAttribute("ip", mssAddressesList[i].mssIP));
                    mss.Add(new XAttribute("port", mssAddressesList[i].mssPort));
                    mss.Add(new XAttribute("enabled", mssAddressesList[i].mssEnabled.ToString()));

                    otherMss.Add(mss);
                }
                root.Add(otherMss);

                XElement tcpFiltersMss = new XElement("tcpfilters");
                for (i = 0; i < tcpfilterAddressesList.Count(); i++)
                {
                    XElement tcpfilter = new XElement("tcpfilter");
                    tcpfilter.Add(new XAttribute("tcpfilterip", tcpfilterAddressesList[i].tcpfilterIP));
                    tcpfilter.Add(new XAttribute("tcpfiltercomment", tcpfilterAddressesList[i].tcpfilterComment));

                    tcpFiltersMss.Add(tcpfilter);
                }
                root.Add(tcpFiltersMss);

                // The root is attached to the document only after all children are built.
                // XDocument.ToString then serialises it without an XML declaration.
                doc.Add(root);

                httpSendXML(_client, 200, doc.ToString());
            }
            catch (Exception e)
            {
                // The log line follows the same resource text as httpcmdGetStat's with a double
                // colon, which is what tells the two apart in the log. The reply text names this
                // method.
                toLog(Properties.Resources.httpcmdGetStat_error + ":: " + e.Message, "", "ht", "");
                httpSendError(_client, 500, "httpcmdxmlGetStat error: " + e.Message);
            }

        }

        //Запрос журнала активности сервака (Xml)
        public void httpcmdxmlGetLog(TcpClient _client, string _params)
        {
            // Returns up to count records from the in-memory log as rec elements, optionally only
            // those whose id is at least the id parameter. reccount is the limit and recnum counts
            // records emitted so far.
            LogData rec;
            int id;
            int reccount = 0;
            int recnum = 0;
            try
            {
                if (LogList == null)
                {
                    httpSendError(_client, logListMaxRecs, "LogList not Init");
                }

                // A count that Convert cannot parse falls back to httpLogRecsCountDefault. The
                // loops test the limit only after adding a record, so a count of 0 or less still
                // returns one record when any match: recnum becomes 1, 1 >= 0, break.
                try { reccount = Convert.ToInt32(httpGetParam(_params, "count")); }
                catch { reccount = httpLogRecsCountDefault; }

                // An id that cannot be parsed becomes -1, which selects the unfiltered loop. For
                // example, id=120 returns only records with id 120 or higher, scanning from the
                // start of LogList.
                try { id = Convert.ToInt32(httpGetParam(_params, "id")); }
                catch { id = -1; }

                XDocument doc = new XDocument();
                XElement root = new XElement("records");
                doc.Add(root);

                // LogList is locked for the whole scan, so other code that locks LogList cannot
                // change it while it is indexed by position. The finally releases the lock even
                // when building an element throws.
                Monitor.Enter(LogList);
                try
                {
                    if (id == -1)
                    {
                        // Records are taken in list order from index 0 until reccount have been
                        // emitted or the list ends.
                        for (int i = 0; i < LogList.Count; i++)
                        {
                            // Each entry is cast to LogData. An entry of another type throws
                            // InvalidCastException, which reaches the outer catch after the
                            // finally has released the lock.
                            rec = (LogData)LogList[i];

                            XElement xRec = new XElement("rec");
                            xRec.Add(new XAttribute("id", rec.id));
                            xRec.Add(new XAttribute("parttype", rec.parttype));
                            xRec.Add(new XAttribute("messtype", rec.messtype));
                            xRec.Add(new XAttribute("channel", rec.channel));
                            xRec.Add(new XAttribute("messdt", rec.messdt));
                            xRec.Add(new XAttribute("mess", rec.mess));
                            root.Add(xRec);

                            recnum++;
                            if (recnum >= reccount) break;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < LogList.Count; i++)
                        {
                            rec = (LogData)LogList[i];
                            // The filter keeps ids at or above the requested one and does not rely
                            // on LogList being sorted. Every entry is tested until reccount
                            // matches are found.
                            if (rec.id >= id)
                            {
                                XElement xRec = new XElement("rec");
                                xRec.Add(new XAttribute("id", rec.id));
                                xRec.Add(new XAttribute("parttype", rec.parttype));
                                xRec.Add(new XAttribute("messtype", rec.messtype));
                                xRec.Add(new XAttribute("channel", rec.channel));
                                xRec.Add(new XAttribute("messdt", rec.messdt));
                                xRec.Add(new XAttribute("mess", rec.mess));
                                root.Add(xRec);

                                recnum++;
                                if (recnum >= reccount) break;
                            }

                        }
                    }
                }
                finally
                {
                    Monitor.Exit(LogList);
                }

                // The reply is sent after the finally has run, so sending does not hold the
                // LogList lock.
                httpSendXML(_client, 200, doc.ToString());
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdxmlGetLog_error + ": " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdxmlGetLog error: " + e.Message);
            }
        }

        //Запрос журнала активности сервака
        public void httpcmdGetLog(TcpClient _client, string _params)
        {
            // HTML counterpart of httpcmdxmlGetLog with the same count and id handling. Rows are
            // appended to s while the lock is held.
            LogData rec;
            int id;
            string s = "";
            int reccount = 0;
            int recnum = 0;
            try
            {
                if (LogList == null)
                {
                    httpSendError(_client, logListMaxRecs, "LogList not Init");
                }

                try { reccount = Convert.ToInt32(httpGetParam(_params, "count")); }
                catch { reccount = httpLogRecsCountDefault; }

                try { id = Convert.ToInt32(httpGetParam(_params, "id")); }
                catch { id = -1; }

                Monitor.Enter(LogList);
                try
                {
                    // The caption and column headings are Russian literals. Their order matches
                    // the six cells appended for each record below.
                    s = "<table border=3> <caption>" + "Журнал лога" + "</caption>" + " <tr><td>" + "Код" + "</td><td>" + "Раздел" + "</td><td>" + "Тип" + "</td><td>" + "Канал" + "</td><td>" + "Время" + "</td><td>" + "Сообщение" + "</td></tr>";
                    if (id == -1)
                    {
                        for (int i = 0; i < LogList.Count; i++)
                        {
                            rec = (LogData)LogList[i];
                            // Each record adds one six-cell row in the header's order: id, part,
                            // type, channel, time and message.
                            s = s + "<tr>" +
                                "<td>" + rec.id.ToString() + "</td>" +
                                "<td>" + rec.parttype + "</td>" +
                                "<td>" + rec.messtype + "</td>" +
                                "<td>" + rec.channel + "</td>" +
                                "<td>" + rec.messdt.ToString() + "</td>" +
                                "<td>" + rec.mess + "</td>" +
                                "</tr>";

                            recnum++;
                            if (recnum >= reccount) break;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < LogList.Count; i++)
                        {
                            rec = (LogData)LogList[i];
                            if (rec.id >= id)
                            {
                                s = s + "<tr>" +
                                    "<td>" + rec.id.ToString() + "</td>" +
                                    "<td>" + rec.parttype + "</td>" +
                                    "<td>" + rec.messtype + "</td>" +
                                    "<td>" + rec.channel + "</td>" +
                                    "<td>" + rec.messdt.ToString() + "</td>" +
                                    "<td>" + rec.mess + "</td>" +
                                    "</tr>";

                                recnum++;
                                if (recnum >= reccount) break;
                            }

                        }
                    }
                }
                finally
                {
                    Monitor.Exit(LogList);
                }
                // The closing tag is appended after the lock is released, so the string is
                // complete before httpSend runs.
                s = s + "</table>";

                httpSend(_client, 200, s);
            }
            catch (Exception e)
            {
                // Uses the same resource text as httpcmdxmlGetLog, but with a double colon. The
                // two log lines differ only in that separator, and the reply text names this
                // method.
                toLog(Properties.Resources.httpcmdxmlGetLog_error + ":: " + e.Message, "", "ht", "");
                httpSendError(_client, logListMaxRecs, "httpcmdGetLog error: " + e.Message);
            }
        }

        //Отключение локального клиента
        public void httpcmdKillClient(TcpClient _client, string _params)
        {
            // Drops one local client chosen by its id parameter. There is no exception handling
            // here, so failures from the helpers propagate out of this method.
            string scid = "";
            int i = 0;

            // The id is trimmed before validation, so " ABCD " is accepted as ABCD. Anything not
            // exactly four characters long is rejected with 400 before any lookup.
            scid = httpGetParam(_params, "id").Trim();
            if (scid.Length != 4 || scid == "")
            {
                httpSendError(_client, 400, "Bad param id:" + scid);
                return;
            }

            // findscClientPos maps the id to a slot index, and a negative result is treated as not
            // found and answered with 500.
            i = findscClientPos(scid);
            if (i >= 0)
            {
                // delscClient takes the slot index rather than the id, which is why the lookup
                // must come first.
                delscClient(i);
                httpSend(_client, 200, "Kill ok");
            }
            else
            {
                httpSendError(_client, 500, "No found:" + scid);
            }
        }

        //Запуск сервера
        public void httpcmdSSOn(TcpClient _client)
        {
            // The reply is Ok whenever ssStart returns without throwing. ssStarted is not
            // consulted beforehand.
            ssStart();
            httpSend(_client, 200, "Ok");
        }

        //Остановка сервера
        public void httpcmdSSOff(TcpClient _client)
        {
            // Local clients are removed before ssStop runs, and Ok is sent once both calls return.
            delscClients();
            ssStop();
            httpSend(_client, 200, "Ok");
        }

        //Взятие объекта под охрану
        public void httpcmdGuardOn(TcpClient _client, string _params)
        {
            // id is used as the index into dbElObjectList, and bid is the key text that
            // KeyBIDToArray turns into bytes for the message payload.
            int id;
            string bid = "";
            string locBid;

            string clientIP;
            string clientPort;

            // ar is a 7-byte buffer filled by KeyBIDToArray and then copied into Data from offset
            // 1.
            byte[] ar = new byte[7];

            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
                bid = httpGetParam(_params, "bid");
                // Reading the entry here makes a bad id throw inside this try. An id with no entry
                // is therefore answered with 400 before anything is logged or sent.
                locBid = dbElObjectList[id].elObjectName;
            }
            catch (Exception e)
            {
                httpSendError(_client, 400, "Bad param id:" + e.Message);
                return;
            }
            // The caller's address and port come from the socket's remote endpoint. They appear in
            // both the attempt and success log lines.
            clientIP = ((IPEndPoint)_client.Client.RemoteEndPoint).Address.ToString();
            clientPort = ((IPEndPoint)_client.Client.RemoteEndPoint).Port.ToString();
            // The attempt is logged before the message is built, so the log records attempts even
            // when sending later fails.
            toLog(Properties.Resources.httpToGuardAttemt + " [" + clientIP + ":" + clientPort + "] - "
                + "[" + dbElObjectList[id].elObjectEquCode + ":" + dbElObjectList[id].elObjectTcpCode + "] - " +
                dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");

            ssMessage mess = new ssMessage();
            try
            {
                // initMess prepares the message first, and the fields assigned afterwards override
                // whatever it sets.
                initMess(ref mess);
                mess.answer = 0;
                mess.command = 5;
                // The server's own code is the sender, and the object's tcp and equipment codes
                // are the receiver. Each is stored both as text and as a byte array.
                mess.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                mess.senderTcpCode = SERVER_TCP_CODE;
                mess.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                mess.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                mess.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(mess.recvEquCode, ref mess.recvEquCodeAr);
                // Payload layout: the first eight Data bytes are zeroed and byte 0 is set to 2.
                // That is 3 in httpcmdGuardOff, the only difference between the two messages.
                // Bytes 1 to 7 take the key from the 7-byte ar, and DataLen is 8.
                Array.Clear(mess.Data, 0, 8);
                mess.Data[0] = 2;
                Global.KeyBIDToArray(bid, ref ar);
                Array.Copy(ar, 0, mess.Data, 1, ar.Length);
                mess.DataLen = 8;

                // messToClient reports whether the message was handed on. false is answered with
                // 503, and no success line is logged.
                if (!messToClient(-1, mess))
                {
                    httpSendError(_client, 503, "Not send");
                }
                else
                {
                    // The reply goes out before the success is logged.
                    httpSend(_client, 200, "Send ok");
                    toLog(Properties.Resources.httpToGuardOk + " [" + clientIP + ":" + clientPort + "] - "
                        + "[" + dbElObjectList[id].elObjectEquCode + ":" + dbElObjectList[id].elObjectTcpCode + "] - " +
                        dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");
                }
            }
            catch (Exception e)
            {
                // Failures while building or sending the message are logged and returned to the
                // caller as 500.
                toLog(Properties.Resources.httpcmdOnGuard_error + ": " + e.Message, "",
                    "ht", "");
                httpSendError(_client, 500, "httpcmdOnGuard error: " + e.Message);
            }
        }

        //Снятие объекта с охраны
        public void httpcmdGuardOff(TcpClient _client, string _params)
        {
            // Mirror of httpcmdGuardOn that uses the FromGuard log texts. Parameter checks,
            // logging and message fields follow the same steps.
            int id;
            string bid = "";
            string locBid;

            string clientIP;
            string clientPort;

            byte[] ar = new byte[7];

            try
            {
                id = Convert.ToInt32(httpGetParam(_params, "id"));
                bid = httpGetParam(_params, "bid");
                locBid = dbElObjectList[id].elObjectName;
            }
            catch (Exception e)
            {
                httpSendError(_client, 400, "Bad param id:" + e.Message);
                return;
            }
            clientIP = ((IPEndPoint)_client.Client.RemoteEndPoint).Address.ToString();
            clientPort = ((IPEndPoint)_client.Client.RemoteEndPoint).Port.ToString();
            toLog(Properties.Resources.httpFromGuardAttemt + " [" + clientIP + ":" + clientPort + "] - "
                + "[" + dbElObjectList[id].elObjectEquCode + ":" + dbElObjectList[id].elObjectTcpCode + "] - " +
                dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");

            ssMessage mess = new ssMessage();
            try
            {
                initMess(ref mess);
                mess.answer = 0;
                mess.command = 5;
                mess.senderTcpCodeAr = Global.StringToBytes(SERVER_TCP_CODE);
                mess.senderTcpCode = SERVER_TCP_CODE;
                mess.recvTcpCodeAr = Global.StringToBytes(dbElObjectList[id].elObjectTcpCode);
                mess.recvTcpCode = dbElObjectList[id].elObjectTcpCode;
                mess.recvEquCode = dbElObjectList[id].elObjectEquCode;
                Global.equCodeToArray(mess.recvEquCode, ref mess.recvEquCodeAr);
                Array.Clear(mess.Data, 0, 8);
                // Byte 0 is 3 for this command, against 2 in httpcmdGuardOn. The rest of the
                // payload is built the same way.
                mess.Data[0] = 3;
                Global.KeyBIDToArray(bid, ref ar);
                Array.Copy(ar, 0, mess.Data, 1, ar.Length);
                mess.DataLen = 8;

                if (!messToClient(-1, mess))
                {
                    httpSendError(_client, 503, "Not send");
                }
                else
                {
                    httpSend(_client, 200, "Send ok");
                    toLog(Properties.Resources.httpFromGuardOk + " [" + clientIP + ":" + clientPort + "] - "
                        + "[" + dbElObjectList[id].elObjectEquCode + ":" + dbElObjectList[id].elObjectTcpCode + "] - " +
                        dbElObjectList[id].elObjectName + " (" + dbElObjectList[id].elObjectTypeName + ")", "", "ht", "p");
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdFromGuard_error + ": " + e.Message, "",
                    "ht", "");
                httpSendError(_client, 500, "httpcmdFromGuard error: " + e.Message);
            }
        }

        //Вкл отладочный режим
        public void httpcmdDebugOn(TcpClient _client)
        {
            // enabledDebug is a shared field set here without locking. The reply does not depend
            // on its previous value.
            enabledDebug = true;
            httpSend(_client, 200, "Ok");
        }

        //Выкл отладочный режим
        public void httpcmdDebugOff(TcpClient _client)
        {
            // Clears the same flag that httpcmdDebugOn sets, again answering Ok unconditionally.
            enabledDebug = false;
            httpSend(_client, 200, "Ok");
        }

        /// <summary>
        /// HTML list of peer servers: the same rows as the mssAddressesList table in
        /// httpcmdGetStat, but with Russian headings and no other statistics.
        /// </summary>
        public void httpcmdGetOtherMSS(TcpClient _client)
        {
            try
            {
                string s = "";

                s = "<table border=1> <caption>" + "Список серверов" + "</caption>" + " <tr><td>" + "Адрес" + "</td><td>" + "Порт" + "</td><td>" + "Активен" + "</td></tr>";
                for (int i = 0; i < mssAddressesList.Count(); i++)
                    s = s +
                        "<tr>" +
                        "<td>" + mssAddressesList[i].mssIP + "</td>" +
                        "<td>" + mssAddressesList[i].mssPort + "</td>" +
                        "<td>" + mssAddressesList[i].mssEnabled.ToString() + "</td>" +
                        "</tr>";
                s = s + "</table>";

                httpSend(_client, 200, s);
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdGetOtherMSS_error + ": " + e.Message, "",
                    "ht", "");
                httpSendError(_client, 500, "httpcmdGetOtherMSS error: " + e.Message);
            }
        }

        //Список остальных серверов (xml)
        public void httpcmdxmlGetOtherMSS(TcpClient _client)
        {
            try
            {
                // The root is added to the document first, so doc.Root refers to it when the loop
                // adds each mss element.
                XDocument doc = new XDocument();
                XElement root = new XElement("othermss");
                doc.Add(root);

                for (int i = 0; i < mssAddressesList.Count(); i++)
                {
                    XElement mss = new XElement("mss");
                    mss.Add(new XAttribute("ip", mssAddressesList[i].mssIP));
                    mss.Add(new XAttribute("port", mssAddressesList[i].mssPort));
                    mss.Add(new XAttribute("enabled", mssAddressesList[i].mssEnabled.ToString()));

                    doc.Root.Add(mss);
                }

                // An empty server list yields an empty othermss element rather than an error.
                httpSendXML(_client, 200, doc.ToString());
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.httpcmdGetOtherMSS_error + ":: " + e.Message, "",
                    "ht", "");
                httpSendError(_client, 500, "httpcmdxmlGetOtherMSS error: " + e.Message);
            }
        }

    }
}
