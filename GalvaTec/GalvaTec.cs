/*
 * Runs the core of a Windows service over a Firebird database. The constructor loads settings,
 * culture, the log and an unopened connection. OnStart starts a licence thread, and when myClass
 * raises its event, Handler starts the database thread and the network servers; OnStop shuts them
 * down in roughly the reverse order. The database thread wakes every half second to keep the
 * connection alive, load reference data once, derive each virtual element's status and blocking
 * from its children, write journal rows, trim old journal rows and run scheduled gbak backups. The
 * thread and the SQL helpers share fbcon, and the static thread references are cleared by the
 * threads themselves.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.Net.Sockets;
using System.IO;
using System.Globalization;
using System.Resources;
using Microsoft.Win32;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace GalvaTec
{
	public partial class GalvaTec : ServiceBase
	{
	    /// <summary>
	    /// Loaded once in the constructor and reloaded every scdbTestDB seconds by the database
	    /// thread, so values read from it, such as the backup times, can change while the service
	    /// runs.
	    /// </summary>
	    public vmParam vmParam = new vmParam();

	    private							string lickeyCRC = "";
		public							sentinelKey 	licSentinelKey;
		private							int    			checkHackInterval = 1;
		public							int          	httpEncorrectpassCount = 0;
		public static					int          	httpPort;

        private const string SERVER_TCP_CODE = "SRVR";

        private const byte START_POCKET_BYTE1 = 0x01;
		private const byte START_POCKET_BYTE2 = 0x02;
		private const byte STOP_POCKET_BYTE1  = 0x01;
		private const byte STOP_POCKET_BYTE2  = 0x03;

        /// <summary>
        /// Also used as the Firebird packet size in both connection-string builders.
        /// </summary>
        private const int scBuffSize = 8192;
        private const int httpBuffSize = 16192;
        private const int httpImageBuffSize = 10000000;
        private const int scCount = 255;
		private const int scdbTestDB = 20;
		/// <summary>
		/// Unlike the constants below it, nothing in this class reads this value.
		/// </summary>
		private const int scAutoKill = 60;
		private const int scAutoKillGlobal = 300;
		/// <summary>
		/// The database thread uses this value as its WaitOne timeout, so its loop wakes every 500
		/// ms, in addition to any meaning tied to the log list.
		/// </summary>
		private const int logListMaxRecs = 500;
		private const int httpUTCValidMin = 5;
		private const int httpLogRecsCountDefault = 50;
		private const int delArcJournalDaysDefault = 365;
		/// <summary>
		/// Minimum spacing in seconds between clearJournal calls. Each call deletes at most four
		/// rows, so cleanup removes up to four rows every two seconds.
		/// </summary>
		private const int execdelArcJournalDaysSecs = 2;
		private const int httpParamsReloadFromReg = 30;
		private const int mssParamsReloadFromReg = 60;
		private const int logDBLogLastMessTextClear = 20;
		private const int licParamsReloadFromKey = 60;
		
		private const byte ANS_NO 			=  0x00;
		private const byte ANS_OK			=  0x10;
		private const byte ANS_ERR			=  0x11;
		private const byte ANS_NOT_RESPOND	=  0x20;
		private const byte ANS_CMD_ERR		=  0x21;
		private const byte ANS_CMD_UNK		=  0x22;
		private const byte ANS_REGINCS_ERR	=  0x23;
		private const byte ANS_DEV_NOT_RESPOND  = 0x24;
		private const byte ANS_REGINCS_EXISTS   = 0x25;
		private const byte ANS_PROTECT_PROBLEM  = 0x26;

		private const byte CMD_VER 					= 0x01;
		private const byte CMD_NA_JOURNAL			= 0x02;
		private const byte CMD_REGINCS           	= 0x03;
		private const byte CMD_NA_SEND_RELAY			= 0x04;
		private const byte CMD_NA_SEND_DEVICE		= 0x05;
		private const byte CMD_NA_GET_STATUS			= 0x06;
		private const byte CMD_NA_GET_KEYS			= 0x07;
		private const byte CMD_ACK_PING				= 0x08;
		private const byte CMD_NOACK_PING			= 0x09;
		private const byte CMD_JOURNAL1				= 0x0B;
		private const byte CMD_GET_DEVICES			= 0x0C;
		private const byte CMD_REINIT_SCS			= 0x36;
		private const byte CMD_OPEN_REQ          	= 0x13;
		private const byte CMD_SET_KEY_NK			= 0x17;
		private const byte CMD_CONF_TVP				= 0x4C;
		
		
		private const byte CMD_NO    		     	= 0x00;
		private const byte CMD_ALARM_OFF 	     	= 0x32;
		private const byte CMD_ST_LOCK		    	= 0x15;
		private const byte CMD_ST_DIRECT		    	= 0x16;
		private const byte CMD_ST_MASK			    = 0x2D;

        /// <summary>
        /// Status codes for elements. getvirtStatusToPriority ranks them and setvirtNewStatus maps
        /// each one to a journal event type id.
        /// </summary>
        private const byte SCD_NOT_ACTIVE    = 0x00;
		private const byte SCD_ACTIVE        = 0x01;
		private const byte SCD_ALARM         = 0x02;
		private const byte SCD_ALARM_CONNECT = 0x03;
		private const byte SCD_DAMAGE        = 0x04;
		private const byte SCD_WARNING       = 0x05;
		private const byte SCD_ACTIVE2       = 0x06;
		private const byte SCD_GUARD         = 0x07;
		private const byte SCD_FIRE          = 0x08;
		private const byte SCD_AUTO_MODE     = 0x09;
		private const byte SCD_GUARD_NOT_GOTH= 0x0A;
		private const byte SCD_BLOCKED       = 0x0B;
		private const byte SCD_MASKED        = 0x0C;
		private const byte SCD_TTO           = 0x0D;
		private const byte SCD_INSULATOR_ON  = 0x0E;
		private const byte SCD_DRAWDOWN  	= 0x0F;
		
		public const byte NETA_OBJECT_CODE	= 0x01;
        public const byte NETA_SECTOR_CODE  = 0x02;
        public const byte NETA_ZONE_CODE    = 0x03;
        public const byte NETA_RELAY_CODE   = 0x04;
        public const byte NETA_DEVICE_CODE  = 0x05;
        public const byte NETA_KSO_CODE     = 0x06;
        public const byte NETA_LOOP_CODE    = 0x07;

        public const byte KSD_CODE          = 0x08;
        public const byte KSO_CODE          = 0x09;
        public const byte BIRUZA_CODE       = 0x0A;
        public const byte KSD_EL_CODE       = 0x0B;
        public const byte ZONE_CODE         = 0x0C;
        public const byte AB4_CODE          = 0x0D;
        public const byte VPIU_CODE         = 0x0E;
        public const byte VPU_CODE          = 0x0F;
        public const byte MASH_CODE         = 0x10;
        public const byte KSPA_CODE         = 0x11;
        public const byte SZU_CODE          = 0x12;
        public const byte LOOP_CODE         = 0x13;
        public const byte RELAY_CODE        = 0x14;
        public const byte KEY_CODE          = 0x15;
        public const byte VKP_CODE          = 0x16;
        public const byte PY_CODE           = 0x17;
		public const byte XP_SMOKE_CODE     = 0x18;
		public const byte XP_WARM_CODE		= 0x19;
		public const byte XP_HAND_CODE		= 0x1A;
		public const byte XP_COMBI_CODE		= 0x1B;
		public const byte MSH_CODE			= 0x1C;
		public const byte MEDUZA_CODE		= 0x1D;
		public const byte RUBIKON_CODE		= 0x1E;
        public const byte DIRECTION_CODE    = 0x1F;
        public const byte BBP_CODE          = 0x20;
        public const byte DEV_VPIU_CODE     = 0x21;
        public const byte DEV_AIU_CODE      = 0x22;
        public const byte CAMERA_CODE       = 0x23;
        public const byte OBEREG_CODE       = 0x24;
        public const byte GONG_DEV_BU_40_CODE = 0x25;
        public const byte GONG_BK_4_CODE    = 0x26;
        public const byte GONG_BM_CODE      = 0x27;
        public const byte GONG_BI_CODE      = 0x28;
        public const byte GONG_VU_CODE      = 0x29;
        public const byte SKAD_CODE         = 0x2A;
        public const byte VRT_EL_CODE       = 0x2B;
		public const byte SUB_DOSTUP_CODE   = 0x2C;
		public const byte PY_LCD_CODE       = 0x2D;
		public const byte DETECTOR_FIRE_CODE = 0x2E;
		public const byte DETECTOR_LINE_CODE = 0x2F;
		public const byte KSD_777_4_CODE	= 0x35;
		public const byte BIRUZA_M_CODE		= 0x3A;
		public const byte KSO_777_7_CODE	= 0x3B;

		public const int ELOG_TYPE_SCS_LOG_ERROR = 1206;

	    /// <summary>
	    /// Fixed table of scClient slots. delscClients in OnStop releases them before the server is
	    /// stopped.
	    /// </summary>
	    public scClient[] scClients = new scClient[scCount];

		private Byte[,] keyQuery = new Byte[,] 
		{
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, 
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, 
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, 
		};

		private Byte[,] keyResponses = new Byte[,] 
		{
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, 
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, 
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00},
			{0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, {0x00, 0x00, 0x00, 0x00}, 
			{0x00, 0x00, 0x00, 0x00}, 
		};

	    public List<syncdbChannel> syncdbChannelList = new List<syncdbChannel>();

	    public List<dbElObject> dbElObjectList  = new List<dbElObject>();
	    public List<dbElogType> dbElogTypeList  = new List<dbElogType>();
	    public List<dbStatusType> dbStatusTypeList  = new List<dbStatusType>();

	    /// <summary>
	    /// Static array that is replaced whole rather than resized. The database thread sets it to
	    /// an empty array when the licence check fails and again in its finally block, so readers
	    /// must not cache its length across passes.
	    /// </summary>
	    public static velIndex [] velIndexList;
	    public static mssAddresses [] mssAddressesList;
	    public static tcpfilterAddresses[] tcpfilterAddressesList;
		public static ArrayList LogList;
	    public int filialCode;

	    public static dbSystemUsers[] dbSystemUsersList;

	    public static Thread httpThread;
	    public static int ssPort;
	    public static Thread ssThread;
	    public static Thread mssThread;

	    public static DateTime delArcJournalDaysLastTime;
	    public static DateTime dbTestLastTime;
	    public static DateTime dbTestCatchtLastTime;

		public static Thread dbThread;
	    /// <summary>
	    /// Set by backupDB for schedule 1 or 2. The database thread polls them, reports the result
	    /// once each process exits, then disposes them and sets them to null.
	    /// </summary>
	    private Process dbBackupProc1;
	    private Process dbBackupProc2;

	    public static Thread licThread;

		public static CultureInfo Culture;

	    public static Superpro oSuperPro;

	    private long				logListID;
		private StreamWriter 		LogWriter;

		private MyClass myClass;

		private IContainer components;
		private EventLog eventLog;

	    /// <summary>
	    /// Any settings or culture failure here is logged or ignored, so the service object is
	    /// always built. fbcon is created but not opened; the database thread opens it later
	    /// through testMainDB.
	    /// </summary>
	    public GalvaTec()
	    {
		    bool paramsError = false;

		    if(!vmParam.loadParams())
		    {
			    paramsError = true;
		    }

		    try
		    {
			    // An invalid vmParam.Lang throws here and is swallowed, which leaves the culture
			    // unchanged and leaves Culture null.
			    Culture = new CultureInfo(vmParam.Lang);

			    Thread.CurrentThread.CurrentCulture = Culture;
			    Thread.CurrentThread.CurrentUICulture = Culture;
		    }
		    catch (Exception) { }

		    Debug.AutoFlush = true;
		    InitializeComponent();
		    myClass = new MyClass(false);
		    // Handler runs only when myClass raises MyEvent, so the database thread and the
		    // servers start on that event and not in OnStart.
		    myClass.MyEvent += Handler;

		    oSuperPro = new Superpro();

		    // Empty arrays, rather than null, let loops and Count() calls run before the database
		    // thread fills the real data.
		    dbSystemUsersList = new dbSystemUsers[0];
		    velIndexList = new velIndex[0];
		    mssAddressesList = new mssAddresses[0];
		    tcpfilterAddressesList = new tcpfilterAddresses[0];

		    openLog();

		    toLog(Properties.Resources.service_started, "wi", "mn", "0");

			if (paramsError)
				toLog("Params load error", "w", "mn", "0");

		    FbConnectionStringBuilder _csb = new FbConnectionStringBuilder();

		    try
			{
				_csb.UserID = vmParam.dbUser;
				_csb.Password = vmParam.dbPass;
				_csb.Database = vmParam.dbPath;
				// A two-second timeout keeps a failed connection attempt from blocking the
				// database thread's loop for long. Pooling is off, so each Open makes a real
				// connection.
				_csb.ConnectionTimeout = 2;
				_csb.ServerType = FbServerType.Default;
				_csb.ConnectionLifeTime = 0;
				_csb.Dialect = 3;
				_csb.Charset = "WIN1251";
				_csb.Pooling = false;
				_csb.MinPoolSize = 0;
				_csb.MaxPoolSize = 100;
				_csb.PacketSize = scBuffSize;

				// If building the string throws, fbcon stays null and later calls on it fail. The
				// error is only logged here.
				fbcon = new FbConnection(_csb.ToString());
			}
		    catch (Exception _e)
		    {
			    toLog("Main DB create error: " + _e.Message, "wi", "mn", "0");
		    }
		}

		protected override void OnStart(string[] args)
		{
			// The filter list is filled before it is checked, so an enabled filter with an empty
			// list gets a warning instead of the normal enabled message.
			filltcpFilters();

			if (vmParam.tcpFilter == true)
			{
				if (tcpfilterAddressesList.Count() == 0)
				{
					toLog(Properties.Resources.tcpFilterOnButNull, "w", "mn", "0");
				}

				else
				{
					toLog(Properties.Resources.tcpFilterOn, "wi", "mn", "0");
				}
			}
			else
			{
				toLog(Properties.Resources.tcpFilterOff, "wi", "mn", "0");
			}

			// The lambda passes the field by ref, so licThreadExecute can fill licSentinelKey in
			// place. Handler later reads keyFilialNum from that same field.
			licThread = new Thread(() => licThreadExecute(ref licSentinelKey));
			licThread.Start();
		}

		public void Handler()
		{
			// Reads the filial code that the licence thread stored in licSentinelKey. The value is
			// used in every journal row that setvirtNewStatus and setvirtNewStatusBlocked write.
			filialCode = licSentinelKey.keyFilialNum;
			toLog(Properties.Resources.filialCode + " - " + filialCode.ToString(), "i", "mn", "-");

			dbThread = new Thread(() => dbThreadExecute());
			dbThread.Start();

			ssStart();
			httpStart();

			if (vmParam.UseMSS)
				mssStart();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
		}

		protected override void OnStop()
		{
			// Client-facing servers are stopped and the client slots are released before the
			// database thread stops.
			mssStop();
			httpStop();

			delscClients();

			ssStop();

			// The thread clears dbThread and dbThreadStopEvent in its finally, so both are read once here.
			Thread _dbThread = dbThread;
			// Signalling the event ends the thread's wait loop, and Join waits for its finally
			// block, which closes fbcon. Only after that is it disposed and set to null.
			if (_dbThread != null)
			{
				dbThreadStopEvent?.Set();
				_dbThread.Join();

				fbcon.Dispose();
				fbcon = null;
			}
			
			// licThreadStopEvent is used without a null check, so it must exist whenever licThread
			// has been created.
			if (licThread != null)
			{
			    licThreadStopEvent.Set();
			    licThread.Join();
			}

			toLog(Properties.Resources.service_stoped, "wi", "mn", "0");
			closeLog();
        }

		/// <summary>
		/// Builds a fresh connection string with the same settings the constructor uses for fbcon,
		/// so extra connections behave the same as the main one.
		/// </summary>
		public string dbGetConnectionString()
		{
			FbConnectionStringBuilder _csb = new FbConnectionStringBuilder();

			_csb.UserID = vmParam.dbUser;
			_csb.Password = vmParam.dbPass;
			_csb.Database = vmParam.dbPath;
			_csb.ConnectionTimeout = 2;
			_csb.ServerType = FbServerType.Default;
			_csb.ConnectionLifeTime = 0;
			_csb.Dialect = 3;
			_csb.Charset = "WIN1251";
			_csb.Pooling = false;
			_csb.MinPoolSize = 0;
			_csb.MaxPoolSize = 100;
			_csb.PacketSize = scBuffSize;

			return _csb.ToString();
		}

		/// <summary>
		/// Returns false without logging when the connection is closed. On an exception it logs the
		/// SQL text with the error and returns false. The command is always disposed.
		/// </summary>
		public bool runSQL(FbConnection _con, string _sql)
		{
			if (_con.State != ConnectionState.Open)
				return false;

			FbCommand cmd = null;

			try
			{
				cmd = new FbCommand(_sql, _con);
				cmd.ExecuteNonQuery();
				return true;
			}
			catch (Exception _e)
			{
				toLog(Properties.Resources.runSQL_error_sqltext + ": " + _sql + "\n" + Properties.Resources.runSQL_error_sqlerror + ": " + _e.Message, "e", "db", "-");
				return false;
			}
			finally
			{
				cmd?.Dispose();
			}
		}

	    /// <summary>
	    /// First tries testsendDB on the open connection. If that fails, it closes and reopens
	    /// fbcon. "Connected" is logged only when isdbConnected changes from false to true, so a
	    /// healthy connection does not repeat the message every 20 seconds.
	    /// </summary>
	    public bool testMainDB()
	    {
		    if (testsendDB(ref fbcon))
		    {
				if (isdbConnected == false)
				{
					isdbConnected = true;
					toLog(Properties.Resources.Main_DB_connected, "WI", "db", "-");
				}
		    }

		    else
		    {
			    // The close comes before Open so that a broken connection is reset rather than
			    // reused.
			    fbcon.Close();

				try
				{
					fbcon.Open();

					if (fbcon.State == ConnectionState.Open && isdbConnected == false)
					{
						isdbConnected = true;

						toLog(Properties.Resources.Main_DB_connected, "WI", "db", "-");
					}
				}
				catch (Exception _e)
				{
					// Only an exception from Open clears the flag. The time of that failure is
					// kept in dbTestCatchtLastTime.
					isdbConnected = false;
					dbTestCatchtLastTime = DateTime.Now;

					toLog(Properties.Resources.Main_DB_connected_error + ": " + _e.Message, "e", "db", "-");
			    }
		    }
		    return isdbConnected;
		}

	    /// <summary>
	    /// Main loop of the database thread. It ends when dbThreadStopEvent is set, or when an
	    /// exception escapes the loop; in that case the error is logged and the thread ends,
	    /// because only the virtual-element block has its own catch.
	    /// </summary>
	    public void dbThreadExecute()
	    {
		    try
		    {
				Thread.CurrentThread.CurrentCulture = Culture;
			    Thread.CurrentThread.CurrentUICulture = Culture;
				
			    delArcJournalDaysLastTime = DateTime.Now;
			    // MinValue makes the first pass run the 20-second block at once, which reloads
			    // settings and connects without waiting.
			    dbTestCatchtLastTime = DateTime.MinValue;
			    dbTestLastTime = DateTime.MinValue;
			    
			    isdbConnected = false;

				toLog(Properties.Resources.Main_DB_thread_started, "WI", "db", "-");

				// Set once the reference data has been loaded, so the fill steps and
				// startSyncDBChannels run only on the first pass that finds the connection open.
				bool _fd = false;

			    int _licState;

				while (!dbThreadStopEvent.WaitOne(logListMaxRecs, false))
				{
					// Runs at most once every scdbTestDB (20) seconds. Besides testing the
					// database, it clears a backup's done marker once the date changes, which
					// allows that backup to run again on the new day.
					if (dbTestLastTime.AddSeconds(scdbTestDB) < DateTime.Now)
					{
						vmParam.loadParams();

						testMainDB();

						dbTestLastTime = DateTime.Now;

						if (backupTodayExec1.Date != DateTime.Now.Date)
							backupTodayExec1 = DateTime.MinValue;

						if (backupTodayExec2.Date != DateTime.Now.Date)
							backupTodayExec2 = DateTime.MinValue;
					}
					
					if (isdbConnected == true && fbcon.State == ConnectionState.Open)
					{
						if (_fd == false)
						{
							fillElogTypeData();
							fillStatusTypeData();
							fillSystemUsersData();

							// A licence state of 0 allows the element objects and virtual indexes
							// to load. Any other value leaves velIndexList empty, so no
							// virtual-element work happens later.
							_licState = checkLicence(fbcon, licSentinelKey, 5);

							if (_licState == 0)
							{
								fillElObjectData();
								fillvelIndexData();
							}

							else
							{
								toLog(Properties.Resources.Filled_ElObject + ": " + dbElObjectList.Count.ToString(), "w", "db", "");

								velIndexList = new velIndex[0];
								toLog(Properties.Resources.Filled_velIndex + ": 0", "w", "db", "");
							}

							startSyncDBChannels();

							_fd = true;
						}

					    try
					    {
						    // For each virtual element, this finds the child status with the
						    // highest priority. For example, children in SCD_GUARD (priority 0)
						    // and SCD_ALARM (priority 12) give tempStatus SCD_ALARM. A virtual
						    // element with no children keeps the tempStatus from the previous
						    // pass.
						    for (int i = 0; i < velIndexList.Length; i++)
						    {
							    velIndexList[i].tempPriority = -1;
							    velIndexList[i].tempBlocked = 0;
							    for (int k = 0; k < velIndexList[i].velChildsIndex.Length; k++)
							    {
								    int _index = velIndexList[i].velChildsIndex[k];

								    if (getvirtStatusToPriority(dbElObjectList[_index].elObjectStatusTypeStFlag.ToString()) > velIndexList[i].tempPriority)
								    {
									    velIndexList[i].tempPriority = getvirtStatusToPriority(dbElObjectList[_index].elObjectStatusTypeStFlag.ToString());
									    velIndexList[i].tempStatus = dbElObjectList[_index].elObjectStatusTypeStFlag;
								    }

								    // Copies each child's blocked value until one is 1; after that
								    // the flag stays 1. The result is 1 if any child is blocked,
								    // otherwise the last child's value.
								    if (velIndexList[i].tempBlocked != 1)
								    {
									    velIndexList[i].tempBlocked = dbElObjectList[_index].elObjectBlocked;
								    }
							    }
						    }

						    // Compares the aggregated values with the virtual element's own object
						    // at vel_Index, and journals and stores only the values that differ.
						    for (int i = 0; i < velIndexList.Length; i++)
						    {
							    int _index = velIndexList[i].vel_Index;

							    if (velIndexList[i].tempStatus != dbElObjectList[_index].elObjectStatusTypeStFlag)
								    setvirtNewStatus(velIndexList[i], dbElObjectList[_index], true);

							    if (velIndexList[i].tempBlocked != dbElObjectList[_index].elObjectBlocked)
								    setvirtNewStatusBlocked(velIndexList[i], dbElObjectList[_index], true);
						    }
					    }
					    catch (Exception _e)
					    {
						    toLog(Properties.Resources.Virtual_elements_proc_error + ": " + _e.Message, "e", "ve", "-");
					    }

					    // needDelArcJournalDays is set to false by clearJournal when it fails,
					    // which stops further cleanup attempts.
					    if (vmParam.EnableDelArcJournalDays && needDelArcJournalDays && delArcJournalDaysLastTime.AddSeconds(execdelArcJournalDaysSecs) < DateTime.Now)
					    {
						    clearJournal(fbcon);

						    delArcJournalDaysLastTime = DateTime.Now;
					    }

					    if (vmParam.BackupOn1)
					    {
						    // The loop wakes many times within the matching minute. The done
						    // marker, set before the backup starts, keeps the backup to one run
						    // per day per schedule.
						    if (DateTime.Now.Hour == vmParam.BackupHour1 && DateTime.Now.Minute == vmParam.BackupMin1)
							    if (backupTodayExec1 == DateTime.MinValue)
							    {
								    backupTodayExec1 = DateTime.Now;
								    backupDB(1);
							    }
					    }

					    if (vmParam.BackupOn2)
					    {
						    if (DateTime.Now.Hour == vmParam.BackupHour2 && DateTime.Now.Minute == vmParam.BackupMin2)
							    if (backupTodayExec2 == DateTime.MinValue)
							    {
								    backupTodayExec2 = DateTime.Now;
								    backupDB(2);
							    }
					    }

						// findTextInFile returns 1 when "error" appears in the gbak log and -1
						// when the log file cannot be read. Any other result is reported as
						// success. The process is then disposed and set to null, so each backup is
						// reported only once.
						if (dbBackupProc1 != null && dbBackupProc1.HasExited)
						{
						    int _r = Global.findTextInFile(dbBackupInProgressLog1 + ".log", "error", System.Text.Encoding.ASCII);

							if (_r == 1)
							{
								toLog(Properties.Resources.backup_logerror + " (" + dbBackupInProgressLog1 + ".log)", "wi", "db", "");
							}
							else
							{
								if (_r == -1)
								{
									toLog(Properties.Resources.backup_logfileerror + " (" + dbBackupInProgressLog1 + ".log)", "wi", "db", "");
								}
								else
								{
									toLog(Properties.Resources.backup_ok + " (" + dbBackupInProgressLog1 + ".fdb)", "wi", "db", "");
								}
							}

							dbBackupProc1.Dispose();
							dbBackupProc1 = null;
						}

						if (dbBackupProc2 != null && dbBackupProc2.HasExited)
						{
						    int _r = Global.findTextInFile(dbBackupInProgressLog2 + ".log", "error", System.Text.Encoding.ASCII);

							if (_r == 1)
							{
								toLog(Properties.Resources.backup_logerror + " (" + dbBackupInProgressLog2 + ".log)", "wi", "db", "");
							}
							else
							{
								if (_r == -1)
								{
									toLog(Properties.Resources.backup_logfileerror + " (" + dbBackupInProgressLog2 + ".log)", "wi", "db", "");
								}
								else
								{
									toLog(Properties.Resources.backup_ok + " (" + dbBackupInProgressLog2 + ".fdb)", "wi", "db", "");
								}
							}

							dbBackupProc2.Dispose();
							dbBackupProc2 = null;
						}
					}
				}
			}
		    catch (Exception _e)
		    {
			    toLog(Properties.Resources.dbThread_error + ": " + _e.Message, "e", "db", "-");
		    }
		    finally
		    {
			    // Cleanup runs on a normal stop and after an error. Clearing dbThread and
			    // dbThreadStopEvent is why OnStop reads both before it waits on the thread.
			    isdbConnected = false;

			    fbcon.Close();

				dbThread = null;
			    dbThreadStopEvent = null;

			    stopSyncDBChannels();
					
				velIndexList = new velIndex[0];

				toLog(Properties.Resources.Main_DB_thread_stoped, "WI", "db", "-");
		    }
		}

	    /// <summary>
	    /// Ranks a status code for aggregation, where a higher number wins. Fire is highest at 14
	    /// and guard is lowest at 0. Unknown codes and text that is not numeric give -1, and a
	    /// warning or error is logged.
	    /// </summary>
	    public int getvirtStatusToPriority(string _newstatus)
	    {
			try
			{
				switch (Convert.ToInt32(_newstatus))
				{
					case SCD_NOT_ACTIVE: return 6;
					case SCD_ACTIVE: return 1;
					case SCD_ALARM: return 12;
					case SCD_ALARM_CONNECT: return 13;
					case SCD_DAMAGE: return 10;
					case SCD_WARNING: return 11;
					case SCD_ACTIVE2: return 1;
					case SCD_GUARD: return 0;
					case SCD_FIRE: return 14;
					case SCD_AUTO_MODE: return 3;
					case SCD_GUARD_NOT_GOTH: return 5;
					case SCD_BLOCKED: return 8;
					case SCD_MASKED: return 7;
					case SCD_TTO: return 2;
					case SCD_INSULATOR_ON: return 9;
					case SCD_DRAWDOWN: return 4;
					default:
						toLog(Properties.Resources.getStatusToPriority_not_found + " (" + _newstatus + ")", "w", "ve", "-");
						return -1;
				}
			}
			catch (Exception _e)
			{
				toLog(Properties.Resources.getStatusToPriority_error + " (" + _newstatus + "):" + _e.Message, "E", "ve", "-");
				return -1;
			}
		}

	    /// <summary>
	    /// Writes a journal row for the virtual element's new aggregated status, then stores that
	    /// status on its object. An unknown status is logged and journaled under the SCD_NOT_ACTIVE
	    /// event type.
	    /// </summary>
	    public void setvirtNewStatus(velIndex _velIndex, dbElObject _dbelObject, bool _tojournal)
	    {
			string _sql = "";
			int _elog_elogtype_id;
			string _elog_message_text = "";

			switch (_velIndex.tempStatus)
		    {
				case SCD_NOT_ACTIVE: _elog_elogtype_id = 1055; break;
				case SCD_ACTIVE: _elog_elogtype_id = 1056; break;
				case SCD_ALARM: _elog_elogtype_id = 1087; break;
				case SCD_ALARM_CONNECT: _elog_elogtype_id = 1087; break;
				case SCD_DAMAGE: _elog_elogtype_id = 1170; break;
				case SCD_WARNING: _elog_elogtype_id = 1171; break;
				case SCD_ACTIVE2: _elog_elogtype_id = 1056; break;
				case SCD_GUARD: _elog_elogtype_id = 1042; break;
				case SCD_FIRE: _elog_elogtype_id = 1053; break;
				case SCD_AUTO_MODE: _elog_elogtype_id = 1103; break;
				case SCD_GUARD_NOT_GOTH: _elog_elogtype_id = 1197; break;
				case SCD_BLOCKED: _elog_elogtype_id = 1091; break;
				case SCD_MASKED: _elog_elogtype_id = 1200; break;
				case SCD_TTO: _elog_elogtype_id = 1121; break;
				case SCD_INSULATOR_ON: _elog_elogtype_id = 1204; break;
				case SCD_DRAWDOWN: _elog_elogtype_id = 1205; break;
				default:
					toLog(Properties.Resources.setvirtNewStatus_default + " (" + _velIndex.tempStatus.ToString() + ")", "w", "ve", "-");
					_elog_elogtype_id = 1055;
					break;
		    }

			// The last code is built from the first eight characters of elObjectEquCode followed
			// by eight zeros. A code shorter than eight characters makes Substring throw, and the
			// dbThreadExecute catch logs it. Single quotes in the codes are doubled before they go
			// into the SQL literal.
			if (_tojournal == true && _velIndex.tempStatus != -1 )
			{
				_sql = " execute procedure add_ELOGJournal " +
				       "'" + DateTime.Now.ToString() + "', " +
				       " '" + DateTime.Now.ToString() + "',  " +
				       " " + _elog_elogtype_id.ToString() + ", " +
				       " '" + _elog_message_text + "', " +
				       " '" + _dbelObject.elObjectTcpCode.Replace("'", "''") + "', " +
				       " '" + _dbelObject.elObjectEquCode.Replace("'", "''") + "', " +
				       " '" + _dbelObject.elObjectEquCode.Substring(0, 8).Replace("'", "''") + "00000000',  " +
				       " " + filialCode.ToString() + "; ";

				runSQL(fbcon, _sql);
			}

			// The new flag is stored and marked for sync only when getStatusType succeeds.
			// Otherwise the old flag remains, so the next pass sees the difference again and
			// writes another journal row.
			if (getStatusType(_velIndex.tempStatus,
							  _dbelObject.elObjectTypeID,
							  ref _dbelObject.elObjectStatusTypeID,
							  ref _dbelObject.elObjectStatusTypeName) == true)
			{
				_dbelObject.elObjectStatusTypeStFlag = _velIndex.tempStatus;
				_dbelObject.elObjectNeedSync = true;
			}
	    }

	    /// <summary>
	    /// Journals only real changes of the blocked flag: 1 to 0 gives event type 1203 and 0 to 1
	    /// gives 1202. If the aggregated value matches the object's value, the method returns
	    /// without changing anything.
	    /// </summary>
	    public void setvirtNewStatusBlocked(velIndex _velIndex, dbElObject _dbelObject, bool _tojournal)
	    {
			int _elog_elogtype_id = 0;
			string _sql = "";
			string _elog_message_text = "";

			if (_dbelObject.elObjectBlocked == 1)
			{
				if (_velIndex.tempBlocked == 0)
					_elog_elogtype_id = 1203;
				else
					return;
			}
			else if (_dbelObject.elObjectBlocked == 0)
			{
				if (_velIndex.tempBlocked == 1)
					_elog_elogtype_id = 1202;
				else
					return;
			}
			else
			{
				toLog(Properties.Resources.Incorrect_value_blocked + " - " + _velIndex.tempBlocked.ToString(), "e", "ve", "-");
				return;
			}

			if (_tojournal == true && _velIndex.tempBlocked != -1 )
			{
				_sql = " execute procedure add_ELOGJournal " +
				       "'" + DateTime.Now.ToString() + "', " +
				       " '" + DateTime.Now.ToString() + "',  " +
				       " " + _elog_elogtype_id.ToString() + ", " +
				       " '" + _elog_message_text + "', " +
				       " '" + _dbelObject.elObjectTcpCode.Replace("'", "''") + "', " +
				       " '" + _dbelObject.elObjectEquCode.Replace("'", "''") + "', " +
				       " '" + _dbelObject.elObjectEquCode.Substring(0, 8).Replace("'", "''") + "00000000',  " +
				       " " + filialCode.ToString() + "; ";

				runSQL(fbcon, _sql);
			}

			// Stores the aggregated value and marks the object for sync to the channels.
			_dbelObject.elObjectBlocked = _velIndex.tempBlocked;
			_dbelObject.elObjectNeedSync = true;
		}

	    /// <summary>
	    /// Deletes at most four journal rows per call. A Firebird timestamp minus a number
	    /// subtracts days, so with DelArcJournalDays 365 only rows inserted more than a year ago
	    /// qualify. Each id read from the reader is deleted by a separate command on the same
	    /// connection.
	    /// </summary>
	    public bool clearJournal(FbConnection _con)
	    {
			if (_con.State != ConnectionState.Open)
				return false;

			string _sql = " select first 4 local_elog_id from local_elog where elog_insert_time < current_timestamp - " + vmParam.DelArcJournalDays.ToString();

			FbCommand cmd = null;
		    FbCommand cmd2 = null;

		    try
			{
				cmd = new FbCommand(_sql, _con);
				FbDataReader r = cmd.ExecuteReader();

				try
				{
					cmd2 = new FbCommand("", _con);

					while (r.Read())
					{
						cmd2.CommandText = " delete from local_elog where local_elog_id = " + r[0].ToString();
						cmd2.ExecuteNonQuery();
					}
				}
				finally
				{
					r.Close();
					r.Dispose();
					cmd.Dispose();
					cmd2?.Dispose();
				}

				return true;
			}
			catch (Exception _e)
			{
				toLog(Properties.Resources.clearJournal_error + ": " + _e.Message, "e", "db", "-");
				// After any failure, automatic cleanup stays off until needDelArcJournalDays is
				// set again.
				needDelArcJournalDays = false;
				return false;
			}
			finally
			{
				cmd?.Dispose();
			}
		}

		/// <summary>
		/// Starts gbak without waiting for it to finish. Schedule 1 or 2 chooses which process
		/// field and log path are filled. The database thread later checks the .log file under the
		/// stored base name.
		/// </summary>
		public void backupDB(int _ch)
	    {
			try
			{
				string _backupFolder = vmParam.BackupFolder;

				if (Directory.Exists(_backupFolder) == false)
					Directory.CreateDirectory(_backupFolder);
				
				if (Directory.Exists(_backupFolder))
				{
					string _dbFile = vmParam.dbPath;

					// The regex removes a leading "host:" part of two or more characters, so
					// "server:C:\db\x.fdb" becomes "C:\db\x.fdb". A one-letter drive prefix such
					// as "C:" is kept, which lets the local file check work.
					if (File.Exists(System.Text.RegularExpressions.Regex.Replace(_dbFile, @"^[^:/\\]{2,}:", "")))
					{
						string _gbak = vmParam.gbak;

						if (File.Exists(_gbak))
						{
							string _userName = vmParam.dbUser;
							string _password = vmParam.dbPass;

							// A timestamp to the second gives each backup its own .fbk and .log
							// names.
							string _newFileName = "777NA_BackUp_" + DateTime.Now.ToString("yyyyMMdd-HHmmss");

							if (_ch == 1)
							{
								dbBackupProc1 = new Process();
								// gbak is given -b for backup, -v for verbose output and -y to
								// write that output to the .log file, which the database thread
								// later searches for "error".
								dbBackupProc1 = Process.Start(_gbak, " -user \"" + _userName + "\" -password \"" + _password + "\" -b \"" + _dbFile + "\" \"" + _backupFolder + Path.DirectorySeparatorChar + _newFileName + ".fbk\" -v -y \"" + _backupFolder + Path.DirectorySeparatorChar + _newFileName + ".log\"");

								// Stored without an extension, because the completion check
								// appends ".log" and ".fdb" to this value itself.
								dbBackupInProgressLog1 = _backupFolder + Path.DirectorySeparatorChar + _newFileName;
							}
							else
							{
								dbBackupProc2 = new Process();
								dbBackupProc2 = Process.Start(_gbak, " -user \"" + _userName + "\" -password \"" + _password + "\" -b \"" + _dbFile + "\" \"" + _backupFolder + Path.DirectorySeparatorChar + _newFileName + ".fbk\" -v -y \"" + _backupFolder + Path.DirectorySeparatorChar + _newFileName + ".log\"");

								dbBackupInProgressLog2 = _backupFolder + Path.DirectorySeparatorChar + _newFileName;
							}

							toLog(Properties.Resources.backup_begining + " \"" + _backupFolder + Path.DirectorySeparatorChar + _newFileName + ".fbk\"", "wi", "db", "");
						}
						else
						{
							toLog(Properties.Resources.gbak_not_found, "e", "db", "");
						}
					}
					else
						toLog(Properties.Resources.db_not_found, "e", "db", "");
					}
				else
					toLog(Properties.Resources.backup_path_not_found, "e", "db", "");
			}
			catch (Exception _e)
			{
				toLog(Properties.Resources.backup_error + ": " + _e.Message, "e", "db", "");
			}
		}
	}
}
