using System;
namespace ELDEVO
{
    partial class edrefVPIU_IND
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(edrefVPIU_IND));
            this.bbOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbNM = new System.Windows.Forms.TextBox();
            this.bbCancel = new System.Windows.Forms.Button();
            this.listViewSelElObj = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.listViewUnSelElObj = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.bbSelElObj = new System.Windows.Forms.Button();
            this.bbUnSelElObj = new System.Windows.Forms.Button();
            this.listViewSelZone = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.listViewUnSelZone = new System.Windows.Forms.ListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.bbUnSelZone = new System.Windows.Forms.Button();
            this.bbSelZone = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bbOK
            // 
            resources.ApplyResources(this.bbOK, "bbOK");
            this.bbOK.Name = "bbOK";
            this.bbOK.UseVisualStyleBackColor = true;
            this.bbOK.Click += new System.EventHandler(this.bbOK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbNM
            // 
            resources.ApplyResources(this.tbNM, "tbNM");
            this.tbNM.Name = "tbNM";
            // 
            // bbCancel
            // 
            resources.ApplyResources(this.bbCancel, "bbCancel");
            this.bbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bbCancel.Name = "bbCancel";
            this.bbCancel.UseVisualStyleBackColor = true;
            this.bbCancel.Click += new System.EventHandler(this.bbCancel_Click);
            // 
            // listViewSelElObj
            // 
            resources.ApplyResources(this.listViewSelElObj, "listViewSelElObj");
            this.listViewSelElObj.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewSelElObj.FullRowSelect = true;
            this.listViewSelElObj.Name = "listViewSelElObj";
            this.listViewSelElObj.UseCompatibleStateImageBehavior = false;
            this.listViewSelElObj.View = System.Windows.Forms.View.Details;
            this.listViewSelElObj.DoubleClick += new System.EventHandler(this.bbUnSelElObj_Click);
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
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // listViewUnSelElObj
            // 
            resources.ApplyResources(this.listViewUnSelElObj, "listViewUnSelElObj");
            this.listViewUnSelElObj.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listViewUnSelElObj.FullRowSelect = true;
            this.listViewUnSelElObj.Name = "listViewUnSelElObj";
            this.listViewUnSelElObj.UseCompatibleStateImageBehavior = false;
            this.listViewUnSelElObj.View = System.Windows.Forms.View.Details;
            this.listViewUnSelElObj.DoubleClick += new System.EventHandler(this.bbSelElObj_Click);
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // columnHeader10
            // 
            resources.ApplyResources(this.columnHeader10, "columnHeader10");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // bbSelElObj
            // 
            resources.ApplyResources(this.bbSelElObj, "bbSelElObj");
            this.bbSelElObj.Name = "bbSelElObj";
            this.bbSelElObj.UseVisualStyleBackColor = true;
            this.bbSelElObj.Click += new System.EventHandler(this.bbSelElObj_Click);
            // 
            // bbUnSelElObj
            // 
            resources.ApplyResources(this.bbUnSelElObj, "bbUnSelElObj");
            this.bbUnSelElObj.Name = "bbUnSelElObj";
            this.bbUnSelElObj.UseVisualStyleBackColor = true;
            this.bbUnSelElObj.Click += new System.EventHandler(this.bbUnSelElObj_Click);
            // 
            // listViewSelZone
            // 
            resources.ApplyResources(this.listViewSelZone, "listViewSelZone");
            this.listViewSelZone.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15});
            this.listViewSelZone.FullRowSelect = true;
            this.listViewSelZone.Name = "listViewSelZone";
            this.listViewSelZone.UseCompatibleStateImageBehavior = false;
            this.listViewSelZone.View = System.Windows.Forms.View.Details;
            this.listViewSelZone.DoubleClick += new System.EventHandler(this.bbUnSelZone_Click);
            // 
            // columnHeader11
            // 
            resources.ApplyResources(this.columnHeader11, "columnHeader11");
            // 
            // columnHeader12
            // 
            resources.ApplyResources(this.columnHeader12, "columnHeader12");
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
            // listViewUnSelZone
            // 
            resources.ApplyResources(this.listViewUnSelZone, "listViewUnSelZone");
            this.listViewUnSelZone.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20});
            this.listViewUnSelZone.FullRowSelect = true;
            this.listViewUnSelZone.Name = "listViewUnSelZone";
            this.listViewUnSelZone.UseCompatibleStateImageBehavior = false;
            this.listViewUnSelZone.View = System.Windows.Forms.View.Details;
            this.listViewUnSelZone.DoubleClick += new System.EventHandler(this.bbSelZone_Click);
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // columnHeader17
            // 
            resources.ApplyResources(this.columnHeader17, "columnHeader17");
            // 
            // columnHeader18
            // 
            resources.ApplyResources(this.columnHeader18, "columnHeader18");
            // 
            // columnHeader19
            // 
            resources.ApplyResources(this.columnHeader19, "columnHeader19");
            // 
            // columnHeader20
            // 
            resources.ApplyResources(this.columnHeader20, "columnHeader20");
            // 
            // bbUnSelZone
            // 
            resources.ApplyResources(this.bbUnSelZone, "bbUnSelZone");
            this.bbUnSelZone.Name = "bbUnSelZone";
            this.bbUnSelZone.UseVisualStyleBackColor = true;
            this.bbUnSelZone.Click += new System.EventHandler(this.bbUnSelZone_Click);
            // 
            // bbSelZone
            // 
            resources.ApplyResources(this.bbSelZone, "bbSelZone");
            this.bbSelZone.Name = "bbSelZone";
            this.bbSelZone.UseVisualStyleBackColor = true;
            this.bbSelZone.Click += new System.EventHandler(this.bbSelZone_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // edrefVPIU_IND
            // 
            this.AcceptButton = this.bbOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bbCancel;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.bbUnSelZone);
            this.Controls.Add(this.bbSelZone);
            this.Controls.Add(this.listViewUnSelZone);
            this.Controls.Add(this.listViewSelZone);
            this.Controls.Add(this.bbUnSelElObj);
            this.Controls.Add(this.bbSelElObj);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listViewUnSelElObj);
            this.Controls.Add(this.listViewSelElObj);
            this.Controls.Add(this.bbOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbNM);
            this.Controls.Add(this.bbCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "edrefVPIU_IND";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.edrefVPIU_IND_FormClosing);
            this.Shown += new EventHandler(this.edrefVPIU_IND_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button bbOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbNM;
        private System.Windows.Forms.Button bbCancel;
        private System.Windows.Forms.ListView listViewSelElObj;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ListView listViewUnSelElObj;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button bbSelElObj;
        private System.Windows.Forms.Button bbUnSelElObj;
        private System.Windows.Forms.ListView listViewSelZone;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ListView listViewUnSelZone;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.Button bbUnSelZone;
        private System.Windows.Forms.Button bbSelZone;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
    }
}
