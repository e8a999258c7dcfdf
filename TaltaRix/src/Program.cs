/*
 * Starts the process as a Windows service by running one TaltaRix instance.
 */
namespace TaltaRix {

    using System.ServiceProcess;

    internal static class Program {

        private static void Main() {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new TaltaRix() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
