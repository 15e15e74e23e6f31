/*
 * Copies pending work-schedule records from a source Firebird database to a destination one, one
 * table per method: shablon_zone, vt_schedule_cycle, vt_schedule_body and vt_schedule_intervals.
 * Each method first reads up to 100 pending ids from rpl_iu_sch on the source connection, filtered
 * by a per-table code and the destination's branch column. It then selects those rows, passes each
 * to a repl_set_* procedure on the destination connection, and after each successful write calls
 * set_repl_ins_upd_sch on the source. Each returns -1 on failure, 0 when nothing is pending, and
 * otherwise the number of rows sent.
 */
using System;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Timers;
using System.Text;

namespace RPM
{
    public partial class MainForm : Form
    {

        // ################
        //    СИНХРОНИЗАЦИЯ ПЛАНОГРАФИКА РАБОТ ZONES (АВТОРИЗАЦИЯ)

        // - Синхронизация таблиц
        private int syncShablonZone(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest)
        {
            // cmd reads the source rows, cmd3 writes each row to the destination and cmd4 marks it
            // on the source; cmd and cmd3 start as null because the final finally block disposes
            // them only if they were created.
            FbCommand cmd = null, cmd3 = null, cmd4 = null;
            // Counts rows read through the id list whose destination write and source marking both
            // succeeded; this becomes the return value.
            UInt32 count = 0;
            FbCommand cmdGetFilialRows = null;
            // Comma-separated list of pending ids, built below and pasted into the IN clause of
            // the second query; it stays empty when nothing is pending.
            String SrvGetFilialRows = "";

            try
            {
                // filialCode_dest is spliced into a column name, so each character must be a
                // decimal digit; any other character throws, and the catch below returns -1 before
                // any query runs.
                foreach (char digit in filialCode_dest)
                {
                    if (digit < '0' || digit > '9') throw new ArgumentException("filialCode_dest");
                }

                // Picks up to 100 pending ids with table code 16, lowest first, whose flag column
                // for this destination is 0. For example, filialCode_dest "3" makes the column
                // rpl_iu_f3, and ids 5, 7 and 9 with that flag at 0 come back in that order.
                cmdGetFilialRows = new FbCommand("" +
                                "    select first 100 " +
                                "   rpl_iu_id " +
                                "   from rpl_iu_sch " +
                                "  where rpl_iu_table = 16 " +
                                "    and rpl_iu_f" + filialCode_dest + " = 0 " +
                                "  order by 1 asc " +
                                "", fbcon);
                FbDataReader readerGetFilialRows = cmdGetFilialRows.ExecuteReader();
                try
                {
                    while (readerGetFilialRows.Read())
                    {
                        // The first id sets the string and later ids are appended after ", ", so
                        // 5, 7, 9 becomes "5, 7, 9" with no leading separator, and the later query
                        // reads "where shablon_zone_id in ( 5, 7, 9 )".
                        if (SrvGetFilialRows == "") SrvGetFilialRows = (readerGetFilialRows.GetString(0)); else SrvGetFilialRows = (SrvGetFilialRows + ", " + readerGetFilialRows.GetString(0));
                    }
                }
                finally
                {
                    // Closes the reader and disposes the command whether or not reading failed,
                    // before the second stage opens another reader on the same source connection.
                    readerGetFilialRows.Close();
                    readerGetFilialRows.Dispose();
                    if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                }

            }
            catch (Exception error)
            {
                // A failure in the id stage is logged with ":::" before the message, while the
                // per-row and outer stages use ": :" and ":", so the log line shows which stage
                // failed; the destination's DataSource and Database identify the target.
                ToLog(Properties.Resources.ErrorSyncShablonZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncShablonZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                return -1;
            }

            // With no pending ids the method returns 0 without touching the destination, which
            // also keeps an empty "in ( )" list out of the SQL.
            if (SrvGetFilialRows == "") return 0;

            try
            {
                // Reads the full shablon_zone rows for the listed ids from the source. The text
                // after "--" is an SQL comment, so no ORDER BY applies and rows arrive in whatever
                // order the server returns them.
                cmd = new FbCommand("" +
                    " select" +
                    "  SHABLON_ZONE_ID, " +
                    "  SHABLON_ID, " +
                    "  ZONE_ID, " +
                    "  SCHEDULE_ID, " +
                    "  SHABLON_ZONE_FROM, " +
                    "  SHABLON_ZONE_TO, " +
                    "  SHABLON_ZONE_DAYS, " +
                    "  ACCESS_CONDITION_ID, " +
                    "  ACCESS_LEVEL_ID, " +
                    "  NUMBER_KEY " +
                    " from shablon_zone" +
                    " where shablon_zone_id in ( "+SrvGetFilialRows+" )" +
                    " --order by shablon_zone_id asc", fbcon);
                FbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // A new command per row runs repl_set_shablon_zone on the destination
                        // connection with all ten columns. Each parameter takes the reader value
                        // as it is, so database NULLs are passed on as DBNull.
                        cmd3 = new FbCommand("execute procedure repl_set_shablon_zone" +
                            "(" +
                            "@IN_SHABLON_ZONE_ID, " +
                            " @IN_SHABLON_ID, " +
                            " @IN_ZONE_ID, " +
                            " @IN_SCHEDULE_ID, " +
                            " @IN_SHABLON_ZONE_FROM, " +
                            " @IN_SHABLON_ZONE_TO, " +
                            " @IN_SHABLON_ZONE_DAYS, " +
                            " @IN_ACCESS_CONDITION_ID, " +
                            " @IN_ACCESS_LEVEL_ID, " +
                            " @IN_NUMBER_KEY" +
                            ")", fbcon_dest);

                        cmd3.Parameters.AddWithValue("IN_SHABLON_ZONE_ID", reader.GetValue(0));
                        cmd3.Parameters.AddWithValue("IN_SHABLON_ID", reader.GetValue(1));
                        cmd3.Parameters.AddWithValue("IN_ZONE_ID", reader.GetValue(2));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_ID", reader.GetValue(3));
                        cmd3.Parameters.AddWithValue("IN_SHABLON_ZONE_FROM", reader.GetValue(4));
                        cmd3.Parameters.AddWithValue("IN_SHABLON_ZONE_TO", reader.GetValue(5));
                        cmd3.Parameters.AddWithValue("IN_SHABLON_ZONE_DAYS", reader.GetValue(6));
                        cmd3.Parameters.AddWithValue("IN_ACCESS_CONDITION_ID", reader.GetValue(7));
                        cmd3.Parameters.AddWithValue("IN_ACCESS_LEVEL_ID", reader.GetValue(8));
                        cmd3.Parameters.AddWithValue("IN_NUMBER_KEY", reader.GetValue(9));
                  	    // If this destination call throws, control goes to the outer catch and
                  	    // returns -1 before set_repl_ins_upd_sch is called, so that id is not
                  	    // marked for this destination.
                  	    cmd3.ExecuteNonQuery();

                        try
                        {
                            // Marking runs on the source connection only after the destination
                            // write returned. It passes the id, the table and key column names,
                            // the destination number and action 1.
                            cmd4 = new FbCommand("execute procedure set_repl_ins_upd_sch(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                            cmd4.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                            cmd4.Parameters.AddWithValue("IN_TABLE_NAME", "SHABLON_ZONE");
                            cmd4.Parameters.AddWithValue("IN_FIELD_NAME", "SHABLON_ZONE_ID");
                            // Convert.ToUInt32 parses the digit-only code. A code too long for 32
                            // bits throws OverflowException here, and the catch below handles it.
                            cmd4.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            cmd4.Parameters.AddWithValue("IN_ACTION", 1);
                            
                            // reader.GetString(0) renders the id as text for the debug trace,
                            // together with the destination code.
                            Global.DebugOut("set_repl_ins_upd_sch (SHABLON_ZONE) - " + reader.GetString(0) + " - " + filialCode_dest);
                            
                            cmd4.ExecuteNonQuery();
                            cmd4.Dispose();
                        }
                        catch (Exception error)
                        {
                            // A marking failure returns -1 at once. The destination already holds
                            // this row, the rest of the batch is left unprocessed, and the rows
                            // counted so far are not reported.
                            ToLog(Properties.Resources.ErrorSyncShablonZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message, "W");
                            Global.DebugOut(Properties.Resources.ErrorSyncShablonZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                            return -1;
                        }
                        // count rises only after both calls for the row succeeded. cmd3 is then
                        // disposed because the next iteration replaces it with a new command.
                        count++;
                        cmd3.Dispose();
                    }
                    // Returns the count from inside the try block. The finally below closes the
                    // reader, and the outer finally disposes cmd and cmd3 before the value reaches
                    // the caller.
                    return (int)count;
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception error)
            {
                // Catches failures of the row select or of a destination write and returns -1.
                // Rows that were written and marked earlier in this batch stay done.
                ToLog(Properties.Resources.ErrorSyncShablonZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncShablonZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message);
                return -1;
            }
            finally
            {
                // Runs on every exit. cmd3 still references the last row's command, which covers
                // the case where its ExecuteNonQuery threw before the in-loop Dispose.
                if (cmd != null) cmd.Dispose();
                if (cmd3 != null) cmd3.Dispose();
            }

        }
        
        // ################
        //    СИНХРОНИЗАЦИЯ ЦИКЛОГРАММЫ ГРАФИКА РАБОТ (АВТОРИЗАЦИЯ)
        
        // - Синхронизация таблиц
        private int syncVtScheduleCycle(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest)
        {
            // Follows the same three-stage flow as syncShablonZone, here for vt_schedule_cycle:
            // cmd reads from the source, cmd3 writes to the destination and cmd4 marks on the
            // source.
            FbCommand cmd = null, cmd3 = null, cmd4 = null;
            UInt32 count = 0;
            FbCommand cmdGetFilialRows = null;
            String SrvGetFilialRows = "";

            try
            {
                // The digit-only check guards the rpl_iu_f column name built below; a failure
                // returns -1 through the catch after the id stage.
                foreach (char digit in filialCode_dest)
                {
                    if (digit < '0' || digit > '9') throw new ArgumentException("filialCode_dest");
                }

                // Table code 15 selects up to 100 pending vt_schedule_cycle ids for this
                // destination, lowest first.
                cmdGetFilialRows = new FbCommand("" +
                                "    select first 100 " +
                                "   rpl_iu_id " +
                                "   from rpl_iu_sch " +
                                "  where rpl_iu_table = 15 " +
                                "    and rpl_iu_f" + filialCode_dest + " = 0 " +
                                "  order by 1 asc " +
                                "", fbcon);
                FbDataReader readerGetFilialRows = cmdGetFilialRows.ExecuteReader();
                try
                {
                    while (readerGetFilialRows.Read())
                    {
                        // Builds the same ", "-separated id list used in the IN clause of the next
                        // query.
                        if (SrvGetFilialRows == "") SrvGetFilialRows = (readerGetFilialRows.GetString(0)); else SrvGetFilialRows = (SrvGetFilialRows + ", " + readerGetFilialRows.GetString(0));
                    }
                }
                finally
                {
                    readerGetFilialRows.Close();
                    readerGetFilialRows.Dispose();
                    if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                }

            }
            catch (Exception error)
            {
                ToLog(Properties.Resources.ErrorSyncVtScheduleCycle + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleCycle + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                return -1;
            }

            // Returns 0 when no cycle ids are pending, so no destination call is made.
            if (SrvGetFilialRows == "") return 0;

            try
            {
                // Reads four columns of each listed cycle row. The ORDER BY is commented out, so
                // row order is left to the server.
                cmd = new FbCommand("" +
                    " select" +
                    "  SCHEDULE_CYCLE_ID, " +
                    "  SCHEDULE_ID, " +
                    "  SCHEDULE_CYCLE_DAY, " +
                    "  SCHEDULE_INTERVALS_ID" +
                    " from vt_schedule_cycle" +
                    " where schedule_cycle_id in ( "+SrvGetFilialRows+" )" +
                    " -- order by schedule_cycle_id asc", fbcon);
                FbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // repl_set_vt_schedule_cycle receives the values by position in the order
                        // they are selected. Adding a column means changing the select, the
                        // procedure call and the GetValue indexes together.
                        cmd3 = new FbCommand("execute procedure repl_set_vt_schedule_cycle" +
                            "(" +
                            "@IN_SCHEDULE_CYCLE_ID, " +
                            " @IN_SCHEDULE_ID, " +
                            " @IN_SCHEDULE_CYCLE_DAY, " +
                            " @IN_SCHEDULE_INTERVALS_ID" +
                            ")", fbcon_dest);

                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_CYCLE_ID", reader.GetValue(0));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_ID", reader.GetValue(1));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_CYCLE_DAY", reader.GetValue(2));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INTERVALS_ID", reader.GetValue(3));
                  	    cmd3.ExecuteNonQuery();

                        try
                        {
                            // Marks the cycle id for this destination on the source, using the
                            // VT_SCHEDULE_CYCLE table name and the SCHEDULE_CYCLE_ID key column.
                            cmd4 = new FbCommand("execute procedure set_repl_ins_upd_sch(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                            cmd4.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                            cmd4.Parameters.AddWithValue("IN_TABLE_NAME", "VT_SCHEDULE_CYCLE");
                            cmd4.Parameters.AddWithValue("IN_FIELD_NAME", "SCHEDULE_CYCLE_ID");
                            cmd4.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            cmd4.Parameters.AddWithValue("IN_ACTION", 1);
                            
                            Global.DebugOut("set_repl_ins_upd_sch (VT_SCHEDULE_CYCLE) - " + reader.GetString(0) + " - " + filialCode_dest);
                            
                            cmd4.ExecuteNonQuery();
                            cmd4.Dispose();
                        }
                        catch (Exception error)
                        {
                            ToLog(Properties.Resources.ErrorSyncVtScheduleCycle + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message, "W");
                            Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleCycle + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                            // Returns -1 even though the destination already received this row;
                            // the rest of the batch is left for a later call.
                            return -1;
                        }
                        count++;
                        cmd3.Dispose();
                    }
                    // Returns the number of cycle rows that were both written and marked; the
                    // finally blocks close the reader and dispose the commands first.
                    return (int)count;
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception error)
            {
                // Catches failures of the select or of a destination write. The ":" separator
                // tells this stage apart from the id stage and the marking stage.
                ToLog(Properties.Resources.ErrorSyncVtScheduleCycle + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleCycle + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message);
                return -1;
            }
            finally
            {
                // Disposes the select command and the last write command on every exit path.
                if (cmd != null) cmd.Dispose();
                if (cmd3 != null) cmd3.Dispose();
            }

        }

        // ################
        //    СИНХРОНИЗАЦИЯ ПЛАНОГРАФИКА РАБОТ (АВТОРИЗАЦИЯ)
        
        // - Синхронизация таблиц
        private int syncVtScheduleBody(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest)
        {
            // Follows the same flow for vt_schedule_body, the dated entries of a schedule.
            FbCommand cmd = null, cmd3 = null, cmd4 = null;
            UInt32 count = 0;
            FbCommand cmdGetFilialRows = null;
            String SrvGetFilialRows = "";

            try
            {
                foreach (char digit in filialCode_dest)
                {
                    if (digit < '0' || digit > '9') throw new ArgumentException("filialCode_dest");
                }

                // Table code 14 selects up to 100 pending vt_schedule_body ids for this
                // destination.
                cmdGetFilialRows = new FbCommand("" +
                                "    select first 100 " +
                                "   rpl_iu_id " +
                                "   from rpl_iu_sch " +
                                "  where rpl_iu_table = 14 " +
                                "    and rpl_iu_f" + filialCode_dest + " = 0 " +
                                "  order by 1 asc " +
                                "", fbcon);
                FbDataReader readerGetFilialRows = cmdGetFilialRows.ExecuteReader();
                try
                {
                    while (readerGetFilialRows.Read())
                    {
                        if (SrvGetFilialRows == "") SrvGetFilialRows = (readerGetFilialRows.GetString(0)); else SrvGetFilialRows = (SrvGetFilialRows + ", " + readerGetFilialRows.GetString(0));
                    }
                }
                finally
                {
                    readerGetFilialRows.Close();
                    readerGetFilialRows.Dispose();
                    if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                }

            }
            catch (Exception error)
            {
                ToLog(Properties.Resources.ErrorSyncVtScheduleBody + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleBody + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                return -1;
            }

            // Returns 0 when nothing is pending for this table.
            if (SrvGetFilialRows == "") return 0;

            try
            {
                // Reads five columns, including SCHEDULE_BODY_DATE and SCHEDULE_BODY_HOLIDAY, for
                // each listed body id.
                cmd = new FbCommand("" +
                    " select" +
                    "  SCHEDULE_BODY_ID, " +
                    "  SCHEDULE_ID, " +
                    "  SCHEDULE_BODY_DATE, " +
                    "  SCHEDULE_BODY_HOLIDAY, " +
                    "  SCHEDULE_INTERVALS_ID" +
                    " from vt_schedule_body" +
                    " where schedule_body_id in ( "+SrvGetFilialRows+" )" +
                    " -- order by schedule_body_id asc", fbcon);
                FbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // The five reader values go to repl_set_vt_schedule_body in select order.
                        // The date value is passed as the reader's object with no conversion.
                        cmd3 = new FbCommand("execute procedure repl_set_vt_schedule_body" +
                            "(" +
                            "@IN_SCHEDULE_BODY_ID, " +
                            " @IN_SCHEDULE_ID, " +
                            " @IN_SCHEDULE_BODY_DATE, " +
                            " @IN_SCHEDULE_BODY_HOLIDAY, " +
                            " @IN_SCHEDULE_INTERVALS_ID" +
                            ")", fbcon_dest);

                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_BODY_ID", reader.GetValue(0));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_ID", reader.GetValue(1));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_BODY_DATE", reader.GetValue(2));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_BODY_HOLIDAY", reader.GetValue(3));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INTERVALS_ID", reader.GetValue(4));
                  	    cmd3.ExecuteNonQuery();

                        try
                        {
                            // The source is marked only after the destination procedure returned
                            // for this body row.
                            cmd4 = new FbCommand("execute procedure set_repl_ins_upd_sch(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                            cmd4.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                            cmd4.Parameters.AddWithValue("IN_TABLE_NAME", "VT_SCHEDULE_BODY");
                            cmd4.Parameters.AddWithValue("IN_FIELD_NAME", "SCHEDULE_BODY_ID");
                            cmd4.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            cmd4.Parameters.AddWithValue("IN_ACTION", 1);
                            
                            Global.DebugOut("set_repl_ins_upd_sch (VT_SCHEDULE_BODY) - " + reader.GetString(0) + " - " + filialCode_dest);
                            
                            cmd4.ExecuteNonQuery();
                            cmd4.Dispose();
                        }
                        catch (Exception error)
                        {
                            ToLog(Properties.Resources.ErrorSyncVtScheduleBody + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message, "W");
                            Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleBody + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                            // Returns -1 on a marking failure; rows already written to the
                            // destination stay there.
                            return -1;
                        }
                        count++;
                        cmd3.Dispose();
                    }
                    // Returns the body row count after the reader is closed and the commands are
                    // disposed.
                    return (int)count;
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception error)
            {
                // Returns -1 if the select or a destination write fails.
                ToLog(Properties.Resources.ErrorSyncVtScheduleBody + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleBody + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message);
                return -1;
            }
            finally
            {
                // Releases cmd and the last cmd3 on every exit path.
                if (cmd != null) cmd.Dispose();
                if (cmd3 != null) cmd3.Dispose();
            }

        }

