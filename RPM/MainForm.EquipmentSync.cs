/*
 * Copies one filial's rows, table by table, from a source Firebird database into a destination
 * one. Each method selects the rows of one table whose id lies in the range that belongs to the
 * given filialCode. It then sends each row to the destination connection through a matching
 * repl_set_* stored procedure, one command per row. The source reader stays open on fbcon while
 * the destination calls run on fbcon_dest. A failure is logged with the destination's server and
 * database and ends that table's copy; only syncZone reports success or failure to its caller.
 */
using FirebirdSql.Data.FirebirdClient;
using RPM.Properties;
using System;
using System.Net.Sockets;
using System.Windows.Forms;
namespace RPM
{
   public partial class MainForm : Form
   {
    /// <summary>
    /// Copies equipment rows of one filial. It returns nothing, so a caller cannot tell a failed
    /// copy from an empty one except through the log.
    /// </summary>
    private void syncEquipment(FbConnection fbcon, FbConnection fbcon_dest, string filialCode)
		{
			// Both commands are declared outside the try so the finally block can dispose
			// whichever one is still alive after an exception.
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// The id range is built by appending twelve zeros to the filial number, with both
				// ends exclusive. For filialCode "7" this gives equipment_id > 7000000000000 and
				// equipment_id < 8000000000000, so id 7000000000000 itself is skipped.
				// Convert.ToUInt32 drops leading zeros ("007" acts like "7"), and a non-numeric or
				// negative code throws here, inside the try, so it is only logged.
				fbCommand = new FbCommand(" select EQUIPMENT_ID,  EQUIPMENT_TYPE_ID,  EQUIPMENT_NAME,  EQUIPMENT_FAMILY,  EQUIPMENT_REVISION,  EQUIPMENT_SERNUM,  EQUIPMENT_BINARY,  EQUIPMENT_DESCR from equipment " + " where equipment_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and equipment_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				// The reader is read to the end before it is disposed. Every destination write
				// below happens while it is still open.
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						// A new command is built for every row, so parameters never carry over
						// from the previous row.
						fbCommand2 = new FbCommand("execute procedure repl_set_equipment(@IN_EQUIPMENT_ID, @IN_EQUIPMENT_TYPE_ID, @IN_EQUIPMENT_NAME, @IN_EQUIPMENT_FAMILY, @IN_EQUIPMENT_REVISION, @IN_EQUIPMENT_SERNUM, @IN_EQUIPMENT_BINARY, @IN_EQUIPMENT_DESCR)", fbcon_dest);
						// Values are taken by column position, so their order must match the
						// column order in the select above and the parameter names in the
						// procedure call.
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_TYPE_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_NAME", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_FAMILY", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_REVISION", fbDataReader.GetValue(4));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_SERNUM", fbDataReader.GetValue(5));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_BINARY", fbDataReader.GetValue(6));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_DESCR", fbDataReader.GetValue(7));
						// Each row is written as soon as it is read. Rows written before a failure
						// are not rolled back by this method.
						fbCommand2.ExecuteNonQuery();
						// The per-row dispose keeps commands from piling up over a long loop. The
						// variable still points at the last command, which the finally block
						// disposes again.
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// The log entry uses level "E" and holds the resource text, the destination as
				// DataSource:Database, and the exception message. The remaining rows of this table
				// are not copied.
				ToLog(Resources.ErrorSyncEquipment + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				// This runs both after normal completion and after an error, so the select command
				// is disposed on every path.
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies object rows of one filial. When _IsPartRepl is true, the OBJECT_DEL_FL value read
		/// from the source is ignored.
		/// </summary>
		private void syncObjects(FbConnection fbcon, FbConnection fbcon_dest, string filialCode, bool _IsPartRepl)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// The id range is the same as in syncEquipment: for filialCode "12", object_id
				// must lie strictly between 12000000000000 and 13000000000000.
				fbCommand = new FbCommand(" select object_id, OBJECT_TYPE_ID, OBJECT_NAME, OBJECT_NAME_RCP, OBJECT_TCP_CODE, EQUIPMENT_CODE, OBJECT_DEL_FL, XMLFILE from object " + " where object_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and object_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_object(@in_object_id, @IN_OBJECT_TYPE_ID, @IN_OBJECT_NAME, @IN_OBJECT_NAME_RCP, @IN_OBJECT_TCP_CODE, @IN_EQUIPMENT_CODE, @IN_OBJECT_DEL_FL, @IN_XMLFILE)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("in_object_id", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_TYPE_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_NAME", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_NAME_RCP", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_TCP_CODE", fbDataReader.GetValue(4));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_CODE", fbDataReader.GetValue(5));
						// In partial mode every object row is sent with IN_OBJECT_DEL_FL set to
						// the string "1", whatever the source holds. Otherwise the source column 6
						// is passed through unchanged.
						if (_IsPartRepl)
						{
							fbCommand2.Parameters.AddWithValue("IN_OBJECT_DEL_FL", "1");
						}
						else
						{
							fbCommand2.Parameters.AddWithValue("IN_OBJECT_DEL_FL", fbDataReader.GetValue(6));
						}
						// Column 7 (XMLFILE) is still read by position even though column 6 may be
						// skipped, so the select list order must stay fixed.
						fbCommand2.Parameters.AddWithValue("IN_XMLFILE", fbDataReader.GetValue(7));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Uses the object-specific error text. As in every void method here, the error is
				// only logged and never rethrown.
				ToLog(Resources.ErrorSyncObjects + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies sector rows of one filial. It applies the same partial-mode override as
		/// syncObjects, this time to SECTOR_DEL_FL.
		/// </summary>
		private void syncSector(FbConnection fbcon, FbConnection fbcon_dest, string filialCode, bool _IsPartRepl)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// This select has nine columns, and positions 0 to 8 below depend on this exact
				// order.
				fbCommand = new FbCommand(" select SECTOR_ID,  OBJECT_ID,  OBJECT_TYPE_ID,  SECTOR_NAME,  SECTOR_NAME_RCP,  SECTOR_TCP_CODE,  EQUIPMENT_CODE,  SECTOR_DEL_FL,  OBJECT_SUBTYPE_ID from sector " + " where sector_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and sector_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_sector(@IN_SECTOR_ID, @IN_OBJECT_ID, @IN_OBJECT_TYPE_ID, @IN_SECTOR_NAME, @IN_SECTOR_NAME_RCP, @IN_SECTOR_TCP_CODE, @IN_EQUIPMENT_CODE, @IN_SECTOR_DEL_FL, @IN_OBJECT_SUBTYPE_ID)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("IN_SECTOR_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_TYPE_ID", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_SECTOR_NAME", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_SECTOR_NAME_RCP", fbDataReader.GetValue(4));
						fbCommand2.Parameters.AddWithValue("IN_SECTOR_TCP_CODE", fbDataReader.GetValue(5));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_CODE", fbDataReader.GetValue(6));
						// In partial mode the "1" string replaces the source SECTOR_DEL_FL value
						// at position 7.
						if (_IsPartRepl)
						{
							fbCommand2.Parameters.AddWithValue("IN_SECTOR_DEL_FL", "1");
						}
						else
						{
							fbCommand2.Parameters.AddWithValue("IN_SECTOR_DEL_FL", fbDataReader.GetValue(7));
						}
						// OBJECT_SUBTYPE_ID comes after the flag in both the select and the
						// procedure's parameter list.
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_SUBTYPE_ID", fbDataReader.GetValue(8));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Uses the sector-specific error text. Sector rows already sent before the
				// exception stay on the destination.
				ToLog(Resources.ErrorSyncSector + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies vpiu rows of one filial. No delete flag is involved, so it takes no _IsPartRepl
		/// argument.
		/// </summary>
		private void syncVpiu(FbConnection fbcon, FbConnection fbcon_dest, string filialCode)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// The range test uses vpiu_id with the same twelve-zero bounds as the other
				// tables.
				fbCommand = new FbCommand(" select VPIU_ID, VPIU_NM, VPIU_NUM, VPIU_EQU_CODE, VPIU_TCP_CODE, VPIU_ADV_COUNT, VPIU_DRV_TCP_CODE from vpiu " + " where vpiu_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and vpiu_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_vpiu(@IN_VPIU_ID, @IN_VPIU_NM, @IN_VPIU_NUM, @IN_VPIU_EQU_CODE, @IN_VPIU_TCP_CODE, @IN_VPIU_ADV_COUNT, @IN_VPIU_DRV_TCP_CODE)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("IN_VPIU_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_NM", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_NUM", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_EQU_CODE", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_TCP_CODE", fbDataReader.GetValue(4));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_ADV_COUNT", fbDataReader.GetValue(5));
						// The seventh value, VPIU_DRV_TCP_CODE, is the last parameter. The
						// procedure call and the select both list seven items.
						fbCommand2.Parameters.AddWithValue("IN_VPIU_DRV_TCP_CODE", fbDataReader.GetValue(6));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Uses the vpiu-specific error text.
				ToLog(Resources.ErrorSyncVpiu + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies vpiu_ind rows of one filial, four columns per row, with the same read, call,
		/// dispose loop as the others.
		/// </summary>
		private void syncVpiuInd(FbConnection fbcon, FbConnection fbcon_dest, string filialCode)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// The range filter applies to vpiu_ind_id, the row's own id, and not to the
				// VPIU_ID column that is also copied.
				fbCommand = new FbCommand(" select VPIU_IND_ID, VPIU_ID, VPIU_IND_NM, VPIU_IND_NUM from vpiu_ind " + " where vpiu_ind_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and vpiu_ind_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_vpiu_ind(@IN_VPIU_IND_ID, @IN_VPIU_ID, @IN_VPIU_IND_NM, @IN_VPIU_IND_NUM)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("IN_VPIU_IND_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_IND_NM", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_IND_NUM", fbDataReader.GetValue(3));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Uses the vpiu_ind-specific error text.
				ToLog(Resources.ErrorSyncVpiuInd + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies vpiu_sys_ind rows of one filial, passing six columns to repl_set_vpiu_sys_ind.
		/// </summary>
		private void syncVpiuSysInd(FbConnection fbcon, FbConnection fbcon_dest, string filialCode)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// The range filter applies to vpiu_sys_ind_id; VPIU_ID, IND and STAT are copied
				// without being checked.
				fbCommand = new FbCommand(" select VPIU_SYS_IND_ID, VPIU_ID, VPIU_SYS_IND_NM, VPIU_SYS_IND_NUM, IND, STAT from vpiu_sys_ind " + " where vpiu_sys_ind_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and vpiu_sys_ind_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_vpiu_sys_ind(@IN_VPIU_SYS_IND_ID, @IN_VPIU_ID, @IN_VPIU_SYS_IND_NM, @IN_VPIU_SYS_IND_NUM, @IN_IND, @IN_STAT)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("IN_VPIU_SYS_IND_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_SYS_IND_NM", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_SYS_IND_NUM", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_IND", fbDataReader.GetValue(4));
						fbCommand2.Parameters.AddWithValue("IN_STAT", fbDataReader.GetValue(5));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Uses the vpiu_sys_ind-specific error text.
				ToLog(Resources.ErrorSyncVpiuSysInd + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies vpiu_stat rows of one filial, five columns per row.
		/// </summary>
		private void syncVpiuStat(FbConnection fbcon, FbConnection fbcon_dest, string filialCode)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			try
			{
				// In this select STAT comes before IND, the reverse of vpiu_sys_ind, and the
				// GetValue positions below follow this order.
				fbCommand = new FbCommand(" select VPIU_STAT_ID, VPIU_ID, STAT, IND, COLOR from vpiu_stat " + " where vpiu_stat_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and vpiu_stat_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_vpiu_stat(@IN_VPIU_STAT_ID, @IN_VPIU_ID, @IN_STAT, @IN_IND, @IN_COLOR)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("IN_VPIU_STAT_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_STAT", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_IND", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_COLOR", fbDataReader.GetValue(4));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// Uses the vpiu_stat-specific error text.
				ToLog(Resources.ErrorSyncVpiuStat + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				return;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies zone rows of one filial and, unlike the other methods, returns whether the copy
		/// finished: true after all rows were sent, false after any exception.
		/// </summary>
		private bool syncZone(FbConnection fbcon, FbConnection fbcon_dest, string filialCode, bool _IsPartRepl)
		{
			FbCommand fbCommand = null;
			FbCommand fbCommand2 = null;
			// Starts as false, so a path that never reaches the end of the reader loop reports
			// failure.
			bool result = false;
			try
			{
				// This is the widest select here, with fourteen columns. Positions 0 to 13 below
				// must match it one for one.
				fbCommand = new FbCommand(" select ZONE_ID, SECTOR_ID, OBJECT_TYPE_ID, ZONE_NAME, ZONE_NAME_RCP, ZONE_TCP_CODE, OBJ_STATUS_TYPE_ID, EQUIPMENT_CODE, OBJECT_SUBTYPE_ID, ZONE_DEL_FL, ZONE_NOTE, VPIU_IND_ID, REG_NUM, ZONE_TVP from zone " + " where zone_id > " + Convert.ToUInt32(filialCode).ToString() + "000000000000 and zone_id < " + (Convert.ToUInt32(filialCode) + 1u).ToString() + "000000000000", fbcon);
				using (FbDataReader fbDataReader = fbCommand.ExecuteReader())
				{
					while (fbDataReader.Read())
					{
						fbCommand2 = new FbCommand("execute procedure repl_set_zone(@IN_ZONE_ID, @IN_SECTOR_ID, @IN_OBJECT_TYPE_ID, @IN_ZONE_NAME, @IN_ZONE_NAME_RCP, @IN_ZONE_TCP_CODE, @IN_OBJ_STATUS_TYPE_ID, @IN_EQUIPMENT_CODE, @IN_OBJECT_SUBTYPE_ID, @IN_ZONE_DEL_FL, @IN_ZONE_NOTE, @IN_VPIU_IND_ID, @IN_REG_NUM, @IN_ZONE_TVP)", fbcon_dest);
						fbCommand2.Parameters.AddWithValue("IN_ZONE_ID", fbDataReader.GetValue(0));
						fbCommand2.Parameters.AddWithValue("IN_SECTOR_ID", fbDataReader.GetValue(1));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_TYPE_ID", fbDataReader.GetValue(2));
						fbCommand2.Parameters.AddWithValue("IN_ZONE_NAME", fbDataReader.GetValue(3));
						fbCommand2.Parameters.AddWithValue("IN_ZONE_NAME_RCP", fbDataReader.GetValue(4));
						fbCommand2.Parameters.AddWithValue("IN_ZONE_TCP_CODE", fbDataReader.GetValue(5));
						fbCommand2.Parameters.AddWithValue("IN_OBJ_STATUS_TYPE_ID", fbDataReader.GetValue(6));
						fbCommand2.Parameters.AddWithValue("IN_EQUIPMENT_CODE", fbDataReader.GetValue(7));
						fbCommand2.Parameters.AddWithValue("IN_OBJECT_SUBTYPE_ID", fbDataReader.GetValue(8));
						// In partial mode IN_ZONE_DEL_FL is sent as "1" and the source ZONE_DEL_FL
						// at position 9 is ignored.
						if (_IsPartRepl)
						{
							fbCommand2.Parameters.AddWithValue("IN_ZONE_DEL_FL", "1");
						}
						else
						{
							fbCommand2.Parameters.AddWithValue("IN_ZONE_DEL_FL", fbDataReader.GetValue(9));
						}
						fbCommand2.Parameters.AddWithValue("IN_ZONE_NOTE", fbDataReader.GetValue(10));
						fbCommand2.Parameters.AddWithValue("IN_VPIU_IND_ID", fbDataReader.GetValue(11));
						fbCommand2.Parameters.AddWithValue("IN_REG_NUM", fbDataReader.GetValue(12));
						fbCommand2.Parameters.AddWithValue("IN_ZONE_TVP", fbDataReader.GetValue(13));
						fbCommand2.ExecuteNonQuery();
						fbCommand2.Dispose();
					}
					// This is set only after Read returns false. An empty range still counts as
					// success, so zero matching zones gives true.
					result = true;
				}
			}
			catch (Exception ex)
			{
				// The error is logged, and the method still returns normally with false rather
				// than throwing.
				ToLog(Resources.ErrorSyncZones + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "E");
				result = false;
			}
			finally
			{
				if (fbCommand != null)
				{
					fbCommand.Dispose();
				}
				if (fbCommand2 != null)
				{
					fbCommand2.Dispose();
				}
			}
			// The result is returned after the finally block has disposed both commands.
			return result;
		}
	}
}
