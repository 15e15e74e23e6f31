/*
 * Copies pending rows of four tables (SCHEDULE, ACCESS_LEVEL_ZONE, ACCESS_LEVEL, PERSON_KEYS) from
 * the Firebird connection fbcon to fbcon_dest, one batch of at most 100 rows per call. Each method
 * follows the same path: it checks that filialCode_dest is all digits, reads up to 100 ids from
 * rpl_iu_sch whose column rpl_iu_f<filialCode_dest> is 0 for its table code, and selects those
 * source rows. For each row it then runs a repl_set_* procedure on the destination and a
 * set_repl_ins_upd_sch call with action 1 back on the source. Each method returns the number of
 * rows copied, 0 when no ids are pending, or -1 after logging an error through ToLog and
 * Global.DebugOut.
 */
#pragma warning disable 0219

using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;

namespace RPM
{
    ////*******************************************************************************
    //// Class MainForm
    ////*******************************************************************************
    public partial class MainForm : System.Windows.Forms.Form
    {
        //*******************************************************************************
        // Функции
        //*******************************************************************************


        //*******************************************************************************
        // Синхронизация SCHEDULE
        //*******************************************************************************
        private int syncSchedule(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {
            FirebirdSql.Data.FirebirdClient.FbCommand CmdSelect = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdUpdate = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdInsert = null;
            // Counts rows that were both written to the destination and reported to
            // set_repl_ins_upd_sch; it becomes the return value.
            int iii = 0;

            // Фильтр!
            FirebirdSql.Data.FirebirdClient.FbCommand CmdRplIu = null;
            // Comma-separated list of pending ids. It stays empty when nothing is pending, and
            // that empty value is what ends the method early with 0.
            string tbl_id_f = "";
            try
            {
                // filialCode_dest is pasted into a column name below, so only digits may pass:
                // "12" gives rpl_iu_f12, while null (turned into ""), "" or "1a" throws here and
                // the catch returns -1.
                if (!System.Text.RegularExpressions.Regex.IsMatch(filialCode_dest ?? "", "^[0-9]+$"))
                    throw new ArgumentException("filialCode_dest");

                // Table code 12 selects the SCHEDULE entries. "first 100" with "order by 1 asc"
                // takes the 100 lowest pending ids, and any further ids wait for a later call.
                CmdRplIu = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select first 100 rpl_iu_id " +
"       from rpl_iu_sch " +
"      where rpl_iu_table = 12 " +
"        and rpl_iu_f" + filialCode_dest + " = 0 " +
"   order by 1 asc " +
" "
                , fbcon);

                // Reads the ids on the source connection, before anything is sent to the
                // destination.
                FirebirdSql.Data.FirebirdClient.FbDataReader srdr_rplIu = CmdRplIu.ExecuteReader();
                try
                {
                    while (srdr_rplIu.Read())
                    {
                        // Joins the ids with ", ": ids 5, 7 and 9 give "5, 7, 9", which goes
                        // straight into the IN list of the next select.
                        if (tbl_id_f == "")
                            tbl_id_f = srdr_rplIu.GetString(0);
                        else
                            tbl_id_f = tbl_id_f + ", " + srdr_rplIu.GetString(0);
                    }
                }
                finally
                {
                    // The reader and the command are released here even when Read or GetString
                    // throws, before the catch below logs the error.
                    srdr_rplIu.Close();
                    srdr_rplIu.Dispose();

                    CmdRplIu.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The "::: " separator in the ToLog text marks a failure in the pending-id stage.
                // " : : " marks the marking stage and " : " the copy stage.
                ToLog(RPM.Properties.Resources.ErrorSyncSchedule + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncSchedule + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                if (CmdRplIu != null)
                    CmdRplIu.Dispose();
                // On this path no destination write has happened, so nothing has been copied.
                return -1;
            }

            // Завершаем если все синхронизированно
            if (tbl_id_f == "") return 0;

            try
            {
                // Selects the full SCHEDULE rows for the pending ids, in the column order that the
                // GetValue indexes below depend on. The text after "--" is an SQL comment, so the
                // rows come back in whatever order the server returns. A pending id with no
                // matching row returns nothing, so it is not counted or marked.
                CmdSelect = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select SCHEDULE_ID, " +
" SCHEDULE_NUM, " +
" SCHEDULE_NAME, " +
" SHEDULE_NOTE, " +
" SCHEDULE_BODY_BEGIN, " +
" SCHEDULE_BODY_MONTHS, " +
" SCHEDULE_CYCLE, " +
" SCHEDULE_CYCLE_BEGIN, " +
" SCHEDULE_CYCLE_DAYS, " +
" SCHEDULE_CYCLE_BEGINWEEK " +
" from schedule " +
" where schedule_id in ( " + tbl_id_f + " ) " +
"-- order by schedule_id asc" +
" "
                , fbcon);

                // This reader stays open on fbcon while the loop runs further commands on fbcon
                // and on fbcon_dest.
                FirebirdSql.Data.FirebirdClient.FbDataReader srdr = CmdSelect.ExecuteReader();
                try
                {
                    while (srdr.Read())
                    {
                        // A new command is built for each row, so parameters from the previous row
                        // never carry over. The ten parameters are filled positionally from
                        // columns 0 to 9 of the select.
                        CmdUpdate = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure repl_set_schedule(@IN_SCHEDULE_ID, " +
" @IN_SCHEDULE_NUM, " +
" @IN_SCHEDULE_NAME, " +
" @IN_SHEDULE_NOTE, " +
" @IN_SCHEDULE_BODY_BEGIN, " +
" @IN_SCHEDULE_BODY_MONTHS, " +
" @IN_SCHEDULE_CYCLE, " +
" @IN_SCHEDULE_CYCLE_BEGIN, " +
" @IN_SCHEDULE_CYCLE_DAYS, " +
" @IN_SCHEDULE_CYCLE_BEGINWEEK)"


                            , fbcon_dest);

                        // Values are passed as read, including DBNull, so the destination
                        // procedure gets the source values unchanged.
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_ID", srdr.GetValue(0));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_NUM", srdr.GetValue(1));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_NAME", srdr.GetValue(2));
                        CmdUpdate.Parameters.AddWithValue("IN_SHEDULE_NOTE", srdr.GetValue(3));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_BODY_BEGIN", srdr.GetValue(4));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_BODY_MONTHS", srdr.GetValue(5));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_CYCLE", srdr.GetValue(6));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_CYCLE_BEGIN", srdr.GetValue(7));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_CYCLE_DAYS", srdr.GetValue(8));
                        CmdUpdate.Parameters.AddWithValue("IN_SCHEDULE_CYCLE_BEGINWEEK", srdr.GetValue(9));
                        // The destination write comes first. If it throws, the outer catch returns
                        // -1 and set_repl_ins_upd_sch is never called for that row.
                        CmdUpdate.ExecuteNonQuery();

                        // This inner try covers only the call back to the source. A failure here
                        // returns -1 at once, even though the current row was already written to
                        // the destination and earlier rows were both written and reported.
                        try
                        {
                            // Runs on fbcon, the source connection, not on the destination.
                            CmdInsert = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure set_repl_ins_upd_sch(@IN_ID, " +
" @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)"


                                , fbcon);

                            // The id, the table name and its key column name tell
                            // set_repl_ins_upd_sch which source row was copied.
                            CmdInsert.Parameters.AddWithValue("IN_ID", srdr.GetValue(0));
                            CmdInsert.Parameters.AddWithValue("IN_TABLE_NAME", "SCHEDULE");
                            CmdInsert.Parameters.AddWithValue("IN_FIELD_NAME", "SCHEDULE_ID");
                            // The regex already rules out signs and letters. A digit string above
                            // 4294967295 still passes it, but Convert.ToUInt32 throws
                            // OverflowException, so the inner catch returns -1 after the first row
                            // has been written to the destination.
                            CmdInsert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            // Action 1 is passed for every row this method copies.
                            CmdInsert.Parameters.AddWithValue("IN_ACTION", 1);
                            // Reads column 0 as a string for the debug line only. The call itself
                            // uses the GetValue value.
                            Global.DebugOut("set_repl_ins_upd_sch (SCHEDULE) - " + srdr.GetString(0) + " - " + filialCode_dest);
                            CmdInsert.ExecuteNonQuery();

                            // This line is reached only when ExecuteNonQuery succeeds.
                            CmdInsert.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ToLog(RPM.Properties.Resources.ErrorSyncSchedule + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
                            Global.DebugOut(RPM.Properties.Resources.ErrorSyncSchedule + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                            // The return runs the finally blocks: the reader is closed and
                            // CmdSelect and CmdUpdate are released.
                            return -1;
                        }

                        // The count goes up only after both calls for this row have succeeded, so
                        // the result never includes a half-processed row.
                        iii++;
                        CmdUpdate.Dispose();
                    }

                    // Returns the number of rows actually read, which can be below the number of
                    // pending ids when some have no source row.
                    return iii;
                }
                finally
                {
                    // Closes the reader on every exit from the loop (normal return, inner-catch
                    // return or exception) before the outer catch or finally runs.
                    srdr.Close();
                    srdr.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Catches failures in the select, in any destination write, and in reading a row.
                // Rows counted before the failure stay copied, but the caller only sees -1.
                ToLog(RPM.Properties.Resources.ErrorSyncSchedule + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncSchedule + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
                return -1;

            }
            finally
            {
                // The null checks cover an exception thrown before either command was created,
                // such as a failure while building the select.
                if (CmdSelect != null)
                    CmdSelect.Dispose();
                if (CmdUpdate != null)
                    CmdUpdate.Dispose();
            }
        }



        //*******************************************************************************
        // Синхронизация ACCESS_LEVEL_ZONE
        //*******************************************************************************
        private int syncAccessLevelZone(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {
            FirebirdSql.Data.FirebirdClient.FbCommand CmdSelect = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdUpdate = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdInsert = null;
            int iii = 0;

            // Фильтр!
            FirebirdSql.Data.FirebirdClient.FbCommand CmdRplIu = null;
            string tbl_id_f = "";
            try
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(filialCode_dest ?? "", "^[0-9]+$"))
                    throw new ArgumentException("filialCode_dest");

                // Same flow as syncSchedule with table code 11, which selects the
                // ACCESS_LEVEL_ZONE entries. The digit check above guards the rpl_iu_f column name
                // in the same way.
                CmdRplIu = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select first 100 rpl_iu_id " +
"       from rpl_iu_sch " +
"      where rpl_iu_table = 11 " +
"        and rpl_iu_f" + filialCode_dest + " = 0 " +
"   order by 1 asc " +
" "
                , fbcon);

                FirebirdSql.Data.FirebirdClient.FbDataReader srdr_rplIu = CmdRplIu.ExecuteReader();
                try
                {
                    while (srdr_rplIu.Read())
                    {
                        // Builds the same ", "-joined id list, for example "3, 4", and leaves it
                        // empty when no entries are pending.
                        if (tbl_id_f == "")
                            tbl_id_f = srdr_rplIu.GetString(0);
                        else
                            tbl_id_f = tbl_id_f + ", " + srdr_rplIu.GetString(0);
                    }
                }
                finally
                {
                    srdr_rplIu.Close();
                    srdr_rplIu.Dispose();

                    CmdRplIu.Dispose();
                }
            }
            catch (Exception ex)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncAccessLevelZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncAccessLevelZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                if (CmdRplIu != null)
                    CmdRplIu.Dispose();
                return -1;
            }

