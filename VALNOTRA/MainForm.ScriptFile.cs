using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using FirebirdSql.Data.FirebirdClient;

namespace VALNOTRA
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        public static string currentDocName = "";
        public static FbConnection fbcon;

        public const byte APP_TYPE = 5;
        private const int MAX_BUFF_LEN = 2048;

        //  Коды журнала (elog_type.elog_type_numcode).
        private const int EV_SCRIPT_START = 901;
        private const int EV_SCRIPT_STOP = 902;
        private const int EV_SCRIPT_EVENT_RUN = 903;
        private const int EV_SCRIPT_CMD_EXECUTED = 904;
        private const int EV_SCRIPT_CMD_EXECUTING_ERROR = 905;
        private const int EV_SCRIPT_ERROR = 906;

        System.Globalization.CultureInfo ci;
        StreamWriter sw;

        bool isDBConection = false;
        bool isRegInSCS = false;
        bool isRuningScript = false;
        bool stopCheck = false;

        int globalErrorsCount = 0;
        int globalWarningsCount = 0;

        int imageIndexCommand = 7;
        int imageIndexDisable = 8;

        TreeNode[] findedNodes = new TreeNode[] { };
        int findedPos = 0;
        string findedText = "";

        public MainForm()
        {
            string _lang = Global.ReadFromReg("Lang", "ru-RU", "");
            ci = new System.Globalization.CultureInfo(_lang);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            // The script thread calls ToLog and runScriptControls, which hand their control changes to the UI thread.
            Control.CheckForIllegalCrossThreadCalls = false;

            InitializeComponent();

            this.Text = Properties.Resources.AppFullName;

            String lf = Application.StartupPath + "\\" + Application.ProductName + ".txt";
            try
            {
                sw = new StreamWriter(lf, true, Encoding.UTF8);
                sw.AutoFlush = true;
                ToLog(Properties.Resources.LogFile + ": " + lf, "I");
            }
            catch
            {
                ToLog(Properties.Resources.ImposibleOpenLogFile + ": " + lf, "W");
            }
            ToLog(Properties.Resources.AppOpen, "WI");

            FbConnectionStringBuilder builder1 = new FbConnectionStringBuilder();
            builder1.UserID = Global.ReadFromReg("dbUser", "SYSDBA", "");
            builder1.Password = Global.ReadPassFromReg(APP_TYPE.ToString(), "masterkey");
            builder1.Database = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
            builder1.ConnectionTimeout = 2;
            builder1.Dialect = 3;
            builder1.Charset = "WIN1251";
            builder1.Pooling = false;
            fbcon = new FbConnection(builder1.ToString());
            try
            {
                fbcon.Open();
                isDBConection = fbcon.State == ConnectionState.Open;
                ToLog(Properties.Resources.DBConnected, "WI");
            }
            catch (Exception e)
            {
                ToLog(Properties.Resources.DBConnectError + ": " + e.Message, "E");
            }

            fillObjectSubType();
            fillStatus();
            fillObjects();

            loadShablons();
            startThreads();

            tPingSocket.Enabled = true;
            tAutoLaunchScript.Enabled = true;
            // A script that starts by itself starts with the window minimised.
            timerMinimize.Enabled = Global.ReadFromReg("ScriptAutoRun", "", "").Trim() != "";
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isRuningScript)
            {
                MessageBox.Show(Properties.Resources.MustStopRunScript, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }
            if (MessageBox.Show(Properties.Resources.QuestionCloseApp, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }
            runScriptThreadStopEvent.Set();
            socketThreadStopEvent.Set();
            dbThreadStopEvent.Set();
            updateThreadStopEvent.Set();
            ToLog(Properties.Resources.AppClosed, "WI");
            try { fbcon.Close(); } catch { }
        }

        public void ToLog(String Mess, String MessType)
        {
            if (Mess == "") Mess = " ";
            try
            {
                if (sw != null) lock (sw) sw.WriteLine(DateTime.Now.ToString() + " " + Mess);
            }
            catch
            {
            }

            // the worker threads log too: the list is changed on the window's thread
            if (lvLog.InvokeRequired)
                lvLog.BeginInvoke(new Action<String, String>(ToLogList), Mess, MessType);
            else
                ToLogList(Mess, MessType);
        }

        void ToLogList(String Mess, String MessType)
        {
            int nIndex = 0;
            if (MessType.ToUpper() == "E") nIndex = 3;
            else if (MessType.ToUpper() == "W") nIndex = 2;
            else if (MessType.ToUpper() == "WI") nIndex = 1;

            if (nIndex == 3) globalErrorsCount++;
            if (nIndex == 2) globalWarningsCount++;

            ListViewItem item1 = new ListViewItem();
            item1.Text = DateTime.Now.ToString();
            item1.SubItems.Add(Mess);
            if (nIndex == 1) item1.BackColor = Color.Honeydew;
            else if (nIndex == 2) item1.BackColor = Color.LightYellow;
            else if (nIndex == 3) item1.BackColor = Color.Pink;
            lvLog.Items.Insert(0, item1);
            if (lvLog.Items.Count > 100) lvLog.Items[100].Remove();

            toolStripStatusLabel1.Text = "E: " + globalErrorsCount.ToString() + "  W: " + globalWarningsCount.ToString();
        }

        XmlNode getXmlNode(XmlDocument xdoc, int _id)
        {
            xdoc.Load(currentDocName);
            return xdoc.SelectSingleNode("//*[@ID='" + _id.ToString() + "']");
        }

        /// <summary>
        /// Атрибут элемента сценария с заданным ID ("" - нет элемента или атрибута)
        /// </summary>
        public string getAttribute(int _id, string _attr)
        {
            try
            {
                XmlNode node = getXmlNode(new XmlDocument(), _id);
                if (node == null || node.Attributes[_attr] == null) return "";
                return node.Attributes[_attr].Value;
            }
            catch (Exception e1)
            {
                ToLog(Properties.Resources.ErrorGetAttribute + ": " + e1.Message, "E");
                return "";
            }
        }

        /// <summary>
        /// Записать атрибут элемента сценария с заданным ID и сохранить файл
        /// </summary>
        public bool setAttribute(int _id, string _attr, string _value)
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                XmlElement node = (XmlElement)getXmlNode(xdoc, _id);
                if (node == null) return false;
                node.SetAttribute(_attr, _value);
                xdoc.Save(currentDocName);
                return true;
            }
            catch (Exception e1)
            {
                ToLog(Properties.Resources.ErrorGetAttribute + ": " + e1.Message, "E");
                return false;
            }
        }

        /// <summary>
        /// Атрибут параметра номер _pos (1, 2, ...) текущего узла сценария
        /// </summary>
        public string getParamAttribute(XPathNodeIterator _node, string _pos, string _attr)
        {
            XPathNodeIterator iter = _node.Current.Select("*[" + Convert.ToInt32(_pos).ToString() + "]");
            if (iter.MoveNext()) return iter.Current.GetAttribute(_attr, "");
            return "";
        }

        public string getParamAttribute(string _nodeID, string _pos, string _attr)
        {
            bool exists = false;
            return getParamAttribute(_nodeID, _pos, _attr, ref exists);
        }

        public string getParamAttribute(string _nodeID, string _pos, string _attr, ref bool _exists)
        {
            _exists = false;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(currentDocName);
                XmlNode node = xdoc.SelectSingleNode("/Scripts/Node[@ID='" + Convert.ToInt32(_nodeID).ToString() + "']/*[" + Convert.ToInt32(_pos).ToString() + "]");
                if (node == null) return "";
                _exists = true;
                if (node.Attributes[_attr] == null) return "";
                return node.Attributes[_attr].Value;
            }
            catch (Exception e1)
            {
                ToLog(Properties.Resources.ErrorGetAttribute + ": " + e1.Message, "E");
                return "";
            }
        }

        int imageIndexOf(XmlNode _node, int _default)
        {
            try { return Convert.ToInt32(_node.Attributes["ImageIndex"].Value); }
            catch { return _default; }
        }

        /// <summary>
        /// Загрузить файл сценария в дерево
        /// </summary>
        public bool loadScriptFile(string _fileName)
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(_fileName);
                tvScript.BeginUpdate();
                tvScript.Nodes.Clear();
                foreach (XmlNode xNode in xdoc.SelectNodes("/Scripts/Node"))
                {
                    TreeNode tNode = new TreeNode(xNode.Attributes["Value"].Value);
                    tNode.Tag = xNode.Attributes["ID"].Value;
                    tNode.ImageIndex = tNode.SelectedImageIndex = imageIndexOf(xNode, 5);
                    foreach (XmlNode xParam in xNode.SelectNodes("*"))
                    {
                        TreeNode tParam = new TreeNode(strSubstring(xParam.Attributes["Name"].Value + ": " + (xParam.Attributes["CaptionValue"] == null ? "" : xParam.Attributes["CaptionValue"].Value)));
                        tParam.Tag = xParam.Attributes["ID"].Value;
                        tParam.ImageIndex = tParam.SelectedImageIndex = imageIndexOf(xParam, 0);
                        tNode.Nodes.Add(tParam);
                    }
                    tvScript.Nodes.Add(tNode);
                }
                tvScript.EndUpdate();
                currentDocName = _fileName;
                findedText = "";
                this.Text = Properties.Resources.AppFullName + " - " + currentDocName;
                return true;
            }
            catch (Exception e1)
            {
                tvScript.EndUpdate();
                ToLog(Properties.Resources.ErrorLoadScriptFile + ": " + _fileName + ": " + e1.Message, "E");
                return false;
            }
        }

        /// <summary>
        /// Перечитать текущий файл сценария, сохранив выбранный элемент
        /// </summary>
        public void refreshScriptFile()
        {
            if (currentDocName == "") return;
            string selID = tvScript.SelectedNode == null ? "" : tvScript.SelectedNode.Tag.ToString();
            bool expanded = tvScript.SelectedNode != null && tvScript.SelectedNode.IsExpanded;
            if (!loadScriptFile(currentDocName)) return;
            if (selID != "" && tvScript.Nodes.Count > 0)
            {
                TreeNode node = Global.SearchNode2(selID, tvScript.Nodes[0]);
                if (node != null)
                {
                    tvScript.SelectedNode = node;
                    if (expanded) node.Expand();
                }
            }
        }

        /// <summary>
        /// Показать заголовок и значение выбранного элемента
        /// </summary>
        public void showPropertyValue()
        {
            if (tvScript.SelectedNode == null)
            {
                lPropertiesCaption.Text = "";
                tbPropertiesValue.Text = "";
                return;
            }
            int id = Convert.ToInt32(tvScript.SelectedNode.Tag);
            if (tvScript.SelectedNode.Level == 0)
            {
                lPropertiesCaption.Text = getAttribute(id, "NodeType") + " #" + id.ToString();
                tbPropertiesValue.Text = getAttribute(id, "Value");
            }
            else
            {
                lPropertiesCaption.Text = getAttribute(id, "Name");
                tbPropertiesValue.Text = strSubstring(getAttribute(id, "CaptionValue"));
            }
        }

        void tvScript_AfterSelect(object sender, TreeViewEventArgs e)
        {
            showPropertyValue();
        }

        void nNewScriptFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "XML (*.xml)|*.xml";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            newScriptFile(dlg.FileName);
        }

        public bool newScriptFile(string _fileName)
        {
            try
            {
                File.WriteAllText(_fileName, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Scripts>\r\n</Scripts>\r\n");
            }
            catch (Exception e1)
            {
                ToLog(Properties.Resources.ErrorCreateFile + ": " + _fileName + ": " + e1.Message, "E");
                return false;
            }
            bool res = loadScriptFile(_fileName);
            showPropertyValue();
            return res;
        }

        void nLoadScriptFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "XML (*.xml)|*.xml";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            loadScriptFile(dlg.FileName);
            showPropertyValue();
        }

        /// <summary>
        /// Заполнить кнопки добавления события и команды из файла шаблонов
        /// </summary>
        void loadShablons()
        {
            string fileName = Application.StartupPath + "\\VALNOTRA_Shablons.xml";
            if (!File.Exists(fileName))
            {
                ToLog(Properties.Resources.VALNOTRA_Shablons_xml, "E");
                return;
            }
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(fileName);
                foreach (XmlNode xNode in xdoc.SelectNodes("/Shablons/Node"))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(xNode.Attributes["Value"].Value);
                    item.Tag = xNode.OuterXml;
                    item.Click += new EventHandler(addNodeToolStripMenuItem_Click);
                    if (xNode.Attributes["NodeType"].Value.ToLower() == "event") toolStripDropDownButtonAddEvent.DropDownItems.Add(item);
                    else toolStripDropDownButtonAddCommand.DropDownItems.Add(item);
                }
            }
            catch (Exception e1)
            {
                ToLog(Properties.Resources.ErrorLoadShablons + ": " + e1.Message, "E");
            }
        }

        void addNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addNodeFromShablon(((ToolStripItem)sender).Tag.ToString());
        }

        /// <summary>
        /// Добавить в конец сценария узел по шаблону с новыми ID
        /// </summary>
        public bool addNodeFromShablon(string _shablon)
        {
            if (currentDocName == "")
            {
                MessageBox.Show(Properties.Resources.ScriptMustBeLoaded, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            bool isEvent = _shablon.Contains("NodeType=\"Event\"");
            int nextID = 0;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(currentDocName);
                try
                {
                    foreach (XmlNode attr in xdoc.SelectNodes("//@ID"))
                        if (Convert.ToInt32(attr.Value) > nextID) nextID = Convert.ToInt32(attr.Value);
                }
                catch (Exception e1)
                {
                    ToLog(Properties.Resources.ErrorGetNextID + ": " + e1.Message, "E");
                    return false;
                }
                XmlDocumentFragment frag = xdoc.CreateDocumentFragment();
                frag.InnerXml = _shablon;
                XmlElement xNode = (XmlElement)frag.FirstChild;
                xNode.SetAttribute("ID", (++nextID).ToString());
                foreach (XmlElement xParam in xNode.SelectNodes("*")) xParam.SetAttribute("ID", (++nextID).ToString());
                xdoc.DocumentElement.AppendChild(xNode);
                xdoc.Save(currentDocName);
            }
            catch (Exception e1)
            {
                ToLog((isEvent ? Properties.Resources.ErrorAddEvent : Properties.Resources.ErrorAddCommand) + ": " + e1.Message, "E");
                return false;
            }
            loadScriptFile(currentDocName);
            tvScript.SelectedNode = tvScript.Nodes[tvScript.Nodes.Count - 1];
            showPropertyValue();
            return true;
        }
    }
}
