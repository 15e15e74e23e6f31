using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using System.Threading;


namespace UDB
{
    public partial class MainForm : Form
    {
        // ========================================
        private const int LOG_MAX_COUNT = 2000;
        private const int MIN_DB_VERSION = 2000;
        public static FbConnection fbcon;
        public static System.Globalization.CultureInfo ci;
        
        
        // ========================================

        private readonly StreamWriter sw;
        private const byte APP_TYPE = 5;
        // Количество ошибок в ходе обновления БД
        private int ErrorCount = 0;
        
        public MainForm()
        {
            // The culture must be set before InitializeComponent so that localized resources load
            // in the chosen language.
            String Lang = Global.ReadFromReg("Lang", "ru-RU", "");
            ci = new System.Globalization.CultureInfo(Lang);
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            
            // Turns off the check against touching controls from other threads.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();

            // логирование
            String LogFileName = Application.StartupPath + "\\" + Application.ProductName + ".txt";
            this.Text = Properties.Resources.AppFullName;
            try
            {
                sw = new StreamWriter(LogFileName, true, Encoding.UTF8);
                ToLog(Properties.Resources.LogFile + ": " + LogFileName, "I", true, true);
            }
            catch
            {
                ToLog(Properties.Resources.ImposibleOpenLogFile + ": " + LogFileName, "W", false, true);
            }
            ToLog(Properties.Resources.AppOpen, "WI", true, true);

        }

        // процедура вывода лога
        public void ToLog(String Mess, String MessType, Boolean _Sep, Boolean _show)
        {
            // An empty message becomes a single space.
            if (Mess == "") Mess = " ";
            // Each file write swallows its exceptions, because sw stays null when the log file
            // could not be opened. The on-screen log still works.
            if (_Sep) try { sw.WriteLine("==============================================================================="); }
                catch {}
            try { sw.WriteLine(DateTime.Now.ToString() + " " + Mess); }
                catch { }
            if (_Sep) try { sw.WriteLine("==============================================================================="); }
                catch { }
            // определяем тип сообщения

            if (_show)
            {
                int IM;
                // Comparison ignores case. The result is the index into ilLog: 0 plain, 1 info, 2
                // warning, 3 error.
                if (MessType.ToUpper() == "E") IM = 3; else
                if (MessType.ToUpper() == "W") IM = 2; else
                if (MessType.ToUpper() == "WI") IM = 1; else IM = 0;

                ListViewItem NewItem = new ListViewItem();
                lvLog.Items.Insert(0, NewItem);
                NewItem.Text = DateTime.Now.ToString();
                NewItem.SubItems.Add(Mess);
                NewItem.ImageIndex = IM;
                // специально окрашиваем сообщения
                if (IM == 1)
                {
                    lvLog.Items[0].BackColor = Color.Honeydew; 
                } else if (IM == 2)
                {
                    lvLog.Items[0].BackColor = Color.LightYellow;
                } else if (IM == 3)
                {
                    lvLog.Items[0].BackColor = Color.Pink;
                    // Only shown messages of type E count. Statement failures in execSQLFile are
                    // logged as "w" without showing, so they never raise this count.
                    ErrorCount = ErrorCount + 1;
                }

                // New items go in at index 0, so this index is always the oldest one. One removal
                // per insert keeps the list at LOG_MAX_COUNT items.
                if (lvLog.Items.Count > LOG_MAX_COUNT)
                {
                    lvLog.Items[LOG_MAX_COUNT].Remove();
                }
            }
        }

        // процедура при закрытии формы
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings and layout are saved before the disconnect. The close message is logged
            // before the log file is closed.
            saveAppSettings();
            Global.SaveFormSize(this);
            Global.SaveListViewSize(this, lvLog);
            dbDisconnect();
            ToLog(Properties.Resources.AppClosed, "I", true, true);
            if (sw != null) sw.Close();
        }

