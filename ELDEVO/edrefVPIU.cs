/*
 * A modal dialog that adds or edits one row of the VPIU table in a Firebird database through the
 * shared connection fMainForm.fbcon. A caller opens it with AddFormShow or EditFormShow, which set
 * ACTION and UID before ShowDialog. The Shown handler reads ACTION to decide whether to load the
 * existing row through PrintDBDataReader. The OK button runs SaveData, which calls the ADD_VPIU or
 * UPD_VPIU stored procedure and closes the form only when the procedure's OUT_RES is 0. After an
 * add, AddFormShow returns the new id that SaveData put into UID, or "0" if nothing was saved.
 */
using System.Data.OleDb;
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace ELDEVO
{
	public class edrefVPIU : Form
	{
		private System.Windows.Forms.Button bbCancel;
		private System.Windows.Forms.TextBox tbNM;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbDRIVER_CODE;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cbADV_COUNT;
		private System.Windows.Forms.Button bbOK;
		private System.Windows.Forms.ComboBox cbVPIU_NUM;
		/// <summary>
		/// Id of the row being edited, or after a successful add the id returned by ADD_VPIU; "0"
		/// means no row.
		/// </summary>
		public string UID = "0";
		/// <summary>
		/// Either "Add" or "Edit", set by the show methods; with any other value Shown loads
		/// nothing and SaveData does nothing.
		/// </summary>
		public string ACTION = "";
		private System.ComponentModel.IContainer components = null;
		
		public edrefVPIU()
		{
			InitializeComponent();
		}

		public string AddFormShow()
		{
			Text = Properties.Resources.Adding;
			// Reset so that a cancelled or failed add returns "0" instead of an id left over from
			// an earlier use of the form.
			UID = "0";
			ACTION = "Add";
			ShowDialog();
			return UID;
		}
		public void EditFormShow(string ID)
		{
			Text = Properties.Resources.Editing;
			// The id is used both in the select and, in SaveData, as in_vpiu_id through
			// Convert.ToUInt64, so it must be a numeric string.
			UID = ID;
			ACTION = "Edit";
			ShowDialog();
		}

		//Обработка кнопки закрытия формы
		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//Показать форму
		private void edrefVPIU_Shown(object sender, System.EventArgs e)
		{
			// Defaults for a new record; in edit mode PrintDBDataReader overwrites them with the
			// loaded values.
			cbADV_COUNT.Text = "0";
			cbVPIU_NUM.Text = "1";
			
			//Если редактирование
			if (ACTION == "Edit")
			{
				//Выборка данных
				try
				{
					FbCommand fbcom = new FbCommand(" select VPIU_ID, VPIU_NM, VPIU_EQU_CODE, VPIU_DRV_TCP_CODE, "
					                                + "VPIU_ADV_COUNT, VPIU_NUM from VPIU where VPIU_ID = @vpiu_id", fMainForm.fbcon);
					fbcom.Parameters.AddWithValue("@vpiu_id", UID);
					// The reader is closed by PrintDBDataReader, not here.
					FbDataReader reader = fbcom.ExecuteReader();
					PrintDBDataReader(reader);
				}
				catch (Exception ex)
				{
					MessageBox.Show(Properties.Resources.RefEditError + ": \n"
					                + ex.Message, "Error",
					                MessageBoxButtons.OK,MessageBoxIcon.Error);
					// A load failure closes the dialog, so an edit never goes on with the defaults
					// in place of the stored values.
					Close();
					return;
				}
			}
		}

		//Вывод данных на форму
		public void PrintDBDataReader(System.Data.Common.DbDataReader reader)
		{
			//Выборка и вывод данных
			while (reader.Read())
			{
				// Each row read overwrites the fields, so if several rows come back the last one's
				// values remain; if none come back the defaults stay.
				tbNM.Text = reader["VPIU_NM"].ToString();
				cbVPIU_NUM.Text = reader["VPIU_NUM"].ToString();
				tbDRIVER_CODE.Text = reader["VPIU_DRV_TCP_CODE"].ToString();
				cbADV_COUNT.Text = reader["VPIU_ADV_COUNT"].ToString();
			}
			// Closes the reader that was passed in, so the caller must not use it afterwards.
			reader.Close();
		}


		//Сохранение данных
		private void SaveData()
		{
			// Declared outside the try so that the finally block can dispose whichever command was
			// created.
			FbCommand procCommand = null;
			int errCode = 0;
			try
			{
				//Если ACTION = "Add"
				if (ACTION == "Add")
				{
					//Проверка наименования
					tbNM.Text = tbNM.Text.Trim();
					// Name and driver code are checked only when adding; the Edit branch sends the
					// fields as they are.
					if (tbNM.Text == "")
					{
						MessageBox.Show(Properties.Resources.IncorrectVPIUName, "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
						tbNM.Focus();
						return;
					}
					tbDRIVER_CODE.Text = tbDRIVER_CODE.Text.Trim();
					if (tbDRIVER_CODE.Text.Trim() == "")
					{
						MessageBox.Show(Properties.Resources.IncorrectDriverCode, "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
						tbDRIVER_CODE.Focus();
						return;
					}

					//Добавление
					procCommand = new FbCommand(
						"execute procedure ADD_VPIU(@in_vpiu_nm, @in_vpiu_num, @in_vpiu_equ_code,"
						+ " @in_vpiu_drv_tcp_code, @in_vpiu_tcp_code, @in_vpiu_adv_count)", fMainForm.fbcon);
					
					//Объявление параметров
					procCommand.Parameters.Add("in_vpiu_nm", OleDbType.BSTR); // IN_VPIU_NM - наименование
					//IN_VPIU_NUM - номер
					procCommand.Parameters.Add("in_vpiu_num", OleDbType.SmallInt);
					//IN_VPIU_EQU_CODE - код оборудования
					procCommand.Parameters.Add("in_vpiu_equ_code", OleDbType.BSTR);
					//IN_VPIU_DRV_TCP_CODE - код драйвера VPIU
					procCommand.Parameters.Add("in_vpiu_drv_tcp_code", OleDbType.BSTR);
					//IN_VPIU_TCP_CODE - код из реестра
					procCommand.Parameters.Add("in_vpiu_tcp_code", OleDbType.BSTR);
					//максимальное количество дочерних адаптеров VPIU
					procCommand.Parameters.Add("in_vpiu_adv_count", OleDbType.SmallInt);
					
					//присвоение значений, VPIU_EQU_CODE втощы VPIU_NUM!!!
					procCommand.Parameters["in_vpiu_nm"].Value = tbNM.Text;
					// Convert.ToInt16 throws on non-numeric text; the exception lands in the outer
					// catch and is shown as a save error.
					procCommand.Parameters["in_vpiu_num"].Value = Convert.ToInt16(cbVPIU_NUM.Text);
					// The equipment code puts the VPIU number as two uppercase hex digits between
					// a fixed prefix and suffix, e.g. number 10 gives "2100000A00000000" and 255
					// gives "210000FF00000000".
					procCommand.Parameters["in_vpiu_equ_code"].Value = "210000"+  (Convert.ToInt16(cbVPIU_NUM.Text).ToString("X2")) + "00000000";
					procCommand.Parameters["in_vpiu_drv_tcp_code"].Value = tbDRIVER_CODE.Text;
					procCommand.Parameters["in_vpiu_tcp_code"].Value = Global.ReadFromReg("IPCode", "ELDEVO1", "");
					procCommand.Parameters["in_vpiu_adv_count"].Value = Convert.ToInt16(cbADV_COUNT.Text);
					
					//Выходные параметры
					procCommand.Parameters.Add("OUT_RES", OleDbType.Integer).Direction = System.Data.ParameterDirection.Output; //Результат
					// OUT_ID is read only when OUT_RES is 0.
					procCommand.Parameters.Add("OUT_ID", OleDbType.UnsignedBigInt).Direction = System.Data.ParameterDirection.Output; //код нового объекта

					//Выполнение процедуры
					procCommand.ExecuteNonQuery();
					
					//Закрытие окна или сообщение об ошибке
					errCode = Convert.ToInt32(procCommand.Parameters["OUT_RES"].Value);
					// 0 means success; -1 and -2 map to specific messages, any other code is shown
					// with its number. On every error the form stays open and focus moves so the
					// user can change the number.
					if (errCode == 0)
					{
						Close();
						// Close on a modal dialog ends ShowDialog only after this handler returns,
						// so AddFormShow still sees this new id.
						UID = procCommand.Parameters["OUT_ID"].Value.ToString();
					}
					else if (errCode == -1)
					{
						MessageBox.Show(Properties.Resources.ExistsVPIUAddr, "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
						cbVPIU_NUM.Focus();
					}
					else if (errCode == -2)
					{
						MessageBox.Show(Properties.Resources.ExistsDevAddr, "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
						cbVPIU_NUM.Focus();
					}
					else
					{
						MessageBox.Show(Properties.Resources.ProcError3 + ": "
						                + errCode.ToString(), "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				
				//Если ACTION = "Edit"
				if (ACTION == "Edit")
				{
					//Редактирование
					procCommand = new FbCommand(
						"execute procedure UPD_VPIU(@in_vpiu_id, @in_vpiu_nm, @in_vpiu_num,"
						+ " @in_vpiu_equ_code, @in_vpiu_drv_tcp_code, @in_vpiu_tcp_code, @in_vpiu_adv_count)", fMainForm.fbcon);

					//Объявление параметров
					//IN_VPIU_ID - код редактируемого VPIU в таблице VPIU
					procCommand.Parameters.Add("in_vpiu_id", OleDbType.UnsignedBigInt);
					procCommand.Parameters.Add("in_vpiu_nm", OleDbType.BSTR);
					procCommand.Parameters.Add("in_vpiu_num", OleDbType.SmallInt);
					procCommand.Parameters.Add("in_vpiu_equ_code", OleDbType.BSTR);
					procCommand.Parameters.Add("in_vpiu_drv_tcp_code", OleDbType.BSTR);
					procCommand.Parameters.Add("in_vpiu_tcp_code", OleDbType.BSTR);
					procCommand.Parameters.Add("in_vpiu_adv_count", OleDbType.SmallInt);
					
					//присвоение значений
					procCommand.Parameters["in_vpiu_id"].Value = Convert.ToUInt64(UID);
					procCommand.Parameters["in_vpiu_nm"].Value = tbNM.Text;
					procCommand.Parameters["in_vpiu_num"].Value = Convert.ToInt16(cbVPIU_NUM.Text);
					// Same formula as in the Add branch, so changing the number also changes the
					// stored equipment code.
					procCommand.Parameters["in_vpiu_equ_code"].Value = "210000"+  (Convert.ToInt16(cbVPIU_NUM.Text).ToString("X2")) + "00000000";
					procCommand.Parameters["in_vpiu_drv_tcp_code"].Value = tbDRIVER_CODE.Text;
					procCommand.Parameters["in_vpiu_tcp_code"].Value = Global.ReadFromReg("IPCode", "ELDEVO1", "");
					procCommand.Parameters["in_vpiu_adv_count"].Value = Convert.ToInt16(cbADV_COUNT.Text);
					
					//Выходные параметры
					procCommand.Parameters.Add("OUT_RES", OleDbType.Integer).Direction = System.Data.ParameterDirection.Output; //Результат

					//Выполнение процедуры
					procCommand.ExecuteNonQuery();
					
					//Закрытие окна или сообщение об ошибке
					errCode = Convert.ToInt32(procCommand.Parameters["OUT_RES"].Value);
					if (errCode == 0)
					{
						// No new id is returned for an edit; UID keeps the edited row's id.
						Close();
					}
					else if (errCode == -1)
					{
						MessageBox.Show(Properties.Resources.ExistsVPIUAddr, "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
						cbVPIU_NUM.Focus();
					} else if (errCode == -2) {
						MessageBox.Show(Properties.Resources.ExistsDevAddr, "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
						cbVPIU_NUM.Focus();
					}
					else
					{
						MessageBox.Show(Properties.Resources.ProcError3 + ": "
						                + errCode.ToString(), "Error",
						                MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception ex)
			{
				// Conversion, registry and database errors all end here, and the form stays open
				// for another try.
				MessageBox.Show(Properties.Resources.SaveError + ": \n"
				                + ex.Message, "Error",
				                MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on every path, including the early returns after failed validation, when
				// procCommand is still null.
				if (procCommand != null)
					procCommand.Dispose();
				
			}
		}

		//Обработка кнопки сохранения данных
		private void bbOK_Click(object sender, System.EventArgs e)
		{
			SaveData();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls from the form's resources. Both combo boxes are drop-down lists
		/// filled with resource strings under keys "cbADV_COUNT.Items", "cbADV_COUNT.Items1" up to
		/// "Items10" (11 entries) and "cbVPIU_NUM.Items" up to "Items254" (255 entries). bbOK is
		/// the AcceptButton, so Enter runs SaveData; bbCancel is the CancelButton and also closes
		/// the form through button1_Click. The Shown handler is attached here, so loading in edit
		/// mode happens only once the dialog is shown.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(edrefVPIU));
			bbCancel = new System.Windows.Forms.Button();
			tbNM = new System.Windows.Forms.TextBox();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			tbDRIVER_CODE = new System.Windows.Forms.TextBox();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			cbADV_COUNT = new System.Windows.Forms.ComboBox();
			bbOK = new System.Windows.Forms.Button();
			cbVPIU_NUM = new System.Windows.Forms.ComboBox();
			SuspendLayout();
			//
			// bbCancel
			//
			resources.ApplyResources(bbCancel, "bbCancel");
			bbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			bbCancel.Name = "bbCancel";
			bbCancel.UseVisualStyleBackColor = true;
			bbCancel.Click += new System.EventHandler(button1_Click);
			//
			// tbNM
			//
			resources.ApplyResources(tbNM, "tbNM");
			tbNM.Name = "tbNM";
			//
			// label1
			//
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			//
			// label2
			//
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			//
			// tbDRIVER_CODE
			//
			resources.ApplyResources(tbDRIVER_CODE, "tbDRIVER_CODE");
			tbDRIVER_CODE.Name = "tbDRIVER_CODE";
			//
			// label3
			//
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			//
			// label4
			//
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			//
			// cbADV_COUNT
			//
			resources.ApplyResources(cbADV_COUNT, "cbADV_COUNT");
			cbADV_COUNT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cbADV_COUNT.FormattingEnabled = true;
			object[] advCountItems = new object[11];
			for (int i = 0; i < advCountItems.Length; i++)
				advCountItems[i] = resources.GetString("cbADV_COUNT.Items" + (i == 0 ? "" : i.ToString()));
			cbADV_COUNT.Items.AddRange(advCountItems);
			cbADV_COUNT.Name = "cbADV_COUNT";
			//
			// bbOK
			//
			resources.ApplyResources(bbOK, "bbOK");
			bbOK.Name = "bbOK";
			bbOK.UseVisualStyleBackColor = true;
			bbOK.Click += new System.EventHandler(bbOK_Click);
			//
			// cbVPIU_NUM
			//
			resources.ApplyResources(cbVPIU_NUM, "cbVPIU_NUM");
			cbVPIU_NUM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cbVPIU_NUM.FormattingEnabled = true;
			object[] vpiuNumItems = new object[255];
			for (int i = 0; i < vpiuNumItems.Length; i++)
				vpiuNumItems[i] = resources.GetString("cbVPIU_NUM.Items" + (i == 0 ? "" : i.ToString()));
			cbVPIU_NUM.Items.AddRange(vpiuNumItems);
			cbVPIU_NUM.Name = "cbVPIU_NUM";
			//
			// edrefVPIU
			//
			AcceptButton = bbOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = bbCancel;
			Controls.Add(cbVPIU_NUM);
			Controls.Add(bbOK);
			Controls.Add(cbADV_COUNT);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(tbDRIVER_CODE);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(tbNM);
			Controls.Add(bbCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "edrefVPIU";
			ShowIcon = false;
			ShowInTaskbar = false;
			Shown += new System.EventHandler(edrefVPIU_Shown);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
