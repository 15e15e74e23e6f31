namespace ELDEVO
{
    partial class edrefVPIU_KEYS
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(edrefVPIU_KEYS));
            this.label3 = new System.Windows.Forms.Label();
            this.cbKeyNum = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbKeySec = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbKeyScrCode = new System.Windows.Forms.ComboBox();
            this.bbOK = new System.Windows.Forms.Button();
            this.bbCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tbKeyScrDrvCode = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbKeyNum
            // 
            resources.ApplyResources(this.cbKeyNum, "cbKeyNum");
            this.cbKeyNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeyNum.FormattingEnabled = true;
            this.cbKeyNum.Items.AddRange(new object[] {
            resources.GetString("cbKeyNum.Items"),
            resources.GetString("cbKeyNum.Items1"),
            resources.GetString("cbKeyNum.Items2"),
            resources.GetString("cbKeyNum.Items3"),
            resources.GetString("cbKeyNum.Items4"),
            resources.GetString("cbKeyNum.Items5"),
            resources.GetString("cbKeyNum.Items6"),
            resources.GetString("cbKeyNum.Items7"),
            resources.GetString("cbKeyNum.Items8"),
            resources.GetString("cbKeyNum.Items9"),
            resources.GetString("cbKeyNum.Items10"),
            resources.GetString("cbKeyNum.Items11"),
            resources.GetString("cbKeyNum.Items12"),
            resources.GetString("cbKeyNum.Items13"),
            resources.GetString("cbKeyNum.Items14"),
            resources.GetString("cbKeyNum.Items15"),
            resources.GetString("cbKeyNum.Items16"),
            resources.GetString("cbKeyNum.Items17"),
            resources.GetString("cbKeyNum.Items18"),
            resources.GetString("cbKeyNum.Items19"),
            resources.GetString("cbKeyNum.Items20"),
            resources.GetString("cbKeyNum.Items21"),
            resources.GetString("cbKeyNum.Items22"),
            resources.GetString("cbKeyNum.Items23"),
            resources.GetString("cbKeyNum.Items24"),
            resources.GetString("cbKeyNum.Items25"),
            resources.GetString("cbKeyNum.Items26"),
            resources.GetString("cbKeyNum.Items27"),
            resources.GetString("cbKeyNum.Items28"),
            resources.GetString("cbKeyNum.Items29"),
            resources.GetString("cbKeyNum.Items30"),
            resources.GetString("cbKeyNum.Items31"),
            resources.GetString("cbKeyNum.Items32"),
            resources.GetString("cbKeyNum.Items33"),
            resources.GetString("cbKeyNum.Items34"),
            resources.GetString("cbKeyNum.Items35"),
            resources.GetString("cbKeyNum.Items36"),
            resources.GetString("cbKeyNum.Items37"),
            resources.GetString("cbKeyNum.Items38"),
            resources.GetString("cbKeyNum.Items39"),
            resources.GetString("cbKeyNum.Items40"),
            resources.GetString("cbKeyNum.Items41"),
            resources.GetString("cbKeyNum.Items42"),
            resources.GetString("cbKeyNum.Items43"),
            resources.GetString("cbKeyNum.Items44"),
            resources.GetString("cbKeyNum.Items45"),
            resources.GetString("cbKeyNum.Items46"),
            resources.GetString("cbKeyNum.Items47"),
            resources.GetString("cbKeyNum.Items48"),
            resources.GetString("cbKeyNum.Items49"),
            resources.GetString("cbKeyNum.Items50"),
            resources.GetString("cbKeyNum.Items51"),
            resources.GetString("cbKeyNum.Items52"),
            resources.GetString("cbKeyNum.Items53"),
            resources.GetString("cbKeyNum.Items54"),
            resources.GetString("cbKeyNum.Items55"),
            resources.GetString("cbKeyNum.Items56"),
            resources.GetString("cbKeyNum.Items57"),
            resources.GetString("cbKeyNum.Items58"),
            resources.GetString("cbKeyNum.Items59"),
            resources.GetString("cbKeyNum.Items60"),
            resources.GetString("cbKeyNum.Items61"),
            resources.GetString("cbKeyNum.Items62"),
            resources.GetString("cbKeyNum.Items63"),
            resources.GetString("cbKeyNum.Items64"),
            resources.GetString("cbKeyNum.Items65"),
            resources.GetString("cbKeyNum.Items66"),
            resources.GetString("cbKeyNum.Items67"),
            resources.GetString("cbKeyNum.Items68"),
            resources.GetString("cbKeyNum.Items69"),
            resources.GetString("cbKeyNum.Items70"),
            resources.GetString("cbKeyNum.Items71"),
            resources.GetString("cbKeyNum.Items72"),
            resources.GetString("cbKeyNum.Items73"),
            resources.GetString("cbKeyNum.Items74"),
            resources.GetString("cbKeyNum.Items75"),
            resources.GetString("cbKeyNum.Items76"),
            resources.GetString("cbKeyNum.Items77"),
            resources.GetString("cbKeyNum.Items78"),
            resources.GetString("cbKeyNum.Items79"),
            resources.GetString("cbKeyNum.Items80"),
            resources.GetString("cbKeyNum.Items81"),
            resources.GetString("cbKeyNum.Items82"),
            resources.GetString("cbKeyNum.Items83"),
            resources.GetString("cbKeyNum.Items84"),
            resources.GetString("cbKeyNum.Items85"),
            resources.GetString("cbKeyNum.Items86"),
            resources.GetString("cbKeyNum.Items87"),
            resources.GetString("cbKeyNum.Items88"),
            resources.GetString("cbKeyNum.Items89"),
            resources.GetString("cbKeyNum.Items90"),
            resources.GetString("cbKeyNum.Items91"),
            resources.GetString("cbKeyNum.Items92"),
            resources.GetString("cbKeyNum.Items93"),
            resources.GetString("cbKeyNum.Items94"),
            resources.GetString("cbKeyNum.Items95"),
            resources.GetString("cbKeyNum.Items96"),
            resources.GetString("cbKeyNum.Items97"),
            resources.GetString("cbKeyNum.Items98"),
            resources.GetString("cbKeyNum.Items99"),
            resources.GetString("cbKeyNum.Items100"),
            resources.GetString("cbKeyNum.Items101"),
            resources.GetString("cbKeyNum.Items102"),
            resources.GetString("cbKeyNum.Items103"),
            resources.GetString("cbKeyNum.Items104"),
            resources.GetString("cbKeyNum.Items105"),
            resources.GetString("cbKeyNum.Items106"),
            resources.GetString("cbKeyNum.Items107"),
            resources.GetString("cbKeyNum.Items108"),
            resources.GetString("cbKeyNum.Items109"),
            resources.GetString("cbKeyNum.Items110"),
            resources.GetString("cbKeyNum.Items111"),
            resources.GetString("cbKeyNum.Items112"),
            resources.GetString("cbKeyNum.Items113"),
            resources.GetString("cbKeyNum.Items114"),
            resources.GetString("cbKeyNum.Items115"),
            resources.GetString("cbKeyNum.Items116"),
            resources.GetString("cbKeyNum.Items117"),
            resources.GetString("cbKeyNum.Items118"),
            resources.GetString("cbKeyNum.Items119"),
            resources.GetString("cbKeyNum.Items120"),
            resources.GetString("cbKeyNum.Items121"),
            resources.GetString("cbKeyNum.Items122"),
            resources.GetString("cbKeyNum.Items123"),
            resources.GetString("cbKeyNum.Items124"),
            resources.GetString("cbKeyNum.Items125"),
            resources.GetString("cbKeyNum.Items126"),
            resources.GetString("cbKeyNum.Items127"),
            resources.GetString("cbKeyNum.Items128"),
            resources.GetString("cbKeyNum.Items129"),
            resources.GetString("cbKeyNum.Items130"),
            resources.GetString("cbKeyNum.Items131"),
            resources.GetString("cbKeyNum.Items132"),
            resources.GetString("cbKeyNum.Items133"),
            resources.GetString("cbKeyNum.Items134"),
            resources.GetString("cbKeyNum.Items135"),
            resources.GetString("cbKeyNum.Items136"),
            resources.GetString("cbKeyNum.Items137"),
            resources.GetString("cbKeyNum.Items138"),
            resources.GetString("cbKeyNum.Items139"),
            resources.GetString("cbKeyNum.Items140"),
            resources.GetString("cbKeyNum.Items141"),
            resources.GetString("cbKeyNum.Items142"),
            resources.GetString("cbKeyNum.Items143"),
            resources.GetString("cbKeyNum.Items144"),
            resources.GetString("cbKeyNum.Items145"),
            resources.GetString("cbKeyNum.Items146"),
            resources.GetString("cbKeyNum.Items147"),
            resources.GetString("cbKeyNum.Items148"),
            resources.GetString("cbKeyNum.Items149"),
            resources.GetString("cbKeyNum.Items150"),
            resources.GetString("cbKeyNum.Items151"),
            resources.GetString("cbKeyNum.Items152"),
            resources.GetString("cbKeyNum.Items153"),
            resources.GetString("cbKeyNum.Items154"),
            resources.GetString("cbKeyNum.Items155"),
            resources.GetString("cbKeyNum.Items156"),
            resources.GetString("cbKeyNum.Items157"),
            resources.GetString("cbKeyNum.Items158"),
            resources.GetString("cbKeyNum.Items159"),
            resources.GetString("cbKeyNum.Items160"),
            resources.GetString("cbKeyNum.Items161"),
            resources.GetString("cbKeyNum.Items162"),
            resources.GetString("cbKeyNum.Items163"),
            resources.GetString("cbKeyNum.Items164"),
            resources.GetString("cbKeyNum.Items165"),
            resources.GetString("cbKeyNum.Items166"),
            resources.GetString("cbKeyNum.Items167"),
            resources.GetString("cbKeyNum.Items168"),
            resources.GetString("cbKeyNum.Items169"),
            resources.GetString("cbKeyNum.Items170"),
            resources.GetString("cbKeyNum.Items171"),
            resources.GetString("cbKeyNum.Items172"),
            resources.GetString("cbKeyNum.Items173"),
            resources.GetString("cbKeyNum.Items174"),
            resources.GetString("cbKeyNum.Items175"),
            resources.GetString("cbKeyNum.Items176"),
            resources.GetString("cbKeyNum.Items177"),
            resources.GetString("cbKeyNum.Items178"),
            resources.GetString("cbKeyNum.Items179"),
            resources.GetString("cbKeyNum.Items180"),
            resources.GetString("cbKeyNum.Items181"),
            resources.GetString("cbKeyNum.Items182"),
            resources.GetString("cbKeyNum.Items183"),
            resources.GetString("cbKeyNum.Items184"),
            resources.GetString("cbKeyNum.Items185"),
            resources.GetString("cbKeyNum.Items186"),
            resources.GetString("cbKeyNum.Items187"),
            resources.GetString("cbKeyNum.Items188"),
            resources.GetString("cbKeyNum.Items189"),
            resources.GetString("cbKeyNum.Items190"),
            resources.GetString("cbKeyNum.Items191"),
            resources.GetString("cbKeyNum.Items192"),
            resources.GetString("cbKeyNum.Items193"),
            resources.GetString("cbKeyNum.Items194"),
            resources.GetString("cbKeyNum.Items195"),
            resources.GetString("cbKeyNum.Items196"),
            resources.GetString("cbKeyNum.Items197"),
            resources.GetString("cbKeyNum.Items198"),
            resources.GetString("cbKeyNum.Items199"),
            resources.GetString("cbKeyNum.Items200"),
            resources.GetString("cbKeyNum.Items201"),
            resources.GetString("cbKeyNum.Items202"),
            resources.GetString("cbKeyNum.Items203"),
            resources.GetString("cbKeyNum.Items204"),
            resources.GetString("cbKeyNum.Items205"),
            resources.GetString("cbKeyNum.Items206"),
            resources.GetString("cbKeyNum.Items207"),
            resources.GetString("cbKeyNum.Items208"),
            resources.GetString("cbKeyNum.Items209"),
            resources.GetString("cbKeyNum.Items210"),
            resources.GetString("cbKeyNum.Items211"),
            resources.GetString("cbKeyNum.Items212"),
            resources.GetString("cbKeyNum.Items213"),
            resources.GetString("cbKeyNum.Items214"),
            resources.GetString("cbKeyNum.Items215"),
            resources.GetString("cbKeyNum.Items216"),
            resources.GetString("cbKeyNum.Items217"),
            resources.GetString("cbKeyNum.Items218"),
            resources.GetString("cbKeyNum.Items219"),
            resources.GetString("cbKeyNum.Items220"),
            resources.GetString("cbKeyNum.Items221"),
            resources.GetString("cbKeyNum.Items222"),
            resources.GetString("cbKeyNum.Items223"),
            resources.GetString("cbKeyNum.Items224"),
            resources.GetString("cbKeyNum.Items225"),
            resources.GetString("cbKeyNum.Items226"),
            resources.GetString("cbKeyNum.Items227"),
            resources.GetString("cbKeyNum.Items228"),
            resources.GetString("cbKeyNum.Items229"),
            resources.GetString("cbKeyNum.Items230"),
            resources.GetString("cbKeyNum.Items231"),
            resources.GetString("cbKeyNum.Items232"),
            resources.GetString("cbKeyNum.Items233"),
            resources.GetString("cbKeyNum.Items234"),
            resources.GetString("cbKeyNum.Items235"),
            resources.GetString("cbKeyNum.Items236"),
            resources.GetString("cbKeyNum.Items237"),
            resources.GetString("cbKeyNum.Items238"),
            resources.GetString("cbKeyNum.Items239"),
            resources.GetString("cbKeyNum.Items240"),
            resources.GetString("cbKeyNum.Items241"),
            resources.GetString("cbKeyNum.Items242"),
            resources.GetString("cbKeyNum.Items243"),
            resources.GetString("cbKeyNum.Items244"),
            resources.GetString("cbKeyNum.Items245"),
            resources.GetString("cbKeyNum.Items246"),
            resources.GetString("cbKeyNum.Items247"),
            resources.GetString("cbKeyNum.Items248"),
            resources.GetString("cbKeyNum.Items249"),
            resources.GetString("cbKeyNum.Items250"),
            resources.GetString("cbKeyNum.Items251"),
            resources.GetString("cbKeyNum.Items252"),
            resources.GetString("cbKeyNum.Items253"),
            resources.GetString("cbKeyNum.Items254")});
            this.cbKeyNum.Name = "cbKeyNum";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbKeySec
            // 
            resources.ApplyResources(this.cbKeySec, "cbKeySec");
            this.cbKeySec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeySec.FormattingEnabled = true;
            this.cbKeySec.Items.AddRange(new object[] {
            resources.GetString("cbKeySec.Items"),
            resources.GetString("cbKeySec.Items1"),
            resources.GetString("cbKeySec.Items2"),
            resources.GetString("cbKeySec.Items3"),
            resources.GetString("cbKeySec.Items4"),
            resources.GetString("cbKeySec.Items5"),
            resources.GetString("cbKeySec.Items6")});
            this.cbKeySec.Name = "cbKeySec";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbKeyScrCode
            // 
            resources.ApplyResources(this.cbKeyScrCode, "cbKeyScrCode");
            this.cbKeyScrCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeyScrCode.FormattingEnabled = true;
            this.cbKeyScrCode.Items.AddRange(new object[] {
            resources.GetString("cbKeyScrCode.Items"),
            resources.GetString("cbKeyScrCode.Items1"),
            resources.GetString("cbKeyScrCode.Items2"),
            resources.GetString("cbKeyScrCode.Items3"),
            resources.GetString("cbKeyScrCode.Items4"),
            resources.GetString("cbKeyScrCode.Items5"),
            resources.GetString("cbKeyScrCode.Items6"),
            resources.GetString("cbKeyScrCode.Items7"),
            resources.GetString("cbKeyScrCode.Items8"),
            resources.GetString("cbKeyScrCode.Items9"),
            resources.GetString("cbKeyScrCode.Items10"),
            resources.GetString("cbKeyScrCode.Items11"),
            resources.GetString("cbKeyScrCode.Items12"),
            resources.GetString("cbKeyScrCode.Items13"),
            resources.GetString("cbKeyScrCode.Items14"),
            resources.GetString("cbKeyScrCode.Items15"),
            resources.GetString("cbKeyScrCode.Items16"),
            resources.GetString("cbKeyScrCode.Items17"),
            resources.GetString("cbKeyScrCode.Items18"),
            resources.GetString("cbKeyScrCode.Items19"),
            resources.GetString("cbKeyScrCode.Items20"),
            resources.GetString("cbKeyScrCode.Items21"),
            resources.GetString("cbKeyScrCode.Items22"),
            resources.GetString("cbKeyScrCode.Items23"),
            resources.GetString("cbKeyScrCode.Items24"),
            resources.GetString("cbKeyScrCode.Items25"),
            resources.GetString("cbKeyScrCode.Items26"),
            resources.GetString("cbKeyScrCode.Items27"),
            resources.GetString("cbKeyScrCode.Items28"),
            resources.GetString("cbKeyScrCode.Items29"),
            resources.GetString("cbKeyScrCode.Items30"),
            resources.GetString("cbKeyScrCode.Items31"),
            resources.GetString("cbKeyScrCode.Items32"),
            resources.GetString("cbKeyScrCode.Items33"),
            resources.GetString("cbKeyScrCode.Items34"),
            resources.GetString("cbKeyScrCode.Items35"),
            resources.GetString("cbKeyScrCode.Items36"),
            resources.GetString("cbKeyScrCode.Items37"),
            resources.GetString("cbKeyScrCode.Items38"),
            resources.GetString("cbKeyScrCode.Items39"),
            resources.GetString("cbKeyScrCode.Items40"),
            resources.GetString("cbKeyScrCode.Items41"),
            resources.GetString("cbKeyScrCode.Items42"),
            resources.GetString("cbKeyScrCode.Items43"),
            resources.GetString("cbKeyScrCode.Items44"),
            resources.GetString("cbKeyScrCode.Items45"),
            resources.GetString("cbKeyScrCode.Items46"),
            resources.GetString("cbKeyScrCode.Items47"),
            resources.GetString("cbKeyScrCode.Items48"),
            resources.GetString("cbKeyScrCode.Items49"),
            resources.GetString("cbKeyScrCode.Items50"),
            resources.GetString("cbKeyScrCode.Items51"),
            resources.GetString("cbKeyScrCode.Items52"),
            resources.GetString("cbKeyScrCode.Items53"),
            resources.GetString("cbKeyScrCode.Items54"),
            resources.GetString("cbKeyScrCode.Items55"),
            resources.GetString("cbKeyScrCode.Items56"),
            resources.GetString("cbKeyScrCode.Items57"),
            resources.GetString("cbKeyScrCode.Items58"),
            resources.GetString("cbKeyScrCode.Items59"),
            resources.GetString("cbKeyScrCode.Items60"),
            resources.GetString("cbKeyScrCode.Items61"),
            resources.GetString("cbKeyScrCode.Items62"),
            resources.GetString("cbKeyScrCode.Items63"),
            resources.GetString("cbKeyScrCode.Items64"),
            resources.GetString("cbKeyScrCode.Items65"),
            resources.GetString("cbKeyScrCode.Items66"),
            resources.GetString("cbKeyScrCode.Items67"),
            resources.GetString("cbKeyScrCode.Items68"),
            resources.GetString("cbKeyScrCode.Items69"),
            resources.GetString("cbKeyScrCode.Items70"),
            resources.GetString("cbKeyScrCode.Items71"),
            resources.GetString("cbKeyScrCode.Items72"),
            resources.GetString("cbKeyScrCode.Items73"),
            resources.GetString("cbKeyScrCode.Items74"),
            resources.GetString("cbKeyScrCode.Items75"),
            resources.GetString("cbKeyScrCode.Items76"),
            resources.GetString("cbKeyScrCode.Items77"),
            resources.GetString("cbKeyScrCode.Items78"),
            resources.GetString("cbKeyScrCode.Items79"),
            resources.GetString("cbKeyScrCode.Items80"),
            resources.GetString("cbKeyScrCode.Items81"),
            resources.GetString("cbKeyScrCode.Items82"),
            resources.GetString("cbKeyScrCode.Items83"),
            resources.GetString("cbKeyScrCode.Items84"),
            resources.GetString("cbKeyScrCode.Items85"),
            resources.GetString("cbKeyScrCode.Items86"),
            resources.GetString("cbKeyScrCode.Items87"),
            resources.GetString("cbKeyScrCode.Items88"),
            resources.GetString("cbKeyScrCode.Items89"),
            resources.GetString("cbKeyScrCode.Items90"),
            resources.GetString("cbKeyScrCode.Items91"),
            resources.GetString("cbKeyScrCode.Items92"),
            resources.GetString("cbKeyScrCode.Items93"),
            resources.GetString("cbKeyScrCode.Items94"),
            resources.GetString("cbKeyScrCode.Items95"),
            resources.GetString("cbKeyScrCode.Items96"),
            resources.GetString("cbKeyScrCode.Items97"),
            resources.GetString("cbKeyScrCode.Items98"),
            resources.GetString("cbKeyScrCode.Items99"),
            resources.GetString("cbKeyScrCode.Items100"),
            resources.GetString("cbKeyScrCode.Items101"),
            resources.GetString("cbKeyScrCode.Items102"),
            resources.GetString("cbKeyScrCode.Items103"),
            resources.GetString("cbKeyScrCode.Items104"),
            resources.GetString("cbKeyScrCode.Items105"),
            resources.GetString("cbKeyScrCode.Items106"),
            resources.GetString("cbKeyScrCode.Items107"),
            resources.GetString("cbKeyScrCode.Items108"),
            resources.GetString("cbKeyScrCode.Items109"),
            resources.GetString("cbKeyScrCode.Items110"),
            resources.GetString("cbKeyScrCode.Items111"),
            resources.GetString("cbKeyScrCode.Items112"),
            resources.GetString("cbKeyScrCode.Items113"),
            resources.GetString("cbKeyScrCode.Items114"),
            resources.GetString("cbKeyScrCode.Items115"),
            resources.GetString("cbKeyScrCode.Items116"),
            resources.GetString("cbKeyScrCode.Items117"),
            resources.GetString("cbKeyScrCode.Items118"),
            resources.GetString("cbKeyScrCode.Items119"),
            resources.GetString("cbKeyScrCode.Items120"),
            resources.GetString("cbKeyScrCode.Items121"),
            resources.GetString("cbKeyScrCode.Items122"),
            resources.GetString("cbKeyScrCode.Items123"),
            resources.GetString("cbKeyScrCode.Items124"),
            resources.GetString("cbKeyScrCode.Items125"),
            resources.GetString("cbKeyScrCode.Items126"),
            resources.GetString("cbKeyScrCode.Items127"),
            resources.GetString("cbKeyScrCode.Items128"),
            resources.GetString("cbKeyScrCode.Items129"),
            resources.GetString("cbKeyScrCode.Items130"),
            resources.GetString("cbKeyScrCode.Items131"),
            resources.GetString("cbKeyScrCode.Items132"),
            resources.GetString("cbKeyScrCode.Items133"),
            resources.GetString("cbKeyScrCode.Items134"),
            resources.GetString("cbKeyScrCode.Items135"),
            resources.GetString("cbKeyScrCode.Items136"),
            resources.GetString("cbKeyScrCode.Items137"),
            resources.GetString("cbKeyScrCode.Items138"),
            resources.GetString("cbKeyScrCode.Items139"),
            resources.GetString("cbKeyScrCode.Items140"),
            resources.GetString("cbKeyScrCode.Items141"),
            resources.GetString("cbKeyScrCode.Items142"),
            resources.GetString("cbKeyScrCode.Items143"),
            resources.GetString("cbKeyScrCode.Items144"),
            resources.GetString("cbKeyScrCode.Items145"),
            resources.GetString("cbKeyScrCode.Items146"),
            resources.GetString("cbKeyScrCode.Items147"),
            resources.GetString("cbKeyScrCode.Items148"),
            resources.GetString("cbKeyScrCode.Items149"),
            resources.GetString("cbKeyScrCode.Items150"),
            resources.GetString("cbKeyScrCode.Items151"),
            resources.GetString("cbKeyScrCode.Items152"),
            resources.GetString("cbKeyScrCode.Items153"),
            resources.GetString("cbKeyScrCode.Items154"),
            resources.GetString("cbKeyScrCode.Items155"),
            resources.GetString("cbKeyScrCode.Items156"),
            resources.GetString("cbKeyScrCode.Items157"),
            resources.GetString("cbKeyScrCode.Items158"),
            resources.GetString("cbKeyScrCode.Items159"),
            resources.GetString("cbKeyScrCode.Items160"),
            resources.GetString("cbKeyScrCode.Items161"),
            resources.GetString("cbKeyScrCode.Items162"),
            resources.GetString("cbKeyScrCode.Items163"),
            resources.GetString("cbKeyScrCode.Items164"),
            resources.GetString("cbKeyScrCode.Items165"),
            resources.GetString("cbKeyScrCode.Items166"),
            resources.GetString("cbKeyScrCode.Items167"),
            resources.GetString("cbKeyScrCode.Items168"),
            resources.GetString("cbKeyScrCode.Items169"),
            resources.GetString("cbKeyScrCode.Items170"),
            resources.GetString("cbKeyScrCode.Items171"),
            resources.GetString("cbKeyScrCode.Items172"),
            resources.GetString("cbKeyScrCode.Items173"),
            resources.GetString("cbKeyScrCode.Items174"),
            resources.GetString("cbKeyScrCode.Items175"),
            resources.GetString("cbKeyScrCode.Items176"),
            resources.GetString("cbKeyScrCode.Items177"),
            resources.GetString("cbKeyScrCode.Items178"),
            resources.GetString("cbKeyScrCode.Items179"),
            resources.GetString("cbKeyScrCode.Items180"),
            resources.GetString("cbKeyScrCode.Items181"),
            resources.GetString("cbKeyScrCode.Items182"),
            resources.GetString("cbKeyScrCode.Items183"),
            resources.GetString("cbKeyScrCode.Items184"),
            resources.GetString("cbKeyScrCode.Items185"),
            resources.GetString("cbKeyScrCode.Items186"),
            resources.GetString("cbKeyScrCode.Items187"),
            resources.GetString("cbKeyScrCode.Items188"),
            resources.GetString("cbKeyScrCode.Items189"),
            resources.GetString("cbKeyScrCode.Items190"),
            resources.GetString("cbKeyScrCode.Items191"),
            resources.GetString("cbKeyScrCode.Items192"),
            resources.GetString("cbKeyScrCode.Items193"),
            resources.GetString("cbKeyScrCode.Items194"),
            resources.GetString("cbKeyScrCode.Items195"),
            resources.GetString("cbKeyScrCode.Items196"),
            resources.GetString("cbKeyScrCode.Items197"),
            resources.GetString("cbKeyScrCode.Items198"),
            resources.GetString("cbKeyScrCode.Items199"),
            resources.GetString("cbKeyScrCode.Items200"),
            resources.GetString("cbKeyScrCode.Items201"),
            resources.GetString("cbKeyScrCode.Items202"),
            resources.GetString("cbKeyScrCode.Items203"),
            resources.GetString("cbKeyScrCode.Items204"),
            resources.GetString("cbKeyScrCode.Items205"),
            resources.GetString("cbKeyScrCode.Items206"),
            resources.GetString("cbKeyScrCode.Items207"),
            resources.GetString("cbKeyScrCode.Items208"),
            resources.GetString("cbKeyScrCode.Items209"),
            resources.GetString("cbKeyScrCode.Items210"),
            resources.GetString("cbKeyScrCode.Items211"),
            resources.GetString("cbKeyScrCode.Items212"),
            resources.GetString("cbKeyScrCode.Items213"),
            resources.GetString("cbKeyScrCode.Items214"),
            resources.GetString("cbKeyScrCode.Items215"),
            resources.GetString("cbKeyScrCode.Items216"),
            resources.GetString("cbKeyScrCode.Items217"),
            resources.GetString("cbKeyScrCode.Items218"),
            resources.GetString("cbKeyScrCode.Items219"),
            resources.GetString("cbKeyScrCode.Items220"),
            resources.GetString("cbKeyScrCode.Items221"),
            resources.GetString("cbKeyScrCode.Items222"),
            resources.GetString("cbKeyScrCode.Items223"),
            resources.GetString("cbKeyScrCode.Items224"),
            resources.GetString("cbKeyScrCode.Items225"),
            resources.GetString("cbKeyScrCode.Items226"),
            resources.GetString("cbKeyScrCode.Items227"),
            resources.GetString("cbKeyScrCode.Items228"),
            resources.GetString("cbKeyScrCode.Items229"),
            resources.GetString("cbKeyScrCode.Items230"),
            resources.GetString("cbKeyScrCode.Items231"),
            resources.GetString("cbKeyScrCode.Items232"),
            resources.GetString("cbKeyScrCode.Items233"),
            resources.GetString("cbKeyScrCode.Items234"),
            resources.GetString("cbKeyScrCode.Items235"),
            resources.GetString("cbKeyScrCode.Items236"),
            resources.GetString("cbKeyScrCode.Items237"),
            resources.GetString("cbKeyScrCode.Items238"),
            resources.GetString("cbKeyScrCode.Items239"),
            resources.GetString("cbKeyScrCode.Items240"),
            resources.GetString("cbKeyScrCode.Items241"),
            resources.GetString("cbKeyScrCode.Items242"),
            resources.GetString("cbKeyScrCode.Items243"),
            resources.GetString("cbKeyScrCode.Items244"),
            resources.GetString("cbKeyScrCode.Items245"),
            resources.GetString("cbKeyScrCode.Items246"),
            resources.GetString("cbKeyScrCode.Items247"),
            resources.GetString("cbKeyScrCode.Items248"),
            resources.GetString("cbKeyScrCode.Items249"),
            resources.GetString("cbKeyScrCode.Items250"),
            resources.GetString("cbKeyScrCode.Items251"),
            resources.GetString("cbKeyScrCode.Items252"),
            resources.GetString("cbKeyScrCode.Items253"),
            resources.GetString("cbKeyScrCode.Items254")});
            this.cbKeyScrCode.Name = "cbKeyScrCode";
            // 
            // bbOK
            // 
            resources.ApplyResources(this.bbOK, "bbOK");
            this.bbOK.Name = "bbOK";
            this.bbOK.UseVisualStyleBackColor = true;
            this.bbOK.Click += new System.EventHandler(this.bbOK_Click);
            // 
            // bbCancel
            // 
            resources.ApplyResources(this.bbCancel, "bbCancel");
            this.bbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bbCancel.Name = "bbCancel";
            this.bbCancel.UseVisualStyleBackColor = true;
            this.bbCancel.Click += new System.EventHandler(this.bbCancel_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbKeyScrDrvCode
            // 
            resources.ApplyResources(this.tbKeyScrDrvCode, "tbKeyScrDrvCode");
            this.tbKeyScrDrvCode.Name = "tbKeyScrDrvCode";
            // 
            // edrefVPIU_KEYS
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbKeyScrDrvCode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbKeyNum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbKeySec);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbKeyScrCode);
            this.Controls.Add(this.bbOK);
            this.Controls.Add(this.bbCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "edrefVPIU_KEYS";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.edrefVPIU_KEYS_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbKeyNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbKeySec;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbKeyScrCode;
        private System.Windows.Forms.Button bbOK;
        private System.Windows.Forms.Button bbCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbKeyScrDrvCode;
    }
}
