using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Ввод целого числа
    /// </summary>
    public class selInt : Form
    {
        private TextBox tbValue;
        private Button bbOK;
        private Button bbCancel;
        private ErrorProvider errMain;
        private System.ComponentModel.IContainer components = null;

        public selInt()
        {
            components = new System.ComponentModel.Container();
            tbValue = new TextBox();
            bbOK = new Button();
            bbCancel = new Button();
            errMain = new ErrorProvider(components);
            tbValue.Location = new System.Drawing.Point(12, 12);
            tbValue.Size = new System.Drawing.Size(250, 23);
            bbOK.Location = new System.Drawing.Point(106, 45);
            bbOK.Text = "OK";
            bbOK.Click += new EventHandler(bbOK_Click);
            bbCancel.Location = new System.Drawing.Point(187, 45);
            bbCancel.Text = "Отмена";
            bbCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new System.Drawing.Size(280, 80);
            Controls.AddRange(new Control[] { tbValue, bbOK, bbCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = bbOK;
            CancelButton = bbCancel;
        }

        public bool EditFormShow(string _value, ref string _retValue, string _caption)
        {
            Text = _caption;
            tbValue.Text = _value;
            if (ShowDialog() != DialogResult.OK) return false;
            _retValue = tbValue.Text.Trim();
            return true;
        }

        private void bbOK_Click(object sender, EventArgs e)
        {
            try
            {
                Convert.ToInt32(tbValue.Text.Trim());
            }
            catch
            {
                errMain.SetError(tbValue, Properties.Resources.ValueIncorrect);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
    }
}
