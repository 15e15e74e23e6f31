/*
 * Edits one VPIU_IND record: its name and which EL_OBJECT and ZONE rows point at it through their
 * VPIU_IND_ID column. In Edit mode the Shown handler reads the name and fills four list views, one
 * assigned and one unassigned list each for objects and zones, storing each row's id in the item
 * Tag. The move buttons and double-clicks shift items between paired lists in memory only. Nothing
 * is written until OK, when SaveData renames the record, clears every existing link to UID and
 * then relinks each row left in the two assigned lists. Column widths are restored on Shown and
 * stored on FormClosing through Global.
 */
#region

using System;
using System.Data.Common;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

#endregion

namespace ELDEVO {
    public partial class edrefVPIU_IND : Form {
        /// <summary>
        /// UID is the record id kept as a string and bound straight into every query; ACTION is
        /// compared against "Add" and "Edit" by the Shown handler and SaveData, so any other value
        /// makes both skip all database work.
        /// </summary>
        public string UID = "0", ACTION = "";
        
        public edrefVPIU_IND() {
            InitializeComponent();
        }

        /// <summary>
        /// ShowDialog blocks until the form closes, so the returned value is whatever UID holds at
        /// that point.
        /// </summary>
        public string AddFormShow() {
            Text = Properties.Resources.Adding;
            UID = "0";
            ACTION = "Add";
            ShowDialog();
            return UID;
        }

        /// <summary>
        /// UID and ACTION must be set before ShowDialog, because the Shown handler reads both as
        /// soon as the dialog appears.
        /// </summary>
        public void EditFormShow(string ID) {
            Text = Properties.Resources.Editing;
            UID = ID;
            ACTION = "Edit";
            ShowDialog();
        }

