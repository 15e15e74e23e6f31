/*
 * Copies pending local_elog rows, and the status fields of el_object and zone rows, from one
 * Firebird connection (fbcon, the source) to another (fbcon_dest), and holds the small config and
 * connectivity queries the sync relies on. syncLocalElog takes up to 150 pending ids from rpl_iu,
 * replays each row on the destination through repl_set_local_elog, and then records it on the
 * source with set_repl_ins_upd. The el_object and zone parts work in pairs: a syncInitst* method
 * builds an array that caches one status per id, starting at "0", and each later syncUpdatest*
 * call pushes only statuses that differ from that cache. The init call must therefore come first,
 * and the same array must be passed by ref to every later call. A filial's ids are the values
 * strictly between its code followed by twelve zeros and the next code followed by twelve zeros.
 * Most methods catch their own errors, write them with ToLog and report through a return value,
 * but getMasterDBDateTime lets exceptions reach its caller.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using RPM.Properties;

namespace RPM{
    public partial class MainForm : Form{

        #region sync table

        /// <summary>
        /// Replicates one batch of local_elog rows to the destination filial and returns how many
        /// were handled. It returns 0 when nothing is pending and -1 on any failure that stops the
        /// batch. Rows already handled before a failure stay applied on both sides, because nothing
        /// here rolls them back. A caller that wants to drain the queue has to call again until the
        /// result is 0 or -1.
        /// </summary>
        int syncLocalElog(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest){
            //Ставим на репликацию количество записей не больше первых 150
            FbCommand _cmd = null;
            FbCommand _cmdIns = null;
            FbCommand _cmdLog = null;
            FbDataReader fbReader1;
            int ru = 0;
            String ids = "";
            String currID = "";
            try{
                // filialCode_dest is pasted straight into a column name below, so it must consist
                // of digits only. Any other character throws here, and the catch turns that into a
                // logged -1 before any SQL runs.
                foreach (char c in filialCode_dest){
                    if (c < '0' || c > '9') throw new FormatException("filialCode_dest");
                }
                // Selects the pending queue entries for table 1 whose flag column for the
                // destination filial is still 0, lowest id first. With filialCode_dest "3", the
                // column read is rpl_iu_f3.
                _cmd = new FbCommand(" " 
                    + "    select first 150 rpl_iu.rpl_iu_id "
                    + "      from rpl_iu "
                    + "     where rpl_iu.rpl_iu_table = 1 "
                    + "       and rpl_iu.rpl_iu_f" + filialCode_dest + " = 0 "
                    + "  order by 1 asc "
                    , fbcon);
                fbReader1 = _cmd.ExecuteReader();
                try{
                    while (fbReader1.Read()){
                        // Builds a comma-separated id list for the IN clause of the second query.
                        // Three rows 101, 102 and 105 give "101, 102, 105".
                        if (ids == "") ids = fbReader1.GetString(0); else ids = ids + ", " + fbReader1.GetString(0);
                    }
                }finally{
                    fbReader1.Close();
                    _cmd.Dispose();
                }
            }catch (Exception E){
                // Failure while reading the queue, including a bad filialCode_dest, is logged as a
                // warning and reported as -1.
                ToLog(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + E.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + E.Message);
                if (_cmd != null) _cmd.Dispose();
                return -1;
            }

            // An empty list means no pending rows, and returning 0 here avoids running an IN ()
            // query that would be invalid.
            if (ids == "") return 0;
            else{
                try{
                    // Loads the full rows for the queued ids from the source. The order by is
                    // inside an SQL comment, so rows come back in whatever order the server picks,
                    // not by id.
                    _cmd = new FbCommand(" select "	
                        + "        LOCAL_ELOG_ID,	 "
                        + "        OBJECT_ID,	 "	
                        + "        SECTOR_ID,	 "	
                        + "        ZONE_ID,	 "	
                        + "        EL_OBJECT_ID,	 "	
                        + "        ELOG_TYPE_ID,	 "	
                        + "        ELOG_INSERT_TIME,	 "	
                        + "        ELOG_SEND_TIME,	 "	
                        + "        ELOG_SECV_TIME,	 "	
                        + "        ELOG_OPER_TIME,	 "	
                        + "        ELOG_WORK_TIME,	 "	
                        + "        ELOG_DO_TIME1,	 "	
                        + "        ELOG_DO_TIME2,	 "	
                        + "        ELOG_DO_TIME3,	 "	
                        + "        ELOG_DO_TIME4,	 "	
                        + "        ELOG_DO_TIME5,	 "	
                        + "        ELOG_NOTE,	 "	
                        + "        ELOG_OPER_CHECK,	 "	
                        + "        ELOG_BID,	 "	
                        + "        ELOG_IMAGE,	 "	
                        + "        ELOG_ALARM_VIDEO_PATH,	 "	
                        + "        PERSON_ID,	 "	
                        + "        KEYS_ID	 "

                        + "   from local_elog "
                        + "  where local_elog_id in ( " + ids + " ) -- order by local_elog_id asc"
                        , fbcon);
                    fbReader1 = _cmd.ExecuteReader();
                    try{
                        while (fbReader1.Read()){
                            // Kept outside the per-row try blocks so that every error message can
                            // name the row that failed.
                            currID = fbReader1.GetString(0);
                            // Hands the row to a stored procedure on the destination connection
                            // rather than inserting it directly. The 23 parameters follow the
                            // select list position by position.
                            _cmdLog = new FbCommand("execute procedure repl_set_local_elog(" +
                                "@IN_LOCAL_ELOG_ID, " +
                                "@IN_OBJECT_ID, " +
                                "@IN_SECTOR_ID, " +
                                "@IN_ZONE_ID, " +
                                "@IN_EL_OBJECT_ID, " +
                                "@IN_ELOG_TYPE_ID, " +
                                "@IN_ELOG_INSERT_TIME, " +
                                "@IN_ELOG_SEND_TIME, " +
                                "@IN_ELOG_SECV_TIME, " +
                                "@IN_ELOG_OPER_TIME, " +
                                "@IN_ELOG_WORK_TIME, " +
                                "@IN_ELOG_DO_TIME1, " +
                                "@IN_ELOG_DO_TIME2, " +
                                "@IN_ELOG_DO_TIME3, " +
                                "@IN_ELOG_DO_TIME4, " +
                                "@IN_ELOG_DO_TIME5, " +
                                "@IN_ELOG_NOTE, " +
                                "@IN_ELOG_OPER_CHECK, " +
                                "@IN_ELOG_BID, " +
                                "@IN_ELOG_IMAGE, " +
                                "@IN_ELOG_ALARM_VIDEO_PATH, " +
                                "@IN_PERSON_ID, " +
                                "@IN_KEYS_ID " +
                            " )", fbcon_dest);

                            // Each GetValue index must match the column position in the select
                            // above. Adding or reordering a column means updating both the select
                            // list and this mapping.
                            _cmdLog.Parameters.AddWithValue("IN_LOCAL_ELOG_ID", fbReader1.GetValue(0));
                            _cmdLog.Parameters.AddWithValue("IN_OBJECT_ID", fbReader1.GetValue(1));
                            _cmdLog.Parameters.AddWithValue("IN_SECTOR_ID", fbReader1.GetValue(2));
                            _cmdLog.Parameters.AddWithValue("IN_ZONE_ID", fbReader1.GetValue(3));
                            _cmdLog.Parameters.AddWithValue("IN_EL_OBJECT_ID", fbReader1.GetValue(4));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_TYPE_ID", fbReader1.GetValue(5));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_INSERT_TIME", fbReader1.GetValue(6));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_SEND_TIME", fbReader1.GetValue(7));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_SECV_TIME", fbReader1.GetValue(8));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_OPER_TIME", fbReader1.GetValue(9));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_WORK_TIME", fbReader1.GetValue(10));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_DO_TIME1", fbReader1.GetValue(11));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_DO_TIME2", fbReader1.GetValue(12));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_DO_TIME3", fbReader1.GetValue(13));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_DO_TIME4", fbReader1.GetValue(14));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_DO_TIME5", fbReader1.GetValue(15));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_NOTE", fbReader1.GetValue(16));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_OPER_CHECK", fbReader1.GetValue(17));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_BID", fbReader1.GetValue(18));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_IMAGE", fbReader1.GetValue(19));
                            _cmdLog.Parameters.AddWithValue("IN_ELOG_ALARM_VIDEO_PATH", fbReader1.GetValue(20));
                            _cmdLog.Parameters.AddWithValue("IN_PERSON_ID", fbReader1.GetValue(21));
                            _cmdLog.Parameters.AddWithValue("IN_KEYS_ID", fbReader1.GetValue(22));

                            // Only the destination write is guarded here, so its foreign key
                            // failures can be told apart from other errors.
                            try{
                                _cmdLog.ExecuteNonQuery();
                            } catch (Exception F){
                                // When the destination is missing the referenced el_object or
                                // zone, the error is only logged as a warning. The row still goes
                                // on to set_repl_ins_upd and is counted in ru, so it does not stop
                                // the batch.
                                if (F.Message.Contains("FK_LOCAL_EL_REFERENCE_EL_OBJEC") || F.Message.Contains("FK_LOCAL_EL_REFERENCE_ZONE")){
                                    ToLog(RPM.Properties.Resources.WarningSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ID = " + currID + " : " + F.Message, "W");
                                    Global.DebugOut(RPM.Properties.Resources.WarningSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + " ID = " + currID + " : " + F.Message);
                                }else{
                                    // Any other destination error ends the whole batch at once
                                    // with -1. The rows already handled in this call stay as they
                                    // are.
                                    ToLog(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ID = " + currID + " ::: " + F.Message, "W");
                                    Global.DebugOut(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + " ID = " + currID + " ::: " + F.Message);
                                    return -1;
                                }
                            }

                            try{
                                // Runs on the source connection, after the destination write has
                                // succeeded or hit one of the tolerated foreign key errors. It is
                                // called with the row id, the table and key field names, the
                                // numeric filial, action 1 and the row's ELOG_TYPE_ID.
                                _cmdIns = new FbCommand("execute procedure set_repl_ins_upd(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION, @IN_ELOG_TYPE_ID)", fbcon);

                                _cmdIns.Parameters.AddWithValue("IN_ID", fbReader1.GetValue(0));
                                _cmdIns.Parameters.AddWithValue("IN_TABLE_NAME", "LOCAL_ELOG");
                                _cmdIns.Parameters.AddWithValue("IN_FIELD_NAME", "LOCAL_ELOG_ID");
                                // Safe to convert because the digit check at the top already
                                // passed. For example, "03" becomes 3.
                                _cmdIns.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                                _cmdIns.Parameters.AddWithValue("IN_ACTION", 1);
                                _cmdIns.Parameters.AddWithValue("IN_ELOG_TYPE_ID", fbReader1.GetValue(5));
                                
                                Global.DebugOut("set_repl_ins_upd (LOCAL_ELOG) - " + fbReader1.GetString(0) + " - " + filialCode_dest);
                                _cmdIns.ExecuteNonQuery();
                                _cmdIns.Dispose();
                            } catch (Exception E){
                                ToLog(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + E.Message, "W");
                                Global.DebugOut(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + E.Message);
                                // If the source-side step fails, the row has already been written
                                // to the destination, and the method still returns -1.
                                return -1;
                            }
                            
                            // Counts rows that reached this point, including those that only
                            // raised a tolerated foreign key warning.
                            ru++;
                            _cmdLog.Dispose();
                        }
                        // Returning from inside the try still runs the finally blocks, which close
                        // the reader and dispose the commands.
                        return ru;
                    }finally{
                        fbReader1.Close();
                    }
                }catch (Exception E){
                    // Catches failures of the row query or of reading values. currID shows the
                    // last row id read, or stays empty if none was read.
                    ToLog(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ID = " + currID + " :: " + E.Message, "W");
                    Global.DebugOut(RPM.Properties.Resources.ErrorSyncLocalElog + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + " ID = " + currID + " :: " + E.Message);
                    return -1;
                }finally{
                    // Disposes whatever commands are still held on every exit path, including the
                    // early -1 returns from inside the loop.
                    if (_cmd != null) _cmd.Dispose();
                    if (_cmdLog != null) _cmdLog.Dispose();
                    if (_cmdIns != null) _cmdIns.Dispose();
                }
            }
        }
        #endregion
        #region Сверка объектов ЭЛ
        /// <summary>
        /// Rebuilds arElObject from scratch with one entry per el_object row in the filial's id
        /// range on the source. Every cached status starts as "0", so the next syncUpdatestElObject
        /// call pushes each object whose real status is anything else. For filialCode "7", the
        /// range is 7000000000000 &lt; id &lt; 8000000000000, with both ends excluded.
        /// </summary>
        void syncInitstElObject(FbConnection fbcon, String filialCode, ref stElObject[] arElObject){
            FbCommand _cmd = null;
            int i;
            int _count = 0;
            try{
                //Сначала определим размер массива
                _cmd = new FbCommand( "select count(*) from el_object " +
                    " where el_object_id > " + filialCode + "000000000000" +
                    " and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000" , fbcon);
                // The count is taken first only to size the array. The fill query below then runs
                // as a separate statement.
                _count = Convert.ToInt32(_cmd.ExecuteScalar());
                arElObject = new stElObject[_count];
                //Если объектов никаких нет, то выйдем
                if (arElObject.Length == 0) return;

                //Теперь заполним массив. Причем именно в определенном порядке для каждой филиальной БД
                _cmd = new FbCommand(" select "
                    + "        EL_OBJECT_ID, "
                    + "        OBJ_STATUS_TYPE_ID "
                    + "   from el_object "
                    + "  where el_object_id > " + filialCode + "000000000000" 
                    + "    and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000"
                    , fbcon);
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    i = 0;
                    while (fbReader1.Read()){
                        // Entries are stored in the order the reader returns them. The lookup in
                        // syncUpdatestElObject searches by id, so this order does not affect
                        // matching.
                        arElObject[i].ElObjectID = fbReader1[0].ToString();
                        arElObject[i].Last_ElObjectStatusTypeID = "0";
                        i++;
                    }
                } finally {
                    fbReader1.Close();
                }
            } catch (Exception E){
                // On error the array may already be replaced by a new, partly filled one, and the
                // caller is not told beyond the log entry.
                ToLog(RPM.Properties.Resources.ErrorInitElObject + " : " +  E.Message, "E");
                return;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }

        /// <summary>
        /// Reads the current status of every el_object in the filial range from the source and
        /// compares it with the cached value in arElObject. Only changed ones are sent to the
        /// destination through repl_upd_status_el_object. Source rows whose id is not in the array,
        /// for example objects added after the init call, are skipped.
        /// </summary>
        void syncUpdatestElObject(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, ref stElObject[] arElObject) {
            FbCommand _cmd = null;
            FbCommand _cmdUpdStatus = null;
            int i = 0;

            try{
                _cmd = new FbCommand(" select "
                + "        EL_OBJECT_ID, "
                + "        OBJ_STATUS_TYPE_ID "
                + "   from EL_OBJECT "
                + "  where el_object_id > " + filialCode + "000000000000"
                + "    and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000"
                , fbcon);
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    while (fbReader1.Read()) {
                        // Restarts the linear search for each source row, so one call costs rows
                        // times array length comparisons.
                        i = 0;
                        //Бежим по всему списку, ищем текущий элемент, и проверяем нужно ли обновлять статус
                        while (i < arElObject.Length){
                            //Ищем элемент структуры с таким Id
                            if (arElObject[i].ElObjectID == fbReader1[0].ToString()){
                                //Если статус не совпадает, то обновляем статус в филиальной БД и в массиве
                                if (arElObject[i].Last_ElObjectStatusTypeID != fbReader1[1].ToString()){
                                    // Runs on the destination connection, and the cache below is
                                    // updated only after this call succeeds. A failed update
                                    // therefore leaves the old value, and the change is retried on
                                    // the next call.
                                    _cmdUpdStatus = new FbCommand("execute procedure repl_upd_status_el_object(@IN_EL_OBJECT_ID, @IN_OBJ_STATUS_TYPE_ID)", fbcon_dest);
                                    _cmdUpdStatus.Parameters.AddWithValue("IN_EL_OBJECT_ID", fbReader1.GetValue(0));
                                    _cmdUpdStatus.Parameters.AddWithValue("IN_OBJ_STATUS_TYPE_ID", fbReader1.GetValue(1));
                                    _cmdUpdStatus.ExecuteNonQuery();
                                    // Compared as strings: a status of 5 is cached as "5" and is
                                    // skipped next time while it stays 5.
                                    arElObject[i].Last_ElObjectStatusTypeID = fbReader1[1].ToString();
                                }
                            }
                            i++;
                        }
                    }
                } finally {
                    fbReader1.Close();
                }
            } catch (Exception E) {
                // Any error stops the pass. Entries updated before it keep their new cached
                // values, and the rest are compared again on the next call.
                ToLog(RPM.Properties.Resources.ErrorSyncElObjects + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") :: " + E.Message, "E");
                return;
            } finally {
                if (_cmd != null) _cmd.Dispose();
                if (_cmdUpdStatus != null) _cmdUpdStatus.Dispose();
            }
        }

        /// <summary>
        /// With _do == 1, resets every el_object in the filial range on the destination to the
        /// status type whose obj_status_type_stflag is 0 for its object type. With any other _do,
        /// stamps repl_last_update_time, but only when isRegInSCS is set. Returns false only when a
        /// statement throws, so a call that changes nothing still returns true.
        /// </summary>
        bool syncUpdateLastTimeElObject(FbConnection fbcon_dest, String filialCode, int _do) {
            FbCommand _cmd = null;
            try {
                if (_do == 1) {
                    //Обновляем начальный тип статуса
                    _cmd = new FbCommand(" update el_object set el_object.obj_status_type_id = " +
                    "(select obj_status_type.obj_status_type_id from obj_status_type obj_status_type " +
                    "     where obj_status_type.object_type_id = el_object.object_type_id and " +
                    "     obj_status_type.obj_status_type_stflag = 0) " +
                    " where el_object_id > " + filialCode + "000000000000" +
                    " and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000", fbcon_dest);
                    // The subquery must yield a single row per object. If an object type has more
                    // than one status type with stflag 0, the server raises an error and this
                    // method returns false.
                    _cmd.ExecuteNonQuery();
                }
                else {
                    //Обновляем время '24' часовой синхронизации
                    if (isRegInSCS) {
                        // When isRegInSCS is false, no statement runs and the method still reports
                        // success.
                        _cmd = new FbCommand(" update el_object set repl_last_update_time = current_timestamp " +
                        " where el_object_id > " + filialCode + "000000000000" +
                        " and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000", fbcon_dest);
                        _cmd.ExecuteNonQuery();
                    }
                }

                return true;
            }catch (Exception E){
                ToLog(RPM.Properties.Resources.ErrorSyncElObjects + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + E.Message, "E");
                return false;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }

        #endregion
        #region Сверка объектов Зон
        /// <summary>
        /// Same scheme as syncInitstElObject, applied to the zone table: count the filial's zones,
        /// allocate arZone and fill it with the ids and a cached status of "0", so the first
        /// syncUpdatestZone call pushes every zone whose status is not "0".
        /// </summary>
        void syncInitstZone(FbConnection fbcon, String filialCode, ref stZone[] arZone) {
            FbCommand _cmd = null;
            int i;
            int _count = 0;
            try{
                //Сначала определим размер массива
                _cmd = new FbCommand("select count(*) from zone " +
                    " where zone_id > " + filialCode + "000000000000" +
                    " and zone_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000", fbcon);
                // The count only sizes the array. An empty range leaves a zero-length array and
                // returns before the fill query.
                _count = Convert.ToInt32(_cmd.ExecuteScalar());
                arZone = new stZone[_count];

                //Если объектов никаких нет, то выйдем
                if (arZone.Length == 0) return;

                //Теперь заполним массив. Причем именно в определенном порядке для каждой филиальной БД
                _cmd = new FbCommand(" select "
                    + "        ZONE_ID, "
                    + "        OBJ_STATUS_TYPE_ID "
                    + "   from zone "
                    + "  where zone_id > " + filialCode + "000000000000"
                    + "    and zone_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000"
                    , fbcon);
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    i = 0;
                    while (fbReader1.Read()) {
                        arZone[i].ZoneID = fbReader1[0].ToString();
                        arZone[i].Last_ZoneStatusTypeID = "0";
                        i++;
                    }
                } finally {
                    fbReader1.Close();
                }
            } catch (Exception E){
                // Logged as an error, and arZone may be left partly filled.
                ToLog(RPM.Properties.Resources.ErrorInitZones + " : " + E.Message, "E");
                return;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }

        /// <summary>
        /// Zone counterpart of syncUpdatestElObject. It compares each source zone's status with the
        /// cache and calls repl_upd_status_zone on the destination for those that differ. Zones
        /// missing from arZone are skipped.
        /// </summary>
        void syncUpdatestZone(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, ref stZone[] arZone) {
            FbCommand _cmd = null;
            FbCommand _cmdUpdStatus = null;
            int i = 0;
           
            try{
                _cmd = new FbCommand(" select "
                + "        ZONE_ID, "
                + "        OBJ_STATUS_TYPE_ID "
                + "   from zone "
                + "  where zone_id > " + filialCode + "000000000000"
                + "    and zone_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000"
                , fbcon);
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    while (fbReader1.Read()) {
                        i = 0;
                        //Бежим по всему списку, ищем текущий элемент, и проверяем нужно ли обновлять статус
                        while (i < arZone.Length) {
                            //Ищем элемент структуры с таким Id
                            if (arZone[i].ZoneID == fbReader1[0].ToString()) {
                                //Если статус не совпадает, то обновляем статус в филиальной БД и в массиве
                                if (arZone[i].Last_ZoneStatusTypeID != fbReader1[1].ToString()) {
                                    // The destination update comes before the cache write, so a
                                    // failure here keeps the old cached value for a retry on the
                                    // next call.
                                    _cmdUpdStatus = new FbCommand("execute procedure repl_upd_status_zone(@IN_ZONE_ID, @IN_OBJ_STATUS_TYPE_ID)", fbcon_dest);
                                    _cmdUpdStatus.Parameters.AddWithValue("IN_ZONE_ID", fbReader1.GetValue(0));
                                    _cmdUpdStatus.Parameters.AddWithValue("IN_OBJ_STATUS_TYPE_ID", fbReader1.GetValue(1));
                                    _cmdUpdStatus.ExecuteNonQuery();
                                    arZone[i].Last_ZoneStatusTypeID = fbReader1[1].ToString();
                                }
                            }
                            i++;
                        }
                    }
                } finally {
                    fbReader1.Close();
                }
            } catch (Exception E) {
                // Stops at the first error and logs it against the destination database.
                ToLog(RPM.Properties.Resources.ErrorSyncZones + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") :: " + E.Message, "E");
                return;
            } finally {
                if (_cmd != null) _cmd.Dispose();
                if (_cmdUpdStatus != null) _cmdUpdStatus.Dispose();
            }
        }

        /// <summary>
        /// Zone counterpart of syncUpdateLastTimeElObject. With _do == 1 it resets zone statuses to
        /// the stflag 0 type of each zone's object type. Otherwise it stamps repl_last_update_time
        /// when isRegInSCS is set. It returns false only on an exception.
        /// </summary>
        bool syncUpdateLastTimeZone(FbConnection fbcon_dest, String filialCode, int _do) {
            FbCommand _cmd = null;
            try {
                if (_do == 1) {
                    //Обновляем начальный тип статуса
                    _cmd = new FbCommand(" update zone set zone.obj_status_type_id = " +
                    "(select obj_status_type.obj_status_type_id from obj_status_type obj_status_type " +
                    "     where obj_status_type.object_type_id = zone.object_type_id and " +
                    "     obj_status_type.obj_status_type_stflag = 0) " +
                    " where zone_id > " + filialCode + "000000000000" +
                    " and zone_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000", fbcon_dest);
                    _cmd.ExecuteNonQuery();
                } else {
                    //Обновляем время '24' часовой синхронизации
                    if (isRegInSCS){
                        _cmd = new FbCommand(" update zone set zone.repl_last_update_time = current_timestamp " +
                        " where zone_id > " + filialCode + "000000000000" +
                        " and zone_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() + "000000000000", fbcon_dest);
                        _cmd.ExecuteNonQuery();
                    }
                }

                return true;
            } catch (Exception E) {
                ToLog(RPM.Properties.Resources.ErrorSyncZones + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + E.Message, "E");
                return false;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }
        #endregion
        #region system sync functions

        //Функция Получения: Используется ли репликация на текущей филиальной БД 
        bool syncGetUseRepl(FbConnection fbcon, ref String paramVal) {
            // Cleared first so that a caller never sees a leftover value when the result is false.
            paramVal = "";
            FbCommand _cmd = null;
            try{
                _cmd = new FbCommand(" select sys_config_txt_value from sys_config where sys_config_name = 'USE_REPL'"
                    , fbcon);
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    while (fbReader1.Read()){
                        // Uses the first row returned and ignores any others.
                        paramVal = fbReader1.GetString(0);
                        return true;
                    }
                } finally {
                    fbReader1.Close();
                }
                // No USE_REPL row in sys_config counts as failure, and paramVal stays "".
                return false;
            } catch (Exception E) {
                ToLog(RPM.Properties.Resources.ErrorSyncGetUseRepl + ": " + E.Message, "E");
                paramVal = "";
                return false;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }
        
        //Функция Получения: значения конфигурационного параметра "код филиала" из raptor_head, именно его мы будем использовать при синхронизации. 
        bool syncGetFilialCode(FbConnection fbcon, ref String filialCode) {
            // Cleared first, so on any false result the caller gets "".
            filialCode = "";
            FbCommand _cmd = null;
            try { 
                _cmd = new FbCommand(" select sys_config_txt_value from sys_config where sys_config_name = 'FILIAL_CODE'"
                    , fbcon);  

                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    while (fbReader1.Read()) {
                        filialCode = fbReader1.GetString(0);
                        // The result is discarded. The call only makes a non-numeric value throw,
                        // so the catch reports it as failure and resets filialCode, keeping
                        // non-numbers out of the SQL built from this code elsewhere in this file.
                        Convert.ToInt32(filialCode);
                        return true;
                    }
                } finally {
                    fbReader1.Close();
                }
                // No FILIAL_CODE row also yields false with an empty code.
                return false;
            } catch (Exception E) {
                ToLog(RPM.Properties.Resources.ErrorSyncGetFilialCode + ": " + E.Message, "E");
                filialCode = "";
                return false;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }

        /// <summary>
        /// Returns the database server's clock instead of the local one. RDB$DATABASE holds a
        /// single row, so the DateTime.Now fallback runs only if no row comes back. Query errors
        /// are not caught and reach the caller.
        /// </summary>
        public DateTime getMasterDBDateTime(FbConnection fbcon) {
            FbCommand _cmd = null;
            try{
                _cmd = new FbCommand(" select current_timestamp from RDB$DATABASE  ", fbcon);
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    if (fbReader1.Read()) {
                        return fbReader1.GetDateTime(0);
                    }else{
                        return DateTime.Now;
                    }
                } finally {
                    fbReader1.Close();
                }
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Probes the connection with a trivial query and a one-second command timeout. Any
        /// exception, including a timeout or a closed connection, gives false without logging, so
        /// callers get a quick yes or no.
        /// </summary>
        public bool testDBConection(FbConnection fbcon){
            FbCommand _cmd = null;
            try {
                _cmd = new FbCommand(" select current_date from RDB$DATABASE ", fbcon);
                _cmd.CommandTimeout = 1;
                FbDataReader fbReader1 = _cmd.ExecuteReader();
                try{
                    if (fbReader1.Read()){
                        return true;
                    }
                } finally {
                    fbReader1.Close();
                }
                return false;
            } catch (Exception){
                return false;
            } finally {
                if (_cmd != null) _cmd.Dispose();
            }
        }
    }
}
