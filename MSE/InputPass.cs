using System;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace MSE
{
    /// <summary>
    /// Запрос пароля пользователя системы. Пароль сверяется с таблицей system_users открытой БД.
    /// </summary>
    public class InputPass : Form
    {
        private Label labelPass;
        private MaskedTextBox txtPass;
        private Button buttonOK;
        private Button buttonCancel;

        public InputPass()
        {
            InitializeComponent();
        }

        /// <summary>
        /// true - введён пароль одного из пользователей системы; в passAndComment возвращается введённый пароль.
        /// </summary>
        public bool FormShow(ref string passAndComment, FbConnection con)
        {
            if (ShowDialog() != DialogResult.OK || txtPass.Text == "") return false;
            try
            {
                FbCommand fbCom = new FbCommand("select count(*) from system_users where system_users_pass = @pass", con);
                fbCom.Parameters.AddWithValue("@pass", txtPass.Text);
                int count = Convert.ToInt32(fbCom.ExecuteScalar());
                fbCom.Dispose();
                if (count == 0) return false;
            }
            catch
            {
                return false;
            }
            passAndComment = txtPass.Text;
            return true;
        }

        private void InitializeComponent()
        {
            this.labelPass = new Label();
            this.txtPass = new MaskedTextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelPass.AutoSize = true;
            this.labelPass.Location = new Point(12, 15);
            this.labelPass.Text = "Пароль";
            this.txtPass.Location = new Point(70, 12);
            this.txtPass.Size = new Size(180, 20);
            this.txtPass.UseSystemPasswordChar = true;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(94, 45);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(175, 45);
            this.buttonCancel.Text = "Отмена";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(262, 80);
            this.Controls.Add(this.labelPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Введите пароль";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
