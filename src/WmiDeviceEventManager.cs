/*
 * Watches WMI for disk drives being added or removed and raises DeviceArrived or DeviceDeparted
 * with each drive's DeviceID and PNPDeviceID. Initialize starts a ManagementEventWatcher and Stop
 * stops it; if Initialize failed, the watcher stays null and Stop does nothing.
 * QueryForExistingDevices sends every disk already present through the same DeviceArrived event,
 * so subscribers handle present and hot-plugged drives alike. QueryForSerialPorts is a separate
 * one-shot WMI lookup that returns port IDs.
 */
using System;
using System.Collections.Generic;
using System.Management;
using slf4net;

namespace DalleRex
{
    public class WmiDeviceEventManager : IDeviceEventManager
    {
        private static readonly ILogger LOG = LoggerFactory.GetLogger(typeof(WmiDeviceEventManager));

        public event DeviceArrived DeviceArrived;
        public event DeviceDeparted DeviceDeparted;

        /// <summary>
        /// Set only by a successful Initialize. Calling Initialize twice replaces the reference
        /// without stopping the earlier watcher.
        /// </summary>
        private ManagementEventWatcher _eventWatcher;

        public void Initialize()
        {
            LOG.Debug("Initializing WMI event watcher");
            try
            {
                var scope = new ManagementScope(@"root\CIMV2");
                scope.Options.EnablePrivileges = true;

                // __InstanceOperationEvent covers creation, deletion and modification of any
                // Win32_DiskDrive instance. WITHIN 5 makes WMI poll every 5 seconds, so an arrival
                // or removal can be reported up to about 5 seconds late.
                var eventWatcherQuery = new WqlEventQuery
                {
                    EventClassName = @"__InstanceOperationEvent",
                    WithinInterval = new TimeSpan(0, 0, 5),
                    Condition = @"TargetInstance ISA 'Win32_DiskDrive'"
                };
                LOG.Info("Created query: " + eventWatcherQuery.QueryString);

                _eventWatcher = new ManagementEventWatcher(scope, eventWatcherQuery);

                _eventWatcher.EventArrived += DiskEventAction;

                _eventWatcher.Start();
                LOG.Info("Started listening for disks");
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the caller cannot tell that no events will
                // ever arrive.
                LOG.Error("Failed to listen for disks: {0}", e);
            }
        }

        public void Stop()
        {
            _eventWatcher?.Stop();
        }

        /// <summary>
        /// Runs on a WMI callback thread. Exceptions are caught here so that one bad event does not
        /// end up on that thread.
        /// </summary>
        private void DiskEventAction(object sender, EventArrivedEventArgs e)
        {
            try
            {
                LOG.Info("Disk Event: " + e);
                foreach (PropertyData pd in e.NewEvent.Properties)
                {
                    LOG.Info("\n============================= =========");
                    LOG.Info(pd.Name + ", " + pd.Type + ", " + pd.Value + ", " + pd.Origin);

                    ManagementBaseObject mbo = null;
                    // Only properties holding an embedded object, such as TargetInstance, are
                    // treated as a device; scalar event properties are only logged.
                    if ((mbo = pd.Value as ManagementBaseObject) != null)
                    {
                        var device = GetDeviceFromManagementObject(mbo);

                        LOG.Info("found device to report: {0}", device);
                        // The event's class name picks the case. Modification events match neither
                        // branch and raise nothing.
                        if (e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
                        {
                            LOG.Info("Device was plugged in, firing arrival event");
                            DeviceArrived?.Invoke(this, device);
                        }
                        else if (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent")
                        {
                            LOG.Info("Device was unplugged");
                            DeviceDeparted?.Invoke(this, device);
                        }
                    }
                }

                LOG.Info("Finished DiskEventAction");

            }
            catch (Exception ex)
            {
                LOG.Error("Device event exception: {0}", ex);
            }
        }

        /// <summary>
        /// Exceptions are not caught here; TaskManager catches them from its background task.
        /// </summary>
        public void QueryForExistingDevices()
        {
            LOG.Info("entered QueryForExistingDevices");
            var scope = new ManagementScope(@"root\CIMV2") {Options = {EnablePrivileges = true}};
            var query = new ObjectQuery("SELECT * FROM Win32_DiskDrive");
            using (var searcher = new ManagementObjectSearcher(scope, query))
            using (var collection = searcher.Get())
            {
                LOG.Debug("Queried for disks, resulting count: {0}", collection.Count);
                foreach (var device in collection)
                {
                    var info = GetDeviceFromManagementObject(device);
                    LOG.Debug("found device: {0}, firing arrival event", info);
                    DeviceArrived?.Invoke(this, info);
                }
            }
            LOG.Debug("Finished querying for existing devices");
        }

        public IList<string> QueryForSerialPorts()
        {
            LOG.Info("Entered QueryForSerialPorts");
            var scope = new ManagementScope(@"root\CIMV2") { Options = { EnablePrivileges = true } };
            var query = new ObjectQuery("SELECT * FROM Win32_SerialPort");
            using (var searcher = new ManagementObjectSearcher(scope, query))
            using (var collection = searcher.Get())
            {
                LOG.Debug("Queried for ports, resulting count: {0}", collection.Count);
                var result = new List<string>();
                foreach(var port in collection)
                {
                    // Takes DeviceID as a string. A non-string value becomes a null entry in the
                    // list rather than being skipped.
                    var id = port.Properties["DeviceID"].Value as string;
                    result.Add(id);
                }

                return result;
            }
        }

        /// <summary>
        /// DeviceID becomes PhysicalPath and PNPDeviceID becomes Id. Either one is null if the
        /// property is not a string.
        /// </summary>
        private DeviceInfo GetDeviceFromManagementObject(ManagementBaseObject mbo)
        {
            string physicalPath = mbo.Properties["DeviceID"].Value as string;
            string id = mbo.Properties["PNPDeviceID"].Value as string;

            return new DeviceInfo
            {
                Id = id,
                PhysicalPath = physicalPath
            };
        }
    }
}
