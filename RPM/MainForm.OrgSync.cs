using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RPM
{
    partial class MainForm {
        private int syncPost(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {                    
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_insert = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_rpl_insert = null;
            int i = 0;
            
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select_ids = null;
            string id_list = "";
            
            try
            {
                cmd_select_ids = new FirebirdSql.Data.FirebirdClient.FbCommand(
                    @"
    select first 100 rpl_iu_id 
      from rpl_iu_person 
     where rpl_iu_table = 5 
       and rpl_iu_f" + filialCode_dest + @" = 0 
   order by 1 asc ", fbcon);
                FirebirdSql.Data.FirebirdClient.FbDataReader reader_ids = cmd_select_ids.ExecuteReader();
                /// выборка сгенерированных первичных ключей для последующего формирования условия where
                /// чтобы исключить из запроса уже обработанные
                try
                {
                    while (reader_ids.Read())
                    {
                        if (id_list == "") id_list = reader_ids.GetString(0); else id_list = id_list + ", " + reader_ids.GetString(0);
                    }
                }
                finally {
                    reader_ids.Close();
                    reader_ids.Dispose();
                    if(cmd_select_ids != null) cmd_select_ids.Dispose();
                }
            }
            catch (Exception e)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncPost + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + e.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncPost + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                if(cmd_select_ids != null) cmd_select_ids.Dispose();
                return -1;
            }

            if (id_list == "") return 0;
            else
            {
                try
                {
                    cmd_select = new FirebirdSql.Data.FirebirdClient.FbCommand(@" select POST_ID,  DEPT_ID,  POST_NAME,  POST_NOTE  from post  where post_id in ( " + id_list + @" ) -- order by post_id asc", fbcon);
                    FirebirdSql.Data.FirebirdClient.FbDataReader reader = cmd_select.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            cmd_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure repl_set_post(@IN_POST_ID, @IN_DEPT_ID, @IN_POST_NAME, @IN_POST_NOTE)", fbcon_dest);
                            /// вставка зависимой строки
                            cmd_insert.Parameters.AddWithValue("IN_POST_ID", reader.GetValue(0));
                            cmd_insert.Parameters.AddWithValue("IN_DEPT_ID", reader.GetValue(1));
                            cmd_insert.Parameters.AddWithValue("IN_POST_NAME", reader.GetValue(2));
                            cmd_insert.Parameters.AddWithValue("IN_POST_NOTE", reader.GetValue(3));
                            cmd_insert.ExecuteNonQuery();

                            try
                            {
                                cmd_rpl_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure set_repl_ins_upd_person(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_TABLE_NAME", "POST");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FIELD_NAME", "POST_ID");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ACTION", 1);
                                Global.DebugOut("set_repl_ins_upd_person (POST) - " + reader.GetString(0) + " - " + filialCode_dest);
                                cmd_rpl_insert.ExecuteNonQuery();
                                cmd_rpl_insert.Dispose();
                            }
                            catch (Exception e) {
                                ToLog(RPM.Properties.Resources.ErrorSyncPost + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message, "W");
                                Global.DebugOut(RPM.Properties.Resources.ErrorSyncPost + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                                return -1;
                            }
                            i++;
                            cmd_insert.Dispose();
                        }

                        return i;
                    }
                    finally {
                        reader.Close();
                        reader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ToLog(RPM.Properties.Resources.ErrorSyncPost + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message, "W");
                    Global.DebugOut(RPM.Properties.Resources.ErrorSyncPost + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message);
                    return -1;
                }
                finally {
                    /// освобождение всех ресурсов
                    if (cmd_select != null) cmd_select.Dispose();
                    if (cmd_insert != null) cmd_insert.Dispose();
                }
            }
        }

        private int syncDept(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {                    
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_insert = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_rpl_insert = null;
            int i = 0;
            
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select_ids = null;
            string id_list = "";
            
            try
            {
                cmd_select_ids = new FirebirdSql.Data.FirebirdClient.FbCommand(
                    @"
    select first 100 rpl_iu_id 
      from rpl_iu_person 
     where rpl_iu_table = 4 
       and rpl_iu_f" + filialCode_dest + @" = 0 
   order by 1 asc ", fbcon);
                FirebirdSql.Data.FirebirdClient.FbDataReader reader_ids = cmd_select_ids.ExecuteReader();
                /// выборка сгенерированных первичных ключей для последующего формирования условия where
                /// чтобы исключить из запроса уже обработанные
                try
                {
                    while (reader_ids.Read())
                    {
                        if (id_list == "") id_list = reader_ids.GetString(0); else id_list = id_list + ", " + reader_ids.GetString(0);
                    }
                }
                finally {
                    reader_ids.Close();
                    reader_ids.Dispose();
                    if(cmd_select_ids != null) cmd_select_ids.Dispose();
                }
            }
            catch (Exception e)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncDept + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + e.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncDept + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                if(cmd_select_ids != null) cmd_select_ids.Dispose();
                return -1;
            }

            if (id_list == "") return 0;
            else
            {
                try
                {
                    cmd_select = new FirebirdSql.Data.FirebirdClient.FbCommand(@" select DEPT_ID, FIRM_ID, DEPT_NAME, DEPT_NOTE, DIVISION_ID  from dept  where dept_id in ( " + id_list + @" ) -- order by dept_id asc", fbcon);
                    FirebirdSql.Data.FirebirdClient.FbDataReader reader = cmd_select.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            cmd_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure repl_set_dept(@IN_DEPT_ID, @IN_FIRM_ID, @IN_DEPT_NAME, @IN_DEPT_NOTE, @IN_DIVISION_ID)", fbcon_dest);
                            /// вставка зависимой строки
                            cmd_insert.Parameters.AddWithValue("IN_DEPT_ID", reader.GetValue(0));
                            cmd_insert.Parameters.AddWithValue("IN_FIRM_ID", reader.GetValue(1));
                            cmd_insert.Parameters.AddWithValue("IN_DEPT_NAME", reader.GetValue(2));
                            cmd_insert.Parameters.AddWithValue("IN_DEPT_NOTE", reader.GetValue(3));
                            cmd_insert.Parameters.AddWithValue("IN_DIVISION_ID", reader.GetValue(4));
                            cmd_insert.ExecuteNonQuery();

                            try
                            {
                                cmd_rpl_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure set_repl_ins_upd_person(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_TABLE_NAME", "DEPT");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FIELD_NAME", "DEPT_ID");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ACTION", 1);
                                Global.DebugOut("set_repl_ins_upd_person (DEPT) - " + reader.GetString(0) + " - " + filialCode_dest);
                                cmd_rpl_insert.ExecuteNonQuery();
                                cmd_rpl_insert.Dispose();
                            }
                            catch (Exception e) {
                                ToLog(RPM.Properties.Resources.ErrorSyncDept + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message, "W");
                                Global.DebugOut(RPM.Properties.Resources.ErrorSyncDept + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                                return -1;
                            }
                            i++;
                            cmd_insert.Dispose();
                        }

                        return i;
                    }
                    finally {
                        reader.Close();
                        reader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ToLog(RPM.Properties.Resources.ErrorSyncDept + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message, "W");
                    Global.DebugOut(RPM.Properties.Resources.ErrorSyncDept + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message);
                    return -1;
                }
                finally {
                    /// освобождение всех ресурсов
                    if (cmd_select != null) cmd_select.Dispose();
                    if (cmd_insert != null) cmd_insert.Dispose();
                }
            }
        }

        private int syncDivision(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {                    
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_insert = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_rpl_insert = null;
            int i = 0;
            
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select_ids = null;
            string id_list = "";
            
            try
            {
                cmd_select_ids = new FirebirdSql.Data.FirebirdClient.FbCommand(
                    @"
    select first 100 rpl_iu_id 
      from rpl_iu_person 
     where rpl_iu_table = 3 
       and rpl_iu_f" + filialCode_dest + @" = 0 
   order by 1 asc ", fbcon);
                FirebirdSql.Data.FirebirdClient.FbDataReader reader_ids = cmd_select_ids.ExecuteReader();
                /// выборка сгенерированных первичных ключей для последующего формирования условия where
                /// чтобы исключить из запроса уже обработанные
                try
                {
                    while (reader_ids.Read())
                    {
                        if (id_list == "") id_list = reader_ids.GetString(0); else id_list = id_list + ", " + reader_ids.GetString(0);
                    }
                }
                finally {
                    reader_ids.Close();
                    reader_ids.Dispose();
                    if(cmd_select_ids != null) cmd_select_ids.Dispose();
                }
            }
            catch (Exception e)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncDivision + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + e.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncDivision + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                if(cmd_select_ids != null) cmd_select_ids.Dispose();
                return -1;
            }

            if (id_list == "") return 0;
            else
            {
                try
                {
                    cmd_select = new FirebirdSql.Data.FirebirdClient.FbCommand(@" select DIVISION_ID,  FIRM_ID,  DIVISION_NAME,  DIVISION_NOTE  from division  where division_id in ( " + id_list + @" ) -- order by division_id asc", fbcon);
                    FirebirdSql.Data.FirebirdClient.FbDataReader reader = cmd_select.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            cmd_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure repl_set_division(@IN_DIVISION_ID, @IN_FIRM_ID, @IN_DIVISION_NAME, @IN_DIVISION_NOTE)", fbcon_dest);
                            /// вставка зависимой строки
                            cmd_insert.Parameters.AddWithValue("IN_DIVISION_ID", reader.GetValue(0));
                            cmd_insert.Parameters.AddWithValue("IN_FIRM_ID", reader.GetValue(1));
                            cmd_insert.Parameters.AddWithValue("IN_DIVISION_NAME", reader.GetValue(2));
                            cmd_insert.Parameters.AddWithValue("IN_DIVISION_NOTE", reader.GetValue(3));
                            cmd_insert.ExecuteNonQuery();

                            try
                            {
                                cmd_rpl_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure set_repl_ins_upd_person(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_TABLE_NAME", "DIVISION");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FIELD_NAME", "DIVISION_ID");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ACTION", 1);
                                Global.DebugOut("set_repl_ins_upd_person (DIVISION) - " + reader.GetString(0) + " - " + filialCode_dest);
                                cmd_rpl_insert.ExecuteNonQuery();
                                cmd_rpl_insert.Dispose();
                            }
                            catch (Exception e) {
                                ToLog(RPM.Properties.Resources.ErrorSyncDivision + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message, "W");
                                Global.DebugOut(RPM.Properties.Resources.ErrorSyncDivision + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                                return -1;
                            }
                            i++;
                            cmd_insert.Dispose();
                        }

                        return i;
                    }
                    finally {
                        reader.Close();
                        reader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ToLog(RPM.Properties.Resources.ErrorSyncDivision + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message, "W");
                    Global.DebugOut(RPM.Properties.Resources.ErrorSyncDivision + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message);
                    return -1;
                }
                finally {
                    /// освобождение всех ресурсов
                    if (cmd_select != null) cmd_select.Dispose();
                    if (cmd_insert != null) cmd_insert.Dispose();
                }
            }
        }

        private int syncFirm(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {                    
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_insert = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_rpl_insert = null;
            int i = 0;
            
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select_ids = null;
            string id_list = "";
            try
            {
                cmd_select_ids = new FirebirdSql.Data.FirebirdClient.FbCommand(
                    @"
    select first 100 rpl_iu_id 
      from rpl_iu_person 
     where rpl_iu_table = 2 
       and rpl_iu_f" + filialCode_dest + @" = 0 
   order by 1 asc ", fbcon);
                FirebirdSql.Data.FirebirdClient.FbDataReader reader_ids = cmd_select_ids.ExecuteReader();
                /// выборка сгенерированных первичных ключей для последующего формирования условия where
                /// чтобы исключить из запроса уже обработанные
                try
                {
                    while (reader_ids.Read())
                    {
                        if (id_list == "") id_list = reader_ids.GetString(0); else id_list = id_list + ", " + reader_ids.GetString(0);
                    }
                }
                finally {
                    reader_ids.Close();
                    reader_ids.Dispose();
                    if(cmd_select_ids != null) cmd_select_ids.Dispose();
                }
            }
            catch (Exception e)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") ::: " + e.Message, "W");
                Global.DebugOut(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                if(cmd_select_ids != null) cmd_select_ids.Dispose();
                return -1;
            }

            if (id_list == "") return 0;
            else
            {
                try
                {
                    cmd_select = new FirebirdSql.Data.FirebirdClient.FbCommand(@" select FIRM_ID,  FIRM_NAME,  FIRM_NOTE,  REPL_FOR_UPDATE  from firm  where firm_id in ( " + id_list + @" ) -- order by firm_id asc", fbcon);
                    FirebirdSql.Data.FirebirdClient.FbDataReader reader = cmd_select.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            cmd_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure repl_set_firm(@IN_FIRM_ID, @IN_FIRM_NAME, @IN_FIRM_NOTE, @IN_REPL_FOR_UPDATE)", fbcon_dest);
                            /// вставка зависимой строки
                            cmd_insert.Parameters.AddWithValue("IN_FIRM_ID", reader.GetValue(0));
                            cmd_insert.Parameters.AddWithValue("IN_FIRM_NAME", reader.GetValue(1));
                            cmd_insert.Parameters.AddWithValue("IN_FIRM_NOTE", reader.GetValue(2));
                            cmd_insert.Parameters.AddWithValue("IN_REPL_FOR_UPDATE", reader.GetValue(3));
                            cmd_insert.ExecuteNonQuery();

                            try
                            {
                                cmd_rpl_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure set_repl_ins_upd_person(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_TABLE_NAME", "FIRM");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FIELD_NAME", "FIRM_ID");
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ACTION", 1);
                                Global.DebugOut("set_repl_ins_upd_person (FIRM) - " + reader.GetString(0) + " - " + filialCode_dest);
                                cmd_rpl_insert.ExecuteNonQuery();
                                cmd_rpl_insert.Dispose();
                            }
                            catch (Exception e) {
                                ToLog(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message, "W");
                                Global.DebugOut(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message);
                                return -1;
                            }
                            i++;
                            cmd_insert.Dispose();
                        }

                        return i;
                    }
                    finally {
                        reader.Close();
                        reader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ToLog(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message, "W");
                    Global.DebugOut(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message);
                    return -1;
                }
                finally {
                    /// освобождение всех ресурсов
                    if (cmd_select != null) cmd_select.Dispose();
                    if (cmd_insert != null) cmd_insert.Dispose();
                }
            }
        }
        
        private int syncReplDel(FirebirdSql.Data.FirebirdClient.FbConnection fbcon, FirebirdSql.Data.FirebirdClient.FbConnection fbcon_dest, string filialCode, string filialCode_dest)
        {                    
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_select = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_rpl_insert = null;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd_delete = null;
            int i = 0;
            try
            {
                cmd_select = new FirebirdSql.Data.FirebirdClient.FbCommand(@" select first 100 rpl_del.rpl_del_id,         rpl_del.rpl_del_table_name,         rpl_del.rpl_del_field_name    from rpl_del   where rpl_del.rpl_iu_f" + filialCode_dest + @" = 0   order by rpl_del.rpl_del_num asc ", fbcon);
                FirebirdSql.Data.FirebirdClient.FbDataReader reader = cmd_select.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        try{
                            cmd_delete = new FirebirdSql.Data.FirebirdClient.FbCommand(@" delete from " + reader.GetValue(1) + " where " + reader.GetValue(2) + " = @ID", fbcon_dest);
                            cmd_delete.Parameters.AddWithValue("ID", reader.GetValue(0));
                            cmd_delete.ExecuteNonQuery();

                            try
                            {
                                cmd_rpl_insert = new FirebirdSql.Data.FirebirdClient.FbCommand(@"execute procedure set_repl_del(@IN_ID, @IN_TABLE_NAME, @IN_FIELD_NAME, @IN_FILIAL_NUM, @IN_ACTION)", fbcon);
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ID", reader.GetValue(0));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_TABLE_NAME", reader.GetValue(1));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FIELD_NAME", reader.GetValue(2));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_FILIAL_NUM", Convert.ToUInt32(filialCode_dest));
                                cmd_rpl_insert.Parameters.AddWithValue("IN_ACTION", 1);
                                Global.DebugOut("set_repl_del - " + reader.GetValue(1) + " - " + reader.GetValue(2) + " = " + reader.GetString(0) + " - " + filialCode_dest);
                                cmd_rpl_insert.ExecuteNonQuery();
                                cmd_rpl_insert.Dispose();
                            }
                            catch (Exception e) {
                                ToLog(RPM.Properties.Resources.ErrorSyncFirm + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message, "W");
                                return -1;
                            }
                        }
                        catch (Exception e) {
                            ToLog(RPM.Properties.Resources.ErrorSyncReplDel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : : " + e.Message, "W");
                            if (cmd_delete != null) cmd_delete.Dispose();
                            continue;
                            
                        }
                        i++;
                        cmd_delete.Dispose();
                    }

                    return i;
                }
                finally {
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception e)
            {
                ToLog(RPM.Properties.Resources.ErrorSyncReplDel + " (" + fbcon_dest.DataSource + ":" + fbcon_dest.Database + ") : " + e.Message, "E");
                return -1;
            }
            finally {
                /// освобождение всех ресурсов
                if (cmd_select != null) cmd_select.Dispose();
                if (cmd_delete != null) cmd_delete.Dispose();
            }
        }
    }
}
