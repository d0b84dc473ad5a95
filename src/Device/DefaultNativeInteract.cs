/*
 * Implements INativeInteract by calling kernel32 directly. OpenLocation turns .NET access, share
 * and mode values into a CreateFileW call and wraps the raw handle in a SafeFileHandle. The other
 * members take that handle back and pass its IntPtr to ReadFile, WriteFile, SetFilePointerEx,
 * SetCommState, CancelIo or DeviceIoControl. Reads and writes are blocking calls moved onto the
 * thread pool with Task.Run, and the timed write races one against a delay. CloseLocation closes
 * handles and marks them invalid. GetPhysicalDrivePath builds on GetPhysicalDriveNumber, which
 * opens and closes its own volume handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using Microsoft.Win32.SafeHandles;

namespace DalleRex.Device
{
    /// <summary>
    /// INativeInteract over the kernel32 API. The library is named without its extension, so that
    /// Windows loads kernel32.dll and other systems the libkernel32 beside the executable.
    /// </summary>
    public class DefaultNativeInteract : INativeInteract
    {
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        /// <summary>
        /// Only these two errors become FileNotFoundException in OpenLocation; any other
        /// CreateFileW failure becomes an IOException with the system's message.
        /// </summary>
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_PATH_NOT_FOUND = 3;
        private const uint IOCTL_STORAGE_GET_DEVICE_NUMBER = 0x002D1080;

        /// <summary>
        /// Mirrors the Win32 DCB field for field: with sequential layout, SetCommState reads these
        /// fields by position and width, so none may be moved, removed or resized. The native
        /// struct's bit flags all live packed in Flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DCB
        {
            public uint DCBlength;
            public uint BaudRate;
            public uint Flags;
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public byte XonChar;
            public byte XoffChar;
            public byte ErrorChar;
            public byte EofChar;
            public byte EvtChar;
            public ushort wReserved1;
        }

        /// <summary>
        /// Output of IOCTL_STORAGE_GET_DEVICE_NUMBER; DeviceNumber is the number
        /// GetPhysicalDrivePath appends to \\.\PhysicalDrive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct STORAGE_DEVICE_NUMBER
        {
            public uint DeviceType;
            public uint DeviceNumber;
            public uint PartitionNumber;
        }

        /// <summary>
        /// SetLastError keeps each call's error code for Marshal.GetLastWin32Error to read
        /// afterwards, and the W entry point with CharSet.Unicode passes the path as UTF-16.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode,
            IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool SetFilePointerEx(IntPtr file, long distanceToMove, out long newFilePointer, uint moveMethod);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool ReadFile(IntPtr file, byte[] buffer, uint numberOfBytesToRead,
            out uint numberOfBytesRead, IntPtr overlapped);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool WriteFile(IntPtr file, byte[] buffer, uint numberOfBytesToWrite,
            out uint numberOfBytesWritten, IntPtr overlapped);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool SetCommState(IntPtr file, ref DCB dcb);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool CancelIo(IntPtr file);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, IntPtr inBuffer, uint inBufferSize,
            out STORAGE_DEVICE_NUMBER outBuffer, uint outBufferSize, out uint bytesReturned, IntPtr overlapped);

        public SafeFileHandle OpenLocation(string path, FileAccess access, FileShare share,
                                           FileMode mode, FileAttributes attributes)
        {
            // FileAttributes values pass through unchanged as the native flags-and-attributes
            // word.
            return OpenLocation(path, access, share, mode, (uint)attributes);
        }

        public SafeFileHandle OpenLocation(string path, FileAccess access, FileShare share,
                                           FileMode mode, uint fileAttributes)
        {
            // Only the Read and Write bits of FileAccess count. ReadWrite (3) gives 0xC0000000,
            // and an access of 0, as GetPhysicalDriveNumber passes, asks for neither generic
            // right.
            uint desiredAccess = 0;
            if ((access & FileAccess.Read) != 0)
            {
                desiredAccess |= GENERIC_READ;
            }
            if ((access & FileAccess.Write) != 0)
            {
                desiredAccess |= GENERIC_WRITE;
            }

            // FileShare and FileMode hold the native share flags and creation dispositions.
            IntPtr handle = CreateFile(path, desiredAccess, (uint)share, IntPtr.Zero, (uint)mode, fileAttributes, IntPtr.Zero);
            // CreateFileW signals failure with INVALID_HANDLE_VALUE (-1), not a zero handle; the
            // error code must be read before any other call that sets the last error.
            if (handle == new IntPtr(-1))
            {
                int error = Marshal.GetLastWin32Error();
                if (error == ERROR_FILE_NOT_FOUND || error == ERROR_PATH_NOT_FOUND)
                {
                    throw new FileNotFoundException("Could not find " + path, path);
                }
                throw new IOException(new Win32Exception(error).Message);
            }
            return new SafeFileHandle(handle, true);
        }

        /// <summary>
        /// position is an int widened to the long offset, so one call moves at most int.MaxValue
        /// bytes from origin; the new position is discarded, and failure throws IOException.
        /// </summary>
        public void SeekBytePosition(SafeFileHandle fileHandle, int position, SeekOrigin origin)
        {
            // SeekOrigin holds the native move methods.
            long newPosition;
            if (!SetFilePointerEx(fileHandle.DangerousGetHandle(), position, out newPosition, (uint)origin))
            {
                throw new IOException(new Win32Exception(Marshal.GetLastWin32Error()).Message);
            }
        }

        public Task<int> WriteBytes(SafeFileHandle fileHandle, byte[] buffer, int bytesToWrite)
        {
            // The blocking WriteFile runs on a pool thread. A failed call yields 0 rather than an
            // exception, and a success may report fewer bytes than asked.
            return Task.Run(() =>
            {
                uint written;
                return WriteFile(fileHandle.DangerousGetHandle(), buffer, (uint)bytesToWrite, out written, IntPtr.Zero)
                    ? (int)written : 0;
            });
        }

        /// <summary>
        /// timeout is in milliseconds, as Task.Delay takes it. With 500, if WriteFile has not
        /// returned after 500 ms, I/O on the handle is cancelled and 0 is returned. That is the
        /// same value a failed write gives, so callers cannot tell the two apart, and the write
        /// task is not awaited afterwards.
        /// </summary>
        public async Task<int> WriteBytes(SafeFileHandle fileHandle, byte[] buffer, int bytesToWrite, int timeout)
        {
            Task<int> write = WriteBytes(fileHandle, buffer, bytesToWrite);
            if (await Task.WhenAny(write, Task.Delay(timeout)) == write)
            {
                return await write;
            }
            CancelIO(fileHandle);
            return 0;
        }

        public Task<ReadResult> ReadBytes(SafeFileHandle fileHandle, int bytesToRead)
        {
            return Task.Run(() =>
            {
                // Data is always bytesToRead long; only the first ReadCount bytes hold what was
                // read, and a failed call leaves ReadCount 0 with the array all zero.
                byte[] data = new byte[bytesToRead];
                uint read;
                if (!ReadFile(fileHandle.DangerousGetHandle(), data, (uint)bytesToRead, out read, IntPtr.Zero))
                {
                    read = 0;
                }
                return new ReadResult { ReadCount = (int)read, Data = data };
            });
        }

        public void CloseLocation(SafeFileHandle fileHandle)
        {
            if (fileHandle == null)
            {
                return;
            }
            // Closed here rather than by SafeFileHandle, which under Mono only closes its own handles.
            CloseHandle(fileHandle.DangerousGetHandle());
            // Marking the handle invalid stops the SafeFileHandle from closing the same value
            // again when it is disposed or finalized.
            fileHandle.SetHandleAsInvalid();
        }

        public int GetPhysicalDriveNumber(string logicalPath)
        {
            // Opens the volume rather than a file: E:\ trims to E: and becomes \\.\E:, opened with
            // no read or write right. An exception here leaves no handle to close, so the finally
            // covers only the query.
            SafeFileHandle handle = OpenLocation(@"\\.\" + logicalPath.TrimEnd('\\'), 0, FileShare.ReadWrite, FileMode.Open, 0u);
            try
            {
                STORAGE_DEVICE_NUMBER number;
                uint returned;
                if (!DeviceIoControl(handle.DangerousGetHandle(), IOCTL_STORAGE_GET_DEVICE_NUMBER, IntPtr.Zero, 0,
                        out number, (uint)Marshal.SizeOf(typeof(STORAGE_DEVICE_NUMBER)), out returned, IntPtr.Zero))
                {
                    throw new PropertyException("Could not get the drive number of " + logicalPath);
                }
                return (int)number.DeviceNumber;
            }
            finally
            {
                CloseLocation(handle);
            }
        }

        public string GetPhysicalDrivePath(string logicalPath, bool allowDriveZero)
        {
            int number = GetPhysicalDriveNumber(logicalPath);
            // Drive zero is refused unless allowed; otherwise a number of 2 gives
            // \\.\PhysicalDrive2.
            if (number == 0 && !allowDriveZero)
            {
                throw new PropertyException(logicalPath + " is on drive zero");
            }
            return @"\\.\PhysicalDrive" + number;
        }

        public void SetCommValues(SafeFileHandle handle, uint baudRate, int byteSize, Parity parity,
                                  StopBits stopBits, DtrControl dtrControl, RtsControl rtsControl)
        {
            // Bit 0 is always set and bit 1 only when parity is not None; DtrControl fills bits
            // 4-5 and RtsControl bits 12-13. With parity set, a DtrControl of value 1 and an
            // RtsControl of value 2, the word is 0x2013. Fields not set, such as XON/XOFF limits
            // and characters, stay zero in what SetCommState applies.
            var dcb = new DCB
            {
                DCBlength = (uint)Marshal.SizeOf(typeof(DCB)),
                BaudRate = baudRate,
                // fBinary, fParity, fDtrControl and fRtsControl bits
                Flags = 1u | (parity != Parity.None ? 2u : 0u) | ((uint)dtrControl << 4) | ((uint)rtsControl << 12),
                ByteSize = (byte)byteSize,
                Parity = (byte)parity,
                StopBits = (byte)stopBits
            };
            if (!SetCommState(handle.DangerousGetHandle(), ref dcb))
            {
                throw new PropertyException("Could not set the serial line: " + new Win32Exception(Marshal.GetLastWin32Error()).Message);
            }
        }

        public void CancelIO(SafeFileHandle handle)
        {
            // The result of CancelIo is ignored, so a failure to cancel goes unreported.
            CancelIo(handle.DangerousGetHandle());
        }

        public IList<string> GetDrives()
        {
            return Environment.GetLogicalDrives();
        }
    }
}