        // ################
        //    СИНХРОНИЗАЦИЯ ИНТЕРВАЛОВ ПЛАНОГРАФИКА РАБОТ (АВТОРИЗАЦИЯ)

        // - Синхронизация таблиц
        private int syncVtScheduleIntervals(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest)
        {
            // Follows the same flow for vt_schedule_intervals, which has the widest rows of the
            // four tables.
            FbCommand cmd = null, cmd3 = null, cmd4 = null;
            UInt32 count = 0;
            FbCommand cmdGetFilialRows = null;
            String SrvGetFilialRows = "";

            try
            {
                foreach (char digit in filialCode_dest)
                {
                    if (digit < '0' || digit > '9') throw new ArgumentException("filialCode_dest");
                }

                // Table code 13 selects up to 100 pending vt_schedule_intervals ids for this
                // destination.
                cmdGetFilialRows = new FbCommand("" +
                                "    select first 100 " +
                                "   rpl_iu_id " +
                                "   from rpl_iu_sch " +
                                "  where rpl_iu_table = 13 " +
                                "    and rpl_iu_f" + filialCode_dest + " = 0 " +
                                "  order by 1 asc " +
                                "", fbcon);
                FbDataReader readerGetFilialRows = cmdGetFilialRows.ExecuteReader();
                try
                {
                    while (readerGetFilialRows.Read())
                    {
                        if (SrvGetFilialRows == "") SrvGetFilialRows = (readerGetFilialRows.GetString(0)); else SrvGetFilialRows = (SrvGetFilialRows + ", " + readerGetFilialRows.GetString(0));
                    }
                }
                finally
                {
                    readerGetFilialRows.Close();
                    readerGetFilialRows.Dispose();
                    if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                }

            }
            catch (Exception error)
            {
                ToLog(Properties.Resources.ErrorSyncVtScheduleIntervals + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleIntervals + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                if (cmdGetFilialRows != null) cmdGetFilialRows.Dispose();
                return -1;
            }

            // Returns 0 when no interval ids are pending.
            if (SrvGetFilialRows == "") return 0;

            try
            {
                // Reads thirteen columns: the id followed by SCHEDULE_INT_1 through
                // SCHEDULE_INT_12.
                cmd = new FbCommand("" +
                    " select" +
                    "  SCHEDULE_INTERVALS_ID, " +
                    "  SCHEDULE_INT_1, " +
                    "  SCHEDULE_INT_2, " +
                    "  SCHEDULE_INT_3, " +
                    "  SCHEDULE_INT_4, " +
                    "  SCHEDULE_INT_5, " +
                    "  SCHEDULE_INT_6, " +
                    "  SCHEDULE_INT_7, " +
                    "  SCHEDULE_INT_8, " +
                    "  SCHEDULE_INT_9, " +
                    "  SCHEDULE_INT_10, " +
                    "  SCHEDULE_INT_11, " +
                    "  SCHEDULE_INT_12" +
                    " from vt_schedule_intervals" +
                    " where schedule_intervals_id in ( "+SrvGetFilialRows+" )" +
                    " -- order by schedule_intervals_id asc", fbcon);
                FbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // repl_set_vt_schedule_intervals takes the id and the twelve interval
                        // values in the same order as the select.
                        cmd3 = new FbCommand("execute procedure repl_set_vt_schedule_intervals" +
                            "(" +
                            "@IN_SCHEDULE_INTERVALS_ID, " +
                            " @IN_SCHEDULE_INT_1, " +
                            " @IN_SCHEDULE_INT_2, " +
                            " @IN_SCHEDULE_INT_3, " +
                            " @IN_SCHEDULE_INT_4, " +
                            " @IN_SCHEDULE_INT_5, " +
                            " @IN_SCHEDULE_INT_6, " +
                            " @IN_SCHEDULE_INT_7, " +
                            " @IN_SCHEDULE_INT_8, " +
                            " @IN_SCHEDULE_INT_9, " +
                            " @IN_SCHEDULE_INT_10, " +
                            " @IN_SCHEDULE_INT_11, " +
                            " @IN_SCHEDULE_INT_12" +
                            ")", fbcon_dest);

                        // Index 0 is the id, so GetValue(n) feeds IN_SCHEDULE_INT_n. For example,
                        // index 12 maps to IN_SCHEDULE_INT_12.
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INTERVALS_ID", reader.GetValue(0));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_1", reader.GetValue(1));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_2", reader.GetValue(2));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_3", reader.GetValue(3));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_4", reader.GetValue(4));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_5", reader.GetValue(5));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_6", reader.GetValue(6));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_7", reader.GetValue(7));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_8", reader.GetValue(8));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_9", reader.GetValue(9));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_10", reader.GetValue(10));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_11", reader.GetValue(11));
                        cmd3.Parameters.AddWithValue("IN_SCHEDULE_INT_12", reader.GetValue(12));
                  	    cmd3.ExecuteNonQuery();

                        try
                        {
                            // Marks the interval id on the source with the VT_SCHEDULE_INTERVALS
                            // table name and the SCHEDULE_INTERVALS_ID key column.
                            cmd4 = new FbCommand("execute procedure set_repl_ins_upd_sch(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                            cmd4.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                            cmd4.Parameters.AddWithValue("IN_TABLE_NAME", "VT_SCHEDULE_INTERVALS");
                            cmd4.Parameters.AddWithValue("IN_FIELD_NAME", "SCHEDULE_INTERVALS_ID");
                            // The same digit-only code is parsed again for each row. An overflow
                            // here is caught below and makes the method return -1.
                            cmd4.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            cmd4.Parameters.AddWithValue("IN_ACTION", 1);
                            
                            Global.DebugOut("set_repl_ins_upd_sch (VT_SCHEDULE_INTERVALS) - " + reader.GetString(0) + " - " + filialCode_dest);
                            
                            cmd4.ExecuteNonQuery();
                            cmd4.Dispose();
                        }
                        catch (Exception error)
                        {
                            ToLog(Properties.Resources.ErrorSyncVtScheduleIntervals + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message, "W");
                            Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleIntervals + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + error.Message);
                            // Returns -1 once this row has reached the destination but could not
                            // be marked on the source.
                            return -1;
                        }
                        count++;
                        cmd3.Dispose();
                    }
                    // Returns the number of interval rows that were both written and marked.
                    return (int)count;
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception error)
            {
                // Returns -1 if the select or any destination write fails.
                ToLog(Properties.Resources.ErrorSyncVtScheduleIntervals + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message, "W");
                Global.DebugOut(Properties.Resources.ErrorSyncVtScheduleIntervals + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + error.Message);
                return -1;
            }
            finally
            {
                // Disposes the select command and the last write command on every exit.
                if (cmd != null) cmd.Dispose();
                if (cmd3 != null) cmd3.Dispose();
            }

        }
    }
}
