/*
 * Request handlers for an HTTP service that write replies straight to a TcpClient. Three handlers
 * turn the in-memory dbElObjectList into XML element lists. Two read the LOCAL_ELOG event journal
 * through the Firebird connection fbcon and return it as an HTML table or as XML. Numeric query
 * parameters are read with httpGetParam, and a default is used when conversion throws. Each
 * handler builds its whole reply before a single httpSendXML or httpSend call, and any exception
 * is logged through toLog and answered with httpSendError status 500.
 */
using System;
using System.ServiceProcess;
using System.Net.Sockets;
using System.Management;
using grdlic;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Management.Instrumentation;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;

namespace GalvaTec
{
    public partial class GalvaTec: ServiceBase
    {
        /// <summary>
        /// Sends the full attribute set for elements. The id parameter is used as an index into
        /// dbElObjectList, not matched against the id field. With id = 3, dbElObjectList[3] is the
        /// reference element. An index outside the list throws inside the loop and produces a 500
        /// reply. An empty list never runs the loop, so the reply is just an empty elements root.
        /// </summary>
        public void httpcmdxmlGetElements(TcpClient _client, String _params)
        {
            try
            {
                int _elId;

                try
                {
                    // Any exception from conversion, such as a non-numeric value, falls back to
                    // -1, which means no filter. Passing -1 explicitly has the same effect. Any
                    // other negative value is used as an index and fails.
                    _elId = Convert.ToInt32(httpGetParam(_params, "id"));
                }
                catch
                {
                    _elId = -1;
                }

                XDocument xo = new XDocument();//создаем xml документ
                XElement xle = new XElement("elements");
                xo.Add(xle);

                for (int i = 0; i < dbElObjectList.Count(); i++)
                {
                    // Unfiltered mode adds every element in list order.
                    if (_elId == -1)
                    {
                        XElement xe = new XElement("element");
                        xe.Add(new XAttribute("id", dbElObjectList[i].id));
                        xe.Add(new XAttribute("elObjectName", dbElObjectList[i].elObjectName));
                        xe.Add(new XAttribute("elObjectTypeName", dbElObjectList[i].elObjectTypeName));
                        xe.Add(new XAttribute("elObjectStatusTypeName", dbElObjectList[i].elObjectStatusTypeName));
                        xe.Add(new XAttribute("elObjectTypeNumCode", dbElObjectList[i].elObjectTypeNumCode));
                        xe.Add(new XAttribute("elObjectStatusTypeID", dbElObjectList[i].elObjectStatusTypeID));
                        xe.Add(new XAttribute("elObjectStatusTypeStFlag", dbElObjectList[i].elObjectStatusTypeStFlag));
                        xe.Add(new XAttribute("elObjectSubTypeNumCode", dbElObjectList[i].elObjectSubTypeNumCode));
                        xe.Add(new XAttribute("elObjectSubTypeName", dbElObjectList[i].elObjectSubTypeName));
                        xe.Add(new XAttribute("elObjectBlocked", dbElObjectList[i].elObjectBlocked));
                        // AxxMask is always sent as an empty string so clients always find the
                        // attribute.
                        xe.Add(new XAttribute("AxxMask", ""));
                        xo.Root.Add(xe);
                    }
                    else
                    {
                        // If the reference element's equipment code contains eight zeros anywhere,
                        // it acts as a parent. Elements are kept when getParent of their own code
                        // equals the reference code itself. Otherwise they are kept when both
                        // codes have the same getParent result. Both branches also require an
                        // equal elObjectTcpCode.
                        if (dbElObjectList[_elId].elObjectEquCode.Contains("00000000")) //Поиск зоны по коду ТЛ БСР/МС
                        {
                            if (getParent(dbElObjectList[i].elObjectEquCode) == dbElObjectList[_elId].elObjectEquCode && dbElObjectList[i].elObjectTcpCode == dbElObjectList[_elId].elObjectTcpCode)
                            {
                                XElement xe = new XElement("element");
                                xe.Add(new XAttribute("id", dbElObjectList[i].id));
                                xe.Add(new XAttribute("elObjectName", dbElObjectList[i].elObjectName));
                                xe.Add(new XAttribute("elObjectTypeName", dbElObjectList[i].elObjectTypeName));
                                xe.Add(new XAttribute("elObjectStatusTypeName", dbElObjectList[i].elObjectStatusTypeName));
                                xe.Add(new XAttribute("elObjectTypeNumCode", dbElObjectList[i].elObjectTypeNumCode));
                                xe.Add(new XAttribute("elObjectStatusTypeID", dbElObjectList[i].elObjectStatusTypeID));
                                xe.Add(new XAttribute("elObjectStatusTypeStFlag", dbElObjectList[i].elObjectStatusTypeStFlag));
                                xe.Add(new XAttribute("elObjectSubTypeNumCode", dbElObjectList[i].elObjectSubTypeNumCode));
                                xe.Add(new XAttribute("elObjectSubTypeName", dbElObjectList[i].elObjectSubTypeName));
                                xe.Add(new XAttribute("elObjectBlocked", dbElObjectList[i].elObjectBlocked));
                                xe.Add(new XAttribute("AxxMask", ""));
                                xo.Root.Add(xe);
                            }
                        }
                        else if (getParent(dbElObjectList[i].elObjectEquCode) == getParent(dbElObjectList[_elId].elObjectEquCode) && dbElObjectList[i].elObjectTcpCode == dbElObjectList[_elId].elObjectTcpCode)
                        {
                            XElement xe = new XElement("element");
                            xe.Add(new XAttribute("id", dbElObjectList[i].id));
                            xe.Add(new XAttribute("elObjectName", dbElObjectList[i].elObjectName));
                            xe.Add(new XAttribute("elObjectTypeName", dbElObjectList[i].elObjectTypeName));
                            xe.Add(new XAttribute("elObjectStatusTypeName", dbElObjectList[i].elObjectStatusTypeName));
                            xe.Add(new XAttribute("elObjectTypeNumCode", dbElObjectList[i].elObjectTypeNumCode));
                            xe.Add(new XAttribute("elObjectStatusTypeID", dbElObjectList[i].elObjectStatusTypeID));
                            xe.Add(new XAttribute("elObjectStatusTypeStFlag", dbElObjectList[i].elObjectStatusTypeStFlag));
                            xe.Add(new XAttribute("elObjectSubTypeNumCode", dbElObjectList[i].elObjectSubTypeNumCode));
                            xe.Add(new XAttribute("elObjectSubTypeName", dbElObjectList[i].elObjectSubTypeName));
                            xe.Add(new XAttribute("elObjectBlocked", dbElObjectList[i].elObjectBlocked));
                            xe.Add(new XAttribute("AxxMask", ""));
                            xo.Root.Add(xe);
                        }
                    }
                }

                // The reply is sent only after the loop ends. An exception part way through sends
                // just the error, never a partial list.
                httpSendXML(_client, 200, xo.ToString());

            }
            catch (Exception ex)
            {
                // The log entry uses a resource text, while the 500 body carries the raw exception
                // message.
                toLog(Properties.Resources.httpcmdGetElements_error + ":: " + ex.Message, "", "ht", ""); httpSendError(_client, 500, "httpcmdxmlGetElements error: " + ex.Message);
            }

        }

