using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace ELDEVO
{
	/// <summary>
	/// Светодиод ВПИУ: номер 1..224, цвет (1 зеленый, 2 красный, 3 желтый), индикация (0 выкл, 1 вкл, 2 мигание)
	/// </summary>
	public struct vpiuLed
	{
		public int ledNum;
		public int ledCurColorType;
		public int ledCurIndicateType;
	}

	/// <summary>
	/// Системный светодиод ВПИУ: номер 1..10, индикация (0 выкл, 1 вкл, 2 мигание)
	/// </summary>
	public struct vpiuSysLed
	{
		public int sysLedNum;
		public int sysLedCurIndicate;
	}

	/// <summary>
	/// Состояние одного ВПИУ
	/// </summary>
	public struct vpiuStruct
	{
		public ulong vpiuID;
		public int vpiuLedCount;
		public vpiuLed[] vpiuLeds;
		public int vpiuSysLedCount;
		public vpiuSysLed[] vpiuSysLeds;
	}

	/// <summary>
	/// Главное окно: список ВПИУ, их индикаторы и кнопки; состояние светодиодов из базы данных.
	/// </summary>
	public class fMainForm : Form
	{
		private const byte APP_TYPE = 5;
		public static FbConnection fbcon;
		public static vpiuStruct[] vpiuArrayList = new vpiuStruct[0];
		private ToolStrip toolStrip;
		private ListView lvVPIU;
		private ListView lvInd;
		private ListView lvKeys;
		private Timer timer;

		public fMainForm()
		{
			InitializeComponent();

			//Firebird
			FbConnectionStringBuilder _builder = new FbConnectionStringBuilder();
			_builder.UserID = Global.ReadFromReg("dbUser", "SYSDBA", "");
			_builder.Password = Global.ReadPassFromReg(Convert.ToString(APP_TYPE));
			_builder.Database = Global.ReadFromReg("dbPath", @"c:\Program files\taltelix\777NETA.FDB", "");
			_builder.ConnectionTimeout = 2;
			_builder.Dialect = 3;
			_builder.Charset = "UTF8";
			_builder.Pooling = false;
			fbcon = new FbConnection();
			try
			{
				fbcon.ConnectionString = _builder.ToString();
				fbcon.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Properties.Resources.DBConnectError, _builder.Database, ex.Message), "Error",
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//Имя светодиода ВПИУ
		public static string GetLedName(ulong vpiuId, int ledNum)
		{
			return GetName("select VPIU_IND_NM from VPIU_IND where VPIU_ID = @ID and VPIU_IND_NUM = @NUM", vpiuId, ledNum);
		}

		//Имя системного светодиода ВПИУ
		public static string GetSysLedName(ulong vpiuId, int ledNum)
		{
			return GetName("select VPIU_SYS_IND_NM from VPIU_SYS_IND where VPIU_ID = @ID and VPIU_SYS_IND_NUM = @NUM", vpiuId, ledNum);
		}

		private static string GetName(string sql, ulong vpiuId, int ledNum)
		{
			FbCommand cmd = new FbCommand(sql, fbcon);
			try
			{
				cmd.Parameters.AddWithValue("ID", (long)vpiuId);
				cmd.Parameters.AddWithValue("NUM", ledNum);
				object name = cmd.ExecuteScalar();
				return name == null ? "" : name.ToString();
			}
			catch
			{
				return "";
			}
			finally
			{
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Заполнение vpiuArrayList: светодиод горит так, как VPIU_STAT велит для статуса его объектов и зон
		/// (при нескольких - наибольшие значения), системные светодиоды - по VPIU_SYS_IND.IND.
		/// </summary>
		public static void FillVPIUArray()
		{
			List<vpiuStruct> list = new List<vpiuStruct>();
			List<vpiuLed> leds = new List<vpiuLed>();
			List<vpiuSysLed> sysLeds = new List<vpiuSysLed>();
			try
			{
				using (FbCommand cmd = new FbCommand("select VPIU_ID from VPIU order by VPIU_ID", fbcon))
				using (FbDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						vpiuStruct vpiu = new vpiuStruct();
						vpiu.vpiuID = Convert.ToUInt64(reader[0]);
						list.Add(vpiu);
					}
				}
				for (int i = 0; i < list.Count; i++)
				{
					vpiuStruct vpiu = list[i];
					leds.Clear();
					sysLeds.Clear();
					using (FbCommand cmd = new FbCommand(
						"select i.VPIU_IND_NUM, coalesce(max(s.COLOR), 0), coalesce(max(s.IND), 0) from VPIU_IND i " +
						" left join (select VPIU_IND_ID, OBJ_STATUS_TYPE_ID from EL_OBJECT where EL_OBJECT_DEL_FL is null " +
						"            union all select VPIU_IND_ID, OBJ_STATUS_TYPE_ID from ZONE where ZONE_DEL_FL is null) o " +
						"   on o.VPIU_IND_ID = i.VPIU_IND_ID " +
						" left join VPIU_STAT s on s.VPIU_ID = i.VPIU_ID and s.STAT = o.OBJ_STATUS_TYPE_ID " +
						" where i.VPIU_ID = @VPIU_ID group by i.VPIU_IND_NUM", fbcon))
					{
						cmd.Parameters.AddWithValue("VPIU_ID", (long)vpiu.vpiuID);
						using (FbDataReader reader = cmd.ExecuteReader())
						{
							while (reader.Read())
							{
								vpiuLed led = new vpiuLed();
								led.ledNum = Convert.ToInt32(reader[0]);
								led.ledCurColorType = Convert.ToInt32(reader[1]);
								led.ledCurIndicateType = Convert.ToInt32(reader[2]);
								leds.Add(led);
							}
						}
					}
					using (FbCommand cmd = new FbCommand("select VPIU_SYS_IND_NUM, coalesce(IND, 0) from VPIU_SYS_IND where VPIU_ID = @VPIU_ID", fbcon))
					{
						cmd.Parameters.AddWithValue("VPIU_ID", (long)vpiu.vpiuID);
						using (FbDataReader reader = cmd.ExecuteReader())
						{
							while (reader.Read())
							{
								vpiuSysLed sysLed = new vpiuSysLed();
								sysLed.sysLedNum = Convert.ToInt32(reader[0]);
								sysLed.sysLedCurIndicate = Convert.ToInt32(reader[1]);
								sysLeds.Add(sysLed);
							}
						}
					}
					vpiu.vpiuLeds = leds.ToArray();
					vpiu.vpiuLedCount = vpiu.vpiuLeds.Length;
					vpiu.vpiuSysLeds = sysLeds.ToArray();
					vpiu.vpiuSysLedCount = vpiu.vpiuSysLeds.Length;
					list[i] = vpiu;
				}
				vpiuArrayList = list.ToArray();
			}
			catch
			{
				// Без связи с базой состояние остается прежним
			}
		}

		//Вывод списка в ListView, столбец 0 - код записи в Tag
		private void FillList(ListView lv, FbCommand cmd)
		{
			lv.Items.Clear();
			try
			{
				using (FbDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						ListViewItem item = lv.Items.Add(reader[1].ToString());
						item.Tag = reader[0].ToString();
						for (int i = 2; i < reader.FieldCount; i++)
							item.SubItems.Add(reader[i].ToString());
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(Properties.Resources.RefEditError + ": \n" + ex.Message, "Error",
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				cmd.Dispose();
			}
		}

		private void RefreshVPIU()
		{
			FillList(lvVPIU, new FbCommand("select VPIU_ID, VPIU_NM, VPIU_NUM, VPIU_EQU_CODE, VPIU_DRV_TCP_CODE, VPIU_ADV_COUNT from VPIU order by VPIU_NUM", fbcon));
			RefreshIndKeys();
		}

		private void RefreshIndKeys()
		{
			FbCommand cmdInd = new FbCommand("select VPIU_IND_ID, VPIU_IND_NUM, VPIU_IND_NM from VPIU_IND where VPIU_ID = @VPIU_ID order by VPIU_IND_NUM", fbcon);
			cmdInd.Parameters.AddWithValue("VPIU_ID", SelectedID(lvVPIU));
			FillList(lvInd, cmdInd);
			FbCommand cmdKeys = new FbCommand("select VPIU_KEYS_ID, VPIU_KEYS_NUM, VPIU_KEYS_SEC, VPIU_KEYS_SCR_CODE, VPIU_KEYS_SCR_DRV_CODE from VPIU_KEYS where VPIU_ID = @VPIU_ID order by VPIU_KEYS_NUM", fbcon);
			cmdKeys.Parameters.AddWithValue("VPIU_ID", SelectedID(lvVPIU));
			FillList(lvKeys, cmdKeys);
		}

		private string SelectedID(ListView lv)
		{
			return lv.SelectedItems.Count > 0 ? lv.SelectedItems[0].Tag.ToString() : "0";
		}

		private void fMainForm_Shown(object sender, EventArgs e)
		{
			if (fbcon.State != ConnectionState.Open) return;
			RefreshVPIU();
			FillVPIUArray();
			timer.Enabled = true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			FillVPIUArray();
		}

		private void fMainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			timer.Enabled = false;
			fbcon.Close();
		}

		private void lvVPIU_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshIndKeys();
		}

		private void tsbAddVPIU_Click(object sender, EventArgs e)
		{
			if (new edrefVPIU().AddFormShow() != "0") RefreshVPIU();
		}

		private void tsbEditVPIU_Click(object sender, EventArgs e)
		{
			if (lvVPIU.SelectedItems.Count == 0) return;
			new edrefVPIU().EditFormShow(SelectedID(lvVPIU));
			RefreshVPIU();
		}

		private void tsbDetails_Click(object sender, EventArgs e)
		{
			if (lvVPIU.SelectedItems.Count == 0) return;
			new VPIUDetails().ShowForm(SelectedID(lvVPIU), lvVPIU.SelectedItems[0].Text);
		}

		private void tsbEditInd_Click(object sender, EventArgs e)
		{
			if (lvInd.SelectedItems.Count == 0) return;
			new edrefVPIU_IND().EditFormShow(SelectedID(lvInd));
			RefreshIndKeys();
		}

		private void tsbAddKey_Click(object sender, EventArgs e)
		{
			if (lvVPIU.SelectedItems.Count == 0) return;
			if (new edrefVPIU_KEYS().AddFormShow(SelectedID(lvVPIU)) != "0") RefreshIndKeys();
		}

		private void tsbEditKey_Click(object sender, EventArgs e)
		{
			if (lvKeys.SelectedItems.Count == 0) return;
			new edrefVPIU_KEYS().EditFormShow(SelectedID(lvKeys));
			RefreshIndKeys();
		}

		private ListView NewList(DockStyle dock, params string[] columns)
		{
			ListView lv = new ListView();
			lv.Dock = dock;
			lv.View = View.Details;
			lv.FullRowSelect = true;
			lv.HideSelection = false;
			lv.MultiSelect = false;
			foreach (string column in columns)
				lv.Columns.Add(column, 110);
			Controls.Add(lv);
			return lv;
		}

		private void InitializeComponent()
		{
			timer = new Timer();
			timer.Interval = 1000;
			timer.Tick += new EventHandler(timer_Tick);
			lvInd = NewList(DockStyle.Fill, "Номер", "Индикатор");
			lvInd.DoubleClick += new EventHandler(tsbEditInd_Click);
			lvKeys = NewList(DockStyle.Right, "Кнопка", "Время, с", "Код сценария", "Код драйвера");
			lvKeys.Width = 400;
			lvKeys.DoubleClick += new EventHandler(tsbEditKey_Click);
			lvVPIU = NewList(DockStyle.Top, "Наименование", "Номер", "Код оборудования", "Код драйвера", "Адаптеров");
			lvVPIU.Height = 180;
			lvVPIU.SelectedIndexChanged += new EventHandler(lvVPIU_SelectedIndexChanged);
			lvVPIU.DoubleClick += new EventHandler(tsbEditVPIU_Click);
			toolStrip = new ToolStrip();
			toolStrip.Items.Add("Добавить ВПИУ", null, new EventHandler(tsbAddVPIU_Click));
			toolStrip.Items.Add("Изменить ВПИУ", null, new EventHandler(tsbEditVPIU_Click));
			toolStrip.Items.Add("Светодиоды", null, new EventHandler(tsbDetails_Click));
			toolStrip.Items.Add("Изменить индикатор", null, new EventHandler(tsbEditInd_Click));
			toolStrip.Items.Add("Добавить кнопку", null, new EventHandler(tsbAddKey_Click));
			toolStrip.Items.Add("Изменить кнопку", null, new EventHandler(tsbEditKey_Click));
			Controls.Add(toolStrip);
			Text = Properties.Resources.AppTitle;
			Width = 1000;
			Height = 600;
			Shown += new EventHandler(fMainForm_Shown);
			FormClosing += new FormClosingEventHandler(fMainForm_FormClosing);
		}
	}
}
