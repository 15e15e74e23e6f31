using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Выбор значения-переключателя (код - порядковый номер варианта в имени типа, с 0)
    /// или дней недели (код - маска, бит 0 - воскресенье).
    /// </summary>
    public class selCheck : selForm
    {
        private CheckedListBox clbValues;
        private bool isDaysOfWeek = false;

        public selCheck()
        {
            clbValues = new CheckedListBox();
            clbValues.CheckOnClick = true;
            clbValues.ItemCheck += new ItemCheckEventHandler(clbValues_ItemCheck);
            placeValue(clbValues, 128);
        }

        private static string[] getItems(string _refType)
        {
            switch (_refType)
            {
                case "ON_OFF": return new string[] { Properties.Resources.On, Properties.Resources.Off };
                case "NOAUTO_AUTO": return new string[] { Properties.Resources.Noauto, Properties.Resources.Auto };
                case "OFF_ON_ON2": return new string[] { Properties.Resources.Off, Properties.Resources.On, Properties.Resources.On2 };
                case "CANCEL_ON_OFF": return new string[] { Properties.Resources.ReturnControl, Properties.Resources.On, Properties.Resources.Off };
                case "GUARD_NOGUARD": return new string[] { Properties.Resources.ToGuard, Properties.Resources.FromGuard };
                case "OFFCTRL_ONCTRL_INITCTRL": return new string[] { Properties.Resources.ControlOff, Properties.Resources.ControlOn, Properties.Resources.ControlInit };
                case "OFF_ON_UNBLOCK": return new string[] { Properties.Resources.Off, Properties.Resources.On, Properties.Resources.UnBlock };
                default: return new string[] { Properties.Resources.DOW_Sunday, Properties.Resources.DoW_Monday, Properties.Resources.DOW_Tuesday, Properties.Resources.DOW_Wednesday, Properties.Resources.DOW_Thursday, Properties.Resources.DOW_Friday, Properties.Resources.DOW_Saturday };
            }
        }

        public bool EditFormShow(string _value, ref string _retValue, ref string _retCaption, string _refType, string _caption, bool _isDaysOfWeek)
        {
            Text = _caption;
            isDaysOfWeek = _isDaysOfWeek;
            clbValues.Items.AddRange(getItems(_isDaysOfWeek ? "DAYS_OF_WEEK" : _refType));
            int code = 0;
            int.TryParse(_value, out code);
            for (int i = 0; i < clbValues.Items.Count; i++)
            {
                if (_isDaysOfWeek ? ((code >> i) & 1) == 1 : (_value != "" && code == i)) clbValues.SetItemChecked(i, true);
            }
            if (ShowDialog() != DialogResult.OK) return false;
            if (clbValues.CheckedIndices.Count == 0) return false;

            code = 0;
            _retCaption = "";
            foreach (int i in clbValues.CheckedIndices)
            {
                code = _isDaysOfWeek ? code | (1 << i) : i;
                if (_retCaption != "") _retCaption += ", ";
                _retCaption += clbValues.Items[i].ToString();
            }
            _retValue = code.ToString();
            return true;
        }

        private void clbValues_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // A switch holds one value: checking one item unchecks the others.
            if (isDaysOfWeek || e.NewValue != CheckState.Checked) return;
            for (int i = 0; i < clbValues.Items.Count; i++)
                if (i != e.Index) clbValues.SetItemChecked(i, false);
        }
    }
}