        /// <summary>
        /// Uses the same id-as-index selection as httpcmdxmlGetElements but emits compact "e"
        /// nodes. f1 is the status type ID, f2 is the blocked flag and f3 is always empty. Clients
        /// must rely on this attribute order and meaning, because the names carry none.
        /// </summary>
        public void httpcmdxmlGetElementsShort(TcpClient _client, String _params)
        {
            try
            {
                int _elId;

                try
                {
                    // Same fallback as the full variant: a conversion exception gives -1 and lists
                    // every element.
                    _elId = Convert.ToInt32(httpGetParam(_params, "id"));
                }
                catch
                {
                    _elId = -1;
                }

                XDocument xo = new XDocument();//создаем xml документ
                XElement xle = new XElement("elements");
                xo.Add(xle);

                for (int i = 0; i < dbElObjectList.Count; i++)
                {
                    if (_elId == -1)
                    {
                        XElement xe = new XElement("e");
                        xe.Add(new XAttribute("id", dbElObjectList[i].id));
                        xe.Add(new XAttribute("f1", dbElObjectList[i].elObjectStatusTypeID));
                        xe.Add(new XAttribute("f2", dbElObjectList[i].elObjectBlocked));
                        xe.Add(new XAttribute("f3", ""));
                        xo.Root.Add(xe);
                    }
                    else
                    {
                        // Same parent-or-sibling rule as the full variant. Keep the two in step
                        // when changing either one.
                        if (dbElObjectList[_elId].elObjectEquCode.Contains("00000000")) //Поиск зоны по коду ТЛ БСР/МС
                        {
                            if (getParent(dbElObjectList[i].elObjectEquCode) == dbElObjectList[_elId].elObjectEquCode && dbElObjectList[i].elObjectTcpCode == dbElObjectList[_elId].elObjectTcpCode)
                            {

                                XElement xe = new XElement("e");
                                xe.Add(new XAttribute("id", dbElObjectList[i].id));
                                xe.Add(new XAttribute("f1", dbElObjectList[i].elObjectStatusTypeID));
                                xe.Add(new XAttribute("f2", dbElObjectList[i].elObjectBlocked));
                                xe.Add(new XAttribute("f3", ""));
                                xo.Root.Add(xe);
                            }
                        }
                        else if (getParent(dbElObjectList[i].elObjectEquCode) == getParent(dbElObjectList[_elId].elObjectEquCode) && dbElObjectList[i].elObjectTcpCode == dbElObjectList[_elId].elObjectTcpCode)
                        {
                            XElement xe = new XElement("e");
                            xe.Add(new XAttribute("id", dbElObjectList[i].id));
                            xe.Add(new XAttribute("f1", dbElObjectList[i].elObjectStatusTypeID));
                            xe.Add(new XAttribute("f2", dbElObjectList[i].elObjectBlocked));
                            xe.Add(new XAttribute("f3", ""));
                            xo.Root.Add(xe);

                        }
                    }
                }
                // The error path reuses the httpcmdGetElements resource and message text, so log
                // entries from both handlers look alike.
                httpSendXML(_client, 200, xo.ToString());
            }
            catch (Exception ex) { toLog(Properties.Resources.httpcmdGetElements_error + ":: " + ex.Message, "", "ht", ""); httpSendError(_client, 500, "httpcmdxmlGetElements error: " + ex.Message); }
        }

