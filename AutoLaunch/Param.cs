/*
 * A settings dialog that fills its text boxes and language list from Global.ReadFromReg when
 * built, and writes every value back through Global.WriteToReg only after OK passes its two delay
 * checks. Each small icon next to an App box opens one shared OpenFileDialog and copies the chosen
 * file path into its own box. Cancel closes the form through its DialogResult and saves nothing.
 */
namespace AutoLaunch {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;


  public class Param : Form 
  {
    private GroupBox gbLang;
    private PictureBox pictureBox4;
    private Label label7;
    private ComboBox cbLang;
    private Button bCancel;
    private Button bOK;
    private GroupBox groupBox1;
    private TextBox txtDelay;
    private PictureBox pictureBox1;
    private Label label1;
    private PictureBox pictureBox3;
    private TextBox txtApp1;
    private Label label5;
    private PictureBox pictureBox5;
    private TextBox txtApp3;
    private Label label3;
    private PictureBox pictureBox2;
    private TextBox txtApp2;
    private Label label2;
    private OpenFileDialog openFileDialog;
    private PictureBox pictureBox7;
    private TextBox txtApp5;
    private Label label6;
    private PictureBox pictureBox6;
    private TextBox txtApp4;
    private Label label4;
    private TextBox txtDelayApp;
    private PictureBox pictureBox9;
    private TextBox txtApp7;
    private Label label9;
    private PictureBox pictureBox8;
    private TextBox txtApp6;
    private Label label8;
    private IContainer components = null;

    public Param() 
    {
      InitializeComponent();

      // Stored values are loaded only after InitializeComponent, because the text boxes and combo
      // box do not exist before it runs.
      bCancel.DialogResult = DialogResult.Cancel;
      txtDelay.Text = Global.ReadFromReg("Delay", "30", "");
      txtDelayApp.Text = Global.ReadFromReg("DelayApp", "10", "");
      txtApp1.Text = Global.ReadFromReg("App1", "", "");
      txtApp2.Text = Global.ReadFromReg("App2", "", "");
      txtApp3.Text = Global.ReadFromReg("App3", "", "");
      txtApp4.Text = Global.ReadFromReg("App4", "", "");
      txtApp5.Text = Global.ReadFromReg("App5", "", "");
      txtApp6.Text = Global.ReadFromReg("App6", "", "");
      txtApp7.Text = Global.ReadFromReg("App7", "", "");
      // cbLang is a DropDownList, so setting Text selects an entry only if the stored string
      // matches one of its three resource items.
      cbLang.Text = Global.ReadFromReg("Lang", "ru-RU", "");
    }
      
    /// <summary>
    /// Delay must be a whole number from 10 to 120 and DelayApp from 5 to 30. Text such as "150"
    /// fails the range test. Text such as "abc" or "" makes Convert.ToInt32 throw, and the catch
    /// handles it the same way. On either failure the bad field is cleared and focused, and the
    /// method returns before anything is saved.
    /// </summary>
    private void bOK_Click(object sender, EventArgs e) 
    {
      try {
        if(Convert.ToInt32(txtDelay.Text) < 10 || Convert.ToInt32(txtDelay.Text) > 120) { 
          txtDelay.Text = "";
          txtDelay.Focus();
          return;
        }
      }
      catch {
        txtDelay.Text = "";
        txtDelay.Focus();
        return;
      }

      try {
        if(Convert.ToInt32(txtDelayApp.Text) < 5 || Convert.ToInt32(txtDelayApp.Text) > 30) { 
          txtDelayApp.Text = "";
          txtDelayApp.Focus();
          return;
        }
      }
      catch {
        txtDelayApp.Text = "";
        txtDelayApp.Focus();
        return;
      }

      // Writing starts only after both checks pass, so a rejected entry leaves every stored value
      // unchanged. App paths and the language are saved as typed, including empty text.
      Global.WriteToReg("Delay", txtDelay.Text, "");
      Global.WriteToReg("DelayApp", txtDelayApp.Text, "");
      Global.WriteToReg("App1", txtApp1.Text, "");
      Global.WriteToReg("App2", txtApp2.Text, "");
      Global.WriteToReg("App3", txtApp3.Text, "");
      Global.WriteToReg("App4", txtApp4.Text, "");
      Global.WriteToReg("App5", txtApp5.Text, "");
      Global.WriteToReg("App6", txtApp6.Text, "");
      Global.WriteToReg("App7", txtApp7.Text, "");
      Global.WriteToReg("Lang", cbLang.Text, "");
      Close();
    }

    /// <summary>
    /// Icons map to boxes out of order: pictureBox3 fills txtApp1, pictureBox2 fills txtApp2, and
    /// pictureBox5 through pictureBox9 fill txtApp3 through txtApp7. If the file dialog is
    /// cancelled, the box is left as it was.
    /// </summary>
    private void pictureBox3_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp1.Text = openFileDialog.FileName;
    }

