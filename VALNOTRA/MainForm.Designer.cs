namespace VALNOTRA
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nNewScriptFile = new System.Windows.Forms.ToolStripMenuItem();
            this.nLoadScriptFile = new System.Windows.Forms.ToolStripMenuItem();
            this.nRefreshScriptFile = new System.Windows.Forms.ToolStripMenuItem();
            this.paramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChecktoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nHomePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbNewScript = new System.Windows.Forms.ToolStripButton();
            this.tsbLoadScript = new System.Windows.Forms.ToolStripButton();
            this.tsbRefreshScript = new System.Windows.Forms.ToolStripButton();
            this.tsbStartRunScript = new System.Windows.Forms.ToolStripButton();
            this.tsbStopRunScript = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonAddEvent = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButtonAddCommand = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsbMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripCheck = new System.Windows.Forms.ToolStripButton();
            this.toolStripCheckStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripRunEvent = new System.Windows.Forms.ToolStripButton();
            this.tvScript = new System.Windows.Forms.TreeView();
            this.ilScript = new System.Windows.Forms.ImageList(this.components);
            this.pmScript = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runEventToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelFind = new System.Windows.Forms.Panel();
            this.textBoxFind = new System.Windows.Forms.TextBox();
            this.buttonFind = new System.Windows.Forms.Button();
            this.groupBoxAttrValue = new System.Windows.Forms.GroupBox();
            this.lPropertiesCaption = new System.Windows.Forms.Label();
            this.tbPropertiesValue = new System.Windows.Forms.TextBox();
            this.lvLog = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerMinimize = new System.Windows.Forms.Timer(this.components);
            this.tAutoLaunchScript = new System.Windows.Forms.Timer(this.components);
            this.tPingSocket = new System.Windows.Forms.Timer(this.components);
            this.tLogFile = new System.Windows.Forms.Timer(this.components);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem, this.scriptToolStripMenuItem, this.helpToolStripMenuItem });
            this.fileToolStripMenuItem.Text = "Файл";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.nNewScriptFile, this.nLoadScriptFile, this.nRefreshScriptFile, new System.Windows.Forms.ToolStripSeparator(), this.paramsToolStripMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.exitToolStripMenuItem });
            this.nNewScriptFile.Text = "Новый сценарий...";
            this.nNewScriptFile.Click += new System.EventHandler(this.nNewScriptFile_Click);
            this.nLoadScriptFile.Text = "Загрузить сценарий...";
            this.nLoadScriptFile.Click += new System.EventHandler(this.nLoadScriptFile_Click);
            this.nRefreshScriptFile.Text = "Обновить сценарий";
            this.nRefreshScriptFile.Click += new System.EventHandler(this.nRefreshScriptFile_Click);
            this.paramsToolStripMenuItem.Text = "Параметры...";
            this.paramsToolStripMenuItem.Click += new System.EventHandler(this.paramsToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Text = "Выход";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.scriptToolStripMenuItem.Text = "Сценарий";
            this.scriptToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ChecktoolStripMenuItem, this.checkStopToolStripMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.resetStatusToolStripMenuItem });
            this.ChecktoolStripMenuItem.Text = "Проверить сценарий";
            this.ChecktoolStripMenuItem.Click += new System.EventHandler(this.ChecktoolStripMenuItem_Click);
            this.checkStopToolStripMenuItem.Text = "Остановить проверку";
            this.checkStopToolStripMenuItem.Enabled = false;
            this.checkStopToolStripMenuItem.Click += new System.EventHandler(this.checkStopToolStripMenuItem_Click);
            this.resetStatusToolStripMenuItem.Text = "Сбросить счётчики ошибок";
            this.resetStatusToolStripMenuItem.Click += new System.EventHandler(this.resetStatusToolStripMenuItem_Click);
            this.helpToolStripMenuItem.Text = "Помощь";
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.nHomePageToolStripMenuItem, this.nSupportToolStripMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.nAbout });
            this.nHomePageToolStripMenuItem.Text = "Домашняя страница";
            this.nHomePageToolStripMenuItem.Click += new System.EventHandler(this.nHomePageToolStripMenuItem_Click);
            this.nSupportToolStripMenuItem.Text = "Поддержка";
            this.nSupportToolStripMenuItem.Click += new System.EventHandler(this.nSupportToolStripMenuItem_Click);
            this.nAbout.Text = "О программе...";
            this.nAbout.Click += new System.EventHandler(this.nAbout_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsbNewScript, this.tsbLoadScript, this.tsbRefreshScript, new System.Windows.Forms.ToolStripSeparator(), this.tsbStartRunScript, this.tsbStopRunScript, this.toolStripRunEvent, new System.Windows.Forms.ToolStripSeparator(), this.toolStripDropDownButtonAddEvent, this.toolStripDropDownButtonAddCommand, this.tsbMoveUp, this.tsbMoveDown, this.toolStripButtonDelete, new System.Windows.Forms.ToolStripSeparator(), this.toolStripCheck, this.toolStripCheckStop });
            this.tsbNewScript.Text = "Новый";
            this.tsbNewScript.Click += new System.EventHandler(this.nNewScriptFile_Click);
            this.tsbLoadScript.Text = "Загрузить";
            this.tsbLoadScript.Click += new System.EventHandler(this.nLoadScriptFile_Click);
            this.tsbRefreshScript.Text = "Обновить";
            this.tsbRefreshScript.Click += new System.EventHandler(this.nRefreshScriptFile_Click);
            this.tsbStartRunScript.Text = "Пуск";
            this.tsbStartRunScript.Click += new System.EventHandler(this.tsbStartRunScript_Click);
            this.tsbStopRunScript.Text = "Стоп";
            this.tsbStopRunScript.Enabled = false;
            this.tsbStopRunScript.Click += new System.EventHandler(this.tsbStopRunScript_Click);
            this.toolStripRunEvent.Text = "Событие сейчас";
            this.toolStripRunEvent.Click += new System.EventHandler(this.runEventToolStripMenuItem_Click);
            this.toolStripDropDownButtonAddEvent.Text = "+ Событие";
            this.toolStripDropDownButtonAddCommand.Text = "+ Команда";
            this.tsbMoveUp.Text = "Вверх";
            this.tsbMoveUp.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.tsbMoveDown.Text = "Вниз";
            this.tsbMoveDown.Click += new System.EventHandler(this.toolStripButton2_Click);
            this.toolStripButtonDelete.Text = "Удалить";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            this.toolStripCheck.Text = "Проверить";
            this.toolStripCheck.Click += new System.EventHandler(this.toolStripCheck_Click);
            this.toolStripCheckStop.Text = "Стоп проверки";
            this.toolStripCheckStop.Enabled = false;
            this.toolStripCheckStop.Click += new System.EventHandler(this.toolStripCheckStop_Click);
            // 
            // tvScript
            // 
            this.tvScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvScript.HideSelection = false;
            this.tvScript.ImageList = this.ilScript;
            this.tvScript.ContextMenuStrip = this.pmScript;
            this.tvScript.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvScript_AfterSelect);
            this.tvScript.DoubleClick += new System.EventHandler(this.tvScript_DoubleClick);
            this.tvScript.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvScript_KeyDown);
            this.tvScript.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvScript_MouseUp);
            // 
            // ilScript: 0-4 parameters, 5 event, 6 window event, 7 command (imageIndexCommand), 8 disabled (imageIndexDisable)
            // 
            for (int i = 0; i < 9; i++) this.ilScript.Images.Add(new System.Drawing.Bitmap(16, 16));
            // 
            // pmScript
            // 
            this.pmScript.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.moveUpToolStripMenuItem, this.moveDownToolStripMenuItem, this.deleteToolStripMenuItem, this.disableElementToolStripMenuItem, this.enableElementToolStripMenuItem, this.runEventToolStripMenuItem });
            this.moveUpToolStripMenuItem.Text = "Вверх";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            this.moveDownToolStripMenuItem.Text = "Вниз";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            this.deleteToolStripMenuItem.Text = "Удалить";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            this.disableElementToolStripMenuItem.Text = "Отключить";
            this.disableElementToolStripMenuItem.Click += new System.EventHandler(this.disableElementToolStripMenuItem_Click);
            this.enableElementToolStripMenuItem.Text = "Включить";
            this.enableElementToolStripMenuItem.Click += new System.EventHandler(this.enableElementToolStripMenuItem_Click);
            this.runEventToolStripMenuItem.Text = "Выполнить событие";
            this.runEventToolStripMenuItem.Click += new System.EventHandler(this.runEventToolStripMenuItem_Click);
            // 
            // panelFind
            // 
            this.panelFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFind.Height = 30;
            this.panelFind.Controls.Add(this.textBoxFind);
            this.panelFind.Controls.Add(this.buttonFind);
            this.textBoxFind.Location = new System.Drawing.Point(4, 4);
            this.textBoxFind.Size = new System.Drawing.Size(300, 23);
            this.textBoxFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFind_KeyDown);
            this.buttonFind.Location = new System.Drawing.Point(310, 3);
            this.buttonFind.Size = new System.Drawing.Size(80, 24);
            this.buttonFind.Text = "Найти";
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // groupBoxAttrValue
            // 
            this.groupBoxAttrValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBoxAttrValue.Width = 300;
            this.groupBoxAttrValue.Text = "Свойство";
            this.groupBoxAttrValue.Controls.Add(this.tbPropertiesValue);
            this.groupBoxAttrValue.Controls.Add(this.lPropertiesCaption);
            this.lPropertiesCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lPropertiesCaption.Height = 40;
            this.tbPropertiesValue.Multiline = true;
            this.tbPropertiesValue.Location = new System.Drawing.Point(6, 60);
            this.tbPropertiesValue.Size = new System.Drawing.Size(288, 300);
            this.tbPropertiesValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbPropertiesValue.ReadOnly = true;
            this.tbPropertiesValue.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // lvLog
            // 
            this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.columnHeader1.Text = "Время";
            this.columnHeader1.Width = 140;
            this.columnHeader2.Text = "Сообщение";
            this.columnHeader2.Width = 700;
            this.lvLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lvLog.Height = 160;
            this.lvLog.FullRowSelect = true;
            this.lvLog.View = System.Windows.Forms.View.Details;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
            // 
            // timers
            // 
            this.timerMinimize.Interval = 1000;
            this.timerMinimize.Tick += new System.EventHandler(this.timerMinimized_Tick);
            this.tAutoLaunchScript.Interval = 3000;
            this.tAutoLaunchScript.Tick += new System.EventHandler(this.tAutoLaunchScript_Tick);
            this.tPingSocket.Interval = 10000;
            this.tPingSocket.Tick += new System.EventHandler(this.tPingSocket_Tick);
            this.tLogFile.Tick += new System.EventHandler(this.tLogFile_Tick);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1180, 650);
            this.Controls.Add(this.tvScript);
            this.Controls.Add(this.panelFind);
            this.Controls.Add(this.groupBoxAttrValue);
            this.Controls.Add(this.lvLog);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nNewScriptFile;
        private System.Windows.Forms.ToolStripMenuItem nLoadScriptFile;
        private System.Windows.Forms.ToolStripMenuItem nRefreshScriptFile;
        private System.Windows.Forms.ToolStripMenuItem paramsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChecktoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkStopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nHomePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nAbout;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbNewScript;
        private System.Windows.Forms.ToolStripButton tsbLoadScript;
        private System.Windows.Forms.ToolStripButton tsbRefreshScript;
        private System.Windows.Forms.ToolStripButton tsbStartRunScript;
        private System.Windows.Forms.ToolStripButton tsbStopRunScript;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAddEvent;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAddCommand;
        private System.Windows.Forms.ToolStripButton tsbMoveUp;
        private System.Windows.Forms.ToolStripButton tsbMoveDown;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripButton toolStripCheck;
        private System.Windows.Forms.ToolStripButton toolStripCheckStop;
        private System.Windows.Forms.ToolStripButton toolStripRunEvent;
        private System.Windows.Forms.TreeView tvScript;
        private System.Windows.Forms.ImageList ilScript;
        private System.Windows.Forms.ContextMenuStrip pmScript;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disableElementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableElementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runEventToolStripMenuItem;
        private System.Windows.Forms.Panel panelFind;
        private System.Windows.Forms.TextBox textBoxFind;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.GroupBox groupBoxAttrValue;
        private System.Windows.Forms.Label lPropertiesCaption;
        private System.Windows.Forms.TextBox tbPropertiesValue;
        private System.Windows.Forms.ListView lvLog;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timerMinimize;
        private System.Windows.Forms.Timer tAutoLaunchScript;
        private System.Windows.Forms.Timer tPingSocket;
        private System.Windows.Forms.Timer tLogFile;
    }
}