        /// <summary>
        /// Sends every element with its static reference data and no filtering. f1 is the name, f2
        /// the TCP code, f3 the equipment code, f4 the type num code, f5 the type name, f6
        /// elObjectTypeIsObj, f7 the subtype num code, f8 the subtype name and f9 the type ID. f10
        /// is always empty and f11 is always "0".
        /// </summary>
        public void httpcmdxmlGetElementsRef(TcpClient _client)
        {
            try
            {
                XDocument xo = new XDocument();//создаем xml документ
                XElement xle = new XElement("elements");
                xo.Add(xle);

                for (int i = 0; i < dbElObjectList.Count; i++)
                {
                    XElement xe = new XElement("e");
                    xe.Add(new XAttribute("id", dbElObjectList[i].id));
                    xe.Add(new XAttribute("f1", dbElObjectList[i].elObjectName));
                    xe.Add(new XAttribute("f2", dbElObjectList[i].elObjectTcpCode));
                    xe.Add(new XAttribute("f3", dbElObjectList[i].elObjectEquCode));
                    xe.Add(new XAttribute("f4", dbElObjectList[i].elObjectTypeNumCode));
                    xe.Add(new XAttribute("f5", dbElObjectList[i].elObjectTypeName));
                    xe.Add(new XAttribute("f6", dbElObjectList[i].elObjectTypeIsObj));
                    xe.Add(new XAttribute("f7", dbElObjectList[i].elObjectSubTypeNumCode));
                    xe.Add(new XAttribute("f8", dbElObjectList[i].elObjectSubTypeName));
                    xe.Add(new XAttribute("f9", dbElObjectList[i].elObjectTypeID));
                    xe.Add(new XAttribute("f10", ""));
                    xe.Add(new XAttribute("f11", "0"));
                    xo.Root.Add(xe);

                }
                httpSendXML(_client, 200, xo.ToString());
            }
            catch (Exception ex) { toLog(Properties.Resources.httpcmdGetElementsRef_error + ":: " + ex.Message, "", "ht", ""); httpSendError(_client, 500, "httpcmdxmlGetElementsRef error: " + ex.Message); }
        }

