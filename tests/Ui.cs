using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    // Reaches the forms' private members (a Type reaches its static ones) and answers the modal windows they open.
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            return (T)t.GetField(name, Any).GetValue(o is Type ? null : o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            return t.GetMethod(name, Any).Invoke(o is Type ? null : o, args);
        }

        // Every 200 ms offers each open form to act until it returns true; stop the returned timer when done.
        public static System.Windows.Forms.Timer Answer(Func<Form, bool> act)
        {
            var t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (act(f)) break; };
            t.Start();
            return t;
        }

        public static void Click(Form f, DialogResult answer)
        {
            foreach (Button b in f.Controls.OfType<Button>()) if (b.DialogResult == answer || b.Text == answer.ToString()) { b.PerformClick(); return; }
            f.Close();
        }
    }
}
