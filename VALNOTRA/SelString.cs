using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Ввод строки заданной наибольшей длины
    /// </summary>
    public class SelString : selForm
    {
        private TextBox tbValue;

        public SelString()
        {
            tbValue = new TextBox();
            placeValue(tbValue, 23);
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
