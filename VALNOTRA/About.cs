using System;
using System.Windows.Forms;

namespace VALNOTRA
{
    /// <summary>
    /// О программе
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label lName = new Label();
            Button bbOK = new Button();
            lName.Text = Properties.Resources.AppFullName + "\r\n" + Properties.Resources.Developed + "\r\n"
                + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lName.Location = new System.Drawing.Point(12, 12);
            lName.Size = new System.Drawing.Size(330, 60);
            bbOK.Text = "OK";
            bbOK.Location = new System.Drawing.Point(267, 80);
            bbOK.DialogResult = DialogResult.OK;
            Controls.Add(lName);
            Controls.Add(bbOK);
            ClientSize = new System.Drawing.Size(355, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = bbOK;
            Text = Properties.Resources.AppTitle;
        }
    }
}
