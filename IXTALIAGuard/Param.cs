/*
 * Settings dialog that edits a shared vmParam object and controls a Windows service. The
 * constructor copies every vmParam value into the controls, shows the FireBird CpuAffinityMask and
 * service status, and fills the profile list. buttonOK validates the numeric boxes in a fixed
 * order, writes everything back, calls saveParams and closes. Nothing reaches vmParam before that,
 * except the CpuAffinityMask buttons, which rewrite firebird.conf at once. The licence button
 * queries the running service over a raw HTTP request on the loopback address.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Windows.Forms;
using IXTALIAGuard.Properties;

namespace IXTALIAGuard
{
	public partial class Param : Form
	{
		/// <summary>
		/// Shared with the caller; edits land in this object only when buttonOK passes validation.
		/// </summary>
		private vmParam vmParam;

		public Param(vmParam _prm)
		{
			vmParam = _prm;
			String ret = "";
			// Controls exist only after InitializeComponent, so all assignments below must follow
			// it.
			InitializeComponent();

			mtbHTTPPass.Text = vmParam.mtbHTTPPass;
			dbPass.Text = vmParam.dbPass;
			textBoxCryptKey.Text = vmParam.cryptKey;
			ssPort.Text = vmParam.ssPort.ToString();
			httpPort.Text = vmParam.httpPort.ToString();
			checkBoxtcpFilter.Checked = Convert.ToBoolean(vmParam.tcpFilter);
			textBoxtcpTimeout.Text = vmParam.tcpTimeOut.ToString();
			// Assigning true fires httpCryptData_CheckedChanged, but that handler warns only on
			// unchecked. Assigning false leaves the default unchanged and fires nothing, so no
			// warning appears at load.
			httpCryptData.Checked = Convert.ToBoolean(vmParam.httpCryptData);
			devsinSyncChannel.Text = vmParam.devsinSyncChannel.ToString();
			dbUser.Text = vmParam.dbUser;
			dbPath.Text = vmParam.dbPath;
			cbLang.Text = vmParam.Lang;
			mssPort.Text = vmParam.mssPort.ToString();
			edDelArcJournalDays.Text = vmParam.DelArcJournalDays.ToString();
			cbEnableDelArcJournalDays.Checked = Convert.ToBoolean(vmParam.EnableDelArcJournalDays);
			textBoxgbak.Text = vmParam.gbak;
			textBoxBackupFolder.Text = vmParam.BackupFolder;
			checkBoxUsemss.Checked = Convert.ToBoolean(vmParam.UseMSS);
			checkBoxBackupOn1.Checked = Convert.ToBoolean(vmParam.BackupOn1);
			checkBoxBackupOn2.Checked = Convert.ToBoolean(vmParam.BackupOn2);
			// Hour boxes hold 24 items and minute boxes 60, so a stored index of 24 or 60 throws
			// ArgumentOutOfRangeException here; -1 clears the selection.
			comboBoxBackupHour1.SelectedIndex = vmParam.BackupHour1;
			comboBoxBackupHour2.SelectedIndex = vmParam.BackupHour2;
			comboBoxBackupMin1.SelectedIndex = vmParam.BackupMin1;
			comboBoxBackupMin2.SelectedIndex = vmParam.BackupMin2;

			gbFireBird.Text = gbFireBird.Text + " [" + vmParam.globalFireBirdPath + "]";
			// On success ret holds the setting text as found; otherwise a fixed English message is
			// shown.
			if (Global.getFireBird_CpuAffinityMask(ref ret, vmParam.globalFireBirdPath) == true)
				cpuAffMask.Text = ret; else cpuAffMask.Text = "CpuAffinityMask not found!";
			getServiceStatus();
			Global.profilesFill(listViewmss);
		}

		private void pictureBox3_Click(object sender, EventArgs e)
		{
			if (openFileDialogDB.ShowDialog() == DialogResult.OK)
				dbPath.Text = openFileDialogDB.FileName;
		}

		/// <summary>
		/// Replaces whatever CpuAffinityMask text is currently found with "CpuAffinityMask = 1",
		/// then reads it back so the label shows what is really in the file. If the first read
		/// fails, the file is left alone and the label is unchanged.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			String CpuAffinityMask = "";
			if (Global.getFireBird_CpuAffinityMask(ref CpuAffinityMask, vmParam.globalFireBirdPath) == true)
			{
				Global.replaceTextInFile(vmParam.globalFireBirdPath + "\\firebird.conf", CpuAffinityMask, "CpuAffinityMask = 1");
				if (Global.getFireBird_CpuAffinityMask(ref CpuAffinityMask, vmParam.globalFireBirdPath) == true)
				{
					cpuAffMask.Text = CpuAffinityMask;		
				} else cpuAffMask.Text = "CpuAffinityMask not found!";
			}
		}

		/// <summary>
		/// Same as button1_Click but writes the value 0.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			String CpuAffinityMask = "";
			if (Global.getFireBird_CpuAffinityMask(ref CpuAffinityMask, vmParam.globalFireBirdPath) == true)
			{
				Global.replaceTextInFile(vmParam.globalFireBirdPath + "\\firebird.conf", CpuAffinityMask, "CpuAffinityMask = 0");
				if (Global.getFireBird_CpuAffinityMask(ref CpuAffinityMask, vmParam.globalFireBirdPath) == true)
				{
					cpuAffMask.Text = CpuAffinityMask;
				} else cpuAffMask.Text = "CpuAffinityMask not found!";
			}
		}

		/// <summary>
		/// Each check runs in turn, and the first failure clears and focuses that box and returns,
		/// so nothing is saved and the dialog stays open. Non-numeric or empty text makes
		/// Convert.ToInt32 throw, which the catch treats as invalid.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// Allowed range 0 to 50 inclusive: "50" passes, "51" and "-1" fail.
				if (System.Convert.ToInt32(devsinSyncChannel.Text) > 50 || (System.Convert.ToInt32(devsinSyncChannel.Text) < 0))
				{
					devsinSyncChannel.Text = ""; devsinSyncChannel.Focus();
					return;
				}
			}
			catch
			{
				devsinSyncChannel.Text = ""; devsinSyncChannel.Focus();
				return;
			}
			try
			{
				// Ports must be 1025 to 65000: "1024" fails, "8080" passes. The same bounds apply
				// to httpPort and mssPort.
				if (Convert.ToInt32(ssPort.Text) > 65000 || Convert.ToInt32(ssPort.Text) <= 1024)
				{
					ssPort.Text = ""; ssPort.Focus();
					return;
				}
			}
			catch
			{
				ssPort.Text = ""; ssPort.Focus();
				return;
			}
			try
			{
				if (Convert.ToInt32(httpPort.Text) > 65000 || Convert.ToInt32(httpPort.Text) <= 1024)
				{
					httpPort.Text = ""; httpPort.Focus();
					return;
				}
			}
			catch
			{
				httpPort.Text = ""; httpPort.Focus();
				return;
			}

			try
			{
				if (Convert.ToInt32(mssPort.Text) > 65000 || Convert.ToInt32(mssPort.Text) <= 1024)
				{
					mssPort.Text = ""; mssPort.Focus();
					return;
				}
			}
			catch
			{
				mssPort.Text = ""; mssPort.Focus();
				return;
			}

			try
			{
				// Accepts 1001 to 9000. An out-of-range number such as "500" is replaced by
				// "2000", not cleared, so a second OK click accepts it; unparsable text is cleared
				// instead.
				if (Convert.ToInt32(textBoxtcpTimeout.Text) > 9000 || Convert.ToInt32(textBoxtcpTimeout.Text) <= 1000)
				{
					textBoxtcpTimeout.Text = "2000"; textBoxtcpTimeout.Focus();
					return;
				}
			}
			catch
			{
				textBoxtcpTimeout.Text = ""; textBoxtcpTimeout.Focus();
				return;
			}

			try
			{
				// Any positive whole number passes; "0" fails.
				if (Convert.ToInt32(edDelArcJournalDays.Text) <= 0)
				{
					edDelArcJournalDays.Text = ""; edDelArcJournalDays.Focus();
					return;
				}
			}
			catch
			{
				edDelArcJournalDays.Text = ""; edDelArcJournalDays.Focus();
				return;
			}

			// All boxes have been parsed successfully above, so these conversions do not throw.
			vmParam.ssPort = Convert.ToInt32(ssPort.Text);
			vmParam.httpPort = Convert.ToInt32(httpPort.Text);
			vmParam.tcpFilter = checkBoxtcpFilter.Checked;
			vmParam.tcpTimeOut = Convert.ToInt32(textBoxtcpTimeout.Text);
			vmParam.httpCryptData = httpCryptData.Checked;
			vmParam.devsinSyncChannel = Convert.ToInt32(devsinSyncChannel.Text);
			vmParam.dbUser = dbUser.Text;
			vmParam.dbPath = dbPath.Text;
			vmParam.Lang = cbLang.Text;
			vmParam.cryptKey = textBoxCryptKey.Text;
			vmParam.dbPass = dbPass.Text;
			vmParam.mtbHTTPPass = mtbHTTPPass.Text;
			vmParam.UseMSS = checkBoxUsemss.Checked;
			vmParam.mssPort = Convert.ToInt32(mssPort.Text);
			vmParam.DelArcJournalDays = Convert.ToInt32(edDelArcJournalDays.Text);
			vmParam.EnableDelArcJournalDays = cbEnableDelArcJournalDays.Checked;
			vmParam.gbak = textBoxgbak.Text;
			vmParam.BackupFolder = textBoxBackupFolder.Text;
			vmParam.BackupOn1 = checkBoxBackupOn1.Checked;
			vmParam.BackupOn2 = checkBoxBackupOn2.Checked;
			vmParam.BackupHour1 = comboBoxBackupHour1.SelectedIndex;
			vmParam.BackupHour2 = comboBoxBackupHour2.SelectedIndex;
			vmParam.BackupMin1 = comboBoxBackupMin1.SelectedIndex;
			vmParam.BackupMin2 = comboBoxBackupMin2.SelectedIndex;
			vmParam.saveParams();	
			Close();
		}

		private void pictureBox5_Click(object sender, EventArgs e)
		{
			// Presets the file name for the dialog, then resets it so other uses of this dialog
			// start empty.
			openFileDialogEXE.FileName = "gbak.exe";
			if (openFileDialogEXE.ShowDialog() == DialogResult.OK)
				textBoxgbak.Text = openFileDialogEXE.FileName;
			openFileDialogEXE.FileName = "";
		}

		private void buttonServiceStart_Click(object sender, EventArgs e)
		{
			ServiceController service = new ServiceController("GalvaTec");
			try
			{
				// WaitForStatus throws if the service is not Running within 5 seconds; the catch
				// shows that message instead of the status.
				TimeSpan timeout = TimeSpan.FromMilliseconds(5000);
				service.Start();
				service.WaitForStatus(ServiceControllerStatus.Running, timeout);
				getServiceStatus();
			}
			catch (Exception ex)
			{
				lServiceStatus.Text = ex.Message;
			}
		}

		private void buttonStopService_Click(object sender, EventArgs e)
		{
			// Stop throws if the service is already stopped or cannot be stopped; the message goes
			// to the status label.
			ServiceController service = new ServiceController("GalvaTec");
			try
			{
				TimeSpan timeout = TimeSpan.FromMilliseconds(5000);
				service.Stop();
				service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
				getServiceStatus();
			}
			catch (Exception ex)
			{
				lServiceStatus.Text = ex.Message;
			}
		}

		private void buttonStatus_Click(object sender, EventArgs e)
		{
			getServiceStatus();
		}

		private void getServiceStatus()
		{
			// Running and Stopped show localized text, and other states show the enum name, for
			// example StartPending. A missing service throws on Status, and its message is shown
			// instead.
			ServiceController service = new ServiceController("GalvaTec");
			try
			{
				if (service.Status == ServiceControllerStatus.Running)
					lServiceStatus.Text = Resources.Running;
				else
					if (service.Status == ServiceControllerStatus.Stopped)
						lServiceStatus.Text = Resources.Stopped;
					else
						lServiceStatus.Text = service.Status.ToString();
			}
			catch (Exception ex)
			{
				lServiceStatus.Text = ex.Message;
			}
		}

		private void pictureBox7_Click(object sender, EventArgs e)
		{
			// Opens the browser at the current folder; cancelling keeps the old path.
			folderBrowserDialog.SelectedPath = textBoxBackupFolder.Text;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
				textBoxBackupFolder.Text = folderBrowserDialog.SelectedPath;
		}

		private void httpCryptData_EnabledChanged(object sender, EventArgs e)
		{

		}

		private void httpCryptData_CheckedChanged(object sender, EventArgs e)
		{
			// Only unchecking shows the warning; checking is silent.
			if (!httpCryptData.Checked)
			{
				MessageBox.Show(Resources.warning_nocrypt);
			}
		}

		private void addToolStripMenuItem_Click(object sender, EventArgs e)
		{
			fProfile f = new fProfile();
			// The list is refilled only when the profile form reports a change.
			if (f.addFormShow())
				Global.profilesFill(listViewmss);
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Also wired to the list's DoubleClick. With MultiSelect off there is at most one
			// selected row, whose first three columns are passed to the edit form.
			if (listViewmss.SelectedItems.Count > 0)
			{
				fProfile f = new fProfile();
				if (f.editFormShow(listViewmss.SelectedItems[0].SubItems[0].Text, listViewmss.SelectedItems[0].SubItems[1].Text, listViewmss.SelectedItems[0].SubItems[2].Text))
					Global.profilesFill(listViewmss);
			}
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The first column is the key passed to profileDel; the list is refilled after
			// deletion.
			if (listViewmss.SelectedItems.Count > 0)
				if (MessageBox.Show(Resources.qDelete , "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Global.profileDel(listViewmss.SelectedItems[0].SubItems[0].Text);	
					Global.profilesFill(listViewmss);
				}			
		}

		private void button3_Click(object sender, EventArgs e)
		{
			// Сведения о ключе защиты выдаёт работающая служба по HTTP (команда xmlgetlicence)
			string _path = "xmlgetlicence?pass=" + vmParam.mtbHTTPPass;
			string _answer = "";
			try
			{
				if (vmParam.httpCryptData)
					_path = classCryptKey.Encrypt(_path + "&utc=" + DateTime.UtcNow.ToBinary().ToString(), vmParam.cryptKey);
				using (TcpClient _tcp = new TcpClient())
				{
					_tcp.ReceiveTimeout = vmParam.tcpTimeOut;
					_tcp.SendTimeout = vmParam.tcpTimeOut;
					_tcp.Connect("127.0.0.1", vmParam.httpPort);
					// Uri.EscapeDataString escapes "?", "=" and "&" as well, so the whole path,
					// plain or encrypted, is sent as one escaped segment.
					byte[] _req = Encoding.UTF8.GetBytes("GET /" + Uri.EscapeDataString(_path) + " HTTP/1.1\r\n\r\n");
					_tcp.GetStream().Write(_req, 0, _req.Length);
					// ReadToEnd returns only after the server closes the connection. If the server
					// holds the connection open, ReceiveTimeout makes the read throw, and the
					// catch shows that message.
					_answer = new StreamReader(_tcp.GetStream(), Encoding.UTF8).ReadToEnd();
				}
				// Group 1 is the status code, and group 2 is everything after the first "\n\n" up
				// to the end. Only status 200 is parsed as XML; any other answer is shown raw.
				Match _m = Regex.Match(_answer, @"HTTP\/1\.1\s(\d+).*?\n\n(.*?)$", RegexOptions.Singleline);
				if (_m.Success && _m.Groups[1].Value == "200")
					new fLicence(vmParam).EditFormShow(XDocument.Parse(_m.Groups[2].Value));
				else
					MessageBox.Show(_answer);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
