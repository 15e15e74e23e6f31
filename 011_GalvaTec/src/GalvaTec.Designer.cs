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
}
