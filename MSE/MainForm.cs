using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.Globalization;
using System.Threading;

namespace MSE
{
    public class MainForm : Form
    {
        /// <summary>
        /// Pack = 1 keeps this layout equal to a native TOKEN_PRIVILEGES that holds one privilege:
        /// Count at offset 0, Luid at 4 and Attr at 12, 16 bytes in all. With default packing the
        /// long would be aligned to offset 8 and AdjustTokenPrivileges would read the wrong fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]   
        internal struct TokPriv1Luid
            {   
            public int Count;   
            public long Luid;   
            public int Attr;   
            }

        internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
        internal const int TOKEN_QUERY = 0x00000008;
        internal const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        
        const int MAX_BUFF_LEN = 2048;
        const byte APP_TYPE = 5;
        const byte LOG_MAX_COUNT = 100;

        public static FbConnection fbcon;
        public static CultureInfo ci;

        private PictureBox pictureBox;
        private Label label1;
        private OpenFileDialog openFileDialogDB;
        private Button buttonSet;
        private Button buttonClear;
        private GroupBox gbDB;
        private PictureBox pictureBox3;
        private PictureBox pictureBoxDB;
        private MaskedTextBox txtDBPass;
        private TextBox txtDBUser;
        private TextBox txtDBPath;
        private Label label6;
        private Label label5;
        private Label label4;
        private Button buttonDB;
        private Label labelRestrictStatus;

        private IContainer components = null;

