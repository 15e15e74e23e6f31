/*
 * Entry point that passes a single GalvaTec instance to ServiceBase.Run, which blocks while the
 * service control manager starts and stops it.
 */
using System.ServiceProcess;

namespace GalvaTec
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new GalvaTec()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
