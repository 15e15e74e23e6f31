using System;
using System.ComponentModel;
using System.Windows.Forms;
using MBOXServer.Properties;

namespace MBOXServer
{
    public partial class Param : Form
    {
        /// <summary>
        /// Stored values or the given defaults fill the fields. The password is never read back
        /// into its field.
        /// </summary>
        public Param()
        {
            InitializeComponent();

            // Both buttons close the dialog with their result, so the caller can test for OK;
            // bOK_Click runs first.
            bOK.DialogResult = DialogResult.OK;
            bCancel.DialogResult = DialogResult.Cancel;

            txtDBUser.Text = Global.ReadFromReg("dbUser", "SYSDBA", "");
            txtDBPath.Text = Global.ReadFromReg("dbPath", "c:\\Program files\\taltelix\\MBOX.fdb", "");
            cbLang.Text = Global.ReadFromReg("Lang", "ru-RU", "");
            cbMicCh.Text = Global.ReadFromReg("MicCh", "0", "");
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // An empty password field leaves the stored password unchanged.
            if (txtDBPass.Text.Length > 0)
                Global.WritePassToReg(txtDBPass.Text, MainForm.get_APP_TYPE());

            Global.WriteToReg("dbUser", txtDBUser.Text , "");
            Global.WriteToReg("dbPath", txtDBPath.Text, "");
            Global.WriteToReg("Lang", cbLang.Text, "");
            Global.WriteToReg("MicCh", cbMicCh.Text, "");
        }

        private void tbIPPort_Validating(object sender, CancelEventArgs e)
        {

        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            // The path changes only when the user confirms a file.
            if (openFileDialogDB.ShowDialog() == DialogResult.OK)
            {
                txtDBPath.Text = openFileDialogDB.FileName;
            }
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {
        }
    }
}
