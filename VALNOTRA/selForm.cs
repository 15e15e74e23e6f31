using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Общая рамка диалогов выбора значения: поле значения, под ним OK и Отмена
    /// </summary>
    public class selForm : Form
    {
        protected Button bbOK = new Button();
        protected Button bbCancel = new Button();

        protected void placeValue(Control _value, int _height)
        {
            _value.Location = new System.Drawing.Point(12, 12);
            _value.Size = new System.Drawing.Size(250, _height);
            bbOK.Location = new System.Drawing.Point(106, _height + 22);
            bbOK.Text = "OK";
            bbOK.DialogResult = DialogResult.OK;
            bbCancel.Location = new System.Drawing.Point(187, _height + 22);
            bbCancel.Text = "Отмена";
            bbCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new System.Drawing.Size(280, _height + 57);
            Controls.AddRange(new Control[] { _value, bbOK, bbCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = bbOK;
            CancelButton = bbCancel;
        }
    }
}
