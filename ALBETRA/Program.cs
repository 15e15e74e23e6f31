/*
 * Starts the main form only when no other process with the same name is running from the same
 * executable path. If such a process exists, Main returns without opening a window.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace ALBETRA
{
    static class Program
    {
        public static System.Diagnostics.Process RunningInstance()
        {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);

            foreach (System.Diagnostics.Process process in processes)
                if (process.Id != current.Id)
                {
                    try
                    {
                        // Slashes are normalised so the path can match MainModule.FileName; the
                        // comparison is case-sensitive. A process whose module can't be read, or
                        // which has exited, is skipped by the catches.
                        if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                            return process;
                    }
                    catch (System.ComponentModel.Win32Exception) { }
                    catch (InvalidOperationException) { }
                }

            return null;
        }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A second launch just exits; the running copy is not brought forward.
            if ((Program.RunningInstance() == null))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
        }
    }
}
