using System;
using System.Windows.Forms;

namespace RPM
{
    public class About : Form
    {
        private Label lName;
        private Button bbOK;

        public About()
        {
            lName = new Label();
            lName.SetBounds(12, 12, 300, 40);
            lName.Text = RPM.Properties.Resources.AppFullName + "\n" + Application.ProductName + " " + Application.ProductVersion;
            bbOK = new Button();
            bbOK.SetBounds(125, 60, 75, 23);
            bbOK.Text = "OK";
            bbOK.DialogResult = DialogResult.OK;
            this.Controls.Add(lName);
            this.Controls.Add(bbOK);
            this.AcceptButton = bbOK;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "О программе";
        }
    }
}
