/*
 * Provides the main window of a server that keeps client records, per-client ordered audio tracks
 * and recorded microphone messages in a Firebird database, and shows each client's last reported
 * status. The constructor sets the UI culture from the registry, opens an appending UTF-8 log file
 * and opens the shared static connection fbcon, which every database method uses. When the form is
 * shown, it restores the saved layout, polls statuses and fills the client tree. Selecting a
 * client loads its tracks, and every add, delete or move rewrites tracks_num from the list order
 * through setTracksPos. A 5-second timer then repeats the status poll, which reads each client's
 * status and resets all of them to STATUS_REQUEST.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;
using FirebirdSql.Data.FirebirdClient;
using MBOXServer.Properties;
using System.Globalization;
using System.Threading;

namespace MBOXServer
{  
	public class MainForm : System.Windows.Forms.Form
	{
    #region Vars
    /// <summary>
    /// Append-mode writer for the text log. It stays null if opening fails, so ToLog's file write
    /// then throws and is silently swallowed.
    /// </summary>
    private StreamWriter sw;
    private const byte APP_TYPE = 5;
    /// <summary>
    /// Upper bound on visible log rows. ToLog removes the row at this index once the list grows
    /// past it, so at most 100 rows remain.
    /// </summary>
    private const byte LOG_MAX_COUNT = 100;
    /// <summary>
    /// Base name of the scratch file that getTrack overwrites for playback; the stored track's
    /// extension is appended to it.
    /// </summary>
    private const string DEF_TRACK_FILE_NM = "track_4playing";
    /// <summary>
    /// Scratch WAV in the startup folder that the record, play and save buttons all share; a
    /// successful save deletes it.
    /// </summary>
    private const string DEF_MIC_FILE_NM = "mic_4rec.wav";
    /// <summary>
    /// Value written to every client row after each poll; a client shows as online on the next poll
    /// only if its status was set back to STATUS_OK in between.
    /// </summary>
    private const short STATUS_REQUEST = 2;
    private const short STATUS_OK = 1;
    /// <summary>
    /// Single shared connection opened once in the constructor. Each handler checks its State
    /// before touching the database rather than reopening it.
    /// </summary>
    public static FbConnection fbcon;
    public static CultureInfo ci;
    #endregion

    #region Controls
    private System.Windows.Forms.ContextMenuStrip pmNotifyIcon;
    private System.Windows.Forms.ToolStripMenuItem RestoreToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem1;
    public System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.ImageList ilLog;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem funcsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem paramsToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
    public System.Windows.Forms.ListView lvLog;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ImageList ilClientsLarge;
    private System.Windows.Forms.TreeView tvClients;
    private System.Windows.Forms.ContextMenuStrip pmClients;
    private System.Windows.Forms.ToolStripMenuItem addClientsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem editClientsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem delClientsToolStripMenuItem;
    private System.Windows.Forms.ListView lvTracks;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label lcurClientNM;
    private System.Windows.Forms.ImageList ilTracks;
    private System.Windows.Forms.ContextMenuStrip pmTracks;
    private System.Windows.Forms.ToolStripMenuItem addTracksToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem delTracksToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem upTrackToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem downTrackToolStripMenuItem;
    /// <summary>
    /// Polling timer with a 5000 ms interval. It is not enabled in the designer and first starts in
    /// fillClients' finally block.
    /// </summary>
    private System.Windows.Forms.Timer tStatusRequest;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button bbMicRec;
    private System.Windows.Forms.Button bbMicPlay;
    private System.Windows.Forms.Button bbMicSave;
    private System.Windows.Forms.Label lMicStatus;
    /// <summary>
    /// One-shot 30000 ms timer that stops an ongoing microphone recording; its tick handler
    /// disables it again.
    /// </summary>
    private System.Windows.Forms.Timer tMicStop;
    private System.Windows.Forms.Button bbMicSaveAll;
    private System.Windows.Forms.Button bbMicRef;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
    private System.Windows.Forms.ToolStripMenuItem playToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
    private System.Windows.Forms.ToolStripMenuItem playOnClientToolStripMenuItem;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel slcurrentAction;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
    public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
    private System.ComponentModel.IContainer components = null;
    #endregion

    #region Init
    public MainForm()
    {
      
      // The language tag comes from the registry value "Lang" and defaults to "ru-RU". It is
      // applied to both culture properties before InitializeComponent, so the localized resources
      // load in that language.
      string _ui_lang = Global.ReadFromReg("Lang", "ru-RU","");
      ci = new CultureInfo(_ui_lang);
      Thread.CurrentThread.CurrentCulture = ci;
      Thread.CurrentThread.CurrentUICulture = ci;
      CheckForIllegalCrossThreadCalls = false;
      // 
      // Configures the Designer controls.
      // 
      InitializeComponent();
      // The log file sits next to the executable and is named after the product, for example
      // "<startup>\MBOX Server.txt" for a product named "MBOX Server".
      string _logPath = (Application.StartupPath + "\\" + Application.ProductName + ".txt");
      //TaskbarNotifier
      this.notifyIcon.Text = Resources.AppFullName;
      //MainForm
      this.Text = Resources.AppFullName;

      //log
      try
      {
        // The true argument appends to an existing log instead of truncating it. Any failure here
        // is caught below, and the form still opens without a file log.
        this.sw = new StreamWriter(_logPath, true, Encoding.UTF8);
        this.ToLog(Resources.LogFile + ": " + _logPath, "I");
      }
      catch
      {
        this.ToLog(Resources.ImposibleOpenLogFile + ": " + _logPath, "W");
      }
      //db connection
      this.ToLog(Resources.AppOpen, "WI");
      //Firebird
      FbConnectionStringBuilder _builder = new FbConnectionStringBuilder();
      // Connection settings come from the registry: the user defaults to SYSDBA and the database
      // path to a fixed .FDB file. The password is read with the APP_TYPE number as its key.
      _builder.UserID = Global.ReadFromReg("dbUser", "SYSDBA", "");
      _builder.Password = Global.ReadPassFromReg(Convert.ToString(APP_TYPE));
      _builder.Database = Global.ReadFromReg("dbPath", @"c:\Program files\taltelix\MBOX.FDB", "");
      // A short 2-second timeout keeps startup from hanging when the server is unreachable. The
      // failure is then logged and the app continues with a closed connection.
      _builder.ConnectionTimeout = 2;
      _builder.ServerType = FbServerType.Default;
      _builder.ConnectionLifeTime = 0;
      _builder.Dialect = 3;
      _builder.Charset = "UTF8";
      // Pooling is off, so Close in FormClosing really closes the physical connection.
      _builder.Pooling = false;
      _builder.MinPoolSize = 0;
      _builder.MaxPoolSize = 100;
      _builder.PacketSize = 8192;

      fbcon = new FbConnection(_builder.ToString());
      try
      {
        // Opening failures are only logged. Every later database method checks fbcon.State first
        // and does nothing while the connection is closed.
        fbcon.Open();
        if (fbcon.State == ConnectionState.Open)
        {
          this.ToLog(Resources.DBConnected + " (" + fbcon.Database + ")", "WI");          
        }
      }
      catch(Exception ex)
      {
        this.ToLog(Resources.DBConnectError + ": " + ex.Message, "E");
      }   
    }

    /// <summary>
    /// Disposes the designer container, which owns the timers, notify icon, image lists and context
    /// menus created with this.components. It does not close fbcon or the log writer; FormClosing
    /// closes both.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-generated layout and event wiring. Note that the Play menu item reuses
    /// lvTracks_DoubleClick, the status timer is created disabled, and openFileDialog allows
    /// multiple selection, which addTracksToolStripMenuItem_Click relies on.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.pmNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.RestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.closeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.ilLog = new System.Windows.Forms.ImageList(this.components);
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.funcsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.paramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.lvLog = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.ilClientsLarge = new System.Windows.Forms.ImageList(this.components);
      this.tvClients = new System.Windows.Forms.TreeView();
      this.pmClients = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.addClientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.delClientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
      this.editClientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.lvTracks = new System.Windows.Forms.ListView();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.pmTracks = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.addTracksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.delTracksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
      this.upTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.downTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
      this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
      this.playOnClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ilTracks = new System.Windows.Forms.ImageList(this.components);
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lcurClientNM = new System.Windows.Forms.Label();
      this.tStatusRequest = new System.Windows.Forms.Timer(this.components);
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.bbMicRef = new System.Windows.Forms.Button();
      this.bbMicSaveAll = new System.Windows.Forms.Button();
      this.lMicStatus = new System.Windows.Forms.Label();
      this.bbMicSave = new System.Windows.Forms.Button();
      this.bbMicPlay = new System.Windows.Forms.Button();
      this.bbMicRec = new System.Windows.Forms.Button();
      this.tMicStop = new System.Windows.Forms.Timer(this.components);
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.slcurrentAction = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.pmNotifyIcon.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.pmClients.SuspendLayout();
      this.pmTracks.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pmNotifyIcon
      // 
      this.pmNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.RestoreToolStripMenuItem,
      this.toolStripMenuItem2,
      this.closeToolStripMenuItem1});
      this.pmNotifyIcon.Name = "pmNotifyIcon";
      resources.ApplyResources(this.pmNotifyIcon, "pmNotifyIcon");
      // 
      // RestoreToolStripMenuItem
      // 
      this.RestoreToolStripMenuItem.Name = "RestoreToolStripMenuItem";
      resources.ApplyResources(this.RestoreToolStripMenuItem, "RestoreToolStripMenuItem");
      this.RestoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
      // 
      // closeToolStripMenuItem1
      // 
      this.closeToolStripMenuItem1.Name = "closeToolStripMenuItem1";
      resources.ApplyResources(this.closeToolStripMenuItem1, "closeToolStripMenuItem1");
      this.closeToolStripMenuItem1.Click += new System.EventHandler(this.closeToolStripMenuItem1_Click);
      // 
      // notifyIcon
      // 
      this.notifyIcon.ContextMenuStrip = this.pmNotifyIcon;
      resources.ApplyResources(this.notifyIcon, "notifyIcon");
      this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
      // 
      // ilLog
      // 
      this.ilLog.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("ilLog.Image0"), (System.Drawing.Image)resources.GetObject("ilLog.Image1"), (System.Drawing.Image)resources.GetObject("ilLog.Image2"), (System.Drawing.Image)resources.GetObject("ilLog.Image3") });
      this.ilLog.TransparentColor = System.Drawing.Color.Transparent;
      this.ilLog.Images.SetKeyName(0, "Chat 2.bmp");
      this.ilLog.Images.SetKeyName(1, "Symbol Idea.bmp");
      this.ilLog.Images.SetKeyName(2, "Symbol Warning .bmp");
      this.ilLog.Images.SetKeyName(3, "Symbol Error.bmp");
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.funcsToolStripMenuItem,
      this.helpToolStripMenuItem});
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Name = "menuStrip1";
      // 
      // funcsToolStripMenuItem
      // 
      this.funcsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.paramsToolStripMenuItem,
      this.toolStripMenuItem1,
      this.closeToolStripMenuItem});
      this.funcsToolStripMenuItem.Name = "funcsToolStripMenuItem";
      resources.ApplyResources(this.funcsToolStripMenuItem, "funcsToolStripMenuItem");
      // 
      // paramsToolStripMenuItem
      // 
      this.paramsToolStripMenuItem.Name = "paramsToolStripMenuItem";
      resources.ApplyResources(this.paramsToolStripMenuItem, "paramsToolStripMenuItem");
      this.paramsToolStripMenuItem.Click += new System.EventHandler(this.paramsToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      // 
      // closeToolStripMenuItem
      // 
      this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
      resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
      this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.aboutToolStripMenuItem});
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // lvLog
      // 
      resources.ApplyResources(this.lvLog, "lvLog");
      this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
      this.columnHeader1,
      this.columnHeader2});
      this.lvLog.FullRowSelect = true;
      this.lvLog.Name = "lvLog";
      this.lvLog.SmallImageList = this.ilLog;
      this.lvLog.UseCompatibleStateImageBehavior = false;
      this.lvLog.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // columnHeader2
      // 
      resources.ApplyResources(this.columnHeader2, "columnHeader2");
      // 
      // ilClientsLarge
      // 
      this.ilClientsLarge.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("ilClientsLarge.Image0"), (System.Drawing.Image)resources.GetObject("ilClientsLarge.Image1") });
      this.ilClientsLarge.TransparentColor = System.Drawing.Color.Transparent;
      this.ilClientsLarge.Images.SetKeyName(0, "monitor_48.png");
      this.ilClientsLarge.Images.SetKeyName(1, "monitor_48.png");
      // 
      // tvClients
      // 
      resources.ApplyResources(this.tvClients, "tvClients");
      this.tvClients.ContextMenuStrip = this.pmClients;
      this.tvClients.ImageList = this.ilClientsLarge;
      this.tvClients.Name = "tvClients";
      this.tvClients.StateImageList = this.ilClientsLarge;
      this.tvClients.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvClients_AfterSelect);
      // 
      // pmClients
      // 
      this.pmClients.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.addClientsToolStripMenuItem,
      this.delClientsToolStripMenuItem,
      this.toolStripMenuItem5,
      this.editClientsToolStripMenuItem});
      this.pmClients.Name = "pmClients";
      resources.ApplyResources(this.pmClients, "pmClients");
      // 
      // addClientsToolStripMenuItem
      // 
      this.addClientsToolStripMenuItem.Name = "addClientsToolStripMenuItem";
      resources.ApplyResources(this.addClientsToolStripMenuItem, "addClientsToolStripMenuItem");
      this.addClientsToolStripMenuItem.Click += new System.EventHandler(this.addClientsToolStripMenuItem_Click);
      // 
      // delClientsToolStripMenuItem
      // 
      this.delClientsToolStripMenuItem.Name = "delClientsToolStripMenuItem";
      resources.ApplyResources(this.delClientsToolStripMenuItem, "delClientsToolStripMenuItem");
      this.delClientsToolStripMenuItem.Click += new System.EventHandler(this.delClientsToolStripMenuItem_Click);
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
      // 
      // editClientsToolStripMenuItem
      // 
      this.editClientsToolStripMenuItem.Name = "editClientsToolStripMenuItem";
      resources.ApplyResources(this.editClientsToolStripMenuItem, "editClientsToolStripMenuItem");
      this.editClientsToolStripMenuItem.Click += new System.EventHandler(this.editClientsToolStripMenuItem_Click);
      // 
      // lvTracks
      // 
      resources.ApplyResources(this.lvTracks, "lvTracks");
      this.lvTracks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
      this.columnHeader3});
      this.lvTracks.ContextMenuStrip = this.pmTracks;
      this.lvTracks.Name = "lvTracks";
      this.lvTracks.SmallImageList = this.ilTracks;
      this.lvTracks.UseCompatibleStateImageBehavior = false;
      this.lvTracks.View = System.Windows.Forms.View.Details;
      this.lvTracks.DoubleClick += new System.EventHandler(this.lvTracks_DoubleClick);
      // 
      // columnHeader3
      // 
      resources.ApplyResources(this.columnHeader3, "columnHeader3");
      // 
      // pmTracks
      // 
      this.pmTracks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.addTracksToolStripMenuItem,
      this.delTracksToolStripMenuItem,
      this.toolStripMenuItem3,
      this.upTrackToolStripMenuItem,
      this.downTrackToolStripMenuItem,
      this.toolStripMenuItem4,
      this.playToolStripMenuItem,
      this.toolStripMenuItem6,
      this.playOnClientToolStripMenuItem});
      this.pmTracks.Name = "pmTracks";
      resources.ApplyResources(this.pmTracks, "pmTracks");
      // 
      // addTracksToolStripMenuItem
      // 
      this.addTracksToolStripMenuItem.Name = "addTracksToolStripMenuItem";
      resources.ApplyResources(this.addTracksToolStripMenuItem, "addTracksToolStripMenuItem");
      this.addTracksToolStripMenuItem.Click += new System.EventHandler(this.addTracksToolStripMenuItem_Click);
      // 
      // delTracksToolStripMenuItem
      // 
      this.delTracksToolStripMenuItem.Name = "delTracksToolStripMenuItem";
      resources.ApplyResources(this.delTracksToolStripMenuItem, "delTracksToolStripMenuItem");
      this.delTracksToolStripMenuItem.Click += new System.EventHandler(this.delTracksToolStripMenuItem_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
      // 
      // upTrackToolStripMenuItem
      // 
      this.upTrackToolStripMenuItem.Name = "upTrackToolStripMenuItem";
      resources.ApplyResources(this.upTrackToolStripMenuItem, "upTrackToolStripMenuItem");
      this.upTrackToolStripMenuItem.Click += new System.EventHandler(this.upTrackToolStripMenuItem_Click);
      // 
      // downTrackToolStripMenuItem
      // 
      this.downTrackToolStripMenuItem.Name = "downTrackToolStripMenuItem";
      resources.ApplyResources(this.downTrackToolStripMenuItem, "downTrackToolStripMenuItem");
      this.downTrackToolStripMenuItem.Click += new System.EventHandler(this.downTrackToolStripMenuItem_Click);
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
      // 
      // playToolStripMenuItem
      // 
      this.playToolStripMenuItem.Name = "playToolStripMenuItem";
      resources.ApplyResources(this.playToolStripMenuItem, "playToolStripMenuItem");
      this.playToolStripMenuItem.Click += new System.EventHandler(this.lvTracks_DoubleClick);
      // 
      // toolStripMenuItem6
      // 
      this.toolStripMenuItem6.Name = "toolStripMenuItem6";
      resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
      // 
      // playOnClientToolStripMenuItem
      // 
      this.playOnClientToolStripMenuItem.Name = "playOnClientToolStripMenuItem";
      resources.ApplyResources(this.playOnClientToolStripMenuItem, "playOnClientToolStripMenuItem");
      this.playOnClientToolStripMenuItem.Click += new System.EventHandler(this.playOnClientToolStripMenuItem_Click);
      // 
      // ilTracks
      // 
      this.ilTracks.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("ilTracks.Image0") });
      this.ilTracks.TransparentColor = System.Drawing.Color.Transparent;
      this.ilTracks.Images.SetKeyName(0, "mp3_16.png");
      // 
      // openFileDialog
      // 
      resources.ApplyResources(this.openFileDialog, "openFileDialog");
      this.openFileDialog.Multiselect = true;
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.lcurClientNM);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // lcurClientNM
      // 
      resources.ApplyResources(this.lcurClientNM, "lcurClientNM");
      this.lcurClientNM.Name = "lcurClientNM";
      // 
      // tStatusRequest
      // 
      this.tStatusRequest.Interval = 5000;
      this.tStatusRequest.Tick += new System.EventHandler(this.tStatusRequest_Tick);
      // 
      // groupBox2
      // 
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Controls.Add(this.bbMicRef);
      this.groupBox2.Controls.Add(this.bbMicSaveAll);
      this.groupBox2.Controls.Add(this.lMicStatus);
      this.groupBox2.Controls.Add(this.bbMicSave);
      this.groupBox2.Controls.Add(this.bbMicPlay);
      this.groupBox2.Controls.Add(this.bbMicRec);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // bbMicRef
      // 
      resources.ApplyResources(this.bbMicRef, "bbMicRef");
      this.bbMicRef.Name = "bbMicRef";
      this.bbMicRef.UseVisualStyleBackColor = true;
      this.bbMicRef.Click += new System.EventHandler(this.bbMicRef_Click);
      // 
      // bbMicSaveAll
      // 
      resources.ApplyResources(this.bbMicSaveAll, "bbMicSaveAll");
      this.bbMicSaveAll.Name = "bbMicSaveAll";
      this.bbMicSaveAll.UseVisualStyleBackColor = true;
      this.bbMicSaveAll.Click += new System.EventHandler(this.bbMicSaveAll_Click);
      // 
      // lMicStatus
      // 
      resources.ApplyResources(this.lMicStatus, "lMicStatus");
      this.lMicStatus.Name = "lMicStatus";
      // 
      // bbMicSave
      // 
      resources.ApplyResources(this.bbMicSave, "bbMicSave");
      this.bbMicSave.Name = "bbMicSave";
      this.bbMicSave.UseVisualStyleBackColor = true;
      this.bbMicSave.Click += new System.EventHandler(this.bbMicSave_Click);
      // 
      // bbMicPlay
      // 
      resources.ApplyResources(this.bbMicPlay, "bbMicPlay");
      this.bbMicPlay.Name = "bbMicPlay";
      this.bbMicPlay.UseVisualStyleBackColor = true;
      this.bbMicPlay.Click += new System.EventHandler(this.bbMicPlay_Click);
      // 
      // bbMicRec
      // 
      resources.ApplyResources(this.bbMicRec, "bbMicRec");
      this.bbMicRec.Name = "bbMicRec";
      this.bbMicRec.UseVisualStyleBackColor = true;
      this.bbMicRec.Click += new System.EventHandler(this.bbMicRec_Click);
      // 
      // tMicStop
      // 
      this.tMicStop.Interval = 30000;
      this.tMicStop.Tick += new System.EventHandler(this.tMicStop_Tick);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.slcurrentAction,
      this.toolStripStatusLabel3,
      this.toolStripProgressBar});
      resources.ApplyResources(this.statusStrip1, "statusStrip1");
      this.statusStrip1.Name = "statusStrip1";
      // 
      // slcurrentAction
      // 
      this.slcurrentAction.Name = "slcurrentAction";
      resources.ApplyResources(this.slcurrentAction, "slcurrentAction");
      // 
      // toolStripStatusLabel3
      // 
      this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
      resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
      this.toolStripStatusLabel3.Spring = true;
      // 
      // toolStripProgressBar
      // 
      this.toolStripProgressBar.Name = "toolStripProgressBar";
      this.toolStripProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
      this.toolStripProgressBar.Step = 1;
      // 
      // MainForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.lvTracks);
      this.Controls.Add(this.tvClients);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.lvLog);
      this.Controls.Add(this.menuStrip1);
      this.Name = "MainForm";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
      this.Shown += new System.EventHandler(this.MainForm_Shown);
      this.Resize += new System.EventHandler(this.MainForm_Resize);
      this.pmNotifyIcon.ResumeLayout(false);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.pmClients.ResumeLayout(false);
      this.pmTracks.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #region Specific program functions

    /// <summary>
    /// Returns the APP_TYPE constant as a decimal string, the same key the constructor passes to
    /// Global.ReadPassFromReg.
    /// </summary>
    public static string get_APP_TYPE()
    {

      return Convert.ToString(APP_TYPE);

    }
    //Show dialog parameters
    private void paramsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      Param f = new Param();
      f.ShowDialog();
    }
    //Show dialog about
    private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      About f = new About();
      f.ShowDialog();
    }
    //Close app
    private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }    
    /// <summary>
    /// Writes a timestamped line to the file log and inserts a row at the top of lvLog. MessType is
    /// compared case-insensitively: "E" maps to icon 3 with a pink row, "W" to 2 with a yellow row,
    /// "WI" to 1 with a green row, and anything else to 0 with no color. Only E and W also raise a
    /// tray balloon.
    /// </summary>
    public void ToLog(string Mess, string MessType)
    {
      //MessType:
      // E - Error
      // W - Warning
      // WI - highlighted Information
      // other - Information
      if (Mess == "") Mess = " ";
      //write to file log
      try
      {
        // A failed write is ignored so that logging can never break the caller. This covers a null
        // writer, and also the closed writer after FormClosing.
        this.sw.WriteLine(DateTime.Now.ToString() + " " + Mess);
      }
      catch
      {
      }
      //convert
      int MT;
      // MT doubles as the index into ilLog, whose images are keyed chat, idea, warning and error
      // in that order.
      if (MessType.ToUpper() == "E")
        MT = 3; //select icon for lvLog 
      else if (MessType.ToUpper() == "W")
        MT = 2;
      else if (MessType.ToUpper() == "WI")
        MT = 1;
      else
        MT = 0;

      if (MT == 3)
      {
        notifyIcon.BalloonTipTitle = "Error";
        notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Error;
        notifyIcon.BalloonTipText = Mess;
        // The 10 ms timeout is passed to ShowBalloonTip as is; the tip text is the same message
        // that goes to the list.
        notifyIcon.ShowBalloonTip(10);
      }
      else if (MT == 2)
      {
        notifyIcon.BalloonTipTitle = "Warning";
        notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
        notifyIcon.BalloonTipText = Mess;
        notifyIcon.ShowBalloonTip(10);
      }

      //MainForm.log
      ListViewItem lvi = new ListViewItem();
      //new items order was reversed (first item is a new item)
      lvLog.Items.Insert(0, lvi);

      lvi.Text = DateTime.Now.ToString();
      lvi.SubItems.Add(Mess);

      // The icon and color are set after the insert, which is why the color is applied through
      // Items[0], the row just added.
      lvi.ImageIndex = MT;
      //Select color
      if (MT == 1)
      {
        lvLog.Items[0].BackColor = Color.Honeydew;
      }
      else if (MT == 2)
      {
        lvLog.Items[0].BackColor = Color.LightYellow;
      }
      else if (MT == 3)
      {
        lvLog.Items[0].BackColor = Color.Pink;
      }

      //counter
      if (lvLog.Items.Count > LOG_MAX_COUNT)
      {
        // With 101 rows, index 100 is the oldest entry, so this drops exactly one row per call and
        // holds the list at LOG_MAX_COUNT.
        lvLog.Items[LOG_MAX_COUNT].Remove();
      }

    }

    /// <summary>
    /// Inserts a file as a new track for client _pid. It takes a fresh key from Global.getNewPKey,
    /// stores the whole file as a blob with only its file name, and appends it after the client's
    /// current highest tracks_num. Errors are logged and reported as false.
    /// </summary>
    public bool addTrack(Int64 _pid, string _fileName)
    {
      Int64 _id = 0;
      FbCommand cmd_track = null;
      try
      {
        if (Global.getNewPKey(fbcon, ref _id))
        {          
          byte[] mediaFile = Global.getFile(_fileName);

          cmd_track = new FbCommand("insert into tracks(tracks_id, clients_id, tracks_nm, track_file, tracks_num) Values(@tracks_id, @clients_id, @tracks_nm, @track_file, @tracks_num)", MainForm.fbcon);
          cmd_track.Parameters.Add("@tracks_id", FbDbType.BigInt).Value = _id;
          cmd_track.Parameters.Add("@clients_id", FbDbType.BigInt).Value = _pid;
          cmd_track.Parameters.Add("@tracks_nm", FbDbType.Text).Value = Path.GetFileName(_fileName);
          cmd_track.Parameters.Add("@track_file", FbDbType.Binary).Value = mediaFile;
          // The number here is provisional. addTracksToolStripMenuItem_Click calls setTracksPos
          // afterwards, which renumbers everything from the list order.
          cmd_track.Parameters.Add("@tracks_num", FbDbType.Integer).Value = getNextTrackNum(_pid);
        }
        
        cmd_track.ExecuteNonQuery();
        return true;
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.Error + ": " + ex.Message, "E");
        return false;
      }
      finally
      {
        if (cmd_track != null) cmd_track.Dispose();
      }
    }
    
    /// <summary>
    /// Returns one more than the client's highest tracks_num; for example, existing numbers 1, 2, 3
    /// give 4. For a client with no tracks, max() returns NULL, GetInt32 throws, and the result is
    /// 0. Any query error also yields 0.
    /// </summary>
    public int getNextTrackNum(Int64 _pid)
    {
      FbCommand cmd = null;
      int _trackNum = 0;
      try
      {
        cmd = new FbCommand("select max(tracks_num) from tracks where clients_id = @clients_id", MainForm.fbcon);
        cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = _pid;
        FbDataReader r = cmd.ExecuteReader();
        try
        {
          if (r.Read())
          {            
            try
            {
              _trackNum = r.GetInt32(0);
              return _trackNum + 1;
            }
            catch
            {
              return 0;
            }
          }
          else
          {            
            return 0;
          }
        }
        finally
        {
          r.Close();
          r.Dispose();
          if (cmd != null) cmd.Dispose();
        }
      }
      catch
      {
        if (cmd != null) cmd.Dispose();
        return 0;
      }
    }

    /// <summary>
    /// Stores a recorded file as a microphone message for one client. The message name is the
    /// current date and time as a string, and the repeat count is always 1. It returns false, after
    /// logging, on any error.
    /// </summary>
    public bool addMic(Int64 _pid, string _fileName)
    {
      Int64 _id = 0;
      FbCommand cmd_mic = null;
      try
      {
        if (Global.getNewPKey(fbcon, ref _id))
        {
          byte[] mediaFile = Global.getFile(_fileName);

          cmd_mic = new FbCommand("insert into mic_mes(mic_mes_id, clients_id, mic_mes_nm, mic_mes_track, mic_mes_repeat) Values(@mic_mes_id, @clients_id, @mic_mes_nm, @mic_mes_track, @mic_mes_repeat)", MainForm.fbcon);
          cmd_mic.Parameters.Add("@mic_mes_id", FbDbType.BigInt).Value = _id;
          cmd_mic.Parameters.Add("@clients_id", FbDbType.BigInt).Value = _pid;
          cmd_mic.Parameters.Add("@mic_mes_nm", FbDbType.Text).Value = Convert.ToString(System.DateTime.Now);
          cmd_mic.Parameters.Add("@mic_mes_track", FbDbType.Binary).Value = mediaFile;
          cmd_mic.Parameters.Add("@mic_mes_repeat", FbDbType.Integer).Value = 1;
        }
        
        cmd_mic.ExecuteNonQuery();
        return true;
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.Error + ": " + ex.Message, "E");
        return false;
      }
      finally
      {
        if (cmd_mic != null) cmd_mic.Dispose();
      }
    }


    /// <summary>
    /// Copies the track's blob into the scratch file named by DEF_TRACK_FILE_NM plus the stored
    /// name's extension, and returns that path through _nm. For example, a stored "intro.mp3"
    /// becomes "&lt;startup&gt;\track_4playing.mp3". It returns false if no row matches or any step
    /// fails.
    /// </summary>
    public bool getTrack(Int64 _id, ref string _nm)
    {
      string _ext = "";
      FbCommand cmd = null;
      try
      {
        cmd = new FbCommand("select tracks.tracks_id, tracks.tracks_nm, track_file from tracks where tracks_id= @tracks_id", MainForm.fbcon);
        cmd.Parameters.Add("@tracks_id", FbDbType.BigInt).Value = _id;
        FbDataReader r = cmd.ExecuteReader();
        try
        {
          if (r.Read())
          {
            Byte[] _bytes = (Byte[])r.GetValue(2);
            _ext = Path.GetExtension(r.GetString(1));
            // Create the track file for playing.
            FileStream fStream = File.Create(Application.StartupPath + "\\" + DEF_TRACK_FILE_NM + _ext);
            // Use a BinaryWriter to write the bytes retrieved from the DB to the track file.
            BinaryWriter binWriter = new BinaryWriter(fStream);
            // The file is rewritten on every call, so only one extracted track exists at a time.
            binWriter.Write(_bytes);
            binWriter.Close();
            _nm = Application.StartupPath + "\\" + DEF_TRACK_FILE_NM + _ext;
            return true;
          }
          else
            return false;
        }
        finally
        {
          r.Close();
          r.Dispose();
        }
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.Error + ": " + ex.Message, "E");
        return false;
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
      }
    }

    /// <summary>
    /// Deletes a single track row by key. The caller refreshes the list and renumbers the remaining
    /// tracks.
    /// </summary>
    public bool delTrack(Int64 _id)
    {
      FbCommand cmd = null;
      try
      {
        cmd = new FbCommand("delete from tracks where tracks_id = @tracks_id", MainForm.fbcon);
        cmd.Parameters.Add("@tracks_id", FbDbType.BigInt).Value = _id;
        cmd.ExecuteNonQuery();
        return true;
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.Error + ": " + ex.Message, "E");
        return false;
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
      }
    }

    /// <summary>
    /// Writes one track's position. setTracksPos calls this once per list row.
    /// </summary>
    public bool setTrackPos(Int64 _id, int _trackPos)
    {
      FbCommand cmd = null;
      try
      {
        cmd = new FbCommand("update tracks set tracks_num = @tracks_num where tracks_id = @tracks_id", MainForm.fbcon);
        cmd.Parameters.Add("@tracks_id", FbDbType.BigInt).Value = _id;
        cmd.Parameters.Add("@tracks_num", FbDbType.Integer).Value = _trackPos;
        cmd.ExecuteNonQuery();
        return true;        
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.Error + ": " + ex.Message, "E");
        return false;
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
      }
    }
    //Request client's statuses
    public bool getClientStatus()
    {
      // Returns without polling while the connection is closed; callers ignore the result.
      if (fbcon.State != ConnectionState.Open) return false;
      string _status;
      FbCommand cmd = null;
      FbCommand cmd_upd = null;
      try
      {
        cmd = new FbCommand("select clients_id, clients_status from clients", MainForm.fbcon);      
        FbDataReader r = cmd.ExecuteReader();
        try
        {
          // Each database row is matched against every tree node by comparing the node's string
          // Tag with clients_id. A status equal to "1" (STATUS_OK) sets image 1, and anything else
          // sets image 0.
          while (r.Read())
          {
            _status = r.GetString(1);
            for (int i = 0; i < tvClients.Nodes.Count; i++)
            {              
              if (Convert.ToString(tvClients.Nodes[i].Tag) == r.GetString(0)) // clients_id
              {
                if (_status == STATUS_OK.ToString()) tvClients.Nodes[i].ImageIndex = tvClients.Nodes[i].SelectedImageIndex = 1;
                else tvClients.Nodes[i].ImageIndex = tvClients.Nodes[i].SelectedImageIndex = 0;
              }
            }
          }
          //Set all to REQUEST
          cmd_upd = new FbCommand("update clients set clients_status = @clients_status", MainForm.fbcon);          
          // After reading, every client is set to STATUS_REQUEST in one statement. A client
          // therefore counts as online on the next poll only if its row was changed back to
          // STATUS_OK in the meantime.
          cmd_upd.Parameters.Add("@clients_status", FbDbType.Integer).Value = STATUS_REQUEST;
          cmd_upd.ExecuteNonQuery();          
        }
        finally
        {
          r.Close();
          r.Dispose();
        }
        return true;
      }
      catch (Exception ex)
      {
        this.ToLog(Resources.Error + " (getClientStatus): " + ex.Message, "E");
        return false;
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
        if (cmd_upd != null) cmd_upd.Dispose();        
      }
    }
    #endregion

    #region OnChange/Con-/Destructor
    //on form close - do confirmation
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Answering No cancels the close. On Yes, the layout is saved, polling stops, the database
      // closes and the log file closes last, so the final log lines still reach the file.
      if (MessageBox.Show(Resources.QuestionCloseApp, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
      {
        e.Cancel = true;
      }
      else
      {
        Global.SaveFormSize(this);        
        Global.SaveListViewSize(this, lvLog);
        Global.SaveListViewSize(this, lvTracks);
        tStatusRequest.Enabled = false;
        //Close DB connection
        if (fbcon.State == ConnectionState.Open)
        {
          this.ToLog(Resources.StopDBConnection, "I");
          fbcon.Close();
        }
        this.ToLog(Resources.AppClosed, "I");
        // Closing the writer here means any later ToLog call only updates the list view.
        if (this.sw != null) this.sw.Close();
      }
    }
    /// <summary>
    /// Minimizing hides the window and its taskbar button, leaving only the tray icon.
    /// Double-clicking the icon or choosing Restore brings it back.
    /// </summary>
    private void MainForm_Resize(object sender, System.EventArgs e)
		{
			//TaskbarNotifier.
			if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
        //Hide From Desktop
        this.Hide();
        this.ShowInTaskbar = false;
			}
		}   
    private void MainForm_Shown(object sender, EventArgs e)
    {
      toolStripProgressBar.Visible = false;
      Global.LoadFormSize(this);      
      Global.LoadListViewSize(this, lvLog);
      Global.LoadListViewSize(this, lvTracks);
      // At this point the tree is still empty, so no icons change; the call only resets every
      // stored status to STATUS_REQUEST before fillClients builds the nodes.
      getClientStatus();
      // An empty id selects the first client. That selection fires tvClients_AfterSelect and loads
      // its tracks.
      fillClients("");
    }
   
    //NotifyIcon
    private void notifyIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Undoes MainForm_Resize: shows the window, restores its taskbar button and normal size, and
      // brings it to the front.
      this.Show();
      this.ShowInTaskbar = true;
      this.WindowState = FormWindowState.Normal;
      this.BringToFront();
    }

    private void RestoreToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      //MainForm
      this.Show();
      this.ShowInTaskbar = true;
      this.WindowState = FormWindowState.Normal;
      this.BringToFront();
    }

    private void closeToolStripMenuItem1_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }
    #endregion

    #region ClickEvents

    /// <summary>
    /// Rebuilds the client tree in clients_id order and stores each id as a string in the node's
    /// Tag. An empty _id selects the first node; otherwise it selects the node whose Tag equals
    /// _id. Setting SelectedNode fires AfterSelect, which loads that client's tracks.
    /// </summary>
    private bool fillClients(string _id)
    {
      bool _first = true;
      // If the connection is closed, it returns before the finally block, so the status timer is
      // not started from here.
      if (fbcon.State != ConnectionState.Open) return false;
      FbCommand cmd = null;
      try
      {        
        //Lock Statuses request
        tStatusRequest.Enabled = false;
        // The timer is stopped before clearing, so a poll cannot run while the nodes are half
        // rebuilt. The finally block below enables it again, which is also where polling first
        // starts after MainForm_Shown.
        tvClients.Nodes.Clear();
        try
        {
          cmd = new FbCommand(" select clients.clients_id,          clients.clients_nm,          clients.clients_ip      from clients order by clients.clients_id asc ", MainForm.fbcon);
          FbDataReader r = cmd.ExecuteReader();
          try
          {
            while (r.Read())
            {
              TreeNode tn = tvClients.Nodes.Add(r.GetString(1));
              tn.ImageIndex = 0;
              tn.SelectedImageIndex = 0;
              tn.Tag = Convert.ToString(r.GetValue(0));
              //select first record
              if (_first && _id == "")
              {
                tvClients.SelectedNode = tn;                
              }
              //select edit or new record
              if (_id == tn.Tag.ToString())
              {
                tvClients.SelectedNode = tn;
              }
              _first = false;
            }
            tvClients.Focus();
            return true;
          }
          finally
          {
            r.Close();
            r.Dispose();            
          }
        }
        catch(Exception ex)
        {
          this.ToLog(Resources.ErrorFillClients + ": " + ex.Message, "E");
          return false;
        }
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
        //Allow Statuses request
        tStatusRequest.Enabled = true;
      }

    }
    /// <summary>
    /// Reloads lvTracks for client _pid ordered by tracks_num, keeps each track id in the item's
    /// Tag and selects the first row. Passing "0" is how callers clear the list when no client is
    /// selected.
    /// </summary>
    private bool fillTracks(string _pid)
    {
      bool _first = true;
      if (fbcon.State != ConnectionState.Open) return false;
      FbCommand cmd = null;
      try
      {        
        lvTracks.Items.Clear();
        try
        {
          cmd = new FbCommand(" select tracks.tracks_id,          tracks.tracks_nm,          tracks.tracks_num     from tracks               where tracks.clients_id = @clients_id  order by tracks.tracks_num asc ", MainForm.fbcon);
          cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = Convert.ToInt64(_pid);
          FbDataReader r = cmd.ExecuteReader();
          try
          {
            while (r.Read())
            {
              ListViewItem lvi = new ListViewItem();
              lvTracks.Items.Add(lvi);
              lvi.Text = r.GetString(1);
              lvi.Tag = r.GetValue(0);
              lvi.ImageIndex = 0;
              //select first record
              if (_first) 
                lvi.Selected = true;
              
              _first = false;
            }
            lvTracks.Focus();
            return true;
          }
          finally
          {
            r.Close();
            r.Dispose();
          }
        }
        catch (Exception ex)
        {
          this.ToLog(Resources.ErrorFillClients + ": " + ex.Message, "E");
          return false;
        }
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
      }
    }
    /// <summary>
    /// Renumbers every track of the shown client as 1, 2, 3 and so on, in list order. For example,
    /// after deleting the middle of numbers 1, 2, 3, the remaining two are stored as 1 and 2.
    /// </summary>
    private void setTracksPos()
    {
      if (fbcon.State == ConnectionState.Open)
      {
        for (int i = 0; i < lvTracks.Items.Count; i++)
        {
          // Positions are 1-based, while list indexes are 0-based; setTrackForClient applies the
          // same +1 offset.
          setTrackPos(Convert.ToInt64(lvTracks.Items[i].Tag), i + 1);
        }
      }
    }

    private void addClientsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (fbcon.State == ConnectionState.Open)
      {
        string _id;
        edClients f = new edClients();
        _id = f.AddFormShow();
        // A returned "0" means no record was added, so the tree is left alone. Otherwise the tree
        // is refilled and the new client is selected.
        if (_id != "0") fillClients(_id);
      }
    }

    private void editClientsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
      {
        if (tvClients.SelectedNode != null)
        {
          string _id;

          edClients f = new edClients();
          _id = f.EditFormShow(tvClients.SelectedNode.Tag.ToString());
          // The tree is refilled with the same id, which keeps the edited client selected and
          // reloads its tracks.
          if (_id != "0") fillClients(tvClients.SelectedNode.Tag.ToString());
        }
      }
    }

    private void delClientsToolStripMenuItem_Click(object sender, EventArgs e)
    {

      if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
      {
        if (tvClients.SelectedNode != null)
        {
          if (MessageBox.Show(Resources.QuestionDeleteRecord, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            delClients(tvClients.SelectedNode.Tag.ToString());
            // After deleting, the first remaining client is selected, if there is one. If none
            // remain, the label and the track list are cleared by hand, because AfterSelect does
            // not fire.
            fillClients("");
            if (tvClients.SelectedNode == null)
            {
              this.lcurClientNM.Text = "";
              fillTracks("0");
            }
            else
            {
              this.lcurClientNM.Text = tvClients.SelectedNode.Text;
              fillTracks(tvClients.SelectedNode.Tag.ToString());
            }
          }
        }
      }
    }

    /// <summary>
    /// Deletes a client's microphone messages, then its tracks, then the client row, in that order,
    /// so the dependent rows go first. If a statement throws, the error is logged and the later
    /// statements are skipped.
    /// </summary>
    private void delClients(string _id)
    {
      FbCommand cmd = null;
      try
      {
        try
        {
          //mic_mes                               
          cmd = new FbCommand(" delete from MIC_MES where clients_id = @clients_id", MainForm.fbcon);
          cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = Convert.ToInt64(_id);
          cmd.ExecuteNonQuery();
          //tracks
          cmd = new FbCommand(" delete from tracks where clients_id = @clients_id", MainForm.fbcon);
          cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = Convert.ToInt64(_id);
          cmd.ExecuteNonQuery();
          //clients                                
          cmd = new FbCommand(" delete from clients where clients_id = @clients_id", MainForm.fbcon);
          cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = Convert.ToInt64(_id);
          cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
          this.ToLog(Resources.Error + ": " + ex.Message, "E");
        }
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
      }
    }
    //set track num for client
    private void setTrackForClient(string _id, int _tracknum)
    {
      FbCommand cmd = null;
      try
      {   
        try
        {
          cmd = new FbCommand(" update clients set clients_must_be_track_num = @track_num where clients_id = @clients_id", MainForm.fbcon);
          cmd.Parameters.Add("@track_num", FbDbType.Integer).Value = _tracknum + 1;
          cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = Convert.ToInt64(_id);
          cmd.ExecuteNonQuery();          
        }
        catch (Exception ex)
        {
          this.ToLog(Resources.Error + ": " + ex.Message, "E");
        }
      }
      finally
      {
        if (cmd != null) cmd.Dispose();
      }
    }


    #endregion

    private void tvClients_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Runs both for user clicks and for selections made in code by fillClients, so every
      // reselection reloads the track list.
      this.lcurClientNM.Text = this.tvClients.SelectedNode.Text;            
      fillTracks(this.tvClients.SelectedNode.Tag.ToString());
    }

    private void button1_Click(object sender, EventArgs e)
    {

    }

    private void button2_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Shared with the Play menu item. It extracts the first selected track to the scratch file and
    /// opens MBOXPlayer with the track id, its display name and that file path.
    /// </summary>
    private void lvTracks_DoubleClick(object sender, EventArgs e)
    {

      String _nm = "";

      if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
      {
        if (lvTracks.SelectedItems.Count > 0)
        {
          if (getTrack(Convert.ToInt64(lvTracks.SelectedItems[0].Tag), ref _nm))
          {
            MBOXPlayer f = new MBOXPlayer();
            f.EditFormShow(lvTracks.SelectedItems[0].Tag.ToString(), lvTracks.SelectedItems[0].Text, _nm);
          }
        }
      }
    }

    private void addTracksToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      try
      {
        if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
        {
          if (tvClients.SelectedNode != null)
          {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
              // The progress bar maximum equals the number of chosen files and advances by one per
              // file. DoEvents lets the bar repaint during the loop, and disableAll keeps the
              // menus and buttons from starting another operation meanwhile.
              toolStripProgressBar.Value = 0;
              toolStripProgressBar.Visible = true;
              toolStripProgressBar.Maximum = openFileDialog.FileNames.Length;
              disableAll();
              //Add file to db
              foreach (string _fileName in openFileDialog.FileNames)
              {
                addTrack(Convert.ToInt64(tvClients.SelectedNode.Tag), _fileName);                
                toolStripProgressBar.Value += 1;
                Application.DoEvents();
              }
              // Reloading and then renumbering makes the stored tracks_num match the displayed
              // order, whatever numbers addTrack assigned.
              fillTracks(tvClients.SelectedNode.Tag.ToString());
              setTracksPos();
            }
          }
        }
      }
      finally
      {
        // The finally block re-enables the controls even when the dialog was cancelled or an
        // insert threw.
        enableAll();
        Cursor = Cursors.Default;
        toolStripProgressBar.Visible = false;
      }
    }

    private void delTracksToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      try
      {
        if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
        {
          if (lvTracks.SelectedItems.Count > 0)
          {
            if (MessageBox.Show(Resources.QuestionDeleteRecord, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
              disableAll();
              // Each selected track is deleted by its id. The list is only refreshed after the
              // loop, so SelectedItems stays valid while iterating.
              for (int i = 0; i < lvTracks.SelectedItems.Count; i++)
              {                
                delTrack(Convert.ToInt64(lvTracks.SelectedItems[i].Tag));
                Application.DoEvents();
              }
              fillTracks(tvClients.SelectedNode.Tag.ToString());
              setTracksPos();
            }
          }
        }
      }
      finally
      {
        enableAll();
        Cursor = Cursors.Default;
      }
    }

    private void upTrackToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      try
      {
        if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
        {
          // The row is moved in the list by Global.ListUpDown (true here, false in the Down
          // handler), and the new order is then saved through setTracksPos.
          Global.ListUpDown(lvTracks, true);
          setTracksPos();
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void downTrackToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      try
      {
        if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
        {
          Global.ListUpDown(lvTracks, false);
          setTracksPos();
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Disabling and re-enabling restarts the 5000 ms interval, so the next poll is counted from
    /// the end of this one.
    /// </summary>
    private void tStatusRequest_Tick(object sender, EventArgs e)
    {      
      //Temporarily stop timer
      tStatusRequest.Enabled = false;
      //Get Status from online clients
      getClientStatus();
      //Allow Get Status from online clients
      tStatusRequest.Enabled = true;
    }

    private void bbMicRec_Click(object sender, EventArgs e)
    {
      // Any running recording and pending auto-stop are cancelled first, so that a new recording
      // starts cleanly on the same scratch file.
      tMicStop.Enabled = false;
      MBOXAudio.recStopRecToFile();
      Application.DoEvents();
      lMicStatus.Text = "";
      // The device argument comes from the registry value "MicCh" (default "0"). Only a successful
      // start shows the status text and arms the 30-second auto-stop.
      if (MBOXAudio.recStartRecToFile(Convert.ToInt16(Global.ReadFromReg("MicCh","0","")), 48000, 16, 2, Application.StartupPath + "\\" + DEF_MIC_FILE_NM))
      {
        lMicStatus.Text = Resources.RecStarted;        
        tMicStop.Enabled = true;
      }
    }

    private void bbMicPlay_Click(object sender, EventArgs e)
    {      
      // The recording is stopped before playback, so the player opens a finished file. The id "0"
      // is passed in place of a database track id.
      tMicStop.Enabled = false;
      MBOXAudio.recStopRecToFile();      
      lMicStatus.Text = "";
      MBOXPlayer f = new MBOXPlayer();
      f.EditFormShow("0", Resources.FromMic, Application.StartupPath + "\\" + DEF_MIC_FILE_NM);
    }

    /// <summary>
    /// Fires once, 30 seconds after recording started. The finally block clears the status and
    /// disables the timer even if stopping throws.
    /// </summary>
    private void tMicStop_Tick(object sender, EventArgs e)
    {
      try
      {
        MBOXAudio.recStopRecToFile();
      }
      finally
      {
        lMicStatus.Text = "";
        tMicStop.Enabled = false;
      }
    }

    /// <summary>
    /// Stops recording, then stores the scratch file as a message for the selected client. The file
    /// is deleted only when addMic succeeds, so a failed save leaves it available to retry.
    /// </summary>
    private void bbMicSave_Click(object sender, EventArgs e)
    {
      tMicStop.Enabled = false;
      MBOXAudio.recStopRecToFile();      
      lMicStatus.Text = "";
      Application.DoEvents();
      if (File.Exists(Application.StartupPath + "\\" + DEF_MIC_FILE_NM))
      {
        Cursor = Cursors.WaitCursor;
        try
        {
          if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
          {
            if (tvClients.SelectedNode != null)
            {
              if (addMic(Convert.ToInt64(tvClients.SelectedNode.Tag), Application.StartupPath + "\\" + DEF_MIC_FILE_NM))
              {
                File.Delete(Application.StartupPath + "\\" + DEF_MIC_FILE_NM);
                this.ToLog(Resources.MicRecSaved + " (" + tvClients.SelectedNode.Text + ")", "WI");
              }
            }
          }
        }
        finally
        {
          Cursor = Cursors.Default;
        }
      }
      else
      {
        this.ToLog(Resources.MicFileNotExists, "W");
      }
    }

    /// <summary>
    /// Saves the same recording once for every client in the tree, logging each success. The
    /// scratch file is deleted after the loop whether or not the individual inserts succeeded.
    /// </summary>
    private void bbMicSaveAll_Click(object sender, EventArgs e)
    {
      tMicStop.Enabled = false;
      MBOXAudio.recStopRecToFile();      
      lMicStatus.Text = "";
      Application.DoEvents();
      if (File.Exists(Application.StartupPath + "\\" + DEF_MIC_FILE_NM))
      {
        Cursor = Cursors.WaitCursor;
        try
        {
          if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
          {
            for (int i = 0; i < tvClients.Nodes.Count; i++)
            {
              if (addMic(Convert.ToInt64(tvClients.Nodes[i].Tag), Application.StartupPath + "\\" + DEF_MIC_FILE_NM))
              {
                this.ToLog(Resources.MicRecSaved + " (" + tvClients.Nodes[i].Text + ")", "WI");
              }
              Application.DoEvents();
            }
            File.Delete(Application.StartupPath + "\\" + DEF_MIC_FILE_NM);
          }
        }
        finally
        {
          Cursor = Cursors.Default;
        }
      }
      else
      {
        this.ToLog(Resources.MicFileNotExists, "W");
      }
    }

    private void bbMicRef_Click(object sender, EventArgs e)
    {
      if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
      {
        if (tvClients.SelectedNode != null)
        {
          refMic f = new refMic();
          // Opens refMic for the selected client's id; nothing here depends on its result.
          f.EditFormShow(tvClients.SelectedNode.Tag.ToString());
        }
      }
    }

    /// <summary>
    /// Disables the client, track and microphone commands during long loops that call
    /// Application.DoEvents. enableAll restores exactly the same set.
    /// </summary>
    private void disableAll()
    {
      addClientsToolStripMenuItem.Enabled = false;
      delClientsToolStripMenuItem.Enabled = false;
      editClientsToolStripMenuItem.Enabled = false;
      addTracksToolStripMenuItem.Enabled = false;
      delTracksToolStripMenuItem.Enabled = false;
      upTrackToolStripMenuItem.Enabled = false;
      downTrackToolStripMenuItem.Enabled = false;
      playToolStripMenuItem.Enabled = false;
      bbMicRec.Enabled = false;
      bbMicPlay.Enabled = false;
      bbMicSave.Enabled = false;
      bbMicSaveAll.Enabled = false;
      bbMicRef.Enabled = false;
    }

    private void enableAll()
    {
      addClientsToolStripMenuItem.Enabled = true;
      delClientsToolStripMenuItem.Enabled = true;
      editClientsToolStripMenuItem.Enabled = true;
      addTracksToolStripMenuItem.Enabled = true;
      delTracksToolStripMenuItem.Enabled = true;
      upTrackToolStripMenuItem.Enabled = true;
      downTrackToolStripMenuItem.Enabled = true;
      playToolStripMenuItem.Enabled = true;
      bbMicRec.Enabled = true;
      bbMicPlay.Enabled = true;
      bbMicSave.Enabled = true;
      bbMicSaveAll.Enabled = true;
      bbMicRef.Enabled = true;
    }

    private void playOnClientToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (MainForm.fbcon.State == System.Data.ConnectionState.Open)
      {
        if (tvClients.SelectedNode != null)
        {
          if (lvTracks.SelectedItems.Count > 0)
          {
            // Records the first selected row's position as the track this client should play,
            // through setTrackForClient.
            setTrackForClient(tvClients.SelectedNode.Tag.ToString(), lvTracks.SelectedItems[0].Index);
          }
        }
      }
    }
  }
}
