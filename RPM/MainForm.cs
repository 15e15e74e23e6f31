/*
 * Sets up the main window and runs a background routine that keeps two replication tables, rpl_iu
 * and rpl_del, trimmed in a Firebird database. The constructor applies the culture read from the
 * registry, opens an append-mode log file and opens the shared connection fbcon_main.
 * sysRepl_ThreadExecute opens its own connection and reads the filial mask through getFilialMask,
 * which must succeed before any cleanup runs. It then loops every two seconds, calling
 * syncClearRplIU and syncClearRplDel once per pass. The rpl_iu scan position is carried between
 * passes in a local string that syncClearRplIU updates by reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using System.Threading;
using System.Resources;
using System.Globalization;
using Microsoft.Win32;

namespace RPM
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Static so the replication thread can apply the same culture the constructor chose (see
		/// sysRepl_ThreadExecute).
		/// </summary>
		public static CultureInfo ci;
		/// <summary>
		/// Stays null if the log file could not be opened in the constructor.
		/// </summary>
		private StreamWriter sw;
		public static ArrayList DataList;
		private static string ThreadIPAddress;
		private static int ThreadIPPort;

		private const Byte REGINCS_CMD = 3;
		private const Byte ACK_PING_CMD = 8;

		private const Byte SET_VPIU_MAP_CMD = 55;
		private const Byte PING_VPIU_CMD = 56;
		private const Byte CONFIG_VPIU_CMD = 57;
		private const Byte SET_VPIU_SYS_MAP_CMD = 62;
		private const Byte SET_MODE_SZU_VPIU_CMD = 63;
		private const Byte GET_SCRIPT_MODULE_STATUS_CMD = 65;

		private bool isSocketConnect = false;

		private const Byte ANS_NO = 0;
		private const Byte ANS_OK = 16;
		private const Byte ANS_ERR = 17;
		private const Byte ANS_NOT_RESPOND = 32;
		private const Byte ANS_CMD_ERR = 33;
		private const Byte ANS_CMD_UNK = 34;
		private const Byte ANS_REGINCS_ERR = 35;
		private const Byte ANS_DEV_NOT_RESPOND = 36;
		private const Byte ANS_REGINCS_EXISTS = 37;
		private const Byte ANS_PROTECT_PROBLEM = 38;
		private const Byte ANS_TIMEOUT_ERR = 39;

		private const Byte SCD_NOT_ACTIVE = 0;
		private const Byte SCD_ACTIVE = 1;
		private const Byte SCD_ALARM = 2;
		private const Byte SCD_ALARM_CONNECT = 3;
		private const Byte SCD_DAMAGE = 4;
		private const Byte SCD_WARNING = 5;
		private const Byte SCD_GUARD = 7;
		private const Byte SCD_FIRE = 8;
		private const Byte SCD_AUTO_MODE = 9;
		private const Int32 MAX_BUFF_LEN = 2048;

		private const Byte APP_TYPE = 5;
		private const Byte LOG_MAX_COUNT = 100;

		private const Byte START_POCKET_BYTE1 = 1;
		private const Byte START_POCKET_BYTE2 = 2;
		private const Byte STOP_POCKET_BYTE1 = 1;
		private const Byte STOP_POCKET_BYTE2 = 3;

		private bool isRegInSCSSend = false;       //  Была ли послана хотя бы одна команда в КСЦ.
		private DateTime SendRegInSCSTime;         //  Время отправки каманды в КСЦ.

		private bool isRegInSCS = false;            //  Статус потключения блоков к КСЦ.

		private const int constRegInCSCTime = -20;  //  В секундах. Время до отправки ксц.
		private const int constPingTime = -25;      //  В секундах. Время до отправки ping.

		public static Thread socketThread;
		public static Thread sysReplThread;

		public static FbConnection fbcon_main;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem funcsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem paramsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ImageList ilLog;
		private System.Windows.Forms.ContextMenuStrip pmNotifyIcon;
		private System.Windows.Forms.ToolStripMenuItem RestoreToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem1;
		public System.Windows.Forms.NotifyIcon notifyIcon;
		public System.Windows.Forms.ListView lvLog;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Timer tPingSocket;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripMenuItem statToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem usedFilialsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nHomePageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nSupportToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.ComponentModel.IContainer components = null;

		public MainForm()
		{
            // The language code comes from the registry value "Lang" and falls back to "ru-RU"
            // when it is absent.
            string _lang = Global.ReadFromReg("Lang", "ru-RU", "");
			
			// Both the formatting culture and the UI culture are set, so resource strings and
			// number or date formats follow the same language.
			ci = new System.Globalization.CultureInfo(_lang);
            Thread.CurrentThread.CurrentCulture = ci; 
            Thread.CurrentThread.CurrentUICulture = ci; 

			// The replication and socket threads change form controls only through ToLog and
			// SetStatusText, which hand the change to the UI thread.
			Control.CheckForIllegalCrossThreadCalls = false;
			
            InitializeComponent();

            // The log file sits beside the executable and is named after the product, for example
            // a product "RPM" gives "RPM.txt" in the startup folder.
            String lf = Application.StartupPath + "\\" + Application.ProductName + ".txt";

			notifyIcon.Text = RPM.Properties.Resources.AppFullName;
			this.Text = RPM.Properties.Resources.AppFullName;

			try
			{
				// The second argument true opens the file for appending, so the log grows across
				// runs instead of being overwritten.
				sw = new StreamWriter(lf, true, Encoding.UTF8);
				ToLog(RPM.Properties.Resources.LogFile + ": " + lf, "I");
			}
			catch
			{
				// A failure to open the log is reported only as a warning, and the constructor
				// carries on without a log file.
				ToLog(RPM.Properties.Resources.ImposibleOpenLogFile + ": " + lf, "W");
			}

			ToLog(RPM.Properties.Resources.AppOpen, "WI");

            //  Открытие соединение для репликации.

            FbConnectionStringBuilder builder1 = new FbConnectionStringBuilder();
            // The same connection settings are built again in sysRepl_ThreadExecute, so a change
            // here has to be repeated there to keep both connections pointed at the same database.
            builder1.UserID = Global.ReadFromReg("dbUser", "SYSDBA", "");
			// The password is looked up under APP_TYPE rendered as text, "5", with a fallback
			// default if nothing is stored.
			builder1.Password = Global.ReadPassFromReg(APP_TYPE.ToString(), "masterkey");
			// The database path comes from "dbPath"; when that is missing, the file name is
			// appended to the "AppPath" value stored under the "777NA" key.
			builder1.Database = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
            // A two-second timeout keeps the constructor from stalling for long when the server
            // cannot be reached.
            builder1.ConnectionTimeout = 2; 
            builder1.ServerType = FbServerType.Default;
            builder1.ConnectionLifeTime = 0;
            builder1.Dialect = 3;
            builder1.Charset = "WIN1251";
            // With pooling turned off, each Close releases the physical connection, and the pool
            // size values below have no effect.
            builder1.Pooling = false;
            builder1.MinPoolSize = 0;
            builder1.MaxPoolSize = 100;
            builder1.PacketSize = 8192;
            // Kept in a static field so that other parts of the program can use this connection
            // without a reference to the form.
            fbcon_main = new FbConnection(builder1.ToString());
            try
            {
                 // A failed open is logged as an error and does not abort the constructor, so the
                 // window still appears without a database.
                 fbcon_main.Open();
                 if (fbcon_main.State == ConnectionState.Open)
                 {
                     ToLog(RPM.Properties.Resources.DBConnected, "WI");
                 }
             }
             catch (Exception e)
             {
                 ToLog(RPM.Properties.Resources.DBConnectError + ": " + e.Message, "E");
             }

		}

        /// <summary>
        /// One hundred static thread slots, El1_Thread through El100_Thread.
        /// </summary>
        public static Thread El1_Thread;
        public static Thread El2_Thread;
        public static Thread El3_Thread;
        public static Thread El4_Thread;
        public static Thread El5_Thread;
        public static Thread El6_Thread;
        public static Thread El7_Thread;
        public static Thread El8_Thread;
        public static Thread El9_Thread;
        public static Thread El10_Thread;
        public static Thread El11_Thread;
        public static Thread El12_Thread;
        public static Thread El13_Thread;
        public static Thread El14_Thread;
        public static Thread El15_Thread;
        public static Thread El16_Thread;
        public static Thread El17_Thread;
        public static Thread El18_Thread;
        public static Thread El19_Thread;
        public static Thread El20_Thread;
        public static Thread El21_Thread;
        public static Thread El22_Thread;
        public static Thread El23_Thread;
        public static Thread El24_Thread;
        public static Thread El25_Thread;
        public static Thread El26_Thread;
        public static Thread El27_Thread;
        public static Thread El28_Thread;
        public static Thread El29_Thread;
        public static Thread El30_Thread;
        public static Thread El31_Thread;
        public static Thread El32_Thread;
        public static Thread El33_Thread;
        public static Thread El34_Thread;
        public static Thread El35_Thread;
        public static Thread El36_Thread;
        public static Thread El37_Thread;
        public static Thread El38_Thread;
        public static Thread El39_Thread;
        public static Thread El40_Thread;
        public static Thread El41_Thread;
        public static Thread El42_Thread;
        public static Thread El43_Thread;
        public static Thread El44_Thread;
        public static Thread El45_Thread;
        public static Thread El46_Thread;
        public static Thread El47_Thread;
        public static Thread El48_Thread;
        public static Thread El49_Thread;
        public static Thread El50_Thread;
        public static Thread El51_Thread;
        public static Thread El52_Thread;
        public static Thread El53_Thread;
        public static Thread El54_Thread;
        public static Thread El55_Thread;
        public static Thread El56_Thread;
        public static Thread El57_Thread;
        public static Thread El58_Thread;
        public static Thread El59_Thread;
        public static Thread El60_Thread;
        public static Thread El61_Thread;
        public static Thread El62_Thread;
        public static Thread El63_Thread;
        public static Thread El64_Thread;
        public static Thread El65_Thread;
        public static Thread El66_Thread;
        public static Thread El67_Thread;
        public static Thread El68_Thread;
        public static Thread El69_Thread;
        public static Thread El70_Thread;
        public static Thread El71_Thread;
        public static Thread El72_Thread;
        public static Thread El73_Thread;
        public static Thread El74_Thread;
        public static Thread El75_Thread;
        public static Thread El76_Thread;
        public static Thread El77_Thread;
        public static Thread El78_Thread;
        public static Thread El79_Thread;
        public static Thread El80_Thread;
        public static Thread El81_Thread;
        public static Thread El82_Thread;
        public static Thread El83_Thread;
        public static Thread El84_Thread;
        public static Thread El85_Thread;
        public static Thread El86_Thread;
        public static Thread El87_Thread;
        public static Thread El88_Thread;
        public static Thread El89_Thread;
        public static Thread El90_Thread;
        public static Thread El91_Thread;
        public static Thread El92_Thread;
        public static Thread El93_Thread;
        public static Thread El94_Thread;
        public static Thread El95_Thread;
        public static Thread El96_Thread;
        public static Thread El97_Thread;
        public static Thread El98_Thread;
        public static Thread El99_Thread;
        public static Thread El100_Thread;

		/// <summary>
		/// Runs until sysReplThreadStopEvent is signalled or a fatal condition occurs; every exit
		/// path goes through the finally block that closes the local connection.
		/// </summary>
		public void sysRepl_ThreadExecute(MainForm f)
		{
			FbConnection fbcon_local;
			Boolean DBConnected = false; 
			// Starting the timestamp at the current time means the first connection health check
			// runs about 30 seconds after the loop starts, not on its first pass.
			DateTime TestDBConnection = DateTime.Now;
			string filialMask = "";
            // Scan cursor for rpl_iu; "0" makes the first query start from the lowest id.
            string lastRPL_IU_ID = "0";

            // A new thread does not inherit the culture set in the constructor, so it is applied
            // again here from the shared field.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci; 

			FbConnectionStringBuilder builder1 = new FbConnectionStringBuilder();
			builder1.UserID = Global.ReadFromReg("dbUser", "SYSDBA", "");
			builder1.Password = Global.ReadPassFromReg(APP_TYPE.ToString(), "masterkey");
			builder1.Database = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + "777NETA.FDB", "");
			builder1.ConnectionTimeout = 2; 
			builder1.ServerType = FbServerType.Default;
			builder1.ConnectionLifeTime = 0;
			builder1.Dialect = 3;
			builder1.Charset = "WIN1251";
			builder1.Pooling = false;
			builder1.MinPoolSize = 0;
			builder1.MaxPoolSize = 100;
			builder1.PacketSize = 8192;

			// This connection is separate from fbcon_main and belongs to this thread alone, which
			// opens and closes it.
			fbcon_local = new FbConnection(builder1.ToString());
			try
			{

				fbcon_local.Open();
				if (fbcon_local.State == ConnectionState.Open)
				{
					ToLog(RPM.Properties.Resources.DBConnected2 + " (" + fbcon_local.DataSource
										+ ":" + fbcon_local.Database + ")", "WI");
					DBConnected = true;
				} 

				if (DBConnected)
				{
					// Without a mask the thread logs an error and returns at once; the finally
					// block still closes the connection.
					if (!getFilialMask(fbcon_local, ref filialMask))
					{
						ToLog(RPM.Properties.Resources.filialMaskNotFound, "E");
						return;
					}
					// The mask needs 41 characters because syncClearRplIU checks positions 1 to 40
					// against columns rpl_iu_f1 to rpl_iu_f40 and never looks at position 0.
					if (filialMask.Length != 41)
					{
						ToLog(RPM.Properties.Resources.filialMaskWrongLen, "E");
						return;
					}

					// WaitOne with a 2000 ms timeout acts as both the pause between passes and the
					// stop check: it returns true as soon as the event is signalled, and that ends
					// the loop.
					while (!sysReplThreadStopEvent.WaitOne(2000, false))
					{
						// Runs the health check only when the last one is more than 30 seconds
						// old.
						if (TestDBConnection < DateTime.Now.AddSeconds(-30))
						{
							// When the test query fails, the connection is closed and opened again
							// in place; DBConnected tracks the outcome so that cleanup is skipped
							// while the database is down.
							if (!testDBConection(fbcon_local))
							{
								// Closing first resets the connection object so that Open can be
								// called on it again.
								fbcon_local.Close();

								try
								{
									fbcon_local.Open();
									if (fbcon_local.State == ConnectionState.Open)
									{
										ToLog(RPM.Properties.Resources.DBConnected2 + " (" + fbcon_local.DataSource
															+ ":" + fbcon_local.Database + ")", "WI");
										DBConnected = true;
									}
								}
								catch
								{
									// Logs only on the change from connected to disconnected, so a
									// database that stays down does not add a warning every 30
									// seconds.
									if (DBConnected)
									{
										DBConnected = false;
										ToLog(RPM.Properties.Resources.DBConnectError2 + " (" + fbcon_local.DataSource
															+ ":" + fbcon_local.Database + ")", "W");
									}
								}
							}
							else
							{
								// Covers a recovery that happens without a reopen, logging
								// reconnection once and turning cleanup back on.
								if (!DBConnected)
								{
									ToLog(RPM.Properties.Resources.DBConnected2 + " (" + fbcon_local.DataSource
														+ ":" + fbcon_local.Database + ")", "WI");
								    DBConnected = true;
								}
							}

							// Updated whether the check passed or failed, so the next attempt
							// comes 30 seconds later.
							TestDBConnection = DateTime.Now;
						}

						if (DBConnected)
						{
							// Each pass deletes at most one rpl_iu row; a failure there is only
							// logged and the loop continues.
							syncClearRplIU(fbcon_local, filialMask, ref lastRPL_IU_ID);
							// A failure in rpl_del cleanup ends the thread, and the finally block
							// closes the connection.
							if (!syncClearRplDel(fbcon_local)) return;
						}
					}
				}

			}
			catch (Exception e)
			{
				// Any exception that escapes the loop, including one from the first Open, ends the
				// thread after it is logged.
				ToLog(RPM.Properties.Resources.ThreadError4 + ": " + e.Message, "E");
			}
			finally
			{
				// The state check avoids calling Close on a connection that never opened or was
				// already closed by a failed reconnect.
				if (fbcon_local.State == ConnectionState.Open)
				  	fbcon_local.Close();
			}	

		}

		// Метод очищает устаревшие данные из таблицы rpl_iu.

		private void syncClearRplIU(FbConnection fbcon, string _filialMask, ref string _lastRPL_IU_ID)
		{
			// Reads the single rpl_iu row that follows the cursor and deletes it only if every
			// filial flagged "1" in the mask has "1" in its matching column. Otherwise the cursor
			// moves past the row and it is kept. After a deletion the cursor stays on the deleted
			// id, so the next pass reads the next row. When no row lies beyond the cursor, the
			// cursor goes back to "0" so that skipped rows are checked again.
			FbCommand cmd1 = null;
			FbCommand cmd2 = null;
			
			try
			{
				   cmd2 = new FbCommand(
				   "  select first 1 rpl_iu.rpl_iu_id, " +
				   "         rpl_iu.rpl_iu_f1, rpl_iu.rpl_iu_f2, rpl_iu.rpl_iu_f3, rpl_iu.rpl_iu_f4, rpl_iu.rpl_iu_f5, " +
				   "         rpl_iu.rpl_iu_f6, rpl_iu.rpl_iu_f7, rpl_iu.rpl_iu_f8, rpl_iu.rpl_iu_f9, rpl_iu.rpl_iu_f10, " +
				   "         rpl_iu.rpl_iu_f11, rpl_iu.rpl_iu_f12, rpl_iu.rpl_iu_f13, rpl_iu.rpl_iu_f14, rpl_iu.rpl_iu_f15, " +
				   "         rpl_iu.rpl_iu_f16, rpl_iu.rpl_iu_f17, rpl_iu.rpl_iu_f18, rpl_iu.rpl_iu_f19, rpl_iu.rpl_iu_f20, " +
				   "         rpl_iu.rpl_iu_f21, rpl_iu.rpl_iu_f22, rpl_iu.rpl_iu_f23, rpl_iu.rpl_iu_f24, rpl_iu.rpl_iu_f25, " +
				   "         rpl_iu.rpl_iu_f26, rpl_iu.rpl_iu_f27, rpl_iu.rpl_iu_f28, rpl_iu.rpl_iu_f29, rpl_iu.rpl_iu_f30, " +
				   "         rpl_iu.rpl_iu_f31, rpl_iu.rpl_iu_f32, rpl_iu.rpl_iu_f33, rpl_iu.rpl_iu_f34, rpl_iu.rpl_iu_f35, " +
				   "         rpl_iu.rpl_iu_f36, rpl_iu.rpl_iu_f37, rpl_iu.rpl_iu_f38, rpl_iu.rpl_iu_f39, rpl_iu.rpl_iu_f40 " +
				   "         from rpl_iu " +
				   "         where rpl_iu.rpl_iu_id > @lastId " +
				   "         order by rpl_iu.rpl_iu_id asc "
				   , fbcon);
				// The cursor is bound as a parameter, so the id text never becomes part of the SQL
				// string.
				cmd2.Parameters.AddWithValue("@lastId", _lastRPL_IU_ID);

				FbDataReader reader1 = cmd2.ExecuteReader();
				try
				{
					// Column i of the result is rpl_iu_f{i}, because column 0 holds the id; this
					// lines up mask position i with field i.
					if (reader1.Read())
					{
						// Example: with mask "0110" followed by zeros, only positions 1 and 2 are
						// checked, so the row is deleted only when rpl_iu_f1 and rpl_iu_f2 both
						// read "1".
						for (Int32 i = 1; i < _filialMask.Length; i++)
						{
							if (_filialMask.Substring(i, 1) == "1")
							{
								// Any flagged filial whose field is not "1" keeps the row; the
								// cursor moves to its id and the method returns before the delete.
								if (_filialMask.Substring(i, 1) != reader1.GetString(i))
								{
									_lastRPL_IU_ID = reader1.GetString(0);
									return;
								}
							}
						}
					}
					else
					{
						// Нет измененных записей.
						_lastRPL_IU_ID = "0";
						return;
					}

					// Reached only when every flagged field matched, so this id is the row that
					// the delete below removes.
					_lastRPL_IU_ID = reader1.GetString(0);
				}
				finally
				{
					reader1.Close();
					reader1.Dispose();
					if (cmd2 != null) cmd2.Dispose();
				}
			}
			catch (Exception e)
			{
				// A failure in the read returns before the delete, so nothing is removed, and the
				// cursor keeps whatever value it had when the error struck.
				ToLog(RPM.Properties.Resources.ErrorRplIu + " ::: " + e.Message, "E");
				Global.DebugOut(RPM.Properties.Resources.ErrorRplIu + "  ::: " + e.Message);
				if (cmd2 != null) cmd2.Dispose();
				return;
			}

			// Удаление. 

			try
			{	
				// Deletes exactly the row identified by the cursor; if the delete fails, the
				// cursor still points at it and the next pass reads the row after it.
				cmd1 = new FbCommand(" delete from rpl_iu where rpl_iu_id = @lastId", fbcon);
				cmd1.Parameters.AddWithValue("@lastId", _lastRPL_IU_ID);
				cmd1.ExecuteNonQuery();
				return;

			}
			catch (Exception e)
			{
				ToLog(RPM.Properties.Resources.ErrorRplIu + " : " + e.Message, "E");
				Global.DebugOut(RPM.Properties.Resources.ErrorRplIu + " : " + e.Message);
				return;
			}
			finally
			{	if (cmd1 != null) cmd1.Dispose();
			}

		}

		// Метод получает маску филиалов для которых синхронизируем БД.

		private bool getFilialMask(FbConnection fbcon, ref string _filialMask)
		{
			// Returns true and fills the mask only when a SYS_CONFIG row named USE_REPL_FILIALS
			// exists. A missing row or any exception gives false and leaves the mask unchanged.
			FbCommand cmd1 = null;

			try
			{
			   	cmd1 = new FbCommand(
			   	"  select SYS_CONFIG_TXT_VALUE from SYS_CONFIG " +
			   	"    where SYS_CONFIG_NAME = 'USE_REPL_FILIALS' "
			   	, fbcon);

				FbDataReader reader1 = cmd1.ExecuteReader();
				try
				{
					if (reader1.Read())
					{
						// Only the first matching row is used if the name occurs more than once.
						_filialMask = reader1.GetString(0);
						return true;
					}
					
					return false;
				}
				finally
				{
					reader1.Close();
					reader1.Dispose();
					if (cmd1 != null) cmd1.Dispose();
				}
			}
			catch
			{
				if (cmd1 != null) cmd1.Dispose();
				// Errors are swallowed here, and the caller reports them as a missing mask.
				return false;
			}

		}

		// Метод очищает устаревшие данные из таблицы rpl_del. (date удаления < date - RPL_DELETE_PERIOD)

		private bool syncClearRplDel(FbConnection fbcon)
		{
			// Deletes rpl_del rows older than 30 days, taking the oldest by rpl_del_num first, and
			// returns false on any database error so that the caller stops the thread.
			FbCommand cmd1 = null;
			FbCommand cmd2 = null;
			String rpl_del_id = "";
			// Ids are collected with matching placeholders "@id0", "@id1", and so on, to build a
			// parameterised IN list.
			List<string> rpl_del_ids = new List<string>();

			try
			{
			   	// "first 1" limits the result to one row, so each call removes at most one old
			   	// row.
			   	cmd2 = new FbCommand(
			   	"  select first 1 rpl_del.rpl_del_id, " +
			   	"         rpl_del.rpl_del_date " +
			   	"    from rpl_del " +
			   	"  where rpl_del.rpl_del_date < current_date - 30 " +
                "  order by rpl_del.rpl_del_num asc "
			   	, fbcon);

				FbDataReader reader1 = cmd2.ExecuteReader();
				try
				{
					while (reader1.Read())
					{
						// Example: two ids read give the placeholder list "@id0, @id1", and each
						// index matches the id's position in rpl_del_ids.
						if (rpl_del_id == "") rpl_del_id = "@id0";
						else rpl_del_id = rpl_del_id + ", @id" + rpl_del_ids.Count;
						rpl_del_ids.Add(reader1.GetString(0));
					}
				}
				finally
				{
					reader1.Close();
					reader1.Dispose();
					if (cmd2 != null) cmd2.Dispose();
				}
			}
			catch (Exception e) 
			{
				ToLog(RPM.Properties.Resources.ErrorRplDel + " ::: " + e.Message, "E");
				Global.DebugOut(RPM.Properties.Resources.ErrorRplDel + "  ::: " + e.Message);
				if (cmd2 != null) cmd2.Dispose();
				return false;
			}

			// No rows older than the cutoff means nothing to delete, and this counts as success.
			if (rpl_del_id == "") return true;

			try
			{
				cmd1 = new FbCommand(" delete from rpl_del where rpl_del.rpl_del_id in ( " + rpl_del_id + " ) ", fbcon);
				// Binds each collected id to the placeholder with the same index that was written
				// into the IN list above.
				for (int i = 0; i < rpl_del_ids.Count; i++) cmd1.Parameters.AddWithValue("@id" + i, rpl_del_ids[i]);
				cmd1.ExecuteNonQuery();
				return true;
			}
			catch (Exception e)
			{
				ToLog(RPM.Properties.Resources.ErrorRplDel + " : " + e.Message, "E");
				Global.DebugOut(RPM.Properties.Resources.ErrorRplDel + " : " + e.Message);
				// A false return here ends the replication loop in sysRepl_ThreadExecute.
				return false;
			}
			finally
			{	if (cmd1 != null) cmd1.Dispose();
			}

		}

	}


}
