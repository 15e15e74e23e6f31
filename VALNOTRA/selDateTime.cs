using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Выбор времени суток (RefType "TIME")
    /// </summary>
    public class selDateTime : selForm
    {
        private DateTimePicker dtpValue;

        public selDateTime()
        {
            dtpValue = new DateTimePicker();
            dtpValue.Format = DateTimePickerFormat.Custom;
            dtpValue.CustomFormat = "HH:mm";
            dtpValue.ShowUpDown = true;
            placeValue(dtpValue, 23);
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
