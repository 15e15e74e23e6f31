/*
 * Runs the process as a Windows service hosting one GalvaTec instance; ServiceBase.Run blocks
 * until it stops.
 */
using System.ServiceProcess;

namespace GalvaTec
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new GalvaTec() });
        }
    }
}
