/*
 * Shows a modal window with the LED states of one VPIU whose ID is passed in. ShowForm builds 224
 * LED pictures in columns of 16 and 10 labelled system LEDs, then starts a 500 ms timer. Each tick
 * reads the fMainForm.vpiuArrayList entry with the same ID and sets each picture's image by colour
 * and indicate mode. Pictures are found again by control name, so creation names and the LED
 * numbers in that shared data must match. A picture's Tag keeps its blink phase between ticks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ELDEVO
{
	/// <summary>
	/// Summary description for VPIUDetails.
	/// </summary>
	public class VPIUDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// These are indexes into ilVPIUDetail and follow the order in which InitializeComponent
		/// adds its images. Index 2 is the unlit image, used for off and for the dark half of a
		/// blink.
		/// </summary>
		private const int LED_DISABLED = 2;
		private const int LED_GREEN = 0;
		private const int LED_YELLOW = 1;
		private const int LED_RED = 3;
		// кол-во светодиодов в ВПИУ
		private const int MAX_LED_COUNT = 224;
		private System.Windows.Forms.Button   bbOK;
		private System.Windows.Forms.ImageList ilVPIUDetail;
		private System.Windows.Forms.Timer    timer;
		private System.Windows.Forms.ToolTip  toolTip;
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// This is parsed in ShowForm, and timer_Tick uses it to pick the matching entry in
        /// fMainForm.vpiuArrayList.
        /// </summary>
        public ulong VPIUID;

		public VPIUDetails() : base() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// вывод формы со светодиодами ВПИУ
		/// </summary>
		public void ShowForm (string _VPIUID, string _VPIUName)
		{
			this.Text = _VPIUName;
			// Convert.ToUInt64 throws on a non-numeric or negative string before any control is
			// built.
			VPIUID = System.Convert.ToUInt64(_VPIUID);

			int i = 0;
			int j = 0;
			int Left=150;
			string SysLedName="";
			int ImageLeft=0, ImageTop=0;

			// LEDs fill columns of 16 from top to bottom at a 24-pixel pitch, starting at x = 162
			// to leave room for the system LED column. For example, lp = 17 gives column 1, row 0,
			// so Left = 186 and Top = 12, and lp = 224 lands at Left = 474, Top = 372.
			for(int lp=1; lp <= MAX_LED_COUNT; lp++)
			{
				PictureBox pb = new PictureBox();
				// The name "Image" plus the LED number is the key timer_Tick uses to find this box
				// in Controls.
				pb.Name = "Image" + lp.ToString();
				pb.Left = Left+i*24+12;
				pb.Top = j*24+12;
				// Tag 0 is the starting blink phase, and timer_Tick casts Tag to int, so it must
				// stay an int.
				pb.Tag = 0;
				pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
				pb.Parent = this;
				pb.Image = ilVPIUDetail.Images[2];
				pb.Cursor = System.Windows.Forms.Cursors.Hand;

				ImageLeft = pb.Left; ImageTop = pb.Top;
				toolTip.SetToolTip(pb, fMainForm.GetLedName(VPIUID, lp));

				pb.MouseEnter += new EventHandler(pbMouseEnter);
				pb.MouseLeave += new EventHandler(pbMouseLeave);

				j++;
				if(j >= 16)
				{
					j = 0;
					i++; // новая колонка
				}
			}

            // With 224 LEDs the last box sits at 474, 372, which gives a 516 by 482 window.
            this.Width = ImageLeft + 42;
            this.Height = ImageTop + 110;

            j = 0;
			// System LEDs form one column at the left edge with a label beside each. Their boxes
			// are named "SysImage" plus the number and get no tooltip or hover handlers.
			for(int lp=1; lp <= 10; lp++)
			{
				Label l = new Label();
				l.Name = "SysLabel" + lp.ToString();
				l.Parent = this;
				l.Left = 35;
				l.Top = j*24+12;
				l.AutoSize = false;
				l.Width = 120;
                SysLedName = fMainForm.GetSysLedName(VPIUID, lp);
				l.Text = SysLedName;

				PictureBox pb = new PictureBox();
				pb.Name = "SysImage" + lp.ToString();
				pb.Left = 12;
				pb.Top = j*24+12;
				pb.Tag = 0;
				pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
				pb.Parent = this;
				pb.Image = ilVPIUDetail.Images[2];

				j++;
			}
			// The timer starts only after all named boxes exist, and ShowDialog blocks until the
			// window closes.
			timer.Enabled = true;
			ShowDialog();
		}

		private void bbOK_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// циклический опрос состояния светодиодов ВПИУ
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			int LedImgIndex = -1;

			// Each entry with a matching ID is redrawn, and if none matches, the boxes keep their
			// last images.
			for(int i=0; i < fMainForm.vpiuArrayList.Length; i++)
			{
				if(fMainForm.vpiuArrayList[i].vpiuID == VPIUID)
				{
					for(int j=0; j < fMainForm.vpiuArrayList[i].vpiuLedCount; j++)
					{
						// Numbers above 224 have no box, so they are skipped.
						if (fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum > MAX_LED_COUNT)
						{
							continue;
						}

						// Colour type 1 is green, 2 is red and 3 is yellow, and any other value
						// shows the unlit image.
						if (fMainForm.vpiuArrayList[i].vpiuLeds[j].ledCurColorType == 1)
							LedImgIndex = LED_GREEN;
						else if (fMainForm.vpiuArrayList[i].vpiuLeds[j].ledCurColorType == 2)
							LedImgIndex = LED_RED;
						else if (fMainForm.vpiuArrayList[i].vpiuLeds[j].ledCurColorType == 3)
							LedImgIndex = LED_YELLOW;
						else
							LedImgIndex = LED_DISABLED;

						if (fMainForm.vpiuArrayList[i].vpiuLeds[j].ledCurIndicateType == 0) // выкл
						{
							((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Image = ilVPIUDetail.Images[2];
							((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Tag = 0;
						}
						else if (fMainForm.vpiuArrayList[i].vpiuLeds[j].ledCurIndicateType == 1) // вкл
						{
							((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Image = ilVPIUDetail.Images[LedImgIndex];
							((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Tag = 0;
						}
						else // мигание
						{
							// Blinking flips Tag on every tick, so at a 500 ms interval the LED is
							// dark for one tick and lit for the next, a one-second cycle.
							if((int)((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Tag == 0)
							{
								((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Image = ilVPIUDetail.Images[2];
								((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Tag = 1;
							}
							else
							{
								((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Image = ilVPIUDetail.Images[LedImgIndex];
								((PictureBox)(this.Controls["Image" + fMainForm.vpiuArrayList[i].vpiuLeds[j].ledNum.ToString()])).Tag = 0;
							}
						}
					}

					for(int j=0; j < fMainForm.vpiuArrayList[i].vpiuSysLedCount; j++)
					{
						if (fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum > 10)
						{
							continue;
						}

						// System LEDs have no colour type, so any non-zero state shows red.
						if (fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedCurIndicate != 0)
							LedImgIndex = LED_RED;
						else
							LedImgIndex = LED_DISABLED;

						if (fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedCurIndicate == 0) // выкл
						{
							((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Image = ilVPIUDetail.Images[2];
							((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Tag = 0;
						}
						else if (fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedCurIndicate == 1) // вкл
						{
							((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Image = ilVPIUDetail.Images[LedImgIndex];
							((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Tag = 0;
						}
						else // мигание
						{
							if((int)((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Tag == 0)
							{
								((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Image = ilVPIUDetail.Images[2];
								((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Tag = 1;
							}
							else
							{
								((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Image = ilVPIUDetail.Images[LedImgIndex];
								((PictureBox)(this.Controls["SysImage" + fMainForm.vpiuArrayList[i].vpiuSysLeds[j].sysLedNum.ToString()])).Tag = 0;
							}
						}
					}
				}
			}
		}

		private void bbOK_Click_1(object sender, System.EventArgs e)
		{
            this.Close();
		}

		private void pbMouseEnter(object sender, System.EventArgs e)
		{
			
		}

		private void pbMouseLeave(object sender, System.EventArgs e)
		{
			
		}

		protected override void Dispose( bool disposing )
		{
			// The timer is stopped first so that no tick runs against controls being disposed.
			this.timer.Enabled = false;
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VPIUDetails));
			this.bbOK = new System.Windows.Forms.Button();
			this.ilVPIUDetail = new System.Windows.Forms.ImageList(this.components);
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// bbOK
			// 
			resources.ApplyResources(this.bbOK, "bbOK");
			this.bbOK.Name = "bbOK";
			this.bbOK.UseVisualStyleBackColor = true;
			this.bbOK.Click += new System.EventHandler(this.bbOK_Click_1);
			// 
			// ilVPIUDetail
			// 
			this.ilVPIUDetail.Images.Add(Properties.Resources.Medicine_Liquid_Green);
			this.ilVPIUDetail.Images.Add(Properties.Resources.Medicine_Liquid_Orange);
			this.ilVPIUDetail.Images.Add(Properties.Resources.Medicine_Liquid_Orange_dis);
			this.ilVPIUDetail.Images.Add(Properties.Resources.Medicine_Liquid_Red);
			this.ilVPIUDetail.TransparentColor = System.Drawing.Color.Transparent;
			this.ilVPIUDetail.Images.SetKeyName(0, "Medicine Liquid Green.bmp");
			this.ilVPIUDetail.Images.SetKeyName(1, "Medicine Liquid Orange.bmp");
			this.ilVPIUDetail.Images.SetKeyName(2, "Medicine Liquid Orange dis.bmp");
			this.ilVPIUDetail.Images.SetKeyName(3, "Medicine Liquid Red.bmp");
			// 
			// timer
			// 
			this.timer.Interval = 500;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// toolTip
			// 
			this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			// 
			// VPIUDetails
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.bbOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VPIUDetails";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
