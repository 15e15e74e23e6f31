using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace RPM
{
    public partial class MainForm : Form
    {
        // The packet cipher table, as it stands in VALNOTRA (MainForm.Global.cs); the packet queue item Data is VALNOTRA's.
        private static byte[] KeyData = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public struct stZone
        {
            public string ZoneID;
            public string Last_ZoneStatusTypeID;
        };

        public struct stElObject
        {
            public string ElObjectID;
            public string Last_ElObjectStatusTypeID;
        };

        private static AutoResetEvent sysReplThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent socketThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El1_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El2_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El3_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El4_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El5_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El6_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El7_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El8_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El9_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El10_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El11_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El12_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El13_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El14_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El15_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El16_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El17_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El18_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El19_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El20_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El21_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El22_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El23_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El24_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El25_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El26_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El27_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El28_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El29_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El30_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El31_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El32_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El33_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El34_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El35_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El36_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El37_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El38_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El39_ThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent El40_ThreadStopEvent = new AutoResetEvent(false);

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.funcsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usedFilialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.paramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nHomePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lvLog = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ilLog = new System.Windows.Forms.ImageList(this.components);
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.pmNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tPingSocket = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // menuStrip1
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.funcsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.funcsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statToolStripMenuItem,
            this.usedFilialsToolStripMenuItem,
            this.toolStripMenuItem3,
            this.paramsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.closeToolStripMenuItem});
            this.funcsToolStripMenuItem.Text = "Функции";
            this.statToolStripMenuItem.Text = "Статистика репликации";
            this.statToolStripMenuItem.Click += new System.EventHandler(this.statToolStripMenuItem_Click);
            this.usedFilialsToolStripMenuItem.Text = "Используемые филиалы";
            this.usedFilialsToolStripMenuItem.Click += new System.EventHandler(this.usedFilialsToolStripMenuItem_Click);
            this.paramsToolStripMenuItem.Text = "Параметры";
            this.paramsToolStripMenuItem.Click += new System.EventHandler(this.paramsToolStripMenuItem_Click);
            this.closeToolStripMenuItem.Text = "Выход";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nHomePageToolStripMenuItem,
            this.nSupportToolStripMenuItem,
            this.toolStripMenuItem4,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Text = "Помощь";
            this.nHomePageToolStripMenuItem.Text = "Домашняя страница";
            this.nHomePageToolStripMenuItem.Click += new System.EventHandler(this.nHomePageToolStripMenuItem_Click);
            this.nSupportToolStripMenuItem.Text = "Техническая поддержка";
            this.nSupportToolStripMenuItem.Click += new System.EventHandler(this.nSupportToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Text = "О программе";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // statusStrip1
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // ilLog: info, ok, warning, error
            this.ilLog.Images.Add(new Bitmap(16, 16));
            this.ilLog.Images.Add(new Bitmap(16, 16));
            this.ilLog.Images.Add(new Bitmap(16, 16));
            this.ilLog.Images.Add(new Bitmap(16, 16));
            // lvLog
            this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLog.FullRowSelect = true;
            this.lvLog.Name = "lvLog";
            this.lvLog.SmallImageList = this.ilLog;
            this.lvLog.View = System.Windows.Forms.View.Details;
            this.columnHeader1.Text = "Время";
            this.columnHeader1.Width = 140;
            this.columnHeader2.Text = "Сообщение";
            this.columnHeader2.Width = 600;
            // pmNotifyIcon
            this.pmNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RestoreToolStripMenuItem,
            this.toolStripMenuItem2,
            this.closeToolStripMenuItem1});
            this.RestoreToolStripMenuItem.Text = "Восстановить";
            this.RestoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItem_Click);
            this.closeToolStripMenuItem1.Text = "Выход";
            this.closeToolStripMenuItem1.Click += new System.EventHandler(this.closeToolStripMenuItem1_Click);
            // notifyIcon
            this.notifyIcon.ContextMenuStrip = this.pmNotifyIcon;
            this.notifyIcon.Icon = System.Drawing.SystemIcons.Application;
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // tPingSocket
            this.tPingSocket.Interval = 25000;
            this.tPingSocket.Tick += new System.EventHandler(this.tPingSocket_Tick);
            // MainForm
            this.ClientSize = new System.Drawing.Size(760, 420);
            this.Controls.Add(this.lvLog);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