        [DllImport("advapi32.dll", EntryPoint = "InitiateSystemShutdown")]
        private static extern int InitiateSystemShutdown(   
            string lpMachineName,   // address of name of computer to shut down   
            string lpMessage,       // address of message to display   
            int dwTimeout,          // interval in seconds to display message   
            bool bForceAppsClosed,  // flag: force closing of running applications   
            bool bRebootAfterShutdown   // flag: reboot after shutdown       
            );

        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]   
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall,   
        ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);   

        [DllImport("kernel32.dll", ExactSpelling = true)]   
        internal static extern IntPtr GetCurrentProcess();   

        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]   
        internal static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);   

        [DllImport("advapi32.dll", SetLastError = true)]   
        internal static extern bool LookupPrivilegeValue(string host, string name,ref long pluid);

        [DllImport("user32.dll")]
        private static extern bool LockWorkStation();

        /// <summary>
        /// Enables SeShutdownPrivilege on this process's token, which InitiateSystemShutdown needs.
        /// The results of the lookup and the adjust are not checked, so a failure here shows up
        /// only as a zero return from halt.
        /// </summary>
        private void SetPriv()
            {   
            TokPriv1Luid tp;   
            IntPtr htok = System.IntPtr.Zero;   
            if(OpenProcessToken(GetCurrentProcess(),TOKEN_ADJUST_PRIVILEGES|
             TOKEN_QUERY, ref htok))
                {   
                        tp.Count = 1;   
                        tp.Luid = 0L;   
                        tp.Attr = SE_PRIVILEGE_ENABLED;   
                        // The Luid is set to 0 first so that a failed lookup leaves a known value
                        // rather than an unassigned field.
                        LookupPrivilegeValue(null,SE_SHUTDOWN_NAME, ref tp.Luid);
                        // Passing 0 and null pointers means the previous privilege state is not
                        // requested back.
                        AdjustTokenPrivileges(htok, false, ref tp, 0,IntPtr.Zero,IntPtr.Zero);
                } 
            }

        /// <summary>
        /// The arguments are passed in the order of the native call, not of this signature: Force
        /// becomes bForceAppsClosed and RSh becomes bRebootAfterShutdown. The local machine is
        /// targeted (null name) with no message and no delay. halt(true, false) reboots without
        /// forcing applications closed. A nonzero return means the shutdown was started.
        /// </summary>
        public int halt(bool RSh, bool Force)
            {
            try
            {
                SetPriv();
                return InitiateSystemShutdown(null, null, 0, Force, RSh);
            }
            catch
            {
                // No shutdown API (not Windows): nothing was started.
                return 0;
            }
            }

        /// <summary>
        /// Returns 1 when the workstation was locked and 0 otherwise.
        /// </summary>
        public int Lock()
            {
            if (LockWorkStation()) return 1; else return 0;
            }
        
        public MainForm()
        {
            // When the registry has no "Lang" value, "ru-RU" is used.
            string CultInfo = Global.ReadFromReg("Lang", "ru-RU");
            ci = new CultureInfo(CultInfo);
            // The culture is set before InitializeComponent so that the form resources and
            // Properties.Resources strings load in this culture.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            Control.CheckForIllegalCrossThreadCalls = false;


            // The text boxes exist only after this call, so the stored user and path must be
            // loaded after it. The connect attempt must come last. At startup the password box is
            // empty, so the first connection always uses the stored password.
            InitializeComponent();
            txtDBUser.Text = Global.ReadFromReg("dbUser", "SYSDBA");
            txtDBPath.Text = Global.ReadFromReg("dbPath", @"c:\Program files\777na\777neta.fdb");
            setDBConnection();
        }

        /// <summary>
        /// Gives "5". The same string is the key under which the database password is stored
        /// (FormClosing) and read back (setDBConnection), so both sides must keep using it.
        /// </summary>
        public static string get_APP_TYPE()
            {
            return APP_TYPE.ToString();
            }

        /// <summary>
        /// Any earlier connection is closed and disposed before a new one is built, so repeated
        /// clicks do not leave connections open. Every failure only turns the icon to "closed".
        /// Callers find out through fbcon.State, not through an exception.
        /// </summary>
        private void setDBConnection()
        {
            try
            {
                if (fbcon != null)
                {
                    fbcon.Close();
                    fbcon.Dispose();
                }
                    
                FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
                cs.UserID = txtDBUser.Text;
                // An empty password box means "use the stored password". A typed password takes
                // precedence but is stored only when the form closes.
                if (txtDBPass.Text == "") cs.Password = Global.ReadPassFromReg(APP_TYPE.ToString()); else cs.Password = txtDBPass.Text;
                cs.Database = txtDBPath.Text;
                // A 2-second timeout keeps the form from hanging long on a wrong path or an
                // unreachable server.
                cs.ConnectionTimeout = 2;
                cs.ServerType = FbServerType.Default;
                cs.ConnectionLifeTime = 0;
                cs.Dialect = 3;
                cs.Charset = "WIN1251";
                // With pooling off, Close really ends the server session. The pool sizes below
                // then have no effect.
                cs.Pooling = false;
                cs.MinPoolSize = 0;
                cs.MaxPoolSize = 100;
                cs.PacketSize = 8192;
                fbcon = new FbConnection(cs.ToString());
                fbcon.Open();
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    pictureBoxDB.Image = Properties.Resources.database_ok_48;
                }
                else
                {
                    pictureBoxDB.Image = Properties.Resources.database_close_48;
                }
            }
            catch
            {
                pictureBoxDB.Image = Properties.Resources.database_close_48;
            }
        }

        /// <summary>
        /// This only fills in the path. It takes effect on the next buttonDB click. Set and Clear
        /// reconnect only when the current connection is not open.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            if (openFileDialogDB.ShowDialog() == DialogResult.OK)
            {
                txtDBPath.Text = openFileDialogDB.FileName;
            }
        }


        /// <summary>
        /// Connection check: one reconnect is tried before giving up, and the focus moves to
        /// buttonDB so the settings can be fixed. The registry is changed only after FormShow
        /// returns true for the password check.
        /// </summary>
        private void buttonSet_Click(object sender, EventArgs e)
        {
            if (fbcon != null)
            {
                if (fbcon.State != System.Data.ConnectionState.Open) setDBConnection();
                if (fbcon.State != System.Data.ConnectionState.Open)
                {
                    MessageBox.Show(Properties.Resources.NotConnectedToDB, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    buttonDB.Focus();
                    return;
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.NotConnectedToDB, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                buttonDB.Focus();
                return;

            }
            InputPass inp = new InputPass();
            string InpPassAndComment = "";
            if (inp.FormShow(ref InpPassAndComment, fbcon))
            {
                // Restrictions are switched off before the list is rewritten, so a half-written
                // list is never enforced. If even this write fails, nothing else is touched.
                if (Global.regWriteRestrictRun("0"))
                {
                    pictureBox.Image = Properties.Resources.protection_128_d;
                    this.labelRestrictStatus.Text = Properties.Resources.RestrictsOff;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.RegWriteError + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The old list is removed first, so entries from an earlier, longer list cannot
                // stay behind. The chain stops at the first failed write, and restrictions then
                // stay off, with the status already showing "off".
                if (!Global.regDeleteRestricts())
                {
                    MessageBox.Show(Properties.Resources.RestrictsDeleteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("0","taskmgr.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("1", "winword.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("2", "excel.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("3", "iexplore.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("4", "AcroRd32.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("5", "calc.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("6", "InstallUtil.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("7", "ibexpert.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("8", "AxxonNext.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("9", "FieldExUtil.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("10", "ARMLite.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("11", "AutoLaunchService.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("12", "Convert.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("13", "UDB.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("14", "MBOXClient.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("15", "MBOXServer.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("16", "ALBETRA.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("17", "ReplInit.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("18", "RPM.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("19", "VALNOTRA.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("20", "ARMCD.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("21", "ArmNetA.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("22", "ARP.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("23", "AutoLaunch.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("24", "AXD.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("25", "Driver777.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("26", "DriverAxxonNext.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("27", "DriverITV.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("28", "DriverSTW.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("29", "GRD.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("30", "MSE.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("31", "SCS.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("32", "SCSp.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("33", "ELDEVO.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("34", "Cfg777plus.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("35", "Dbgview.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("36", "WTReport.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("37", "MasterReports.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("38", "AgentMR.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("39", "chrome.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("40", "launcher.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("41", "notepad.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("42", "msseces.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("43", "far.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("44", "totalcmd.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("45", "avguard.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("46", "avgnt.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("47", "SecurityCenter.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("48", "Apache.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("49", "ApacheMonitor.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("50", "firefox.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("51", "cistray.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                else if (!Global.regWriteRestricts("52", "osk.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!Global.regWriteRestricts("53", "gbak.exe"))
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (Global.regWriteRestrictRun("1"))
                {
                    pictureBox.Image = Properties.Resources.protection_128_h;
                    this.labelRestrictStatus.Text = Properties.Resources.RestrictsOn;

                    if (MessageBox.Show(Properties.Resources.RebootQuestion, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Close runs FormClosing, which saves the settings and closes the database
                        // connection while the reboot is starting.
                        halt(true, false);
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The same connection and password checks as buttonSet_Click apply here. Only the on/off
        /// flag is changed. The allowed list stays in the registry and is rewritten anyway on the
        /// next Set.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            if (fbcon != null)
            {
                if (fbcon.State != System.Data.ConnectionState.Open) setDBConnection();
                if (fbcon.State != System.Data.ConnectionState.Open)
                {
                    MessageBox.Show(Properties.Resources.NotConnectedToDB, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    buttonDB.Focus();
                    return;
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.NotConnectedToDB, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                buttonDB.Focus();
                return;

            }
            InputPass inp = new InputPass();
            string InpPassAndComment = "";
            if (inp.FormShow(ref InpPassAndComment, fbcon))
            {
                if (Global.regWriteRestrictRun("0"))
                {
                    pictureBox.Image = Properties.Resources.protection_128_d;
                    this.labelRestrictStatus.Text = Properties.Resources.RestrictsOff;

                    if (MessageBox.Show(Properties.Resources.RebootQuestion, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        halt(true, false);
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.RegWriteError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// regReadRestrictRun gives 1 for "on" and -1 when the state cannot be read, which is shown
        /// as "?". Any other value is shown as "off".
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            int IsRun = 0;
            IsRun = Global.regReadRestrictRun();
            if (IsRun == 1)
            {
                pictureBox.Image = Properties.Resources.protection_128_h;
                this.labelRestrictStatus.Text = Properties.Resources.RestrictsOn;
            }
            else if (IsRun == -1)
            {
                pictureBox.Image = Properties.Resources.protection_128_d;
                this.labelRestrictStatus.Text = @"?";
            }
            else
            {
                pictureBox.Image = Properties.Resources.protection_128_d;
                this.labelRestrictStatus.Text = Properties.Resources.RestrictsOff;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The password is saved only when one was typed, so an empty box never overwrites the
            // stored password.
            if (txtDBPass.Text.Length > 0) Global.WritePassToReg(txtDBPass.Text, get_APP_TYPE());
            Global.WriteToReg("dbUser", txtDBUser.Text);
            Global.WriteToReg("dbPath", txtDBPath.Text);

            if (fbcon != null)
            {
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    fbcon.Close();
                }
                // The connection is disposed even when it is not open, because a failed connect in
                // setDBConnection still leaves an object in fbcon.
                fbcon.Dispose();
            }

        }

        private void buttonDB_Click(object sender, EventArgs e)
        {
            setDBConnection();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.label1 = new Label();
            this.openFileDialogDB = new OpenFileDialog();
            this.buttonSet = new Button();
            this.buttonClear = new Button();
            this.gbDB = new GroupBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBoxDB = new PictureBox();
            this.txtDBPass = new MaskedTextBox();
            this.txtDBUser = new TextBox();
            this.txtDBPath = new TextBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.pictureBox = new PictureBox();
            this.buttonDB = new Button();
            this.labelRestrictStatus = new Label();
            this.gbDB.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxDB)).BeginInit();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label1.Location = new Point(150, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(421, 164);
            this.label1.TabIndex = 1;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // openFileDialogDB
            // 
            this.openFileDialogDB.FileName = "777neta.fdb";
            this.openFileDialogDB.Filter = "Firebird DB|*.fdb|All files|*.*";
            // 
            // buttonSet
            // 
            this.buttonSet.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonSet.Location = new Point(245, 295);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new Size(160, 23);
            this.buttonSet.TabIndex = 0;
            this.buttonSet.Text = "Установить ограничения";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new EventHandler(this.buttonSet_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonClear.Location = new Point(411, 295);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new Size(160, 23);
            this.buttonClear.TabIndex = 1;
            this.buttonClear.Text = "Снять ограничения";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            // 
            // gbDB
            // 
            this.gbDB.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbDB.Controls.Add(this.pictureBox3);
            this.gbDB.Controls.Add(this.pictureBoxDB);
            this.gbDB.Controls.Add(this.txtDBPass);
            this.gbDB.Controls.Add(this.txtDBUser);
            this.gbDB.Controls.Add(this.txtDBPath);
            this.gbDB.Controls.Add(this.label6);
            this.gbDB.Controls.Add(this.label5);
            this.gbDB.Controls.Add(this.label4);
            this.gbDB.Location = new Point(12, 175);
            this.gbDB.Name = "gbDB";
            this.gbDB.Size = new Size(559, 113);
            this.gbDB.TabIndex = 18;
            this.gbDB.TabStop = false;
            this.gbDB.Text = "Настройки базы данных";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pictureBox3.Image = ((Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.ImeMode = ImeMode.NoControl;
            this.pictureBox3.Location = new Point(497, 69);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(32, 32);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 8;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new EventHandler(this.pictureBox3_Click);
            // 
            // pictureBoxDB
            // 
            this.pictureBoxDB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pictureBoxDB.Image = Properties.Resources.database_close_48;
            this.pictureBoxDB.ImeMode = ImeMode.NoControl;
            this.pictureBoxDB.Location = new Point(497, 12);
            this.pictureBoxDB.Name = "pictureBoxDB";
            this.pictureBoxDB.Size = new Size(48, 48);
            this.pictureBoxDB.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxDB.TabIndex = 7;
            this.pictureBoxDB.TabStop = false;
            // 
            // txtDBPass
            // 
            this.txtDBPass.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtDBPass.Location = new Point(372, 40);
            this.txtDBPass.Name = "txtDBPass";
            this.txtDBPass.Size = new Size(105, 20);
            this.txtDBPass.TabIndex = 1;
            this.txtDBPass.UseSystemPasswordChar = true;
            // 
            // txtDBUser
            // 
            this.txtDBUser.Location = new Point(147, 40);
            this.txtDBUser.Name = "txtDBUser";
            this.txtDBUser.Size = new Size(125, 20);
            this.txtDBUser.TabIndex = 0;
            // 
            // txtDBPath
            // 
            this.txtDBPath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtDBPath.Location = new Point(147, 81);
            this.txtDBPath.Name = "txtDBPath";
            this.txtDBPath.Size = new Size(330, 20);
            this.txtDBPath.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = ImeMode.NoControl;
            this.label6.Location = new Point(302, 43);
            this.label6.Name = "label6";
            this.label6.Size = new Size(64, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Пароль БД";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = ImeMode.NoControl;
            this.label5.Location = new Point(19, 84);
            this.label5.Name = "label5";
            this.label5.Size = new Size(107, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Путь к базе данных";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.label4.ImeMode = ImeMode.NoControl;
            this.label4.Location = new Point(19, 43);
            this.label4.Name = "label4";
            this.label4.Size = new Size(122, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Имя пользователя БД";
            // 
            // pictureBox
            // 
            this.pictureBox.Image = Properties.Resources.protection_128_d;
            this.pictureBox.Location = new Point(12, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(128, 128);
            this.pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // buttonDB
            // 
            this.buttonDB.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonDB.Location = new Point(12, 295);
            this.buttonDB.Name = "buttonDB";
            this.buttonDB.Size = new Size(170, 23);
            this.buttonDB.TabIndex = 19;
            this.buttonDB.Text = "Установить соединение с БД";
            this.buttonDB.UseVisualStyleBackColor = true;
            this.buttonDB.Click += new EventHandler(this.buttonDB_Click);
            // 
            // labelRestrictStatus
            // 
            this.labelRestrictStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelRestrictStatus.Location = new Point(12, 143);
            this.labelRestrictStatus.Name = "labelRestrictStatus";
            this.labelRestrictStatus.Size = new Size(128, 20);
            this.labelRestrictStatus.TabIndex = 20;
            this.labelRestrictStatus.Text = "?";
            this.labelRestrictStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(583, 324);
            this.Controls.Add(this.labelRestrictStatus);
            this.Controls.Add(this.buttonDB);
            this.Controls.Add(this.gbDB);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Модуль ограничения на запуск приложений";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.gbDB.ResumeLayout(false);
            this.gbDB.PerformLayout();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ISupportInitialize)(this.pictureBoxDB)).EndInit();
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
