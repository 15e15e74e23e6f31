using System;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using MBOXServer.Properties;

namespace MBOXServer
{
    /// <summary>
    /// Adds or edits one CLIENTS row (name and IP address). Both calls return the saved client's
    /// id, or "0" when nothing was saved.
    /// </summary>
    public class edClients : Form
    {
        public string UID = "0";
        private string RET = "0";
        private string ACTION = "";
        private TextBox tbName = new TextBox();
        private TextBox tbIP = new TextBox();

        public edClients()
        {
            Label l1 = new Label();
            l1.Text = "Наименование";
            l1.SetBounds(8, 12, 100, 17);
            tbName.SetBounds(110, 9, 200, 20);
            Label l2 = new Label();
            l2.Text = "IP-адрес";
            l2.SetBounds(8, 40, 100, 17);
            tbIP.SetBounds(110, 37, 120, 20);
            Button bbOK = new Button();
            bbOK.Text = "OK";
            bbOK.SetBounds(154, 70, 75, 26);
            bbOK.Click += new EventHandler(bbOK_Click);
            Button bbCancel = new Button();
            bbCancel.Text = "Отмена";
            bbCancel.DialogResult = DialogResult.Cancel;
            bbCancel.SetBounds(235, 70, 75, 26);
            Controls.AddRange(new Control[] { l1, tbName, l2, tbIP, bbOK, bbCancel });
            AcceptButton = bbOK;
            CancelButton = bbCancel;
            ClientSize = new Size(320, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string AddFormShow()
        {
            Text = "Добавление клиента";
            ACTION = "Add";
            UID = "0";
            ShowDialog();
            return RET;
        }

        public string EditFormShow(string id)
        {
            Text = "Изменение клиента";
            ACTION = "Edit";
            UID = id;
            FbCommand cmd = new FbCommand("select clients_nm, clients_ip from clients where clients_id = @clients_id", MainForm.fbcon);
            try
            {
                cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = Convert.ToInt64(UID);
                using (FbDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        tbName.Text = r[0].ToString();
                        tbIP.Text = r[1].ToString();
                    }
                }
            }
            finally
            {
                cmd.Dispose();
            }
            ShowDialog();
            return RET;
        }

        private void bbOK_Click(object sender, EventArgs e)
        {
            Int64 _id = 0;
            FbCommand cmd = null;
            try
            {
                if (ACTION == "Add")
                {
                    if (!Global.getNewPKey(MainForm.fbcon, ref _id)) return;
                    cmd = new FbCommand("insert into clients(clients_id, clients_nm, clients_ip) values(@clients_id, @clients_nm, @clients_ip)", MainForm.fbcon);
                }
                else
                {
                    _id = Convert.ToInt64(UID);
                    cmd = new FbCommand("update clients set clients_nm = @clients_nm, clients_ip = @clients_ip where clients_id = @clients_id", MainForm.fbcon);
                }
                cmd.Parameters.Add("@clients_id", FbDbType.BigInt).Value = _id;
                cmd.Parameters.Add("@clients_nm", FbDbType.VarChar).Value = tbName.Text.Trim();
                cmd.Parameters.Add("@clients_ip", FbDbType.VarChar).Value = tbIP.Text.Trim();
                cmd.ExecuteNonQuery();
                UID = RET = _id.ToString();
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.Error + ": \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
        }
    }
}
