namespace RPM
{
    partial class Stat
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Stat));
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkedListBoxFilial = new System.Windows.Forms.CheckedListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lvReplDel = new System.Windows.Forms.ListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.lvReplInsUpdSch = new System.Windows.Forms.ListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.lvReplInsUpdPerson = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lvReplInsUpd = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.gbReload = new System.Windows.Forms.GroupBox();
            this.bbCheckJournal = new System.Windows.Forms.Button();
            this.bbReloadWithJournal = new System.Windows.Forms.Button();
            this.bbReloadWithOutJournal = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cbFilialNum = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.gbReload.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.checkedListBoxFilial);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lvReplDel);
            this.groupBox1.Controls.Add(this.lvReplInsUpdSch);
            this.groupBox1.Controls.Add(this.lvReplInsUpdPerson);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lvReplInsUpd);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // checkedListBoxFilial
            // 
            resources.ApplyResources(this.checkedListBoxFilial, "checkedListBoxFilial");
            this.checkedListBoxFilial.FormattingEnabled = true;
            this.checkedListBoxFilial.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxFilial.Items"),
            resources.GetString("checkedListBoxFilial.Items1"),
            resources.GetString("checkedListBoxFilial.Items2"),
            resources.GetString("checkedListBoxFilial.Items3"),
            resources.GetString("checkedListBoxFilial.Items4"),
            resources.GetString("checkedListBoxFilial.Items5"),
            resources.GetString("checkedListBoxFilial.Items6"),
            resources.GetString("checkedListBoxFilial.Items7"),
            resources.GetString("checkedListBoxFilial.Items8"),
            resources.GetString("checkedListBoxFilial.Items9"),
            resources.GetString("checkedListBoxFilial.Items10"),
            resources.GetString("checkedListBoxFilial.Items11"),
            resources.GetString("checkedListBoxFilial.Items12"),
            resources.GetString("checkedListBoxFilial.Items13"),
            resources.GetString("checkedListBoxFilial.Items14"),
            resources.GetString("checkedListBoxFilial.Items15"),
            resources.GetString("checkedListBoxFilial.Items16"),
            resources.GetString("checkedListBoxFilial.Items17"),
            resources.GetString("checkedListBoxFilial.Items18"),
            resources.GetString("checkedListBoxFilial.Items19"),
            resources.GetString("checkedListBoxFilial.Items20"),
            resources.GetString("checkedListBoxFilial.Items21"),
            resources.GetString("checkedListBoxFilial.Items22"),
            resources.GetString("checkedListBoxFilial.Items23"),
            resources.GetString("checkedListBoxFilial.Items24"),
            resources.GetString("checkedListBoxFilial.Items25"),
            resources.GetString("checkedListBoxFilial.Items26"),
            resources.GetString("checkedListBoxFilial.Items27"),
            resources.GetString("checkedListBoxFilial.Items28"),
            resources.GetString("checkedListBoxFilial.Items29"),
            resources.GetString("checkedListBoxFilial.Items30"),
            resources.GetString("checkedListBoxFilial.Items31"),
            resources.GetString("checkedListBoxFilial.Items32"),
            resources.GetString("checkedListBoxFilial.Items33"),
            resources.GetString("checkedListBoxFilial.Items34"),
            resources.GetString("checkedListBoxFilial.Items35"),
            resources.GetString("checkedListBoxFilial.Items36"),
            resources.GetString("checkedListBoxFilial.Items37"),
            resources.GetString("checkedListBoxFilial.Items38"),
            resources.GetString("checkedListBoxFilial.Items39")});
            this.checkedListBoxFilial.Name = "checkedListBoxFilial";
            this.checkedListBoxFilial.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFilial_ItemCheck);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lvReplDel
            // 
            resources.ApplyResources(this.lvReplDel, "lvReplDel");
            this.lvReplDel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15});
            this.lvReplDel.FullRowSelect = true;
            this.lvReplDel.MultiSelect = false;
            this.lvReplDel.Name = "lvReplDel";
            this.lvReplDel.UseCompatibleStateImageBehavior = false;
            this.lvReplDel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader13
            // 
            resources.ApplyResources(this.columnHeader13, "columnHeader13");
            // 
            // columnHeader14
            // 
            resources.ApplyResources(this.columnHeader14, "columnHeader14");
            // 
            // columnHeader15
            // 
            resources.ApplyResources(this.columnHeader15, "columnHeader15");
            // 
            // lvReplInsUpdSch
            // 
            resources.ApplyResources(this.lvReplInsUpdSch, "lvReplInsUpdSch");
            this.lvReplInsUpdSch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.lvReplInsUpdSch.FullRowSelect = true;
            this.lvReplInsUpdSch.MultiSelect = false;
            this.lvReplInsUpdSch.Name = "lvReplInsUpdSch";
            this.lvReplInsUpdSch.UseCompatibleStateImageBehavior = false;
            this.lvReplInsUpdSch.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // columnHeader10
            // 
            resources.ApplyResources(this.columnHeader10, "columnHeader10");
            // 
            // columnHeader11
            // 
            resources.ApplyResources(this.columnHeader11, "columnHeader11");
            // 
            // lvReplInsUpdPerson
            // 
            resources.ApplyResources(this.lvReplInsUpdPerson, "lvReplInsUpdPerson");
            this.lvReplInsUpdPerson.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.lvReplInsUpdPerson.FullRowSelect = true;
            this.lvReplInsUpdPerson.MultiSelect = false;
            this.lvReplInsUpdPerson.Name = "lvReplInsUpdPerson";
            this.lvReplInsUpdPerson.UseCompatibleStateImageBehavior = false;
            this.lvReplInsUpdPerson.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lvReplInsUpd
            // 
            resources.ApplyResources(this.lvReplInsUpd, "lvReplInsUpd");
            this.lvReplInsUpd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvReplInsUpd.FullRowSelect = true;
            this.lvReplInsUpd.MultiSelect = false;
            this.lvReplInsUpd.Name = "lvReplInsUpd";
            this.lvReplInsUpd.UseCompatibleStateImageBehavior = false;
            this.lvReplInsUpd.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // gbReload
            // 
            resources.ApplyResources(this.gbReload, "gbReload");
            this.gbReload.Controls.Add(this.bbCheckJournal);
            this.gbReload.Controls.Add(this.bbReloadWithJournal);
            this.gbReload.Controls.Add(this.bbReloadWithOutJournal);
            this.gbReload.Controls.Add(this.label6);
            this.gbReload.Controls.Add(this.cbFilialNum);
            this.gbReload.Name = "gbReload";
            this.gbReload.TabStop = false;
            // 
            // bbCheckJournal
            // 
            resources.ApplyResources(this.bbCheckJournal, "bbCheckJournal");
            this.bbCheckJournal.Name = "bbCheckJournal";
            this.bbCheckJournal.UseVisualStyleBackColor = true;
            this.bbCheckJournal.Click += new System.EventHandler(this.bbCheckJournal_Click);
            // 
            // bbReloadWithJournal
            // 
            resources.ApplyResources(this.bbReloadWithJournal, "bbReloadWithJournal");
            this.bbReloadWithJournal.Name = "bbReloadWithJournal";
            this.bbReloadWithJournal.UseVisualStyleBackColor = true;
            this.bbReloadWithJournal.Click += new System.EventHandler(this.bbReloadWithJournal_Click);
            // 
            // bbReloadWithOutJournal
            // 
            resources.ApplyResources(this.bbReloadWithOutJournal, "bbReloadWithOutJournal");
            this.bbReloadWithOutJournal.Name = "bbReloadWithOutJournal";
            this.bbReloadWithOutJournal.UseVisualStyleBackColor = true;
            this.bbReloadWithOutJournal.Click += new System.EventHandler(this.bbReloadWithOutJournal_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbFilialNum
            // 
            resources.ApplyResources(this.cbFilialNum, "cbFilialNum");
            this.cbFilialNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilialNum.FormattingEnabled = true;
            this.cbFilialNum.Items.AddRange(new object[] {
            resources.GetString("cbFilialNum.Items"),
            resources.GetString("cbFilialNum.Items1"),
            resources.GetString("cbFilialNum.Items2"),
            resources.GetString("cbFilialNum.Items3"),
            resources.GetString("cbFilialNum.Items4"),
            resources.GetString("cbFilialNum.Items5"),
            resources.GetString("cbFilialNum.Items6"),
            resources.GetString("cbFilialNum.Items7"),
            resources.GetString("cbFilialNum.Items8"),
            resources.GetString("cbFilialNum.Items9"),
            resources.GetString("cbFilialNum.Items10"),
            resources.GetString("cbFilialNum.Items11"),
            resources.GetString("cbFilialNum.Items12"),
            resources.GetString("cbFilialNum.Items13"),
            resources.GetString("cbFilialNum.Items14"),
            resources.GetString("cbFilialNum.Items15"),
            resources.GetString("cbFilialNum.Items16"),
            resources.GetString("cbFilialNum.Items17"),
            resources.GetString("cbFilialNum.Items18"),
            resources.GetString("cbFilialNum.Items19"),
            resources.GetString("cbFilialNum.Items20"),
            resources.GetString("cbFilialNum.Items21"),
            resources.GetString("cbFilialNum.Items22"),
            resources.GetString("cbFilialNum.Items23"),
            resources.GetString("cbFilialNum.Items24"),
            resources.GetString("cbFilialNum.Items25"),
            resources.GetString("cbFilialNum.Items26"),
            resources.GetString("cbFilialNum.Items27"),
            resources.GetString("cbFilialNum.Items28"),
            resources.GetString("cbFilialNum.Items29"),
            resources.GetString("cbFilialNum.Items30"),
            resources.GetString("cbFilialNum.Items31"),
            resources.GetString("cbFilialNum.Items32"),
            resources.GetString("cbFilialNum.Items33"),
            resources.GetString("cbFilialNum.Items34"),
            resources.GetString("cbFilialNum.Items35"),
            resources.GetString("cbFilialNum.Items36"),
            resources.GetString("cbFilialNum.Items37"),
            resources.GetString("cbFilialNum.Items38"),
            resources.GetString("cbFilialNum.Items39")});
            this.cbFilialNum.Name = "cbFilialNum";
            // 
            // Stat
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbReload);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Stat";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Stat_FormClosing);
            this.Shown += new System.EventHandler(this.Stat_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbReload.ResumeLayout(false);
            this.gbReload.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvReplInsUpd;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView lvReplDel;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ListView lvReplInsUpdSch;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ListView lvReplInsUpdPerson;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckedListBox checkedListBoxFilial;
        private System.Windows.Forms.GroupBox gbReload;
        private System.Windows.Forms.Button bbReloadWithJournal;
        private System.Windows.Forms.Button bbReloadWithOutJournal;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbFilialNum;
        private System.Windows.Forms.Button bbCheckJournal;

    }
}