        /// <summary>
        /// Builds an HTML table of the newest journal entries. The count parameter limits the rows,
        /// and httpLogRecsCountDefault is used when conversion throws.
        /// </summary>
        public void httpcmdGetJournal(TcpClient _client, String _params)
        {
            String vHTML = "";
            int vRecCount = 0;
            // vRecCount is parsed as an int before it is concatenated into the SQL text, so only a
            // number reaches the "first" clause.
            try { vRecCount = Convert.ToInt32(httpGetParam(_params, "count")); } catch { vRecCount = httpLogRecsCountDefault; }

            try
            {
                // A closed or broken connection is not reopened here. The caller gets a 500 reply
                // and no query runs.
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    vHTML = "<table border=3> <caption>Журнал событий</caption> <tr><td>Тип события</td><td>Элемент</td><td>Код</td><td>ФИО</td><td>Время</td></tr>";

                    // The rows come back newest first by LOCAL_ELOG_NUM. LEFT JOINs keep journal
                    // rows whose zone, element or person is missing, and those columns read as
                    // empty strings. Under standard SQL concatenation, FIO becomes NULL, and so an
                    // empty string, when any one name part is NULL. Column order: 0 num, 1 type
                    // name, 2 zone name, 3 element name, 4 FIO, 5 send time, 6 zone id, 7 element
                    // id.
                    using (FbCommand vSel = new FbCommand(" select first " + vRecCount.ToString() + " LOCAL_ELOG.LOCAL_ELOG_NUM,           ELOG_TYPE.ELOG_TYPE_NAME,            ZONE.ZONE_NAME,            EL_OBJECT.EL_OBJECT_NAME,            (PERSON.PERSON_SURNAME || ' ' || PERSON.PERSON_FNAME || ' ' || PERSON.PERSON_SNAME) as FIO,            LOCAL_ELOG.ELOG_SEND_TIME,            ZONE.ZONE_ID,        EL_OBJECT.EL_OBJECT_ID   from LOCAL_ELOG LEFT JOIN ELOG_TYPE on LOCAL_ELOG.ELOG_TYPE_ID = ELOG_TYPE.ELOG_TYPE_ID            LEFT JOIN OBJECT on LOCAL_ELOG.OBJECT_ID = OBJECT.OBJECT_ID            LEFT JOIN SECTOR on LOCAL_ELOG.SECTOR_ID = SECTOR.SECTOR_ID            LEFT JOIN ZONE on LOCAL_ELOG.ZONE_ID = ZONE.ZONE_ID            LEFT JOIN EL_OBJECT on LOCAL_ELOG.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID            LEFT JOIN PERSON on LOCAL_ELOG.PERSON_ID = PERSON.PERSON_ID            LEFT JOIN VISITORS on LOCAL_ELOG.VISITOR_ID = VISITORS.VISITOR_ID      where LOCAL_ELOG.LOCAL_ELOG_NUM is not null   order by LOCAL_ELOG_NUM desc ", fbcon))
                    using (FbDataReader rdr = vSel.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // The Element cell joins the zone name and element name strings. The
                            // Code cell passes the joined zone and element id strings to
                            // getElObjectIndex; for example, zone "5" with no element gives "5".
                            // Every cell is HTML-encoded, so characters such as < or & in the data
                            // do not break the table markup.
                            vHTML += "<tr><td>" + System.Net.WebUtility.HtmlEncode(rdr[1].ToString()) + "</td><td>" + System.Net.WebUtility.HtmlEncode(rdr[2].ToString() + rdr[3].ToString()) + "</td><td>" + System.Net.WebUtility.HtmlEncode(getElObjectIndex(rdr[6].ToString() + rdr[7].ToString()).ToString()) + "</td><td>" + System.Net.WebUtility.HtmlEncode(rdr[4].ToString()) + "</td><td>" + System.Net.WebUtility.HtmlEncode(rdr[5].ToString()) + "</td></tr>";
                        }
                        vHTML += "</table>";
                        // The table is sent with httpSend, not httpSendXML, and only after every
                        // row has been read.
                        httpSend(_client, 200, vHTML);
                    }
                }
                else { httpSendError(_client, 500, "Database connection error"); }
            }
            catch (Exception ex) { toLog(Properties.Resources.httpcmdGetJournal_error + ": " + ex.Message, "", "ht", ""); httpSendError(_client, 500, "httpcmdGetJournal error: " + ex.Message); }
        }

        /// <summary>
        /// Returns journal entries as XML. It reads count as in httpcmdGetJournal and adds an
        /// optional lower bound num on LOCAL_ELOG_NUM.
        /// </summary>
        public void httpcmdxmlGetJournal(TcpClient _client, String _params)
        {
            long vRecNum = 0;
            int vRecCount = 0;
            try { vRecCount = Convert.ToInt32(httpGetParam(_params, "count")); } catch { vRecCount = httpLogRecsCountDefault; }
            // A missing, invalid, zero or negative num leaves vRecNum at or below 0, which turns
            // the lower-bound filter off.
            try { vRecNum = Convert.ToInt64(httpGetParam(_params, "num")); } catch { vRecNum = 0; };

            try
            {
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    XDocument xo = new XDocument();//создаем xml документ
                    XElement xle = new XElement("elements");
                    xo.Add(xle);



                    // Extends the HTML query with column 8 LOCAL_ELOG_ID, column 9
                    // ELOG_TYPE_NUMCODE and column 10 ELOG_NOTE. Column 8 is selected but not read
                    // below.
                    using (FbCommand vSel = new FbCommand(" select first " + vRecCount.ToString() + " LOCAL_ELOG.LOCAL_ELOG_NUM,           ELOG_TYPE.ELOG_TYPE_NAME,            ZONE.ZONE_NAME,            EL_OBJECT.EL_OBJECT_NAME,            (PERSON.PERSON_SURNAME || ' ' || PERSON.PERSON_FNAME || ' ' || PERSON.PERSON_SNAME) as FIO,            LOCAL_ELOG.ELOG_SEND_TIME,            ZONE.ZONE_ID,        EL_OBJECT.EL_OBJECT_ID,        LOCAL_ELOG.LOCAL_ELOG_ID,        ELOG_TYPE.ELOG_TYPE_NUMCODE,        LOCAL_ELOG.ELOG_NOTE   from LOCAL_ELOG LEFT JOIN ELOG_TYPE on LOCAL_ELOG.ELOG_TYPE_ID = ELOG_TYPE.ELOG_TYPE_ID            LEFT JOIN OBJECT on LOCAL_ELOG.OBJECT_ID = OBJECT.OBJECT_ID            LEFT JOIN SECTOR on LOCAL_ELOG.SECTOR_ID = SECTOR.SECTOR_ID            LEFT JOIN ZONE on LOCAL_ELOG.ZONE_ID = ZONE.ZONE_ID            LEFT JOIN EL_OBJECT on LOCAL_ELOG.EL_OBJECT_ID = EL_OBJECT.EL_OBJECT_ID            LEFT JOIN PERSON on LOCAL_ELOG.PERSON_ID = PERSON.PERSON_ID            LEFT JOIN VISITORS on LOCAL_ELOG.VISITOR_ID = VISITORS.VISITOR_ID      where LOCAL_ELOG.LOCAL_ELOG_NUM is not null   order by LOCAL_ELOG_NUM desc ", fbcon))
                    using (FbDataReader rdr = vSel.ExecuteReader())
                    {

                        while (rdr.Read())
                        {
                            // The num filter runs after SQL has already taken the newest count
                            // rows. With count 50, num 1000 and a newest entry numbered 1020, at
                            // most the entries numbered 1020 down to 1000 are returned. The other
                            // rows of the 50 are dropped, so the reply may hold fewer than count
                            // rows.
                            if (vRecNum > 0)
                            {
                                // The WHERE clause excludes NULL numbers, so rdr[0] always has a
                                // value to convert.
                                if (vRecNum <= Convert.ToInt64(rdr[0].ToString()))
                                {
                                    XElement xe = new XElement("element");
                                    xe.Add(new XAttribute("ElogTypeName", rdr[1].ToString()));
                                    xe.Add(new XAttribute("ElementName", rdr[2].ToString() + rdr[3].ToString()));
                                    // ElementCode is built the same way as the Code column of the
                                    // HTML journal.
                                    xe.Add(new XAttribute("ElementCode", getElObjectIndex(rdr[6].ToString() + rdr[7].ToString())));
                                    xe.Add(new XAttribute("UserNM", rdr[4].ToString()));
                                    // The send time is turned into a string and parsed back with
                                    // the current culture. The DateTime XAttribute then writes it
                                    // in XML date-time form. A NULL send time gives an empty
                                    // string, the parse throws, and the whole request fails with
                                    // 500.
                                    xe.Add(new XAttribute("MessTime", Convert.ToDateTime(rdr[5].ToString())));
                                    xe.Add(new XAttribute("LocalElogNum", rdr[0].ToString()));
                                    xe.Add(new XAttribute("ElogTypeNum", rdr[9].ToString()));
                                    xe.Add(new XAttribute("ElogNote", rdr[10].ToString()));

                                    // ElementId prefers the element id, falls back to the zone id,
                                    // and is empty when both are NULL. These lookups use column
                                    // names; the other attributes use indexes.
                                    if (rdr["EL_OBJECT_ID"].ToString() != "") { xe.Add(new XAttribute("ElementId", getElObjectIndex(rdr["EL_OBJECT_ID"].ToString()).ToString())); }
                                    else
                                    {
                                        if (rdr["ZONE_ID"].ToString() != "") { xe.Add(new XAttribute("ElementId", getElObjectIndex(rdr["ZONE_ID"].ToString()).ToString())); }
                                        else { xe.Add(new XAttribute("ElementId", "")); }
                                    }
                                    // Only rows that pass the num bound are added here.
                                    xo.Root.Add(xe);
                                }
                            }
                            else
                            {
                                // This unfiltered branch builds the same attributes as the
                                // filtered branch above. Edit both together so the XML stays
                                // identical.
                                XElement xe = new XElement("element");
                                xe.Add(new XAttribute("ElogTypeName", rdr[1].ToString()));
                                xe.Add(new XAttribute("ElementName", rdr[2].ToString() + rdr[3].ToString()));
                                xe.Add(new XAttribute("ElementCode", getElObjectIndex(rdr[6].ToString() + rdr[7].ToString())));
                                xe.Add(new XAttribute("UserNM", rdr[4].ToString()));
                                xe.Add(new XAttribute("MessTime", Convert.ToDateTime(rdr[5].ToString())));
                                xe.Add(new XAttribute("LocalElogNum", rdr[0].ToString()));
                                xe.Add(new XAttribute("ElogTypeNum", rdr[9].ToString()));
                                xe.Add(new XAttribute("ElogNote", rdr[10].ToString()));

                                if (rdr["EL_OBJECT_ID"].ToString() != "") { xe.Add(new XAttribute("ElementId", getElObjectIndex(rdr["EL_OBJECT_ID"].ToString()).ToString())); }
                                else
                                {
                                    if (rdr["ZONE_ID"].ToString() != "") { xe.Add(new XAttribute("ElementId", getElObjectIndex(rdr["ZONE_ID"].ToString()).ToString())); }
                                    else { xe.Add(new XAttribute("ElementId", "")); }
                                }
                                xo.Root.Add(xe);
                            }
                        }
                        // Sent once, after the reader has been read to its end.
                        httpSendXML(_client, 200, xo.ToString());
                    }
                }
                else { httpSendError(_client, 500, "Database connection error"); }
            }
            catch (Exception ex)
            {
                // Logged first, so the failure is recorded even if sending the error reply also
                // fails.
                toLog(Properties.Resources.httpcmdGetJournal_error + ":: " + ex.Message, "", "ht", "");
                httpSendError(_client, 500, "httpcmdxmlGetJournal error: " + ex.Message);
            }
        }
    }
}
