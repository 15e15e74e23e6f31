/*
 * Shows the attributes of a licence-key XML document as rows of a two-column list view and can
 * ping a licence server over TCP. EditFormShow stores the document and opens the form modally; the
 * Shown handler restores list-view sizes through Global and then calls procStat, which turns each
 * attribute into a row with a resource caption and a formatted value. Selecting a row makes
 * showSettingsHint look up a description by the row's Name. The ping button calls licPingLicense
 * up to three times, moving to the next port after each failure, and shows the text left by the
 * last attempt; closing the form saves the list-view sizes.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;


namespace IXTALIAGuard
{
    public partial class fLicence : Form
    {
        /// <summary>
        /// Set by EditFormShow and read by procStat from the Shown handler; if the form is shown
        /// without EditFormShow this stays null, procStat throws, and its catch shows the error in
        /// a message box.
        /// </summary>
        XDocument inxmldoc;
        /// <summary>
        /// Makes only the first row added by procStat get selected automatically; it is never
        /// reset, so it works once per form instance.
        /// </summary>
        private bool selectFirstsettingsRec = false;
        /// <summary>
        /// Supplies tcpTimeOut, used by licPingLicense as the connect wait and as the send and
        /// receive timeouts in milliseconds.
        /// </summary>
        vmParam vmParam;

        /// <summary>
        /// Инициализация объекта
        /// </summary>
        public fLicence(vmParam _prm)
        {
            this.vmParam = _prm;
            InitializeComponent();
        }

        /// <summary>
        /// Закрыть окно просмотра информации о ключе
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Показать окно просмотра информации о ключе
        /// </summary>
        public void EditFormShow(XDocument _inxmldoc)
        {
            // Must come before ShowDialog, because Shown fires inside ShowDialog and procStat
            // reads this field then.
            this.inxmldoc = _inxmldoc;
            ShowDialog();
        }

        /// <summary>
        /// Сохранение размеров ЛистБокса при закрытии окна
        /// </summary>
        private void fLicence_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pairs with LoadListViewSize in the Shown handler so column and list sizes carry over
            // to the next opening.
            Global.SaveListViewSize(this, lvSettings);
        }

        /// <summary>
        /// Загрузка размеров ЛистБокса при показе окна
        /// </summary>
        private void fLicence_Shown(object sender, EventArgs e)
        {
            Global.LoadListViewSize(this, lvSettings);

            // Runs after the sizes are restored, so rows are added to the list in its final
            // layout.
            procStat(this.inxmldoc);
        }

        /// <summary>
        /// Вывод подсказки по выделенному параметру
        /// </summary>
        private void lvSettings_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            showSettingsHint();
        }

        /// <summary>
        /// Вывод описания выделенного параметра
        /// </summary>
        private void showSettingsHint()
        {
            // MultiSelect is off, so at most one row is selected; when the selection is cleared
            // the hint keeps its previous text.
            if (lvSettings.SelectedItems.Count > 0)
            {
                // Name holds the XML attribute name set in procStat, and lower-casing makes the
                // match case-insensitive; attributes that get a caption in procStat but have no
                // case here, such as the TVPB and memo ones, show "-".
                switch (lvSettings.SelectedItems[0].Name.ToLower())
                {
                    case "licsentinelkey.keypresent":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_keypresent;
                        break;
                    case "licsentinelkey.keydemomode":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_keydemomode;
                        break;
                    case "licsentinelkey.keynumber":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_keynumber;
                        break;
                    case "licsentinelkey.keyfilialnum":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_filialnum;
                        break;
                    case "licsentinelkey.keymask":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_keymask;
                        break;
                    case "licsentinelkey.keyadevicecount":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_1A;
                        break;
                    case "licsentinelkey.keyddevicecount":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_1D;
                        break;
                    case "licsentinelkey.keykdevicecount":
                        textBoxSettingsHint.Text = Properties.Resources.licsentinelkey_1K;
                        break;
                    default:
                        textBoxSettingsHint.Text = "-";
                        break;
                }
            }
        }

        /// <summary>
        /// Обработка результата запроса информации от ядра
        /// </summary>
        private void procStat(XDocument _xmldoc)
        {
            try
            {
                // For an XDocument, Elements() yields only the root element, so rows appear only
                // when the root itself is named licenceKey.
                foreach (XElement tmpelem in _xmldoc.Elements())
                {
                    // The string converts to an XName with no namespace, so the match is exact and
                    // case-sensitive, unlike the lower-cased attribute checks below.
                    if (tmpelem.Name == "licenceKey")
                    {
                        foreach (XAttribute attr in tmpelem.Attributes())
                        {
                            ListViewItem IV = new ListViewItem();
                            lvSettings.Items.Add(IV);

                            // Keeps the attribute name in its original case; showSettingsHint
                            // lower-cases it before matching.
                            IV.Name = attr.Name.ToString();
                            if (attr.Name.ToString().ToLower() == "licsentinelkey.keypresent")
                            {
                                IV.Text = Properties.Resources.licKeyPresent;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keydemomode")
                            {
                                IV.Text = Properties.Resources.licKeyDemoMode;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keynumber")
                            {
                                IV.Text = Properties.Resources.licKeyNumber;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keyfilialnum")
                            {
                                IV.Text = Properties.Resources.licFilialNum;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keymask")
                            {
                                IV.Text = Properties.Resources.licMask;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keyadevicecount")
                            {
                                IV.Text = Properties.Resources.lic1A;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keyddevicecount")
                            {
                                IV.Text = Properties.Resources.lic1D;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keykdevicecount")
                            {
                                IV.Text = Properties.Resources.lic1K;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keytvpb1")
                            {
                                IV.Text = Properties.Resources.licTVPB1;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keytvpb2")
                            {
                                IV.Text = Properties.Resources.licTVPB2;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keytvpb3")
                            {
                                IV.Text = Properties.Resources.licTVPB3;
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keymemo")
                            {
                                IV.Text = Properties.Resources.licMemo;
                            }
                            else
                            {
                                // Attributes without a known caption show their raw XML name.
                                IV.Text = attr.Name.ToString();
                            }

                            if (attr.Name.ToString().ToLower() == "licsentinelkey.keynumber")
                            {
                                // The decimal value becomes hexadecimal padded to at least four
                                // digits, e.g. "255" gives 0x00FF and "4660" gives 0x1234; a
                                // non-numeric value throws, the outer catch ends processing, and
                                // rows already added stay in the list.
                                IV.SubItems.Add("0x" + string.Format("{0:X4}", Convert.ToInt32(attr.Value)));
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keymask")
                            {
                                // Shown in binary without leading zeros, e.g. "10" gives 1010; a
                                // negative number prints all 32 bits of its two's-complement form.
                                IV.SubItems.Add(Convert.ToString(Convert.ToInt32(attr.Value), 2));
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keytvpb1")
                            {
                                IV.SubItems.Add(Convert.ToString(Convert.ToInt32(attr.Value), 2));
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keytvpb2")
                            {
                                IV.SubItems.Add(Convert.ToString(Convert.ToInt32(attr.Value), 2));
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keytvpb3")
                            {
                                IV.SubItems.Add(Convert.ToString(Convert.ToInt32(attr.Value), 2));
                            }
                            else if (attr.Name.ToString().ToLower() == "licsentinelkey.keydemomode")
                            {
                                // Compared as exact strings, so values such as " 1" or "01" fall
                                // through to "?".
                                if (attr.Value == "0")
                                {
                                    IV.SubItems.Add(Properties.Resources.lictypeDemo);
                                }
                                else if (attr.Value == "1")
                                {
                                    IV.SubItems.Add(Properties.Resources.lictypeKey);
                                }
                                else if (attr.Value == "2")
                                {
                                    IV.SubItems.Add(Properties.Resources.lictypeOnline);
                                }
                                else
                                {
                                    IV.SubItems.Add("?");
                                }
                            }
                            else
                            {
                                // Every other attribute, including the device counts, shows its
                                // raw value.
                                IV.SubItems.Add(attr.Value);
                            }
                            // Выделение первой строки ListView
                            if (selectFirstsettingsRec == false)
                            {
                                // Selects the first row and fills the hint box for it, so the
                                // description area is not blank when the form opens.
                                IV.Selected = true;
                                showSettingsHint();
                                selectFirstsettingsRec = true;
                            }
                        }
                    }

                }
            }
            catch (Exception _e)
            {
                MessageBox.Show("procStat error:" + _e.Message);
            }
        }

        /// <summary>
        /// Отправка пинга на сервер лицензий
        /// </summary>
        public bool licPingLicense(string _ip, int _port, ref string _readstr, ref string _readrescode)
        {
            // Created outside the try so the finally block can close it on every path, including
            // the early returns.
            TcpClient tcpClient = new TcpClient();
            string readres = "";
            string ip = "";
            int port = 0;

            try
            {
                ip = _ip;
                port = _port;
                // Used as the request path, giving the request line "GET /Ping HTTP/1.1".
                readres = "Ping";
                // Both outputs are reset first, so each attempt in button2_Click starts from empty
                // text regardless of what an earlier attempt left.
                _readstr = "";
                _readrescode = "";

                tcpClient.ReceiveTimeout = vmParam.tcpTimeOut;
                tcpClient.SendTimeout = vmParam.tcpTimeOut;

                // Для корректной работы параметра ReceiveTimeout использовать асинхронное подключение
                IAsyncResult result = tcpClient.BeginConnect(ip, port, null, null);
                // Waits at most tcpTimeOut milliseconds for the connection; on timeout it returns
                // false and the finally block closes the client.
                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(vmParam.tcpTimeOut)))
                {
                    return false;
                }
                // Throws if the connection was refused or failed, which the catch turns into
                // false.
                tcpClient.EndConnect(result);

                if (tcpClient.Connected)
                {
                    // The request consists of the request line and one blank line only, with no
                    // header fields.
                    string httpRequest = $"GET /{readres} HTTP/1.1\r\n\r\n";
                    byte[] requestBytes = Encoding.UTF8.GetBytes(httpRequest);
                    tcpClient.GetStream().Write(requestBytes, 0, requestBytes.Length);

                    byte[] buffer = new byte[8192]; // Размер буфера для считывания
                    int bytesRead;

                    // Reads until a chunk brings the header terminator into the text or the server
                    // closes the stream; a read longer than ReceiveTimeout throws and the method
                    // returns false.
                    while ((bytesRead = tcpClient.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                    {
                        _readstr += Encoding.UTF8.GetString(buffer, 0, bytesRead);

                        if (_readstr.IndexOf("\r\n\r\n") >= 0) // Проверяем, достигли ли конца заголовков
                        {
                            break;
                        }
                    }

                    // Group 1 takes the status digits after "HTTP/1.1", and group 2 takes
                    // everything after the first two consecutive line-feed characters up to the
                    // end, with Singleline letting the dot span lines.
                    Match match = Regex.Match(_readstr, @"HTTP\/1\.1\s(\d+).*?\n\n(.*?)$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Singleline);
                    if (match.Success)
                    {
                        _readrescode = match.Groups[1].Value;
                        _readstr = match.Groups[2].Value;
                        // A non-200 code still leaves the code and captured body in the ref
                        // outputs while returning false.
                        if (Convert.ToInt32(_readrescode) != 200)
                        {
                            return false;
                        }

                        return true;
                    }
                    else
                    {
                        return false;
                    }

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
            finally
            {
                // Releases the socket whether the method returned normally, early or through the
                // catch.
                tcpClient.Close();
                tcpClient = null;
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
            string ip = "l.licserver.example";
            // Attempts go to ports 10000, 10001 and 10002 in turn.
            int port = 10000;
            string readrescode = "";
            string readstr = "";
            // At most three attempts; the loop stops at the first one that returns true.
            for (int i = 0; i < 3; i++)
            {
                bool v = licPingLicense(ip, port, ref readstr, ref readrescode);
                if (v == true)
                {
                    break;
                }
                else
                {
                    port++;
                }
            }

            // Shows readstr from the last attempt made: the captured body on success, or whatever
            // that failed attempt left, which may be empty.
            MessageBox.Show(readstr);
        }
    }
}
