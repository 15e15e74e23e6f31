using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Выбор времени суток (RefType "TIME")
    /// </summary>
    public class selDateTime : Form
    {
        private DateTimePicker dtpValue;
        private Button bbOK;
        private Button bbCancel;

        public selDateTime()
        {
            dtpValue = new DateTimePicker();
            bbOK = new Button();
            bbCancel = new Button();
            dtpValue.Location = new System.Drawing.Point(12, 12);
            dtpValue.Size = new System.Drawing.Size(250, 23);
            dtpValue.Format = DateTimePickerFormat.Custom;
            dtpValue.CustomFormat = "HH:mm";
            dtpValue.ShowUpDown = true;
            bbOK.Location = new System.Drawing.Point(106, 45);
            bbOK.Text = "OK";
            bbOK.DialogResult = DialogResult.OK;
            bbCancel.Location = new System.Drawing.Point(187, 45);
            bbCancel.Text = "Отмена";
            bbCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new System.Drawing.Size(280, 80);
            Controls.AddRange(new Control[] { dtpValue, bbOK, bbCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = bbOK;
            CancelButton = bbCancel;
        }

        public bool EditFormShow(string _value, ref string _retValue, ref string _retCaption, string _refType, string _caption)
        {
            Text = _caption;
            DateTime d;
            if (DateTime.TryParse(_value, out d)) dtpValue.Value = DateTime.Today + d.TimeOfDay;
            if (ShowDialog() != DialogResult.OK) return false;
            _retValue = dtpValue.Value.ToString("HH:mm");
            _retCaption = _retValue;
            return true;
        }
    }
}
