using System;
using System.Collections.Generic;

using System.IO;
using System.Threading.Tasks;

using Microsoft.Win32.SafeHandles;

namespace DalleRex.Device
{
    // Flags used when opening files on local system (CreateFile but for device).
    public static class NativeInteractConstants
    {
        /// <summary>
        /// Flag values passed through the uint overload of OpenLocation; combine them with bitwise
        /// OR.
        /// </summary>
        public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
        /// <summary>
        /// Write-through sends each write straight to the device rather than leaving it in the
        /// cache.
        /// </summary>
        public const uint FILE_FLAG_WRITE_THROUGH = 0x80000000; 
        /// <summary>
        /// With no buffering, reads and writes normally have to be sector aligned in both size and
        /// offset.
        /// </summary>
        public const uint FILE_FLAG_NO_BUFFERING = 0x20000000;         
    }

    /// <summary>
    /// Numeric values are fixed, so the DTR setting can be handed to native serial configuration as
    /// an int.
    /// </summary>
    public enum DtrControl : int
    {
        Disable = 0,
        Enable = 1,
        Handshake = 2
    }
    /// <summary>
    /// Like DtrControl, these values are passed through as ints; Toggle exists only for RTS.
    /// </summary>
    public enum RtsControl : int
    {
        Disable = 0,
        Enable = 1,
        Handshake = 2,
        Toggle = 3
    }

    /// <summary>
    /// Stored as a byte so it fits the native serial settings field.
    /// </summary>
    public enum Parity : byte
    {
        None = 0,
        Odd = 1,
        Even = 2,
        Mark = 3,
        Space = 4
    }

    /// <summary>
    /// One is zero, so an unset value means one stop bit, not none.
    /// </summary>
    public enum StopBits : byte
    {
        One = 0,
        OnePointFive = 1,
        Two = 2
    }

    /// <summary>
    /// Wrapper around unsafe native api for interacting with devices and files.
    /// </summary>
    public interface INativeInteract
    {
        /// <summary>
        /// Open a file or handle for read/write operations.
        /// </summary>
        /// <param name="path">Path to the device.</param>
        /// <param name="access">Requested access (read, write, etc.).</param>
        /// <param name="share">Shared access.</param>
        /// <param name="mode">Open mode.</param>
        /// <param name="attributes">File attribute (use OverlappedIo if doing async).</param>
        /// <returns>Handle to device</returns>
        SafeFileHandle OpenLocation(string path, FileAccess access, FileShare share,
                                    FileMode mode, FileAttributes attributes);

        /// <summary>
        /// Open a file or handle for read/write operations.  Alternate interface for
        /// when we do not have a dedicated enumeration for a particular capabilitity
        /// or we want special based on platform.
        /// </summary>
        /// <param name="path">Path to the device.</param>
        /// <param name="access">Requested access (read, write, etc.).</param>
        /// <param name="share">Shared access.</param>
        /// <param name="mode">Open mode.</param>
        /// <param name="fileAttributes">File attribute (use OverlappedIo if doing async).</param>
        /// <returns>Handle to device</returns>
        SafeFileHandle OpenLocation(string path, FileAccess access, FileShare share,
                                    FileMode mode, uint fileAttributes);

        /// <summary>
        /// Move to position in file.
        /// </summary>
        /// <param name="fileHandle">Handle to device.</param>
        /// <param name="position">Position to move to.</param>
        /// <param name="origin">Origin of movement.</param>
        void SeekBytePosition(SafeFileHandle fileHandle, int position, SeekOrigin origin);

        /// <summary>
        /// Send bytes to device.
        /// </summary>
        /// <param name="fileHandle">Handle to device.</param>
        /// <param name="buffer">Data buffer.</param>
        /// <param name="bytesToWrite">Number of bytes to write at once.</param>
        /// <returns>Async task.</returns>
        Task<int> WriteBytes(SafeFileHandle fileHandle, byte[] buffer, int bytesToWrite);

        /// <summary>
        /// Send bytes to device.
        /// </summary>
        /// <param name="fileHandle">Handle to device.</param>
        /// <param name="buffer">Data buffer.</param>
        /// <param name="bytesToWrite">Number of bytes to write at once.</param>
        /// <param name="timeout">Milliseconds to wait for write to complete</param>
        /// <returns>Async task.</returns>
        Task<int> WriteBytes(SafeFileHandle fileHandle, byte[] buffer, int bytesToWrite, int timeout);

        /// <summary>
        /// Read bytes from a device.
        /// </summary>
        /// <param name="fileHandle">Handle to device.</param>
        /// <param name="bytesToRead">Number of bytes to read.</param>
        /// <returns>Task for async operation.</returns>
        Task<ReadResult> ReadBytes(SafeFileHandle fileHandle, int bytesToRead);

        /// <summary>
        /// Releases a handle that came from OpenLocation; the handle should not be used after this
        /// call.
        /// </summary>
        void CloseLocation(SafeFileHandle fileHandle);

        /// <summary>
        /// Returns the drive number for the logical path.
        /// </summary>
        int GetPhysicalDriveNumber(string logicalPath);

        /// <summary>
        /// Returns the physical path for the logical path given.
        /// </summary>
        string GetPhysicalDrivePath(string logicalPath, bool allowDriveZero);

        /// <summary>
        /// Sets the serial line parameters on an open handle; byteSize is the number of data bits
        /// per character.
        /// </summary>
        void SetCommValues(SafeFileHandle handle, uint baudRate, int byteSize, Parity parity,
                           StopBits stopBits, DtrControl dtrControl, RtsControl rtsControl);

        /// <summary>
        /// Cancels I/O still pending on the handle, such as a write that is taking too long.
        /// </summary>
        void CancelIO(SafeFileHandle handle);
    
        /// <summary>
        /// Lists the drives present on the system.
        /// </summary>
        IList<string> GetDrives();
    }

 
    /// <summary>
    /// ReadCount is the number of bytes actually read, which can be fewer than Data holds.
    /// </summary>
    public class ReadResult
    {
        public int ReadCount { get; set; }
        public byte[] Data { get; set; }
    }
}
