using System.Threading.Tasks;

namespace DalleRex
{
    /// <summary>
    /// Delegate used to report progress of append operation to device.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="requestId">The request ID of the append operation in progress</param>
    /// <param name="percent">Current percent of bytes appended out of total.</param>
    public delegate void AppendProgress(object sender, int requestId, int percent);

    /// <summary>
    /// Facilitates reading and writing to devices.
    /// </summary>
    public interface IDeviceCommunicator
    {
        /// <summary>
        /// Event notifies progress when appending bytes to a device.
        /// </summary>
        event AppendProgress AppendProgress;

        /// <summary>
        /// Read bytes from a device.
        /// </summary>
        /// <param name="devicePath">Path to the device.</param>
        /// <param name="offset">Offset in bytes to begin reading from.</param>
        /// <param name="count">Number of bytes to read.</param>
        /// <returns>
        /// Byte array (potentially undesirable if performing random reads).
        /// Could later be "forward iterator" to enable processing of
        /// each larger chunk of device as it is read...device bytes
        /// read would not all be in memory at the same time.
        /// </returns>
        Task<byte[]> ReadData(string devicePath, int offset, int count);

        /// <summary>
        /// Append bytes to a device.
        /// </summary>
        /// <param name="requestId">Request ID.</param>
        /// <param name="devicePath">Path to the device.</param>
        /// <param name="offset">Offset to begin appending at.</param>
        /// <param name="byteCount">Number of bytes to append.</param>
        /// <param name="fileName">Path to file to read bytes from.</param>
        /// <returns>Task</returns>
        Task AppendDataToFile(int requestId, string devicePath, int offset, int byteCount, string fileName);

        /// <summary>
        /// Write bytes to a device.  The device is still not necessarily updated after
        /// this returns but should be able to be read once WriteData returns.
        /// </summary>
        /// <param name="devicePath">Path to the device.</param>
        /// <param name="offset">Offset in bytes to begin writing at.</param>
        /// <param name="count">Number of bytes to write.</param>
        /// <param name="data">Buffer containing the bytes to write.</param>
        Task WriteData(string devicePath, int offset, int count, byte[] data);

        /// <summary>
        /// Write bytes to a device.  The device is still not necessarily updated after
        /// this returns but should be able to be read once WriteData returns.
        /// </summary>
        /// <param name="devicePath">Path to the device.</param>
        /// <param name="offset">Offset in bytes to begin writing at.</param>
        /// <param name="count">Number of bytes to write.</param>
        /// <param name="data">Buffer containing the bytes to write.</param>
        /// <param name="timeout">Number of milliseconds to wait for the write operation to complete</param>
        Task WriteData(string devicePath, int offset, int count, byte[] data, int timeout);

        /// <summary>
        /// Send a serial communication request to the device and wait for a response
        /// up to a timeout.
        /// </summary>
        /// <param name="devicePath">Path to the device.</param>
        /// <param name="command">Bytes to send to the device.</param>
        /// <param name="expectedPrefix">Optional prefix expected to be received from the device</param>
        /// <param name="responseDelimiter">Optional delimiter which indentifies end of response</param>
        /// <param name="maxResponseSize">Maximum size of response before considered error</param>
        /// <returns>Bytes response from device.</returns>
        Task<byte[]> SendSerialCommand(string devicePath, byte[] command, string expectedPrefix,
                                       string responseDelimiter, int maxResponseSize);

        /// <summary>
        /// Write the bytes of given file to a device at the given offset.
        /// </summary>
        /// <param name="devicePath">Path to the device.</param>
        /// <param name="offset">Offset to write at.</param>
        /// <param name="filename">Path to file to write to the device.</param>
        /// <returns>Task resulting in number of bytes written.</returns>
        Task<int> WriteFileToDevice(string devicePath, int offset, string filename);
    }
}