            // Завершаем если все синхронизированно
            if (tbl_id_f == "") return 0;

            try
            {
                // Reads five columns. Their positions 0 to 4 are the indexes used for the
                // destination parameters and for the id passed when marking.
                CmdSelect = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select ACCESS_LEVEL_ZONE_ID, " +
" ACCESS_LEVEL_ID, " +
" ACCESS_TYPE_ID, " +
" ZONE_ID, " +
" EL_OBJECT_ID " +
" from access_level_zone " +
" where access_level_zone_id in ( " + tbl_id_f + " ) " +
"--order by access_level_zone_id asc" +
" "
                , fbcon);

                FirebirdSql.Data.FirebirdClient.FbDataReader srdr = CmdSelect.ExecuteReader();
                try
                {
                    while (srdr.Read())
                    {
                        // repl_set_access_level_zone receives the zone row's own id plus the four
                        // linked ids, all as read from the source.
                        CmdUpdate = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure repl_set_access_level_zone(@IN_ACCESS_LEVEL_ZONE_ID, " +
" @IN_ACCESS_LEVEL_ID, " +
" @IN_ACCESS_TYPE_ID, " +
" @IN_ZONE_ID, " +
" @IN_EL_OBJECT_ID)"


                            , fbcon_dest);

                        CmdUpdate.Parameters.AddWithValue("IN_ACCESS_LEVEL_ZONE_ID", srdr.GetValue(0));
                        CmdUpdate.Parameters.AddWithValue("IN_ACCESS_LEVEL_ID", srdr.GetValue(1));
                        CmdUpdate.Parameters.AddWithValue("IN_ACCESS_TYPE_ID", srdr.GetValue(2));
                        CmdUpdate.Parameters.AddWithValue("IN_ZONE_ID", srdr.GetValue(3));
                        CmdUpdate.Parameters.AddWithValue("IN_EL_OBJECT_ID", srdr.GetValue(4));
                        // If this write fails, the outer catch logs with the
                        // ErrorSyncAccessLevelZone text and returns -1, and the row is not
                        // reported as copied.
                        CmdUpdate.ExecuteNonQuery();

                        try
                        {
                            CmdInsert = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure set_repl_ins_upd_sch(@IN_ID, " +
" @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)"


                                , fbcon);

                            CmdInsert.Parameters.AddWithValue("IN_ID", srdr.GetValue(0));
                            // The table and key column names here must match this method's select,
                            // so that the reported id refers to an ACCESS_LEVEL_ZONE row.
                            CmdInsert.Parameters.AddWithValue("IN_TABLE_NAME", "ACCESS_LEVEL_ZONE");
                            CmdInsert.Parameters.AddWithValue("IN_FIELD_NAME", "ACCESS_LEVEL_ZONE_ID");
                            // The same overflow rule applies: only digit strings that fit in a
                            // UInt32 get past this line.
                            CmdInsert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            CmdInsert.Parameters.AddWithValue("IN_ACTION", 1);
                            Global.DebugOut("set_repl_ins_upd_sch (ACCESS_LEVEL_ZONE) - " + srdr.GetString(0) + " - " + filialCode_dest);
                            CmdInsert.ExecuteNonQuery();

                            CmdInsert.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ToLog(RPM.Properties.Resources.ErrorSyncAccessLevelZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
                            Global.DebugOut(RPM.Properties.Resources.ErrorSyncAccessLevelZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                            // Returns -1 from inside the loop, so the rows after this one in the
                            // batch are not processed in this call.
                            return -1;
                        }

                        iii++;
                        CmdUpdate.Dispose();
                    }

                    // Reached only when every selected row was written and reported. The value is
                    // between 0 and 100.
                    return iii;
                }
                finally
                {
                    srdr.Close();
                    srdr.Dispose();
                }
            }
            catch (Exception ex)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncAccessLevelZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncAccessLevelZone + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
                return -1;

            }
            finally
            {
                // These disposes run on every exit path of the copy stage, including the early
                // returns inside the loop.
                if (CmdSelect != null)
                    CmdSelect.Dispose();
                if (CmdUpdate != null)
                    CmdUpdate.Dispose();
            }
        }



