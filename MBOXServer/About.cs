using System;
using System.Drawing;
using System.Windows.Forms;
using MBOXServer.Properties;

namespace MBOXServer
{
    /// <summary>
    /// Modal window with the program's full name (MainForm, Help menu).
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label lName = new Label();
            lName.Text = Resources.AppFullName + "\n" + Application.ProductName;
            lName.SetBounds(12, 12, 300, 40);
            Button bOK = new Button();
            bOK.Text = "OK";
            bOK.DialogResult = DialogResult.OK;
            bOK.SetBounds(237, 60, 75, 26);
            Controls.Add(lName);
            Controls.Add(bOK);
            AcceptButton = bOK;
            CancelButton = bOK;
            Text = "О программе";
            ClientSize = new Size(324, 98);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
