namespace IXTALIAGuard
{
	partial class fProfile
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbNum = new System.Windows.Forms.TextBox();
			this.tbIP = new System.Windows.Forms.TextBox();
			this.tbPort = new System.Windows.Forms.TextBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 15);
			this.label1.Text = "Номер";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 41);
			this.label2.Text = "IP-адрес";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 67);
			this.label3.Text = "Порт";
			this.tbNum.Location = new System.Drawing.Point(90, 12);
			this.tbNum.Size = new System.Drawing.Size(160, 20);
			this.tbNum.TabIndex = 0;
			this.tbIP.Location = new System.Drawing.Point(90, 38);
			this.tbIP.Size = new System.Drawing.Size(160, 20);
			this.tbIP.TabIndex = 1;
			this.tbPort.Location = new System.Drawing.Point(90, 64);
			this.tbPort.Size = new System.Drawing.Size(160, 20);
			this.tbPort.TabIndex = 2;
			this.bOK.Location = new System.Drawing.Point(94, 98);
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 3;
			this.bOK.Text = "OK";
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(175, 98);
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 4;
			this.bCancel.Text = "Отмена";
			this.AcceptButton = this.bOK;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(262, 133);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.label2, this.label3, this.tbNum, this.tbIP, this.tbPort, this.bOK, this.bCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "fProfile";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Профиль сервера";
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbNum;
		private System.Windows.Forms.TextBox tbIP;
		private System.Windows.Forms.TextBox tbPort;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
	}
}
