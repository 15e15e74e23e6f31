using System;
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

        void startThreads()
        {
        }

        public bool SocketThreadAdd(byte[] _InBuff, int _InBuffLen)
        {
            return false;
        }

        public void SendPingSCS()
        {
        }

        public bool sendST_LOCK_CMD(byte[] _eqCode, byte[] _tcpCode, byte _mode, byte _x)
        {
            return false;
        }

        public bool sendST_DIRECT_CMD(byte[] _eqCode, byte[] _tcpCode, byte _value, byte _x)
        {
            return false;
        }
    }
}
