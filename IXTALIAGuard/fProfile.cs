using System;
using System.Windows.Forms;

namespace IXTALIAGuard
{
	public partial class fProfile : Form
	{
		public fProfile()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Добавление профиля другого сервера
		/// </summary>
		public bool addFormShow()
		{
			return (ShowDialog() == DialogResult.OK);
		}

		/// <summary>
		/// Изменение профиля: номер остаётся прежним
		/// </summary>
		public bool editFormShow(string _num, string _ip, string _port)
		{
			tbNum.Text = _num;
			tbNum.ReadOnly = true;
			tbIP.Text = _ip;
			tbPort.Text = _port;
			return (ShowDialog() == DialogResult.OK);
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			if (tbNum.Text.Trim() == "")
			{
				tbNum.Focus();
				return;
			}
			Global.profileSet(tbNum.Text.Trim(), tbIP.Text.Trim(), tbPort.Text.Trim());
			DialogResult = DialogResult.OK;
		}
	}
}
