using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using MBOXServer.Properties;

namespace MBOXServer
{
    public partial class refMic : Form
    {
        /// <summary>
        /// Client id used by RefreshData to filter messages; set it before the dialog is shown.
        /// </summary>
        public string UID = "0";
        const string DEF_MIC_TRACK_FILE_NM = "mictrack_4playing.wav";

        public refMic()
        {
            InitializeComponent();
        }

        /// <summary>
        /// UID is set before ShowDialog because the Shown handler loads the list for that client.
        /// </summary>
        public void EditFormShow(string ID)
        {
            UID = ID;
            ShowDialog();
        }

        /// <summary>
        /// Fills the list from a reader whose column 0 is the id (kept in Tag), column 1 the text
        /// and the rest subitems. The row whose id equals RID is selected. A RID of "0" or ""
        /// selects the first row. Closes the reader.
        /// </summary>
        public void PrintDBDataReader(System.Data.Common.DbDataReader reader, string RID)
        {
            while (reader.Read())
            {
                ListViewItem item = new ListViewItem();

                listView.Items.Add(item);
                item.Tag = reader[0].ToString();
                item.Text = reader[1].ToString();

                for (int i = 2; i < reader.FieldCount; i++)
                {
                    item.SubItems.Add(reader[i].ToString());
                }
                if (item.Tag.ToString() == RID)
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }
            if ((listView.Items.Count > 0) & ((RID == "0") || (RID == "")))
            {
                listView.Items[0].Selected = true;
                listView.Items[0].Focused = true;
            }
            reader.Close();
            listView.Focus();
        }

        private void bbClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void refMic_FormClosing(object sender, FormClosingEventArgs e)
        {
            Global.SaveFormSize(this);
            Global.SaveListViewSize(this, listView);
        }

        /// <summary>
        /// Sizes are restored before loading; "0" selects the first row.
        /// </summary>
        private void refMic_Shown(object sender, EventArgs e)
        {
            Global.LoadFormSize(this);
            Global.LoadListViewSize(this, listView);

            RefreshData("0");
        }

        /// <summary>
        /// Reloads this client's messages in id order. On a query error it reports the message and
        /// closes the dialog.
        /// </summary>
        private void RefreshData(string RID)
        {
            if (listView.Items.Count > 0) listView.Items.Clear();

            try
            {
                FbCommand cmd = new FbCommand(" select mic_mes_id, mic_mes_nm, mic_mes_repeat " +
                                                " from mic_mes where clients_id = @clients_id" +
                                                " order by mic_mes_id asc ", MainForm.fbcon);
                cmd.Parameters.AddWithValue("@clients_id", UID);
                PrintDBDataReader(cmd.ExecuteReader(), RID);

            }
            catch (Exception e)
            {
                MessageBox.Show(Resources.Error + ": \n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        private void bbRefresh_Click(object sender, EventArgs e)
        {
            // The selected row's id is passed on so the same row is selected again after the
            // reload.
            if (listView.SelectedItems.Count > 0)
            {
                RefreshData(listView.SelectedItems[0].Tag.ToString());
            }
            listView.Focus();

        }

        private void bbDelete_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count > 0)
            {
                // запрос на разрешение
                if (MessageBox.Show(Resources.QuestionDeleteRecord, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    FbCommand cmd = null;
                    int rt = 0;
                    try
                    {
                        cmd = new FbCommand("delete from mic_mes where mic_mes_id = @mic_mes_id", MainForm.fbcon);
                        cmd.Parameters.Add("mic_mes_id", FbDbType.BigInt).Value = Convert.ToInt64(listView.SelectedItems[0].Tag);
                        cmd.ExecuteNonQuery();
                        RefreshData(listView.SelectedItems[0].Tag.ToString());
                    }
                    finally
                    {
                        cmd.Dispose();
                    }
                }
            }
            listView.Focus();
        }

        private void bbPlay_Click(object sender, EventArgs e)
        {
            string _trackNm = "";
            // Plays only on an open connection and a selected row. A list double-click runs this
            // as well.
            if (MainForm.fbcon.State == ConnectionState.Open)
            {
                if (listView.SelectedItems.Count > 0)
                {
                    if (getMicTrack(Convert.ToInt64(listView.SelectedItems[0].Tag), ref _trackNm))
                    {
                        MBOXPlayer f = new MBOXPlayer();
                        f.EditFormShow(listView.SelectedItems[0].Tag.ToString(), listView.SelectedItems[0].Text, _trackNm);
                    }
                }
            }
            listView.Focus();
        }

        /// <summary>
        /// Writes column 2 (mic_mes_track) of the given message to a fixed file in the startup
        /// folder and returns its path in _nm. Each call replaces the file. Returns false when no
        /// row matches or on error, and then _nm is not changed.
        /// </summary>
        public bool getMicTrack(long _id, ref string _nm)
        {
            string fname = "";
            FbCommand cmd = null;

            try
            {
                cmd = new FbCommand("select mic_mes_id, mic_mes_nm, mic_mes_track " +
                                                        "from mic_mes where mic_mes_id = " + _id.ToString(), MainForm.fbcon);
                FbDataReader reader = cmd.ExecuteReader();
                try
                {
                    if (reader.Read())
                    {
                        byte[] data = (byte[])reader.GetValue(2);

                        FileStream fstream = File.Create(System.Windows.Forms.Application.StartupPath + "\\" + DEF_MIC_TRACK_FILE_NM);
                        BinaryWriter writer = new BinaryWriter(fstream);
                        writer.Write(data);
                        writer.Close();

                        _nm = System.Windows.Forms.Application.StartupPath + "\\" + DEF_MIC_TRACK_FILE_NM;
                        return true;
                    }
                    return false;
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Resources.Error + ": \n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
        }
    }
}