        // обработчик нажатия кнопки обновления
        private void bbExec_Click(object sender, EventArgs e)
        {
            String CurVer = "";
            String NewVer = "";
            Int64 DBVer = 0;
            
            // Stores the typed password, so the connection opened next can read it back.
            saveAppSettings();
            ErrorCount = 0;
            try
            {
                if (MessageBox.Show(Properties.Resources.UpdateWarning, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (dbConnect())
                    {
                        if (getDBVersion(ref CurVer))
                        {
                            ToLog(Properties.Resources.DBVer + ": " + CurVer, "wi", true, true);
                            toolStripProgressBar.Visible = true;

                            // ОСНОВНАЯ ЧАСТЬ
                            // 1. Проверяем версию базы
                            DBVer = Convert.ToInt64(CurVer);
                            // если версия ниже допустимой (более нового обновления нет)
                            if (DBVer < MIN_DB_VERSION)
                            {
                                ToLog(Properties.Resources.VersionError + " - " + MIN_DB_VERSION.ToString(), "e", false, true);
                                return;
                            }
                            // 2. Определяем файл для обновления
                            // 3. Обновляем и возвращаем результат
                             while (execSQLFile(DBVer.ToString() + ".sql"))
                            {
                                DBVer++;
                            }

                            // 4. Получаем обновленную версию
                            if (getDBVersion(ref NewVer))
                                {
                                ToLog(Properties.Resources.DBNewVer + ": " + NewVer, "wi", true, true);
                            } else
                                {
                                ToLog(Properties.Resources.DBVerError, "e", false, true);
                            }
                            // ОСНОВНАЯ ЧАСТЬ
                            ToLog(Properties.Resources.UpdateComplete, "wi", true, true);
                        }
                        else
                        {
                            ToLog(Properties.Resources.DBVerError, "e", false, true);
                        }
                    }
                }
            }

            finally
            {
                toolStripProgressBar.Visible = false;
                dbDisconnect();
                // This also runs when the warning is declined. Nothing is logged as an error then,
                // so the close prompt still appears.
                if (ErrorCount == 0)
                {
                    if (MessageBox.Show(Properties.Resources.UpdateCompleteOKClose, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.Yes)
                {
                        this.Close();
                }
            }
            }
        }


        // выполнение обновления БД из файла
        private bool execSQLFile(String _fileName)
        {
            // This local counter hides the field. It counts failed statements in one file and
            // appears only in that file's summary line.
            Int32 ErrorCount = 0;
            FbCommand upcmd = null;
            try
            {
                // выполняем обновление
                StreamReader sr;

                _fileName = Application.StartupPath + "\\" + _fileName;
                if (File.Exists(_fileName))
                {
                    ToLog(" >>>>>>>>>>>>>>>  " + _fileName + "  <<<<<<<<<<<<<<<", "wi", true, true);
                    sr = File.OpenText(_fileName);
                    FbScript cs = new FbScript(sr.ReadToEnd());
                    cs.Parse();

                    // выполняем команды
                    toolStripProgressBar.Value = 0;
                    // Every statement advances the bar by one, whether or not it fails, so the bar
                    // ends full.
                    toolStripProgressBar.Maximum = cs.Results.Count;
                    foreach (string sql in cs.Results.Select(st => st.Text))
                    {
                        try
                        {
                            ToLog(sql, "i", true, false);
                            // Lets the form repaint and show progress while statements run
                            // synchronously on the UI thread.
                            Application.DoEvents();
                            upcmd = new FbCommand(sql, fbcon);
                            upcmd.ExecuteNonQuery();
                            ToLog(Properties.Resources.ExecOK, "wi", true, false);
                            Application.DoEvents();
                            toolStripProgressBar.Value = toolStripProgressBar.Value + 1;
                        }
                        catch (Exception e)
                        {
                            ToLog(e.Message, "w", true, false);
                            Application.DoEvents();
                            toolStripProgressBar.Value = toolStripProgressBar.Value + 1;
                            ErrorCount = ErrorCount + 1;
                        }
                    }
                    // For example, 12 statements with 2 failures logs ": 12 (2)".
                    ToLog(Properties.Resources.UpdateResult + ": " + cs.Results.Count.ToString() + " (" + ErrorCount.ToString() + ")", "i", true, true);
                    sr.Close();
                    sr.Dispose();
                    return (true);
                }
                else
                {
                    ToLog(Properties.Resources.FilenotExists +": " + _fileName, "wi", true, true);
                    return (false);
                }
            }
            catch(Exception e)
            {
                ToLog(Properties.Resources.ErrorParse + ": " + e.Message, "E", true, true);
                return (false);
            }
            finally
            {
                if (upcmd != null) upcmd.Dispose();
            }            
        }

        // проверка текущей версии
        private Boolean getDBVersion(ref String _ver)
        {
            // No query is tried unless a connection is already open.
            if (fbcon.State != ConnectionState.Open) return (false);
            _ver = "";
            FbCommand cmd = null;
            try
            {
                cmd = new FbCommand(" select max(db_updates.db_updates_ver) as DBCODE from db_updates ", fbcon);
                FbDataReader r = cmd.ExecuteReader();
                try
                {
                    // max() yields one row, so only the first row is read.
                    while (r.Read())
                    {
                        _ver = r.GetString(0);
                        // Used only to reject a non-numeric version. The exception falls to the
                        // catch, which returns false.
                        Convert.ToInt64(_ver);
                        return(true);
                    }
                }
                finally
                {
                    r.Close();
                    r.Dispose();
                }
                return (false);
            }
            catch
            {
                _ver = "";
                return (false);
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
        }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        private void MainForm_Shown(object sender, EventArgs e)
        {
            toolStripProgressBar.Visible = false;
            loadAppSettings();
            Global.LoadFormSize(this);
            Global.LoadListViewSize(this, lvLog);
            this.BringToFront();
        }

        /// <summary>
        /// Connects, reports the version and disconnects, without running any scripts.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            String CurVer = "";
            saveAppSettings();
            try
            {
                if (dbConnect())
                {
                    if (getDBVersion(ref CurVer))
                    {
                        ToLog(Properties.Resources.DBVer + ": " + CurVer, "wi", true, true);

                    } else
                    {
                        ToLog(Properties.Resources.DBVerError, "e", false, true);
                    }
                }
            }


            finally
            {
                dbDisconnect();
            }
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            if (openFileDialogDB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtDBPath.Text = openFileDialogDB.FileName;
            }
        }

        private Boolean dbConnect()
        {
            try
            {
                FbConnectionStringBuilder cStr = new FbConnectionStringBuilder();


                // Any earlier connection is closed before it is replaced.
                if (fbcon != null)
                    if (fbcon.State == ConnectionState.Open)
                    {
                        fbcon.Close();
                        ToLog(Properties.Resources.DBDisconnected + ": " + fbcon.Database, "i", true, true);
                    }
                cStr.UserID = txtDBUser.Text;
                // The password comes from the registry, not from the text box. saveAppSettings has
                // to run first, as it does in both button handlers.
                cStr.Password = Global.ReadPassFromReg(APP_TYPE.ToString());
                cStr.Database = txtDBPath.Text;
                // In seconds, so an unreachable server fails quickly.
                cStr.ConnectionTimeout = 2;

                cStr.ServerType = FbServerType.Default;

                cStr.ConnectionLifeTime = 0;
                cStr.Dialect = 3;
                cStr.Charset = "WIN1251";
                // With pooling off, Close really ends the server connection.
                cStr.Pooling = false;
                cStr.MinPoolSize = 0;
                cStr.MaxPoolSize = 100;
                cStr.PacketSize = 8192;

                fbcon = new FirebirdSql.Data.FirebirdClient.FbConnection(cStr.ToString());
                fbcon.Open();

                if (fbcon.State == ConnectionState.Open)
                {
                    ToLog(Properties.Resources.DBConnected + ": " + fbcon.Database, "i", true, true);
                    return (true);
                }
                else
                {
                    ToLog(Properties.Resources.DBConnectError, "e", false, true);
                    return (false);
                }
            }
            catch (Exception e)
            {
                ToLog(Properties.Resources.DBConnectError + ": " + e.Message, "e", false, true);
                return (false);                
            }
        }

        private void dbDisconnect()
        {
            // Dispose happens only for a connection that is still open.
            if (fbcon != null)
                if (fbcon.State == ConnectionState.Open)
                {
                    fbcon.Close();
                    ToLog(Properties.Resources.DBDisconnected + ": " + fbcon.Database, "i", true, true);
                    fbcon.Dispose();
                }
        }

        // procedure saveAppSettings
        private void saveAppSettings()
        {

            // Пишем пароль
            if (txtDBPass.Text.Length > 0) Global.WritePassToReg(txtDBPass.Text, get_APP_TYPE() );

            Global.WriteToReg( "dbUser", txtDBUser.Text, "");
            Global.WriteToReg("dbPath", txtDBPath.Text, "");
            // The language chosen here only takes effect at the next start, since the culture is
            // set in the constructor.
            Global.WriteToReg("Lang", cbLang.Text, "");
        }

        // procedure loadAppSettings
        private void loadAppSettings()
        {
            txtDBUser.Text = Global.ReadFromReg("dbUser", "SYSDBA", "");
            txtDBPath.Text = Global.ReadFromReg("dbPath", @"c:\Program files\taltelix\soldanor.fdb", "");
            cbLang.Text = Global.ReadFromReg("Lang", "ru-RU", "");

        }

        /// <summary>
        /// Gives the same registry key that dbConnect builds from APP_TYPE, so the password is
        /// written and read under one key.
        /// </summary>
        public static String get_APP_TYPE()
        {
            return APP_TYPE.ToString();
        }


    }
}
