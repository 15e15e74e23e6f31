namespace GalvaTec
{
    internal delegate void MyDel();

    internal class MyClass
    {
        public event MyDel MyEvent;
        private bool name;

        public MyClass(bool name)
        {
            this.name = name;
        }

        public void ChangeName(bool name)
        {
            if (name /*Изменилось состояние*/ && MyEvent != null)
            {
                MyEvent();
            }
        }
    }

    partial class GalvaTec
    {
        private System.Windows.Forms.Timer timer;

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
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.eventLog = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).BeginInit();
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            this.ServiceName = "GalvaTec";
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).EndInit();
        }
    }
}
