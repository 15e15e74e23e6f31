using System;
using System.Windows.Forms;

namespace IXTALIAGuard
{
	static class Program
	{
		/// <summary>
		/// Настройка сервера IXTALIA: параметры из реестра и окно их редактирования
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			vmParam prm = new vmParam();
			prm.loadParams();
			new Param(prm).ShowDialog();
		}
	}
}