    private void pictureBox2_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp2.Text = openFileDialog.FileName;
    }

    private void pictureBox5_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp3.Text = openFileDialog.FileName;
    }

    private void pictureBox6_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp4.Text = openFileDialog.FileName;
    }

    private void pictureBox7_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp5.Text = openFileDialog.FileName;
    }

    private void pictureBox8_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp6.Text = openFileDialog.FileName;
    }

    private void pictureBox9_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
        txtApp7.Text = openFileDialog.FileName;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while the controls are built and resumed at the end. ApplyResources
    /// reads each control's text and placement from resources under the control's name, which also
    /// supplies cbLang's three items. The click handlers are attached here.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(Param));
      gbLang = new GroupBox();
      pictureBox4 = new PictureBox();
      label7 = new Label();
      cbLang = new ComboBox();
      bCancel = new Button();
      bOK = new Button();
      groupBox1 = new GroupBox();
      pictureBox9 = new PictureBox();
      txtApp7 = new TextBox();
      label9 = new Label();
      pictureBox8 = new PictureBox();
      txtApp6 = new TextBox();
      label8 = new Label();
      txtDelayApp = new TextBox();
      pictureBox7 = new PictureBox();
      txtApp5 = new TextBox();
      label6 = new Label();
      pictureBox6 = new PictureBox();
      txtApp4 = new TextBox();
      label4 = new Label();
      pictureBox5 = new PictureBox();
      txtApp3 = new TextBox();
      label3 = new Label();
      pictureBox2 = new PictureBox();
      txtApp2 = new TextBox();
      label2 = new Label();
      pictureBox3 = new PictureBox();
      txtApp1 = new TextBox();
      label5 = new Label();
      txtDelay = new TextBox();
      pictureBox1 = new PictureBox();
      label1 = new Label();
      openFileDialog = new OpenFileDialog();
      gbLang.SuspendLayout();
      ((ISupportInitialize)pictureBox4).BeginInit();
      groupBox1.SuspendLayout();
      ((ISupportInitialize)pictureBox9).BeginInit();
      ((ISupportInitialize)pictureBox8).BeginInit();
      ((ISupportInitialize)pictureBox7).BeginInit();
      ((ISupportInitialize)pictureBox6).BeginInit();
      ((ISupportInitialize)pictureBox5).BeginInit();
      ((ISupportInitialize)pictureBox2).BeginInit();
      ((ISupportInitialize)pictureBox3).BeginInit();
      ((ISupportInitialize)pictureBox1).BeginInit();
      SuspendLayout();

      // gbLang
      gbLang.Controls.Add(pictureBox4);
      gbLang.Controls.Add(label7);
      gbLang.Controls.Add(cbLang);
      resources.ApplyResources(gbLang, "gbLang");
      gbLang.Name = "gbLang";
      gbLang.TabStop = false;

      // pictureBox4
      pictureBox4.Image = Properties.Resources.Rename;
      resources.ApplyResources(pictureBox4, "pictureBox4");
      pictureBox4.Name = "pictureBox4";
      pictureBox4.TabStop = false;

      // label7
      resources.ApplyResources(label7, "label7");
      label7.Name = "label7";

      // cbLang
      cbLang.DropDownStyle = ComboBoxStyle.DropDownList;
      cbLang.FormattingEnabled = true;
      cbLang.Items.AddRange(new object[] {
        resources.GetString("cbLang.Items"),
        resources.GetString("cbLang.Items1"),
        resources.GetString("cbLang.Items2")});
      resources.ApplyResources(cbLang, "cbLang");
      cbLang.Name = "cbLang";

      // bCancel
      resources.ApplyResources(bCancel, "bCancel");
      bCancel.DialogResult = DialogResult.Cancel;
      bCancel.Name = "bCancel";
      bCancel.UseVisualStyleBackColor = true;

      // bOK
      resources.ApplyResources(bOK, "bOK");
      bOK.Name = "bOK";
      bOK.UseVisualStyleBackColor = true;
      bOK.Click += new EventHandler(bOK_Click);

      // groupBox1
      groupBox1.Controls.Add(pictureBox9);
      groupBox1.Controls.Add(txtApp7);
      groupBox1.Controls.Add(label9);
      groupBox1.Controls.Add(pictureBox8);
      groupBox1.Controls.Add(txtApp6);
      groupBox1.Controls.Add(label8);
      groupBox1.Controls.Add(txtDelayApp);
      groupBox1.Controls.Add(pictureBox7);
      groupBox1.Controls.Add(txtApp5);
      groupBox1.Controls.Add(label6);
      groupBox1.Controls.Add(pictureBox6);
      groupBox1.Controls.Add(txtApp4);
      groupBox1.Controls.Add(label4);
      groupBox1.Controls.Add(pictureBox5);
      groupBox1.Controls.Add(txtApp3);
      groupBox1.Controls.Add(label3);
      groupBox1.Controls.Add(pictureBox2);
      groupBox1.Controls.Add(txtApp2);
      groupBox1.Controls.Add(label2);
      groupBox1.Controls.Add(pictureBox3);
      groupBox1.Controls.Add(txtApp1);
      groupBox1.Controls.Add(label5);
      groupBox1.Controls.Add(txtDelay);
      groupBox1.Controls.Add(pictureBox1);
      groupBox1.Controls.Add(label1);
      resources.ApplyResources(groupBox1, "groupBox1");
      groupBox1.Name = "groupBox1";
      groupBox1.TabStop = false;

      // pictureBox9
      resources.ApplyResources(pictureBox9, "pictureBox9");
      pictureBox9.Name = "pictureBox9";
      pictureBox9.TabStop = false;
      pictureBox9.Click += new EventHandler(pictureBox9_Click);

      // txtApp7
      resources.ApplyResources(txtApp7, "txtApp7");
      txtApp7.Name = "txtApp7";

      // label9
      resources.ApplyResources(label9, "label9");
      label9.Name = "label9";

      // pictureBox8
      resources.ApplyResources(pictureBox8, "pictureBox8");
      pictureBox8.Name = "pictureBox8";
      pictureBox8.TabStop = false;
      pictureBox8.Click += new EventHandler(pictureBox8_Click);

      // txtApp6
      resources.ApplyResources(txtApp6, "txtApp6");
      txtApp6.Name = "txtApp6";

      // label8
      resources.ApplyResources(label8, "label8");
      label8.Name = "label8";

      // txtDelayApp
      resources.ApplyResources(txtDelayApp, "txtDelayApp");
      txtDelayApp.Name = "txtDelayApp";

      // pictureBox7
      resources.ApplyResources(pictureBox7, "pictureBox7");
      pictureBox7.Name = "pictureBox7";
      pictureBox7.TabStop = false;
      pictureBox7.Click += new EventHandler(pictureBox7_Click);

      // txtApp5
      resources.ApplyResources(txtApp5, "txtApp5");
      txtApp5.Name = "txtApp5";

      // label6
      resources.ApplyResources(label6, "label6");
      label6.Name = "label6";

      // pictureBox6
      resources.ApplyResources(pictureBox6, "pictureBox6");
      pictureBox6.Name = "pictureBox6";
      pictureBox6.TabStop = false;
      pictureBox6.Click += new EventHandler(pictureBox6_Click);

      // txtApp4
      resources.ApplyResources(txtApp4, "txtApp4");
      txtApp4.Name = "txtApp4";

      // label4
      resources.ApplyResources(label4, "label4");
      label4.Name = "label4";

      // pictureBox5
      resources.ApplyResources(pictureBox5, "pictureBox5");
      pictureBox5.Name = "pictureBox5";
      pictureBox5.TabStop = false;
      pictureBox5.Click += new EventHandler(pictureBox5_Click);

      // txtApp3
      resources.ApplyResources(txtApp3, "txtApp3");
      txtApp3.Name = "txtApp3";

      // label3
      resources.ApplyResources(label3, "label3");
      label3.Name = "label3";

      // pictureBox2
      resources.ApplyResources(pictureBox2, "pictureBox2");
      pictureBox2.Name = "pictureBox2";
      pictureBox2.TabStop = false;
      pictureBox2.Click += new EventHandler(pictureBox2_Click);

      // txtApp2
      resources.ApplyResources(txtApp2, "txtApp2");
      txtApp2.Name = "txtApp2";

      // label2
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";

      // pictureBox3
      resources.ApplyResources(pictureBox3, "pictureBox3");
      pictureBox3.Name = "pictureBox3";
      pictureBox3.TabStop = false;
      pictureBox3.Click += new EventHandler(pictureBox3_Click);

      // txtApp1
      resources.ApplyResources(txtApp1, "txtApp1");
      txtApp1.Name = "txtApp1";

      // label5
      resources.ApplyResources(label5, "label5");
      label5.Name = "label5";

      // txtDelay
      resources.ApplyResources(txtDelay, "txtDelay");
      txtDelay.Name = "txtDelay";

      // pictureBox1
      pictureBox1.Image = Properties.Resources.accept;
      resources.ApplyResources(pictureBox1, "pictureBox1");
      pictureBox1.Name = "pictureBox1";
      pictureBox1.TabStop = false;

      // label1
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";

      // openFileDialog
      resources.ApplyResources(openFileDialog, "openFileDialog");

      // Param
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(groupBox1);
      Controls.Add(gbLang);
      Controls.Add(bCancel);
      Controls.Add(bOK);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "Param";
      ShowInTaskbar = false;
      TopMost = true;
      gbLang.ResumeLayout(false);
      gbLang.PerformLayout();
      ((ISupportInitialize)pictureBox4).EndInit();
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      ((ISupportInitialize)pictureBox9).EndInit();
      ((ISupportInitialize)pictureBox8).EndInit();
      ((ISupportInitialize)pictureBox7).EndInit();
      ((ISupportInitialize)pictureBox6).EndInit();
      ((ISupportInitialize)pictureBox5).EndInit();
      ((ISupportInitialize)pictureBox2).EndInit();
      ((ISupportInitialize)pictureBox3).EndInit();
      ((ISupportInitialize)pictureBox1).EndInit();
      ResumeLayout(false);
    }
  }
}
