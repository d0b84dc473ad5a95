/*
 * Registers the service for installation tooling, set to run under the LocalService account and to
 * start automatically. It uses the service name DalleRex, the same name LANRANIXWinService sets on
 * itself.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace DalleRex
{
    [RunInstaller(true)]
    public class LANRANIXServiceInstaller : Installer
    {
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public LANRANIXServiceInstaller()
        {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            // set process info
            processInstaller.Account = ServiceAccount.LocalService;

            // set service information
            serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // Same value as the ServiceName assigned in LANRANIXWinService, so the installed entry
            // and the running service share one name.
            serviceInstaller.ServiceName = "DalleRex";

            // tell current installer the process and service
            Installers.Add(serviceInstaller);
            Installers.Add(processInstaller);
        }
    }
}
