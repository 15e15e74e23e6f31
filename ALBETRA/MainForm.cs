using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using ALBETRA.Properties;
using System.Globalization;
using System.Threading;

namespace ALBETRA
{
  /// <summary>
  /// Main window: the log, the connection to the main database and the menu that opens the
  /// settings dialog.
  /// </summary>
  public class MainForm : System.Windows.Forms.Form
  {
    #region Vars
    private StreamWriter sw;
    public const string APP_TYPE = "5";
    private const byte LOG_MAX_COUNT = 100;
    public static FbConnection fbcon;
    public static CultureInfo ci;
    #endregion

    #region Controls
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem funcsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem paramsToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
    public System.Windows.Forms.ListView lvLog;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    #endregion

    #region Init
    public MainForm()
    {
      // The culture is set before the controls are made, so the Resources strings load in the
      // language chosen in the registry (default ru-RU).
      string _ui_lang = Global.ReadFromReg("Lang", "ru-RU", "");
      ci = new CultureInfo(_ui_lang);
      Thread.CurrentThread.CurrentCulture = ci;
      Thread.CurrentThread.CurrentUICulture = ci;

      InitializeComponent();
      string _logPath = (Application.StartupPath + "\\" + Application.ProductName + ".txt");
      this.Text = Resources.AppFullName;

      //log
      try
      {
        this.sw = new StreamWriter(_logPath, true, Encoding.UTF8);
        this.ToLog(Resources.LogFile + ": " + _logPath, "I");
      }
      catch
      {
        this.ToLog(Resources.ImposibleOpenLogFile + ": " + _logPath, "W");
      }
      this.ToLog(Resources.AppOpen, "WI");

      //Firebird
      FbConnectionStringBuilder _builder = new FbConnectionStringBuilder();
      _builder.UserID = Global.ReadFromReg("dbUser", "SYSDBA", "");
      _builder.Password = Global.ReadPassFromReg(APP_TYPE, "masterkey");
      _builder.Database = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
      _builder.ConnectionTimeout = 2;
      _builder.Dialect = 3;
      _builder.Charset = "WIN1251";
      _builder.Pooling = false;

      // A bad path or a failed open is only logged; fbcon stays closed and the settings dialog
      // then saves without checking the driver codes.
      fbcon = new FbConnection();
      try
      {
        fbcon.ConnectionString = _builder.ToString();
        fbcon.Open();
        this.ToLog(Resources.DBConnected + " (" + fbcon.Database + ")", "WI");
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.DBConnectError + ": " + ex.Message, "E");
      }
    }

    private void InitializeComponent()
    {
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.funcsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Функции");
      this.paramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Параметры...");
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Выход");
      this.lvLog = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.funcsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.paramsToolStripMenuItem, this.toolStripMenuItem1, this.closeToolStripMenuItem});
      this.paramsToolStripMenuItem.Click += new System.EventHandler(this.paramsToolStripMenuItem_Click);
      this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
      this.menuStrip1.Items.Add(this.funcsToolStripMenuItem);
      this.columnHeader1.Text = "Время";
      this.columnHeader1.Width = 140;
      this.columnHeader2.Text = "Сообщение";
      this.columnHeader2.Width = 480;
      this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
      this.lvLog.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvLog.FullRowSelect = true;
      this.lvLog.View = System.Windows.Forms.View.Details;
      this.ClientSize = new System.Drawing.Size(640, 400);
      this.Controls.Add(this.lvLog);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
    }
    #endregion

    #region Specific program functions
    //Show dialog parameters
    private void paramsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      Param f = new Param();
      f.ShowDialog();
    }
    //Close app
    private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      fbcon.Close();
      this.ToLog(Resources.StopDBConnection, "I");
      if (this.sw != null) this.sw.Close();
    }

    public void ToLog(string Mess, string MessType)
    {
      //MessType:
      // E - Error
      // W - Warning
      // WI - highlighted Information
      // other - Information
      try
      {
        this.sw.WriteLine(DateTime.Now.ToString() + " " + Mess);
        this.sw.Flush();
      }
      catch
      {
      }
      //new items order was reversed (first item is a new item)
      ListViewItem lvi = new ListViewItem(DateTime.Now.ToString());
      lvi.SubItems.Add(Mess);
      if (MessType.ToUpper() == "E")
        lvi.BackColor = Color.Pink;
      else if (MessType.ToUpper() == "W")
        lvi.BackColor = Color.LightYellow;
      else if (MessType.ToUpper() == "WI")
        lvi.BackColor = Color.Honeydew;
      lvLog.Items.Insert(0, lvi);

      if (lvLog.Items.Count > LOG_MAX_COUNT)
      {
        lvLog.Items[LOG_MAX_COUNT].Remove();
      }
    }
    #endregion
  }
}
