/*
 * Shows a modal dialog of 40 checkboxes that edits which branches are marked in the
 * USE_REPL_FILIALS row of SYS_CONFIG, through the shared Firebird connection MainForm.fbcon_main.
 * When the form is shown, LoadUsedFilials ticks the boxes from the stored mask. OK reads the local
 * FILIAL_CODE, and SaveUsedFilials then rebuilds and writes the mask; Cancel closes without
 * writing. The mask is an underscore followed by one '0' or '1' per slot, so character k stands
 * for the item at index k-1, which the save step identifies by its text parsed as k.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace RPM
{
    public class UsedFilials : Form
    {
        private System.Windows.Forms.Button bbCancel;
        private System.Windows.Forms.Button bbOK;
        private System.Windows.Forms.CheckedListBox checkedListBox;
        private System.ComponentModel.IContainer components = null;

        public UsedFilials()
        {
            InitializeComponent();
        }
        
        public void FormShow()//открытие модального диалога
        {
            this.ShowDialog();
        }
        /// <summary>
        /// Returns false and shows a message box on any exception, for example when the stored
        /// string is shorter than the range the loop reads.
        /// </summary>
        private bool LoadUsedFilials()//загрузка из БД в форму
        {
            try
            { 
                checkedListBox.ClearSelected();
                FbCommand cmd = new FbCommand(
                    " select SYS_CONFIG_TXT_VALUE from SYS_CONFIG "+ 
                    "  where SYS_CONFIG_NAME = 'USE_REPL_FILIALS' "
                    , MainForm.fbcon_main);
                FbDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // The bound is inclusive, so with 40 items it reads characters 0 through 40,
                    // which matches the 41-character mask that SaveUsedFilials writes.
                    for (int i = 0; i <= checkedListBox.Items.Count; i++)
                    {
                        // Character 0 is the underscore prefix, so a '1' at position i checks item
                        // i-1. For the mask "_01", the item at index 1 (the second box) is
                        // checked.
                        if (reader[0].ToString().Substring(i, 1) == "1")                         
                            checkedListBox.SetItemChecked(i - 1,true);
                    }
                
                }
                reader.Close(); reader.Dispose();
                cmd.Dispose();

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("LoadUsedFilials error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }    
        }
        /// <summary>
        /// filialCode is the local branch number, and its own box is unchecked before saving, so
        /// the local branch is left out of the mask. If the code is empty or not a number, the
        /// conversion throws and the empty catch skips this step.
        /// </summary>
        private bool SaveUsedFilials(string filialCode)//сохранение в БД из формы
        {
            byte[] crc = new byte[40];
            Array.Clear(crc, 0, crc.Length);
            string mask = "_";
            int NumCurrentFilial = 0;
            try
            {
                NumCurrentFilial = Convert.ToInt32(filialCode);
                if (NumCurrentFilial>0 && NumCurrentFilial <= checkedListBox.Items.Count)
                {
                    checkedListBox.SetItemChecked(NumCurrentFilial - 1,false);
                }
            }
            catch { }
            try
            {
                for (int i=0;i<checkedListBox.CheckedItems.Count ;i++)
                {
                    // Each checked item's text must parse as a number from 1 to 40, and that
                    // number sets the matching slot of the 40-byte array. For example, with items
                    // "2" and "5" checked, crc[1] and crc[4] become 1 and the mask is "_01001"
                    // followed by 35 zeros.
                    crc[Convert.ToInt32(checkedListBox.CheckedItems[i].ToString()) - 1] = 1;
                }

                for (int i=0;i < crc.Length; i++)
                {
                    if (crc[i] == 1)
                        mask += "1";
                    else
                        mask += "0";
                }

                FbCommand cmd = new FbCommand(
                    " update SYS_CONFIG set SYS_CONFIG_TXT_VALUE = @mask " +
                    "  where SYS_CONFIG_NAME = 'USE_REPL_FILIALS' "
                    , MainForm.fbcon_main);
                cmd.Parameters.AddWithValue("@mask", mask);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("SaveUsedFilials error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Reads FILIAL_CODE and accepts the first row only if it parses as an integer. If there is
        /// no row, or the parse or query fails, filialCode is left empty and the method returns
        /// false. The inner finally closes the reader before the early return leaves.
        /// </summary>
        private bool syncGetFilialCode(FbConnection fbcon, ref string filialCode)//получить код филиала локально
        {
            filialCode = "";
            FbCommand cmd = null;

            try
            {
                cmd = new FbCommand(
                    " select sys_config_txt_value from sys_config where sys_config_name = 'FILIAL_CODE'",
                    fbcon);
                FbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        filialCode = reader.GetString(0);
                        Convert.ToInt32(filialCode);
                        return true;
                    }
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }

                return false;
            }
            catch
            {
                filialCode = "";
                return false;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }
        private void UsedFilials_Shown(object sender, EventArgs e)
        {
            if (!this.LoadUsedFilials()) return;            
        }

        private void bbOK_Click(object sender, EventArgs e)
        {
            string filialCode = "";
            // The returned flag is not checked. An empty code only means no box is unchecked
            // during saving, and the form closes whether or not the save succeeded.
            syncGetFilialCode(MainForm.fbcon_main, ref filialCode);
            this.SaveUsedFilials(filialCode);

            this.Close();
        }
        private void bbCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsedFilials));
            this.bbCancel = new System.Windows.Forms.Button();
            this.bbOK = new System.Windows.Forms.Button();
            this.checkedListBox = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // bbCancel
            resources.ApplyResources(this.bbCancel, "bbCancel");
            this.bbCancel.Name = "bbCancel";
            this.bbCancel.UseVisualStyleBackColor = true;
            this.bbCancel.Click += new System.EventHandler(this.bbCancel_Click);
            // bbOK
            resources.ApplyResources(this.bbOK, "bbOK");
            this.bbOK.Name = "bbOK";
            this.bbOK.UseVisualStyleBackColor = true;
            this.bbOK.Click += new System.EventHandler(this.bbOK_Click);
            // checkedListBox
            resources.ApplyResources(this.checkedListBox, "checkedListBox");
            this.checkedListBox.FormattingEnabled = true;
            this.checkedListBox.Items.AddRange(new object[] {
            resources.GetString("checkedListBox.Items"),
            resources.GetString("checkedListBox.Items1"),
            resources.GetString("checkedListBox.Items2"),
            resources.GetString("checkedListBox.Items3"),
            resources.GetString("checkedListBox.Items4"),
            resources.GetString("checkedListBox.Items5"),
            resources.GetString("checkedListBox.Items6"),
            resources.GetString("checkedListBox.Items7"),
            resources.GetString("checkedListBox.Items8"),
            resources.GetString("checkedListBox.Items9"),
            resources.GetString("checkedListBox.Items10"),
            resources.GetString("checkedListBox.Items11"),
            resources.GetString("checkedListBox.Items12"),
            resources.GetString("checkedListBox.Items13"),
            resources.GetString("checkedListBox.Items14"),
            resources.GetString("checkedListBox.Items15"),
            resources.GetString("checkedListBox.Items16"),
            resources.GetString("checkedListBox.Items17"),
            resources.GetString("checkedListBox.Items18"),
            resources.GetString("checkedListBox.Items19"),
            resources.GetString("checkedListBox.Items20"),
            resources.GetString("checkedListBox.Items21"),
            resources.GetString("checkedListBox.Items22"),
            resources.GetString("checkedListBox.Items23"),
            resources.GetString("checkedListBox.Items24"),
            resources.GetString("checkedListBox.Items25"),
            resources.GetString("checkedListBox.Items26"),
            resources.GetString("checkedListBox.Items27"),
            resources.GetString("checkedListBox.Items28"),
            resources.GetString("checkedListBox.Items29"),
            resources.GetString("checkedListBox.Items30"),
            resources.GetString("checkedListBox.Items31"),
            resources.GetString("checkedListBox.Items32"),
            resources.GetString("checkedListBox.Items33"),
            resources.GetString("checkedListBox.Items34"),
            resources.GetString("checkedListBox.Items35"),
            resources.GetString("checkedListBox.Items36"),
            resources.GetString("checkedListBox.Items37"),
            resources.GetString("checkedListBox.Items38"),
            resources.GetString("checkedListBox.Items39")});
            this.checkedListBox.MultiColumn = true;
            this.checkedListBox.Name = "checkedListBox";
            // UsedFilials
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkedListBox);
            this.Controls.Add(this.bbOK);
            this.Controls.Add(this.bbCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UsedFilials";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.UsedFilials_Shown);
            this.ResumeLayout(false);
        }
    }
}
