using System.Collections.Generic;

namespace DalleRex 
{
    /// <summary>
    /// Delegate used to report when a device has arrived/appeared.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="device">DeviceInfo describing new device</param>
    public delegate void DeviceArrived(object sender, DeviceInfo device);
    
    /// <summary>
    /// Delegate used to report when a device has departed/been removed.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="device">DeviceInfo describing old device</param>
    public delegate void DeviceDeparted(object sender, DeviceInfo device);

    /// <summary>
    /// Reports devices as they are plugged in or removed, and lists serial ports.
    /// </summary>
    public interface IDeviceEventManager
    {
        /// <summary>
        /// Event published when a device arrives or appears.
        /// </summary>
        event DeviceArrived DeviceArrived;

        /// <summary>
        /// Event published when a device departs or disappears.
        /// </summary>
        event DeviceDeparted DeviceDeparted;

        /// <summary>
        /// Start capturing device arrived/departed events.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Stop cleanly.
        /// </summary>
        void Stop();

        /// <summary>
        /// Queries the system for any existing devices.  Device info is sent
        /// out via the DeviceArrived event.
        /// </summary>
        void QueryForExistingDevices();

        /// <summary>
        /// Returns the names of the serial ports present on the system, separate from the device
        /// events.
        /// </summary>
        IList<string> QueryForSerialPorts();
    }
}
