using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Ввод строки заданной наибольшей длины
    /// </summary>
    public class SelString : Form
    {
        private TextBox tbValue;
        private Button bbOK;
        private Button bbCancel;

        public SelString()
        {
            tbValue = new TextBox();
            bbOK = new Button();
            bbCancel = new Button();
            tbValue.Location = new System.Drawing.Point(12, 12);
            tbValue.Size = new System.Drawing.Size(250, 23);
            bbOK.Location = new System.Drawing.Point(106, 45);
            bbOK.Text = "OK";
            bbOK.DialogResult = DialogResult.OK;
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

        public bool EditFormShow(string _value, ref string _retValue, int _maxLength, string _caption)
        {
            Text = _caption;
            tbValue.MaxLength = _maxLength;
            tbValue.Text = _value;
            if (ShowDialog() != DialogResult.OK) return false;
            _retValue = tbValue.Text;
            return true;
        }
    }
}