        private void bbCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private FbDataReader ExecuteReaderWithUID(string sql) {
            var cmd = new FbCommand(sql, fMainForm.fbcon);
            cmd.Parameters.AddWithValue("VPIU_IND_ID", UID);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Column widths are loaded before any rows are added, and this happens in both modes; only
        /// Edit mode goes on to query the database.
        /// </summary>
        private void edrefVPIU_IND_Shown(object sender, EventArgs e) {
            Global.LoadListViewSize(this, listViewSelElObj);
            Global.LoadListViewSize(this, listViewUnSelElObj);
            Global.LoadListViewSize(this, listViewSelZone);
            Global.LoadListViewSize(this, listViewUnSelZone);
            if (ACTION == "Edit") {
                try {
                    // The four list loads run one after another on the same connection, and each
                    // reader is closed inside its Print method before the next one is opened.
                    PrintDBDataReader(
                        ExecuteReaderWithUID(
                                " select VPIU_IND_ID, VPIU_IND_NM from " +
                                " VPIU_IND where VPIU_IND_ID = @VPIU_IND_ID"
                            )
                    );

                    // Assigned objects are rows whose VPIU_IND_ID equals UID and whose delete flag
                    // is null. The string concatenations yield null when any part is null, which
                    // ToString later turns into an empty cell.
                    PrintDBDataReaderSelListElObj(
                        ExecuteReaderWithUID(
                                " select el_object.el_object_id, " +
                                "        el_object.el_object_name, " +
                                "        object_type.object_type_name, " +
                                "        object_subtype.object_subtype_name, " +
                                "       (vpiu.vpiu_nm || ' (' ||  vpiu_ind.vpiu_ind_nm || ')') as vpiu_name, " +
                                "       (el_object.equipment_code || ':' || el_object.el_object_tcp_code) as equ_code, " +
                                "       (select OUT_ADDRESS from get_address_from_equcode(el_object.equipment_code)) as EQU_ADDR "+
                                "   from el_object " +
                                "   LEFT JOIN object_type ON object_type.object_type_id = el_object.object_type_id " +
                                "   LEFT JOIN object_subtype ON (object_subtype.object_subtype_id = el_object.object_subtype_id) "+
                                "   LEFT JOIN vpiu_ind ON (vpiu_ind.vpiu_ind_id = el_object.vpiu_ind_id) " +
                                "   LEFT JOIN vpiu ON (vpiu.vpiu_id = vpiu_ind.vpiu_id) " +
                                " where el_object.el_object_del_fl is null and " +
                                "       el_object.vpiu_ind_id = @VPIU_IND_ID" + 
                                " order by el_object.equipment_code, EQU_ADDR asc "), "0"
                    );

                    // The unqualified vpiu_ind_id in the NOT EXISTS subquery belongs to the inner
                    // alias elobj, so this lists every live object not already linked to UID,
                    // including those linked to some other record. Moving one of those to the
                    // assigned list and saving relinks it to UID.
                    PrintDBDataReaderUnSelListElObj(
                        ExecuteReaderWithUID(
                                " select el_object.el_object_id, el_object.el_object_name, " +
                                "        object_type.object_type_name, " +
                                "        object_subtype.object_subtype_name, " +
                                "       (vpiu.vpiu_nm || ' (' ||  vpiu_ind.vpiu_ind_nm || ')') as vpiu_name, " +
                                "       (el_object.equipment_code || ':' || el_object.el_object_tcp_code) as equ_code, " +
                                "       (select OUT_ADDRESS from get_address_from_equcode(el_object.equipment_code)) as EQU_ADDR "+
                                "   from el_object " +
                                "   LEFT JOIN object_type ON object_type.object_type_id = el_object.object_type_id " +
                                "   LEFT JOIN object_subtype ON (object_subtype.object_subtype_id = el_object.object_subtype_id) "+
                                "   LEFT JOIN vpiu_ind ON (vpiu_ind.vpiu_ind_id = el_object.vpiu_ind_id) " +
                                "   LEFT JOIN vpiu ON (vpiu.vpiu_id = vpiu_ind.vpiu_id) " +
                                "   where not exists(select elobj.el_object_id from el_object elobj " +
                                "                    where elobj.el_object_id = el_object.el_object_id and vpiu_ind_id = @VPIU_IND_ID) and " +
                                "        el_object.el_object_del_fl is null" +
                                "   order by el_object.equipment_code, EQU_ADDR asc "), "0"
                    );

                    // Same pattern as the object lists, applied to the ZONE table and its own
                    // delete flag and code columns.
                    PrintDBDataReaderSelListZone(
                        ExecuteReaderWithUID(
                                " select zone.zone_id, " +
                                "        zone.zone_name, " +
                                "        object_type.object_type_name, " +
                                "        object_subtype.object_subtype_name, " +
                                "       (vpiu.vpiu_nm || ' (' ||  vpiu_ind.vpiu_ind_nm || ')') as vpiu_name, " +
                                "       (zone.equipment_code || ':' || zone.zone_tcp_code) as equ_code, " +
                                "       (select OUT_ADDRESS from get_address_from_equcode(zone.equipment_code)) as EQU_ADDR "+
                                "   from zone " +
                                "   LEFT JOIN object_type ON object_type.object_type_id = zone.object_type_id " +
                                "   LEFT JOIN object_subtype ON (object_subtype.object_subtype_id = zone.object_subtype_id) "+
                                "   LEFT JOIN vpiu_ind ON (vpiu_ind.vpiu_ind_id = zone.vpiu_ind_id) " +
                                "   LEFT JOIN vpiu ON (vpiu.vpiu_id = vpiu_ind.vpiu_id) " +
                                " where zone.zone_del_fl is null and " +
                                "       zone.vpiu_ind_id = @VPIU_IND_ID" +
                                " order by zone.equipment_code, EQU_ADDR asc "), "0"
                    );

                    PrintDBDataReaderUnSelListZone(
                        ExecuteReaderWithUID(
                                " select zone.zone_id, zone.zone_name, " +
                                "        object_type.object_type_name, " +
                                "        object_subtype.object_subtype_name, " +
                                "       (vpiu.vpiu_nm || ' (' ||  vpiu_ind.vpiu_ind_nm || ')') as vpiu_name, " +
                                "       (zone.equipment_code || ':' || zone.zone_tcp_code) as equ_code, " +
                                "       (select OUT_ADDRESS from get_address_from_equcode(zone.equipment_code)) as EQU_ADDR "+
                                "   from zone " +
                                "   LEFT JOIN object_type ON object_type.object_type_id = zone.object_type_id " +
                                "   LEFT JOIN object_subtype ON (object_subtype.object_subtype_id = zone.object_subtype_id) "+
                                "   LEFT JOIN vpiu_ind ON (vpiu_ind.vpiu_ind_id = zone.vpiu_ind_id) " +
                                "   LEFT JOIN vpiu ON (vpiu.vpiu_id = vpiu_ind.vpiu_id) " +
                                "   where not exists(select zn.zone_id from zone zn " +
                                "                    where zn.zone_id = zone.zone_id and vpiu_ind_id = @VPIU_IND_ID) and " +
                                "        zone.zone_del_fl is null" +
                                "   order by zone.equipment_code, EQU_ADDR asc "), "0"
                    );
                    // Each Print method focuses its own list, so without this line the last loaded
                    // list would keep focus instead of the name box.
                    tbNM.Focus();
                }
                catch (Exception ex) {
                    // Any failure in the name or list loads shows the message and closes the
                    // dialog, so the form is never left half filled for editing.
                    MessageBox.Show(Properties.Resources.RefEditError + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }
            }
        }

        /// <summary>
        /// Reads every row, so if several match, the name from the last one remains; with no rows
        /// tbNM keeps its current text.
        /// </summary>
        public void PrintDBDataReader(DbDataReader reader) {
            while (reader.Read()) {
                tbNM.Text = reader["VPIU_IND_NM"].ToString();
            }

            reader.Close();
        }

        /// <summary>
        /// Column 0 becomes the Tag, which SaveData later uses as the row id, and column 1 becomes
        /// the item text. The remaining five columns become subitems, but the list has only five
        /// headers, so the EQU_ADDR value is carried in the last subitem without being shown. The
        /// item is added to the list before its fields are set, which works because it is the same
        /// object.
        /// </summary>
        public void PrintDBDataReaderSelListElObj(DbDataReader reader, string RID) {
            while (reader.Read()) {
                var item = new ListViewItem();
                listViewSelElObj.Items.Add(item);
                item.Tag = reader[0].ToString();
                item.Text = reader[1].ToString();

                for (var i = 2; i < reader.FieldCount; i++) {
                    item.SubItems.Add(reader[i].ToString());
                }

                // Selects a row whose id equals RID. With the "0" every caller passes, this only
                // matches a row whose id is literally "0".
                if (item.Tag.ToString() == RID) {
                    item.Selected = true;
                    item.Focused = true;
                }
            }

            // When RID is "0" or empty and rows exist, the first row is selected and focused; for
            // example three loaded rows leave row 0 highlighted. An empty list is left alone, so
            // Items[0] is never read without a row.
            if ((listViewSelElObj.Items.Count > 0) && ((RID == "0") || (RID == ""))) {
                listViewSelElObj.Items[0].Selected = true;
                listViewSelElObj.Items[0].Focused = true;
            }

            reader.Close();
            listViewSelElObj.Focus();
        }

        /// <summary>
        /// Identical to the assigned-object loader except for the target list, listViewUnSelElObj.
        /// </summary>
        public void PrintDBDataReaderUnSelListElObj(DbDataReader reader, string RID) {
            while (reader.Read()) {
                var item = new ListViewItem();
                listViewUnSelElObj.Items.Add(item);
                item.Tag = reader[0].ToString();
                item.Text = reader[1].ToString();

                for (var i = 2; i < reader.FieldCount; i++) {
                    item.SubItems.Add(reader[i].ToString());
                }


                if (item.Tag.ToString() == RID) {
                    item.Selected = true;
                    item.Focused = true;
                }
            }

            if ((listViewUnSelElObj.Items.Count > 0) && ((RID == "0") || (RID == ""))) {
                listViewUnSelElObj.Items[0].Selected = true;
                listViewUnSelElObj.Items[0].Focused = true;
            }

            reader.Close();
            listViewUnSelElObj.Focus();
        }

        /// <summary>
        /// Identical logic for the assigned-zone list, listViewSelZone.
        /// </summary>
        public void PrintDBDataReaderSelListZone(DbDataReader reader, string RID) {
            while (reader.Read()) {
                var item = new ListViewItem();
                listViewSelZone.Items.Add(item);
                item.Tag = reader[0].ToString();
                item.Text = reader[1].ToString();

                for (var i = 2; i < reader.FieldCount; i++) {
                    item.SubItems.Add(reader[i].ToString());
                }


                if (item.Tag.ToString() == RID) {
                    item.Selected = true;
                    item.Focused = true;
                }
            }

            if ((listViewSelZone.Items.Count > 0) && ((RID == "0") || (RID == ""))) {
                listViewSelZone.Items[0].Selected = true;
                listViewSelZone.Items[0].Focused = true;
            }

            reader.Close();
            listViewSelZone.Focus();
        }

        /// <summary>
        /// Identical logic for the unassigned-zone list, listViewUnSelZone.
        /// </summary>
        public void PrintDBDataReaderUnSelListZone(DbDataReader reader, string RID) {
            while (reader.Read()) {
                var item = new ListViewItem();
                listViewUnSelZone.Items.Add(item);
                item.Tag = reader[0].ToString();
                item.Text = reader[1].ToString();

                for (var i = 2; i < reader.FieldCount; i++) {
                    item.SubItems.Add(reader[i].ToString());
                }


                if (item.Tag.ToString() == RID) {
                    item.Selected = true;
                    item.Focused = true;
                }
            }

            if ((listViewUnSelZone.Items.Count > 0) && ((RID == "0") || (RID == ""))) {
                listViewUnSelZone.Items[0].Selected = true;
                listViewUnSelZone.Items[0].Focused = true;
            }

            reader.Close();
            listViewUnSelZone.Focus();
        }

        /// <summary>
        /// Runs entirely on the shared connection through separate commands, and the form closes
        /// only if every step succeeds; any early return or exception leaves the dialog open.
        /// </summary>
        private void SaveData() {
            FbCommand cmd_upd = null;
            FbCommand cmd_ins = null;
            FbCommand cmd_upd2 = null;
            var result = 0;
            try {
                if (ACTION == "Add") {
                }

                if (ACTION == "Edit") {
                    cmd_upd = new FbCommand(
                        "update VPIU_IND set " +
                        "VPIU_IND_NM= @VPIU_IND_NM " +
                        "where VPIU_IND_ID = @VPIU_IND_ID",
                        fMainForm.fbcon);

                    cmd_upd.Parameters.AddWithValue("VPIU_IND_NM", tbNM.Text);
                    cmd_upd.Parameters.AddWithValue("VPIU_IND_ID", UID);

                    // A zero row count means no VPIU_IND row has this id, so saving stops before
                    // any object or zone link is touched.
                    result = cmd_upd.ExecuteNonQuery();

                    if (result == 0) {
                        MessageBox.Show(Properties.Resources.SaveError2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Unlinks every object now pointing at UID, including those with the delete
                    // flag set that never appeared in the lists. Only rows still in the assigned
                    // list get relinked below, so any object the user moved out stays unlinked.
                    cmd_ins = new FbCommand(
                        "update EL_OBJECT set " +
                        "VPIU_IND_ID = null " +
                        "where VPIU_IND_ID = @VPIU_IND_ID",
                        fMainForm.fbcon);

                    cmd_ins.Parameters.AddWithValue("VPIU_IND_ID", UID);

                    // This count is not checked, since zero is normal when nothing was linked yet.
                    result = cmd_ins.ExecuteNonQuery();

                    // Each assigned item's Tag holds its EL_OBJECT id. The first row that fails
                    // stops the save, and SaveElObj has already shown the message for it.
                    for (var i = 0; i < listViewSelElObj.Items.Count; i++) {
                        if (!SaveElObj(listViewSelElObj.Items[i].Tag.ToString() )) return;
                    }

                    // Same clear-then-relink step for zones; it runs only after every object row
                    // has been saved.
                    cmd_upd2 = new FbCommand(
                        "update ZONE set " +
                        "VPIU_IND_ID = null " +
                        "where VPIU_IND_ID = @VPIU_IND_ID",
                        fMainForm.fbcon);

                    cmd_upd2.Parameters.AddWithValue("VPIU_IND_ID", UID);

                    result = cmd_upd2.ExecuteNonQuery();

                    for (var i = 0; i < listViewSelZone.Items.Count; i++) {
                        if (!SaveZone(listViewSelZone.Items[i].Tag.ToString())) return;
                    }

                    // Reached only after the rename and every object and zone relink have
                    // succeeded.
                    Close();
                }
            }
            catch (Exception ex) {
                // Exceptions from the name update or either clearing update land here and keep the
                // form open; the finally block disposes whichever commands were actually created.
                MessageBox.Show(Properties.Resources.SaveError + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
              if (cmd_upd != null) cmd_upd.Dispose();
              if (cmd_ins != null) cmd_ins.Dispose();
              if (cmd_upd2 != null) cmd_upd2.Dispose();
            }
        }

        /// <summary>
        /// Links one EL_OBJECT row to UID and returns false after showing its own message, so
        /// SaveData can stop without reporting the error again.
        /// </summary>
        private bool SaveElObj(string ID) {
            FbCommand cmd = null;
            var result = 0;
            try {
                cmd = new FbCommand(
                    "update EL_OBJECT set " +
                    "VPIU_IND_ID= @VPIU_IND_ID " +
                    "where EL_OBJECT_ID = @EL_OBJECT_ID",
                    fMainForm.fbcon);

                cmd.Parameters.AddWithValue("VPIU_IND_ID", UID);
                cmd.Parameters.AddWithValue("EL_OBJECT_ID", ID);
                result = cmd.ExecuteNonQuery();

                // Zero affected rows means no EL_OBJECT row has this id, for example if it was
                // removed after the list was loaded.
                if (result == 0) {
                    MessageBox.Show(Properties.Resources.SaveError4, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (Exception ex) {
                MessageBox.Show(Properties.Resources.SaveError3 + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (cmd != null) cmd.Dispose();
            }
        }

        /// <summary>
        /// Zone counterpart of SaveElObj, with its own message resources for a missing row and for
        /// an exception.
        /// </summary>
        private bool SaveZone(string ID)
        {
            FbCommand cmd = null;
            var result = 0;
            try
            {
                cmd = new FbCommand(
                    "update ZONE set " +
                    "VPIU_IND_ID= @VPIU_IND_ID " +
                    "where ZONE_ID = @ZONE_ID",
                    fMainForm.fbcon);

                cmd.Parameters.AddWithValue("VPIU_IND_ID", UID);
                cmd.Parameters.AddWithValue("ZONE_ID", ID);
                result = cmd.ExecuteNonQuery();

                if (result == 0)
                {
                    MessageBox.Show(Properties.Resources.SaveError5, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.SaveError6 + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
        }

        private void bbOK_Click(object sender, EventArgs e) {
            SaveData();
        }

        /// <summary>
        /// Also wired to double-click on the unassigned object list. The loop always takes
        /// SelectedItems[0] because removing that item shrinks the selected collection. A clone is
        /// added because a ListViewItem cannot belong to two lists at once, and the clone keeps the
        /// Tag id that SaveData reads.
        /// </summary>
        private void bbSelElObj_Click(object sender, EventArgs e) {
            while (listViewUnSelElObj.SelectedItems.Count > 0) {
                listViewSelElObj.Items.Add((ListViewItem)listViewUnSelElObj.SelectedItems[0].Clone());
                listViewUnSelElObj.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// Reverse move, also run by double-clicking the assigned object list; items moved here are
        /// unlinked in the database only when OK is pressed.
        /// </summary>
        private void bbUnSelElObj_Click(object sender, EventArgs e) {
            while (listViewSelElObj.SelectedItems.Count > 0) {
                listViewUnSelElObj.Items.Add((ListViewItem)listViewSelElObj.SelectedItems[0].Clone());
                listViewSelElObj.SelectedItems[0].Remove();
            }
        }


        /// <summary>
        /// Zone version of the assign move, also bound to double-click on the unassigned zone list.
        /// </summary>
        private void bbSelZone_Click(object sender, EventArgs e)
        {
            while (listViewUnSelZone.SelectedItems.Count > 0)
            {
                listViewSelZone.Items.Add((ListViewItem)listViewUnSelZone.SelectedItems[0].Clone());
                listViewUnSelZone.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// Zone version of the unassign move, also bound to double-click on the assigned zone list.
        /// </summary>
        private void bbUnSelZone_Click(object sender, EventArgs e)
        {
            while (listViewSelZone.SelectedItems.Count > 0)
            {
                listViewUnSelZone.Items.Add((ListViewItem)listViewSelZone.SelectedItems[0].Clone());
                listViewSelZone.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// Runs on every close path, whether Cancel, a successful save or a load error, so column
        /// widths are stored even when nothing was saved.
        /// </summary>
        private void edrefVPIU_IND_FormClosing(object sender, FormClosingEventArgs e) {
            Global.SaveListViewSize(this, listViewSelElObj);
            Global.SaveListViewSize(this, listViewUnSelElObj);
            Global.SaveListViewSize(this, listViewSelZone);
            Global.SaveListViewSize(this, listViewUnSelZone);
        }
    }
}
