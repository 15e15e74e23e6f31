using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// Ввод целого числа
    /// </summary>
    public class selInt : selForm
    {
        private TextBox tbValue;
        private ErrorProvider errMain;
        private System.ComponentModel.IContainer components = null;

        public selInt()
        {
            components = new System.ComponentModel.Container();
            tbValue = new TextBox();
            errMain = new ErrorProvider(components);
            placeValue(tbValue, 23);
            bbOK.DialogResult = DialogResult.None; // OK только после проверки числа
            bbOK.Click += new EventHandler(bbOK_Click);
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
