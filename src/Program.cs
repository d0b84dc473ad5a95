using System.ServiceProcess;

namespace DalleRex
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // ServiceBase.Run blocks until the service stops, and only works when launched by the
            // service control manager.
            ServiceBase[] servicesToRun = new ServiceBase[]
            {
                new LANRANIXWinService()
            };
            ServiceBase.Run(servicesToRun);
        }
    }
}