        //*******************************************************************************
        // Синхронизация ACCESS_LEVEL
        //*******************************************************************************
        private int syncAccessLevel(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {
            FirebirdSql.Data.FirebirdClient.FbCommand CmdSelect = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdUpdate = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdInsert = null;
            int iii = 0;

            // Фильтр!
            FirebirdSql.Data.FirebirdClient.FbCommand CmdRplIu = null;
            string tbl_id_f = "";
            try
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(filialCode_dest ?? "", "^[0-9]+$"))
                    throw new ArgumentException("filialCode_dest");

                // Table code 10 selects the ACCESS_LEVEL entries, again limited to the 100 lowest
                // pending ids.
                CmdRplIu = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select first 100 rpl_iu_id " +
"       from rpl_iu_sch " +
"      where rpl_iu_table = 10 " +
"        and rpl_iu_f" + filialCode_dest + " = 0 " +
"   order by 1 asc " +
" "
                , fbcon);

                FirebirdSql.Data.FirebirdClient.FbDataReader srdr_rplIu = CmdRplIu.ExecuteReader();
                try
                {
                    while (srdr_rplIu.Read())
                    {
                        if (tbl_id_f == "")
                            tbl_id_f = srdr_rplIu.GetString(0);
                        else
                            tbl_id_f = tbl_id_f + ", " + srdr_rplIu.GetString(0);
                    }
                }
                finally
                {
                    srdr_rplIu.Close();
                    srdr_rplIu.Dispose();

                    CmdRplIu.Dispose();
                }
            }
            catch (Exception ex)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncAccessLevel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncAccessLevel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                if (CmdRplIu != null)
                    CmdRplIu.Dispose();
                return -1;
            }

            // Завершаем если все синхронизированно
            if (tbl_id_f == "") return 0;

            try
            {
                // Three columns are read: the id, the name and the note. Their order fixes the
                // GetValue indexes 0 to 2 below.
                CmdSelect = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select ACCESS_LEVEL_ID, " +
" ACCESS_LEVEL_NM, " +
" ACCESS_LEVEL_NOTE " +
" from access_level " +
" where access_level_id in ( " + tbl_id_f + " ) " +
"--order by access_level_id asc" +
" "
                , fbcon);

                FirebirdSql.Data.FirebirdClient.FbDataReader srdr = CmdSelect.ExecuteReader();
                try
                {
                    while (srdr.Read())
                    {
                        // Only three parameters are passed, so a change to the select's column
                        // list must be matched here and in the GetValue indexes.
                        CmdUpdate = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure repl_set_access_level(@IN_ACCESS_LEVEL_ID, " +
" @IN_ACCESS_LEVEL_NM, " +
" @IN_ACCESS_LEVEL_NOTE)"


                            , fbcon_dest);

                        CmdUpdate.Parameters.AddWithValue("IN_ACCESS_LEVEL_ID", srdr.GetValue(0));
                        CmdUpdate.Parameters.AddWithValue("IN_ACCESS_LEVEL_NM", srdr.GetValue(1));
                        CmdUpdate.Parameters.AddWithValue("IN_ACCESS_LEVEL_NOTE", srdr.GetValue(2));
                        // The destination write uses fbcon_dest while the source reader on fbcon
                        // is still open.
                        CmdUpdate.ExecuteNonQuery();

                        try
                        {
                            CmdInsert = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure set_repl_ins_upd_sch(@IN_ID, " +
" @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)"


                                , fbcon);

                            CmdInsert.Parameters.AddWithValue("IN_ID", srdr.GetValue(0));
                            CmdInsert.Parameters.AddWithValue("IN_TABLE_NAME", "ACCESS_LEVEL");
                            CmdInsert.Parameters.AddWithValue("IN_FIELD_NAME", "ACCESS_LEVEL_ID");
                            // A destination code without digits never reaches here, because the
                            // regex check rejects it in the first stage.
                            CmdInsert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            CmdInsert.Parameters.AddWithValue("IN_ACTION", 1);
                            // Writes the id and the destination code to the debug output before
                            // the marking call, so the line appears even if that call then fails.
                            Global.DebugOut("set_repl_ins_upd_sch (ACCESS_LEVEL) - " + srdr.GetString(0) + " - " + filialCode_dest);
                            CmdInsert.ExecuteNonQuery();

                            CmdInsert.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ToLog(RPM.Properties.Resources.ErrorSyncAccessLevel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
                            Global.DebugOut(RPM.Properties.Resources.ErrorSyncAccessLevel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                            return -1;
                        }

                        iii++;
                        CmdUpdate.Dispose();
                    }

                    // The caller can tell a full batch (100) from a smaller final one by this
                    // count.
                    return iii;
                }
                finally
                {
                    srdr.Close();
                    srdr.Dispose();
                }
            }
            catch (Exception ex)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncAccessLevel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncAccessLevel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
                return -1;

            }
            finally
            {
                // CmdInsert is not part of this finally: it is released only in the success branch
                // of the inner try.
                if (CmdSelect != null)
                    CmdSelect.Dispose();
                if (CmdUpdate != null)
                    CmdUpdate.Dispose();
            }
        }



        //*******************************************************************************
        // Синхронизация PERSON_KEYS
        //*******************************************************************************
        private int syncPersonKeys(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {
            FirebirdSql.Data.FirebirdClient.FbCommand CmdSelect = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdUpdate = null;
            FirebirdSql.Data.FirebirdClient.FbCommand CmdInsert = null;
            int iii = 0;

            // Фильтр!
            FirebirdSql.Data.FirebirdClient.FbCommand CmdRplIu = null;
            string tbl_id_f = "";
            try
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(filialCode_dest ?? "", "^[0-9]+$"))
                    throw new ArgumentException("filialCode_dest");

                // Table code 9 selects the PERSON_KEYS entries. The column name is built from the
                // same validated digit string.
                CmdRplIu = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select first 100 rpl_iu_id " +
"       from rpl_iu_sch " +
"      where rpl_iu_table = 9 " +
"        and rpl_iu_f" + filialCode_dest + " = 0 " +
"   order by 1 asc " +
" "
                , fbcon);

                FirebirdSql.Data.FirebirdClient.FbDataReader srdr_rplIu = CmdRplIu.ExecuteReader();
                try
                {
                    while (srdr_rplIu.Read())
                    {
                        // For ids 21 and 22 the list becomes "21, 22". Each id is read as a
                        // string, so it goes into the SQL text as the server returns it.
                        if (tbl_id_f == "")
                            tbl_id_f = srdr_rplIu.GetString(0);
                        else
                            tbl_id_f = tbl_id_f + ", " + srdr_rplIu.GetString(0);
                    }
                }
                finally
                {
                    srdr_rplIu.Close();
                    srdr_rplIu.Dispose();

                    CmdRplIu.Dispose();
                }
            }
            catch (Exception ex)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncPersonKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncPersonKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                if (CmdRplIu != null)
                    CmdRplIu.Dispose();
                return -1;
            }

            // Завершаем если все синхронизированно
            if (tbl_id_f == "") return 0;

            try
            {
                // Seventeen columns are read. Their positions 0 to 16 map one to one onto the
                // seventeen parameters of repl_set_person_keys.
                CmdSelect = new FirebirdSql.Data.FirebirdClient.FbCommand(

" " +
" select PERSON_KEYS_ID, " +
" PERSON_ID, " +
" KEYS_ID, " +
" SHABLON_ID, " +
" KEYS_SYS_TYPE_ID, " +
" KEYS_USER_TYPE_ID, " +
" KEYS_CATEGORY_ID, " +
" PERSON_KEYS_BEG, " +
" PERSON_KEYS_END, " +
" PERSON_KEYS_REASON, " +
" PERSON_KEYS_NOTE, " +
" PERSON_KEYS_DATE_ADD, " +
" PERSON_KEYS_DATE_EDIT, " +
" PERSON_KEYS_HOLIDAY_FL, " +
" PERSON_KEYS_ALARM_FL, " +
" PERSON_KEYS_MARK_FL, " +
" PERSON_KEYS_MASK_FL " +
" from person_keys " +
" where person_keys_id in ( " + tbl_id_f + " ) " +
"-- order by person_keys_id asc" +
" "
                , fbcon);

                FirebirdSql.Data.FirebirdClient.FbDataReader srdr = CmdSelect.ExecuteReader();
                try
                {
                    while (srdr.Read())
                    {
                        // The parameter order in the procedure text and the AddWithValue calls
                        // below follow the select's column order exactly.
                        CmdUpdate = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure repl_set_person_keys(@IN_PERSON_KEYS_ID, " +
" @IN_PERSON_ID, " +
" @IN_KEYS_ID, " +
" @IN_SHABLON_ID, " +
" @IN_KEYS_SYS_TYPE_ID, " +
" @IN_KEYS_USER_TYPE_ID, " +
" @IN_KEYS_CATEGORY_ID, " +
" @IN_PERSON_KEYS_BEG, " +
" @IN_PERSON_KEYS_END, " +
" @IN_PERSON_KEYS_REASON, " +
" @IN_PERSON_KEYS_NOTE, " +
" @IN_PERSON_KEYS_DATE_ADD, " +
" @IN_PERSON_KEYS_DATE_EDIT, " +
" @IN_PERSON_KEYS_HOLIDAY_FL, " +
" @IN_PERSON_KEYS_ALARM_FL, " +
" @IN_PERSON_KEYS_MARK_FL, " +
" @IN_PERSON_KEYS_MASK_FL)"


                            , fbcon_dest);

                        // Each parameter takes the column at the same position, so a change to the
                        // select needs a matching change in every index that follows.
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_ID", srdr.GetValue(0));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_ID", srdr.GetValue(1));
                        CmdUpdate.Parameters.AddWithValue("IN_KEYS_ID", srdr.GetValue(2));
                        CmdUpdate.Parameters.AddWithValue("IN_SHABLON_ID", srdr.GetValue(3));
                        CmdUpdate.Parameters.AddWithValue("IN_KEYS_SYS_TYPE_ID", srdr.GetValue(4));
                        CmdUpdate.Parameters.AddWithValue("IN_KEYS_USER_TYPE_ID", srdr.GetValue(5));
                        CmdUpdate.Parameters.AddWithValue("IN_KEYS_CATEGORY_ID", srdr.GetValue(6));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_BEG", srdr.GetValue(7));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_END", srdr.GetValue(8));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_REASON", srdr.GetValue(9));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_NOTE", srdr.GetValue(10));
                        // The date-added and date-edited columns are passed through as read, so
                        // the destination gets the source's values rather than new ones.
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_DATE_ADD", srdr.GetValue(11));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_DATE_EDIT", srdr.GetValue(12));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_HOLIDAY_FL", srdr.GetValue(13));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_ALARM_FL", srdr.GetValue(14));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_MARK_FL", srdr.GetValue(15));
                        CmdUpdate.Parameters.AddWithValue("IN_PERSON_KEYS_MASK_FL", srdr.GetValue(16));
                        // A failure in this seventeen-value write goes to the outer catch with the
                        // ErrorSyncPersonKeys text and ends the batch with -1.
                        CmdUpdate.ExecuteNonQuery();

                        try
                        {
                            CmdInsert = new FirebirdSql.Data.FirebirdClient.FbCommand(

"execute procedure set_repl_ins_upd_sch(@IN_ID, " +
" @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)"


                                , fbcon);

                            CmdInsert.Parameters.AddWithValue("IN_ID", srdr.GetValue(0));
                            // The table name and key column sent to set_repl_ins_upd_sch name
                            // PERSON_KEYS and its id column, matching the id in column 0.
                            CmdInsert.Parameters.AddWithValue("IN_TABLE_NAME", "PERSON_KEYS");
                            CmdInsert.Parameters.AddWithValue("IN_FIELD_NAME", "PERSON_KEYS_ID");
                            // Converts the same digit string that formed the rpl_iu_f column name,
                            // so the number reported matches the column that was queried.
                            CmdInsert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                            CmdInsert.Parameters.AddWithValue("IN_ACTION", 1);
                            Global.DebugOut("set_repl_ins_upd_sch (PERSON_KEYS) - " + srdr.GetString(0) + " - " + filialCode_dest);
                            CmdInsert.ExecuteNonQuery();

                            CmdInsert.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ToLog(RPM.Properties.Resources.ErrorSyncPersonKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
                            Global.DebugOut(RPM.Properties.Resources.ErrorSyncPersonKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
                            // Once a row has been written to fbcon_dest, a failure here still ends
                            // the whole batch with -1.
                            return -1;
                        }

                        iii++;
                        CmdUpdate.Dispose();
                    }

                    // Returns how many PERSON_KEYS rows were both written and reported in this
                    // batch.
                    return iii;
                }
                finally
                {
                    srdr.Close();
                    srdr.Dispose();
                }
            }
            catch (Exception ex)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncPersonKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncPersonKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
                return -1;

            }
            finally
            {
                // Releases the select and the last update command, whichever exit the method took
                // after the pending-id stage.
                if (CmdSelect != null)
                    CmdSelect.Dispose();
                if (CmdUpdate != null)
                    CmdUpdate.Dispose();
            }
        }
    }
}
