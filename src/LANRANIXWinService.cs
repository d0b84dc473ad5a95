/*
 * Hosts the device logic as a Windows service. OnStart logs a banner with version and company,
 * then builds the pipe channel manager, the device event manager and the device communicator. It
 * hands all three to a TaskManager and initializes it. OnStop stops that TaskManager and logs a
 * closing banner.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using slf4net;

namespace DalleRex
{
    public class LANRANIXWinService : System.ServiceProcess.ServiceBase
    {
        private static readonly ILogger LOG = LoggerFactory.GetLogger(typeof(LANRANIXWinService));

        /// <summary>
        /// Set in OnStart and used by OnStop, which relies on OnStart having run first.
        /// </summary>
        private ITaskManager _taskManager;

        public LANRANIXWinService()
        {
            this.CanPauseAndContinue = false;
            this.ServiceName = "DalleRex";
        }


        protected override void OnStart(string[] args)
        {
            base.OnStart(args);
            LogStartUp();

            // prepare communication tasks
            IChannelCommunicationManager channelManager = new ChannelCommunicationManager();
            IDeviceEventManager eventManager = new WmiDeviceEventManager();
            IDeviceCommunicator communicator = new DefaultDeviceCommunicator(new DalleRex.Device.DefaultNativeInteract());
            // The communicator is wired here to the concrete native layer; TaskManager gets all
            // three collaborators before Initialize starts its work.
            _taskManager = new TaskManager(channelManager, eventManager, communicator);
            _taskManager.Initialize();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The task manager is stopped after base.OnStop, and the stop banner is logged last.
            _taskManager.Stop();
            LogStopped();
        }

        private void LogStartUp()
        {
            LOG.Info("\n" + PrintFormatter.GetLineSeparator() + " _      ______ _   _            _____             _             _____                 _          \n| |    |  ____| \\ | |   /\\     |  __ \\           (_)           / ____|               (_)         \n| |    | |__  |  \\| |  /  \\    | |  | | _____   ___  ___ ___  | (___   ___ _ ____   ___  ___ ___ \n| |    |  __| | . ` | / /\\ \\   | |  | |/ _ \\ \\ / / |/ __/ _ \\  \\___ \\ / _ \\ '__\\ \\ / / |/ __/ _ \\\n| |____| |____| |\\  |/ ____ \\  | |__| |  __/\\ V /| | (_|  __/  ____) |  __/ |   \\ V /| | (_|  __/\n|______|______|_| \\_/_/    \\_\\ |_____/ \\___| \\_/ |_|\\___\\___| |_____/ \\___|_|    \\_/ |_|\\___\\___|\n" + PrintFormatter.GetLineSeparator() + DisplayAppVersion() + PrintFormatter.GetLineSeparator());
        }

        private void LogStopped()
        {
            LOG.Info("\n" + PrintFormatter.GetLineSeparator() + "  _____ _                             _ \n / ____| |                           | | \n| (___ | |_ ___  _ __  _ __   ___  __| | \n \\___ \\| __/ _ \\| '_ \\| '_ \\ / _ \\/ _` | \n ____) | || (_) | |_) | |_) |  __/ (_| | \n|_____/ \\__\\___/| .__/| .__/ \\___|\\__,_| \n                | |   | | \n                |_|   |_| \n" + PrintFormatter.GetLineSeparator());
        }

        private string DisplayAppVersion()
        {
            Assembly currentAssem = Assembly.GetExecutingAssembly();
            // Reads the file version from the assembly file on disk, not the assembly version.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(currentAssem.Location);
            string company = "";

            object[] attributes = currentAssem.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
            if (attributes.Length > 0)
            {
                company = ((AssemblyCompanyAttribute)attributes[0]).Company;
            }

            string line1 = string.Format("Version {0} ", fvi.FileVersion);
            string line2 = string.Format("Copyright © {0} {1}", DateTime.Now.Year, company);

            return PrintFormatter.GetLeftAndRightLine(line1, line2);
        }



    }
}
