/*
 * Shows a modal dialog that adds or edits one key row in the vpiu_keys table through the shared
 * Firebird connection fMainForm.fbcon. AddFormShow or EditFormShow sets ACTION and the ids, then
 * blocks in ShowDialog. The Shown handler resets the three combos and, for Edit, loads the stored
 * row over those defaults. OK runs SaveData, which validates the driver code and rejects a key
 * number already used on the same console. It then inserts or updates, and closes the dialog only
 * when a row was written.
 */
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace ELDEVO
{
    public partial class edrefVPIU_KEYS : Form
    {

        /// <summary>
        /// Key row id. It stays "0" until an insert succeeds; in Edit mode it holds the id of the
        /// row being edited.
        /// </summary>
        public string UID = "0";
        /// <summary>
        /// Parent console id. Only AddFormShow sets it, and only the Add duplicate check and the
        /// insert read it.
        /// </summary>
        public string VPIUID = "0";
        /// <summary>
        /// Chooses the branch taken in both the Shown handler and SaveData. Any value other than
        /// "Add" or "Edit" makes the form neither load nor save.
        /// </summary>
        public string ACTION = "";

        public edrefVPIU_KEYS()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Blocks until the dialog closes, then returns the new row id. It returns "0" when the
        /// dialog is closed without a successful insert, for example by Cancel.
        /// </summary>
        public string AddFormShow(string ID)
        {
            this.Text = Properties.Resources.Adding;
            VPIUID = ID;
            UID = "0";
            ACTION = "Add";
            ShowDialog();

            return UID;
        }

        /// <summary>
        /// VPIUID is left as it was, because the Edit path finds the console through the row's own
        /// id.
        /// </summary>
        public void EditFormShow(string ID)
        {
            this.Text = Properties.Resources.Editing;
            UID = ID;
            ACTION = "Edit";
            ShowDialog();
        }


        private void bbOK_Click(object sender, EventArgs e)
        {
            // SaveData closes the form only after a successful write. On a validation, duplicate
            // or database error the dialog stays open so the user can correct the input.
            SaveData();
        }
        private void bbCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, which by itself ends the
            // modal dialog.
            Close();
        }

        /// <summary>
        /// The defaults must be set before the Edit load, so that loaded values overwrite them
        /// rather than the reverse.
        /// </summary>
        private void edrefVPIU_KEYS_Shown(object sender, EventArgs e)
        {
            // Установить начальные данные формы
            cbKeyNum.SelectedIndex = 0;
            cbKeySec.SelectedIndex = 0;
            cbKeyScrCode.SelectedIndex = 0;

            // Если операция редактирование - загрузить данные
            if (ACTION == "Edit")
            {
                try
                {
                    // Looks the row up by its primary id, using the connection owned by the main
                    // form.
                    FbCommand cmd = new FbCommand(" select vpiu_keys_id, vpiu_keys_num, vpiu_keys_sec, vpiu_keys_scr_code, vpiu_keys_scr_drv_code from vpiu_keys where vpiu_keys.vpiu_keys_id = @vpiu_keys_id", fMainForm.fbcon);
                    cmd.Parameters.AddWithValue("@vpiu_keys_id", this.UID);
                    // The reader is closed inside PrintDBDataReader, not here.
                    PrintDBDataReader(cmd.ExecuteReader());
                }
                catch (Exception ex)
                {
                    // Closing on a load failure keeps the user from saving index-0 defaults over
                    // the existing row.
                    MessageBox.Show(Properties.Resources.RefEditError + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
            }
        }

        public void PrintDBDataReader(System.Data.Common.DbDataReader reader)
        {
            // Вытаскиваем все строки
            while (reader.Read())
            {
                // Each row read overwrites the controls, so the last row wins. If no row matches,
                // the index-0 defaults set in the Shown handler remain.
                cbKeyNum.Text = reader["vpiu_keys_num"].ToString();
                cbKeySec.Text = reader["vpiu_keys_sec"].ToString();
                cbKeyScrCode.Text = reader["vpiu_keys_scr_code"].ToString();
                tbKeyScrDrvCode.Text = reader["vpiu_keys_scr_drv_code"].ToString();
            }

            // Closes the reader it was handed, so a caller must not read from it afterwards.
            reader.Close();
        }


        private void SaveData()
        {
            FbCommand cmd = null;
            FbCommand cmdcheck = null;
            int ret = 0;
            Int64 newid = 0;

            try
            {
                // Проверить готовность полей
                tbKeyScrDrvCode.Text = tbKeyScrDrvCode.Text.Trim();
                // The text is trimmed first, so " 12AB " is stored as "12AB".
                if (tbKeyScrDrvCode.Text == "")
                {
                    MessageBox.Show(Properties.Resources.IncorrectDriverCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbKeyScrDrvCode.Focus();
                    return;
                }
                // After trimming, the driver code must be exactly 4 characters: "12AB" passes and
                // "12A" is rejected.
                if (tbKeyScrDrvCode.Text.Length != 4)
                {
                    MessageBox.Show(Properties.Resources.IncorrectDriverCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbKeyScrDrvCode.Focus();
                    return;
                }

                // Если добавить то нужен новый ID
                if (ACTION == "Add")
                {
                    // Проверить наличие кнопки на пульте
                    cmdcheck = new FbCommand("select * from vpiu_keys " +
                                                        " where vpiu_keys.vpiu_id = @vpiu_id" +
                                                        "   and vpiu_keys.vpiu_keys_num = @vpiu_keys_num",
                                                                        fMainForm.fbcon);
                    // Any existing row with this console id and key number counts as a conflict.
                    cmdcheck.Parameters.AddWithValue("@vpiu_id", VPIUID);
                    cmdcheck.Parameters.AddWithValue("@vpiu_keys_num", cbKeyNum.Text);
                    try
                    {
                        using (FbDataReader reader = cmdcheck.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                MessageBox.Show(Properties.Resources.VPIUButtonExist, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    finally
                    {
                        // The finally block disposes the check command even when the duplicate
                        // branch returns early.
                        cmdcheck.Dispose();
                    }

                    // Получить новый код
                    if (Global.getNewPKey(fMainForm.fbcon, ref newid))
                    {
                        // Подготовка запроса
                        cmd = new FbCommand("insert into VPIU_KEYS(vpiu_keys_id, vpiu_id, vpiu_keys_num, vpiu_keys_sec, vpiu_keys_scr_code, vpiu_keys_scr_drv_code) " +
                                                                   "               values(@vpiu_keys_id, @vpiu_id, @vpiu_keys_num, @vpiu_keys_sec, @vpiu_keys_scr_code, @vpiu_keys_scr_drv_code)", fMainForm.fbcon);
                        // newid is filled by Global.getNewPKey through its ref parameter. If that
                        // call returns false, nothing is inserted and the form stays open with no
                        // message from this method.
                        cmd.Parameters.Add("@vpiu_keys_id", FbDbType.BigInt).Value = newid;
                        cmd.Parameters.Add("@vpiu_id", FbDbType.BigInt).Value = Convert.ToInt64(VPIUID);
                        // Convert.ToInt16 throws on text that is not a number in the Int16 range.
                        // The outer catch then shows SaveError and nothing is written.
                        cmd.Parameters.Add("@vpiu_keys_num", FbDbType.Integer).Value = Convert.ToInt16(cbKeyNum.Text);
                        cmd.Parameters.Add("@vpiu_keys_sec", FbDbType.Integer).Value = Convert.ToInt16(cbKeySec.Text);
                        cmd.Parameters.Add("@vpiu_keys_scr_code", FbDbType.Integer).Value = Convert.ToInt16(cbKeyScrCode.Text);
                        cmd.Parameters.Add("@vpiu_keys_scr_drv_code", FbDbType.Text).Value = tbKeyScrDrvCode.Text;

                        // Запрос на вставку
                        ret = cmd.ExecuteNonQuery();
                        // A count of 0 means the insert wrote no row, so UID stays "0" and the
                        // form stays open.
                        if (ret == 0)
                        {
                            MessageBox.Show(Properties.Resources.SaveError2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Вернуть ид записи
                        UID = newid.ToString();
                        // UID is set before Close, so AddFormShow returns the new id.
                        this.Close();
                    }
                }



                // Если редактировать - обновить запись
                if (ACTION == "Edit")
                {
                    // Проверить наличие кнопки на пульте
                    cmdcheck = new FbCommand("select * from vpiu_keys " +
                                                        " where vpiu_keys.vpiu_keys_id <> @vpiu_keys_id" +
                                                        "   and vpiu_keys.vpiu_id = (select k.vpiu_id from vpiu_keys k where k.vpiu_keys_id = @own_keys_id)" +
                                                        "   and vpiu_keys.vpiu_keys_num = @vpiu_keys_num",
                                                                        fMainForm.fbcon);
                    // The record's own id is excluded so that keeping its current number is not a
                    // conflict. This check is limited to the record's own console.
                    cmdcheck.Parameters.AddWithValue("@vpiu_keys_id", UID);
                    // The same id is bound under two names: one excludes the row itself, the other
                    // finds its console in the subquery.
                    cmdcheck.Parameters.AddWithValue("@own_keys_id", UID);
                    cmdcheck.Parameters.AddWithValue("@vpiu_keys_num", cbKeyNum.Text);
                    try
                    {
                        using (FbDataReader reader = cmdcheck.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                MessageBox.Show(Properties.Resources.VPIUButtonExist, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    finally
                    {
                        cmdcheck.Dispose();
                    }

                    // Подготовка запроса
                    cmd = new FbCommand("update VPIU_KEYS set vpiu_keys_num = @vpiu_keys_num, vpiu_keys_sec = @vpiu_keys_sec, vpiu_keys_scr_code = @vpiu_keys_scr_code, vpiu_keys_scr_drv_code = @vpiu_keys_scr_drv_code " +
                                                        "where vpiu_keys_id = @vpiu_keys_id", fMainForm.fbcon);
                    // These parameter names omit the @ prefix that the SQL text and the insert
                    // branch use.
                    cmd.Parameters.AddWithValue("vpiu_keys_num", Convert.ToInt16(cbKeyNum.Text));
                    cmd.Parameters.AddWithValue("vpiu_keys_sec", Convert.ToInt16(cbKeySec.Text));
                    cmd.Parameters.AddWithValue("vpiu_keys_scr_code", Convert.ToInt16(cbKeyScrCode.Text));
                    cmd.Parameters.AddWithValue("vpiu_keys_scr_drv_code", tbKeyScrDrvCode.Text);
                    // The string id is bound as given. The update targets only that one row.
                    cmd.Parameters.AddWithValue("vpiu_keys_id", UID);

                    // Запрос на обновление
                    ret = cmd.ExecuteNonQuery();
                    // 0 rows means no row with this id matched the update, so nothing was changed.
                    if (ret == 0)
                    {
                        MessageBox.Show(Properties.Resources.SaveError2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    this.Close();
                }



            }
            catch (Exception ex)
            {
                // Catches parse errors and database errors from both branches. The form stays open
                // after the message.
                MessageBox.Show(Properties.Resources.SaveError + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // cmd is null when neither branch reached its insert or update. The check commands
                // are disposed in their own finally blocks.
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

        }

    }
}
