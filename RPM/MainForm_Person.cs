 /*
  * Copies pending rows of three tables from a source Firebird database (fbcon) to a destination
  * (fbcon_dest) for one destination branch number, filialCode_dest. Each method works the same
  * way. It reads up to 100 queued ids from a replication queue table on the source, where the
  * destination's flag column is 0. It selects those rows and passes each one to a per-table stored
  * procedure on the destination. It then calls a source-side queue procedure for that id with
  * action 1. Each method returns the number of rows handled, 0 when nothing is queued, or -1 after
  * logging through ToLog and Global.DebugOut.
  */
 using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using FirebirdSql.Data.FirebirdClient;

namespace RPM {
  public partial class MainForm : Form {

     /// <summary>
     /// Returns the count of shablon rows written to the destination and reported back to the queue
     /// in this batch. It returns 0 when the queue holds nothing for this destination and -1 when
     /// the code is invalid or any step throws. Callers that need more than 100 rows moved must
     /// call it again.
     /// </summary>
     private int syncShablon(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest) {
      FbCommand cmd = null;
      FbCommand cmd_del = null;
      FbCommand cmd_ins = null;

      int out_n = 0;

      FbCommand cmdr = null;
      string ids   = "";

      // The destination code is pasted straight into a column name (rpl_iu_f + code), so only a
      // non-empty string of ASCII digits is accepted. For example, "3" gives rpl_iu_f3, while "",
      // "3a" or " 3" are logged with the rejected value and return -1.
      if (String.IsNullOrEmpty(filialCode_dest) || !filialCode_dest.All(c => c >= '0' && c <= '9')) {
        this.ToLog(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + filialCode_dest, "W");
        return -1;
      }

      try {
        // Lists the oldest queued ids first, at most 100 per call, for queue entries tagged with
        // table code 8 whose flag column for this destination is still 0.
        cmdr = new FbCommand(" "
                       + "    select first 100 rpl_iu_id     " 
                       + "    from rpl_iu_sch    " 
                       + "    where rpl_iu_table = 8      " 
                       + "      and rpl_iu_f" + filialCode_dest + " = 0 " 
                       + " order by 1 asc "
                       , fbcon);

        FbDataReader readerr = cmdr.ExecuteReader();
        try {
          // Builds a comma-separated id list for the IN clause. Rows 5, 9 and 12 give "5, 9, 12",
          // with no separator before the first id.
          while (readerr.Read()) {
            if (ids == "") ids = readerr.GetString(0);
            else ids = ids + ", " + readerr.GetString(0);
          }
        } finally {
          // Releases the reader and the queue command whether or not reading failed. If the query
          // itself throws before the reader exists, the catch below disposes cmdr instead.
          readerr.Close();
          readerr.Dispose();
          if (cmdr != null) cmdr.Dispose();
        }
      } catch (Exception ex) {
        this.ToLog(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
        Global.DebugOut(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
        if (cmdr != null) cmdr.Dispose();
        return -1;
      }
      // An empty queue ends the call here with 0, so the second query never runs with an empty IN
      // list.
      if (ids == "") return 0;


      try {
        
        // The id list is inserted as text. The "--" begins an SQL line comment, so the order by
        // after it is not applied, and rows come back in whatever order the server returns. Queued
        // ids with no matching shablon row produce no row, so they are neither copied nor reported
        // to the queue procedure.
        cmd = new FbCommand(" "
                       + " select "
                       + "    SHABLON_ID,  " 
                       + "    SHABLON_NM,  " 
                       + "    SHABLON_NOTE,  " 
                       + "    SUBSYSTEM_ID,  " 
                       + "    KEYS_USER_TYPE_ID,  " 
                       + "    KEYS_CATEGORY_ID,  " 
                       + "    KEYS_SYS_TYPE_ID,  " 
                       + "    SHABLON_DATE_BEG,  " 
                       + "    SHABLON_DATE_END,  " 
                       + "    SHABLON_REASON,  " 
                       + "    SHABLON_HAND_INPUT,  " 
                       + "    SHABLON_VISIBLE  " 
                       + " from shablon "
                       + " where shablon_id in ( " + ids + " ) -- order by shablon_id asc"
        + "                       ",fbcon);

        FbDataReader reader = cmd.ExecuteReader();
        try {
          while (reader.Read()) {
            
            // A fresh destination command is built for each row. Parameters are filled by ordinal,
            // so the column order in the select above must match the procedure's parameter order
            // exactly. Null columns arrive from GetValue as DBNull and are passed on unchanged.
            cmd_ins = new FbCommand("execute procedure repl_set_shablon(@IN_SHABLON_ID,  @IN_SHABLON_NM,  @IN_SHABLON_NOTE,  @IN_SUBSYSTEM_ID,  @IN_KEYS_USER_TYPE_ID,  @IN_KEYS_CATEGORY_ID,  @IN_KEYS_SYS_TYPE_ID,  @IN_SHABLON_DATE_BEG,  @IN_SHABLON_DATE_END,  @IN_SHABLON_REASON,  @IN_SHABLON_HAND_INPUT,  @IN_SHABLON_VISIBLE)", fbcon_dest);
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_ID",  reader.GetValue(0));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_NM",  reader.GetValue(1));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_NOTE",  reader.GetValue(2));
            cmd_ins.Parameters.AddWithValue("IN_SUBSYSTEM_ID",  reader.GetValue(3));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_USER_TYPE_ID",  reader.GetValue(4));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_CATEGORY_ID",  reader.GetValue(5));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_SYS_TYPE_ID",  reader.GetValue(6));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_DATE_BEG",  reader.GetValue(7));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_DATE_END",  reader.GetValue(8));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_REASON",  reader.GetValue(9));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_HAND_INPUT",  reader.GetValue(10));
            cmd_ins.Parameters.AddWithValue("IN_SHABLON_VISIBLE",  reader.GetValue(11));
            // The destination write happens before the queue call. If it throws, the outer catch
            // returns -1 and this row is not reported to the queue procedure, while earlier rows
            // in the batch stay written and reported.
            cmd_ins.ExecuteNonQuery();

            try {
              // Runs on the source connection while the select reader is still open, passing the
              // row id, table and key column names, the numeric destination code and action 1.
              cmd_del = new FbCommand("execute procedure set_repl_ins_upd_sch(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
              cmd_del.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
              cmd_del.Parameters.AddWithValue("IN_TABLE_NAME", "SHABLON");
              cmd_del.Parameters.AddWithValue("IN_FIELD_NAME", "SHABLON_ID");
              // Safe to convert only because of the digit check at the top. For example, "07"
              // becomes 7.
              cmd_del.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest) );
              cmd_del.Parameters.AddWithValue("IN_ACTION", 1);
              Global.DebugOut("set_repl_ins_upd_sch (SHABLON) - " + reader.GetString(0) + " - " + filialCode_dest);
              cmd_del.ExecuteNonQuery();
              cmd_del.Dispose();
            } catch (Exception ex) {
              this.ToLog(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
              Global.DebugOut(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
              // By this point the destination already holds the row, but it has not been reported
              // to the queue. The method returns -1, and the outer finally still closes the reader
              // and disposes the last insert command.
              return -1;
            }
            // A row is counted only after both the destination write and the queue call succeed.
            out_n++;
            cmd_ins.Dispose();

          }
          // Returning from inside the try still runs both finally blocks, so the reader is closed
          // and the select command disposed before the caller sees the count.
          return out_n;
        } finally {
          reader.Close();
          reader.Dispose();
        }
      } catch (Exception ex) {
        // Catches failures from the row select, the reader and the destination procedure, and
        // turns them into -1 after logging.
        this.ToLog(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
        Global.DebugOut(RPM.Properties.Resources.ErrorSyncShablon + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
        return -1;
      } finally {
        // cmd_ins holds only the last row's command. Earlier ones were disposed at the end of each
        // loop pass.
        if (cmd != null) cmd.Dispose();
        if (cmd_ins != null) cmd_ins.Dispose();
      }
    }

    /// <summary>
    /// Same batch flow as syncShablon, applied to the keys table. It returns the rows handled, 0
    /// for an empty queue, or -1 on an invalid code or error, and logs with the keys error text.
    /// </summary>
    private int syncKeys(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest) {
      FbCommand cmd = null;
      FbCommand cmd_del = null;
      FbCommand cmd_ins = null;

      int out_n = 0;

      FbCommand cmdr = null;
      string ids   = "";

      // Rejects anything but a non-empty all-digit code, because it becomes part of the queue
      // column name in the next query.
      if (String.IsNullOrEmpty(filialCode_dest) || !filialCode_dest.All(c => c >= '0' && c <= '9')) {
        this.ToLog(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + filialCode_dest, "W");
        return -1;
      }

      try {
        // Key entries share the rpl_iu_person queue table with person entries, and table code 7
        // keeps them apart from code 6 used by syncPerson.
        cmdr = new FbCommand(" "
                       + "    select first 100 rpl_iu_id     " 
                       + "    from rpl_iu_person    " 
                       + "    where rpl_iu_table = 7      " 
                       + "      and rpl_iu_f" + filialCode_dest + " = 0 " 
                       + " order by 1 asc "
                       , fbcon);

        FbDataReader readerr = cmdr.ExecuteReader();
        try {
          // Joins the ids as "a, b, c" for the IN clause below. The order is ascending because of
          // the queue query's order by.
          while (readerr.Read()) {
            if (ids == "") ids = readerr.GetString(0);
            else ids = ids + ", " + readerr.GetString(0);
          }
        } finally {
          readerr.Close();
          readerr.Dispose();
          if (cmdr != null) cmdr.Dispose();
        }
      } catch (Exception ex) {
        this.ToLog(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
        Global.DebugOut(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
        if (cmdr != null) cmdr.Dispose();
        return -1;
      }
      // Nothing queued for this destination returns 0 before the keys table is queried.
      if (ids == "") return 0;


      try {
        
        // Selects the ten key columns in the exact order that repl_set_keys expects them. As
        // above, the trailing "--" turns the order by into an SQL comment.
        cmd = new FbCommand(" "
                       + " select "
                       + "    KEYS_ID,  " 
                       + "    KEYS_BID,  " 
                       + "    KEYS_ISPIN,  " 
                       + "    KEYS_KEY_NUM,  " 
                       + "    EL_OBJECT_ID,  " 
                       + "    KEYS_NM,  " 
                       + "    KEYS_PASSWORD,  " 
                       + "    KEYS_CODE_VERSION,  " 
                       + "    KEYS_CODE_FAMILY,  " 
                       + "    KEYS_DEL_FL  " 
                       + " from keys "
                       + " where keys_id in ( " + ids + " ) -- order by keys_id asc"
        + "                       ",fbcon);

        FbDataReader reader = cmd.ExecuteReader();
        try {
          while (reader.Read()) {
            
            // Each key row goes to the destination procedure by ordinal, 0 through 9. Adding or
            // reordering a column needs matching changes in the select list, here, and in the
            // procedure.
            cmd_ins = new FbCommand("execute procedure repl_set_keys(@IN_KEYS_ID,  @IN_KEYS_BID,  @IN_KEYS_ISPIN,  @IN_KEYS_KEY_NUM,  @IN_EL_OBJECT_ID,  @IN_KEYS_NM,  @IN_KEYS_PASSWORD,  @IN_KEYS_CODE_VERSION,  @IN_KEYS_CODE_FAMILY,  @IN_KEYS_DEL_FL)", fbcon_dest);
            cmd_ins.Parameters.AddWithValue("IN_KEYS_ID",  reader.GetValue(0));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_BID",  reader.GetValue(1));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_ISPIN",  reader.GetValue(2));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_KEY_NUM",  reader.GetValue(3));
            cmd_ins.Parameters.AddWithValue("IN_EL_OBJECT_ID",  reader.GetValue(4));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_NM",  reader.GetValue(5));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_PASSWORD",  reader.GetValue(6));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_CODE_VERSION",  reader.GetValue(7));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_CODE_FAMILY",  reader.GetValue(8));
            cmd_ins.Parameters.AddWithValue("IN_KEYS_DEL_FL",  reader.GetValue(9));
            // The write must succeed before the queue call. A failure here skips the queue call
            // for this row and returns -1 through the outer catch.
            cmd_ins.ExecuteNonQuery();

            try {
              // Uses the person queue procedure with table name KEYS and key column KEYS_ID, on
              // the source connection, with action 1.
              cmd_del = new FbCommand("execute procedure set_repl_ins_upd_person(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
              cmd_del.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
              cmd_del.Parameters.AddWithValue("IN_TABLE_NAME", "KEYS");
              cmd_del.Parameters.AddWithValue("IN_FIELD_NAME", "KEYS_ID");
              cmd_del.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest) );
              cmd_del.Parameters.AddWithValue("IN_ACTION", 1);
              Global.DebugOut("set_repl_ins_upd_person (KEYS) - " + reader.GetString(0) + " - " + filialCode_dest);
              cmd_del.ExecuteNonQuery();
              cmd_del.Dispose();
            } catch (Exception ex) {
              this.ToLog(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
              Global.DebugOut(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
              // A failed queue call stops the batch with -1 even though this key row is already in
              // the destination.
              return -1;
            }
            out_n++;
            cmd_ins.Dispose();

          }
          // Count of rows both written and reported. It can be less than the number of queued ids
          // when some ids have no keys row.
          return out_n;
        } finally {
          reader.Close();
          reader.Dispose();
        }
      } catch (Exception ex) {
        // Any failure from the select or the destination write ends the batch with -1, and rows
        // already handled stay as they are.
        this.ToLog(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
        Global.DebugOut(RPM.Properties.Resources.ErrorSyncKeys + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
        return -1;
      } finally {
        if (cmd != null) cmd.Dispose();
        if (cmd_ins != null) cmd_ins.Dispose();
      }
    }

    /// <summary>
    /// Same batch flow for the person table, using queue code 6 in rpl_iu_person and the person
    /// procedures. It returns the count handled, 0 for an empty queue, or -1 after logging.
    /// </summary>
    private int syncPerson(FbConnection fbcon, FbConnection fbcon_dest, String filialCode, String filialCode_dest) {
      FbCommand cmd = null;
      FbCommand cmd_del = null;
      FbCommand cmd_ins = null;

      int out_n = 0;

      FbCommand cmdr = null;
      string ids   = "";

      // The digit-only check guards both the column name built in the queue query and the later
      // UInt32 conversion.
      if (String.IsNullOrEmpty(filialCode_dest) || !filialCode_dest.All(c => c >= '0' && c <= '9')) {
        this.ToLog(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + filialCode_dest, "W");
        return -1;
      }

      try {
        // Takes up to 100 of the lowest queued person ids whose flag for this destination is 0.
        // Any remainder waits for a later call.
        cmdr = new FbCommand(" "
                       + "    select first 100 rpl_iu_id     " 
                       + "    from rpl_iu_person    " 
                       + "    where rpl_iu_table = 6      " 
                       + "      and rpl_iu_f" + filialCode_dest + " = 0 " 
                       + " order by 1 asc "
                       , fbcon);

        FbDataReader readerr = cmdr.ExecuteReader();
        try {
          while (readerr.Read()) {
            if (ids == "") ids = readerr.GetString(0);
            else ids = ids + ", " + readerr.GetString(0);
          }
        } finally {
          readerr.Close();
          readerr.Dispose();
          if (cmdr != null) cmdr.Dispose();
        }
      } catch (Exception ex) {
        this.ToLog(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + ex.Message, "W");
        Global.DebugOut(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
        if (cmdr != null) cmdr.Dispose();
        return -1;
      }
      // An empty id list returns 0, so no IN () query is sent.
      if (ids == "") return 0;


      try {
        
        // Reads 32 columns, including the two photo columns, which are passed to the destination
        // as whatever value type GetValue returns. The select order defines the ordinals 0 to 31
        // used below.
        cmd = new FbCommand(" "
                       + " select "
                       + "    PERSON_ID,  " 
                       + "    POST_ID,  " 
                       + "    DEPT_ID,  " 
                       + "    FIRM_ID,  " 
                       + "    PERSON_FNAME,  " 
                       + "    PERSON_SNAME,  " 
                       + "    PERSON_SURNAME,  " 
                       + "    PERSON_SEX,  " 
                       + "    PERSON_TABNUM,  " 
                       + "    PERSON_DATE_ADD,  " 
                       + "    PERSON_DATE_EDIT,  " 
                       + "    PERSON_DOC_DESCR,  " 
                       + "    PERSON_DOC_NUM,  " 
                       + "    PERSON_DOC_DATE,  " 
                       + "    PERSON_DOC_BY,  " 
                       + "    PERSON_DOC_NOTE,  " 
                       + "    PERSON_ADDR_CITY,  " 
                       + "    PERSON_ADDR_STREET,  " 
                       + "    PERSON_ADDR_HOUSE,  " 
                       + "    PERSON_ADDR_FLAT,  " 
                       + "    PERSON_ADDR_NOTE,  " 
                       + "    PERSON_WPHONE,  " 
                       + "    PERSON_HPHONE,  " 
                       + "    PERSON_CPHONE,  " 
                       + "    PERSON_BIRTH,  " 
                       + "    PERSON_ADDR_COUNTRY,  " 
                       + "    PERSON_ADDR_STATE,  " 
                       + "    PERSON_NOTE,  " 
                       + "    PERSON_DEL_FLAG,  " 
                       + "    PERSON_PHOTO,  " 
                       + "    DIVISION_ID,  " 
                       + "    PERSON_REAL_PHOTO  " 
                       + " from person "
                       + " where person_id in ( " + ids + " ) -- order by person_id asc"
        + "                       ",fbcon);

        FbDataReader reader = cmd.ExecuteReader();
        try {
          while (reader.Read()) {
            
            // One destination call per person row, with parameters bound by position. A mismatch
            // between this list and the select would silently shift values into the wrong
            // parameters.
            cmd_ins = new FbCommand("execute procedure repl_set_person(@IN_PERSON_ID, @IN_POST_ID, @IN_DEPT_ID, @IN_FIRM_ID, @IN_PERSON_FNAME, @IN_PERSON_SNAME, @IN_PERSON_SURNAME, @IN_PERSON_SEX, @IN_PERSON_TABNUM, @IN_PERSON_DATE_ADD, @IN_PERSON_DATE_EDIT, @IN_PERSON_DOC_DESCR, @IN_PERSON_DOC_NUM, @IN_PERSON_DOC_DATE, @IN_PERSON_DOC_BY, @IN_PERSON_DOC_NOTE, @IN_PERSON_ADDR_CITY, @IN_PERSON_ADDR_STREET, @IN_PERSON_ADDR_HOUSE, @IN_PERSON_ADDR_FLAT, @IN_PERSON_ADDR_NOTE, @IN_PERSON_WPHONE, @IN_PERSON_HPHONE, @IN_PERSON_CPHONE, @IN_PERSON_BIRTH, @IN_PERSON_ADDR_COUNTRY, @IN_PERSON_ADDR_STATE, @IN_PERSON_NOTE, @IN_PERSON_DEL_FLAG, @IN_PERSON_PHOTO, @IN_DIVISION_ID, @IN_PERSON_REAL_PHOTO)", fbcon_dest);
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ID",  reader.GetValue(0));
            cmd_ins.Parameters.AddWithValue("IN_POST_ID",  reader.GetValue(1));
            cmd_ins.Parameters.AddWithValue("IN_DEPT_ID",  reader.GetValue(2));
            cmd_ins.Parameters.AddWithValue("IN_FIRM_ID",  reader.GetValue(3));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_FNAME",  reader.GetValue(4));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_SNAME",  reader.GetValue(5));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_SURNAME",  reader.GetValue(6));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_SEX",  reader.GetValue(7));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_TABNUM",  reader.GetValue(8));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DATE_ADD",  reader.GetValue(9));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DATE_EDIT",  reader.GetValue(10));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DOC_DESCR",  reader.GetValue(11));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DOC_NUM",  reader.GetValue(12));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DOC_DATE",  reader.GetValue(13));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DOC_BY",  reader.GetValue(14));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DOC_NOTE",  reader.GetValue(15));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_CITY",  reader.GetValue(16));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_STREET",  reader.GetValue(17));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_HOUSE",  reader.GetValue(18));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_FLAT",  reader.GetValue(19));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_NOTE",  reader.GetValue(20));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_WPHONE",  reader.GetValue(21));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_HPHONE",  reader.GetValue(22));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_CPHONE",  reader.GetValue(23));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_BIRTH",  reader.GetValue(24));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_COUNTRY",  reader.GetValue(25));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_ADDR_STATE",  reader.GetValue(26));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_NOTE",  reader.GetValue(27));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_DEL_FLAG",  reader.GetValue(28));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_PHOTO",  reader.GetValue(29));
            cmd_ins.Parameters.AddWithValue("IN_DIVISION_ID",  reader.GetValue(30));
            cmd_ins.Parameters.AddWithValue("IN_PERSON_REAL_PHOTO",  reader.GetValue(31));
            // If this destination call fails, the person is not reported to the queue, and the
            // method returns -1 through the outer catch.
            cmd_ins.ExecuteNonQuery();

            try {
              // Reports the person id to the source queue procedure with table PERSON, key column
              // PERSON_ID, the destination number and action 1.
              cmd_del = new FbCommand("execute procedure set_repl_ins_upd_person(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
              cmd_del.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
              cmd_del.Parameters.AddWithValue("IN_TABLE_NAME", "PERSON");
              cmd_del.Parameters.AddWithValue("IN_FIELD_NAME", "PERSON_ID");
              cmd_del.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest) );
              cmd_del.Parameters.AddWithValue("IN_ACTION", 1);
              Global.DebugOut("set_repl_ins_upd_person (PERSON) - " + reader.GetString(0) + " - " + filialCode_dest);
              cmd_del.ExecuteNonQuery();
              cmd_del.Dispose();
            } catch (Exception ex) {
              this.ToLog(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message, "W");
              Global.DebugOut(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + ex.Message);
              // Returns -1 with the destination already updated for this person and the queue call
              // not completed.
              return -1;
            }
            out_n++;
            cmd_ins.Dispose();

          }
          // The finally blocks close the reader and dispose the select and last insert commands
          // before this count reaches the caller.
          return out_n;
        } finally {
          reader.Close();
          reader.Dispose();
        }
      } catch (Exception ex) {
        // Logs with the person error text and returns -1 for failures outside the queue-call
        // block.
        this.ToLog(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message, "W");
        Global.DebugOut(RPM.Properties.Resources.ErrorSyncPerson + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + ex.Message);
        return -1;
      } finally {
        if (cmd != null) cmd.Dispose();
        if (cmd_ins != null) cmd_ins.Dispose();
      }
    }




  }
}
