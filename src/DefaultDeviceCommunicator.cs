/*
 * Performs raw I/O on device paths through an INativeInteract. It covers block reads and writes at
 * a byte offset, a command and reply exchange over a serial port, copying a file onto the device,
 * and appending a range of device bytes to a local file with progress events. Each public
 * operation opens its own handle through OpenHandleAndSeek or OpenSerialHandle and closes it in a
 * finally through CloseQuietly, so no handle outlives a call. DriveNotFound, FileNotFound and
 * Argument exceptions raised inside the try blocks are logged and turned into DeviceException,
 * while other exceptions pass through unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DalleRex.Device;
using Microsoft.Win32.SafeHandles;
using slf4net;

namespace DalleRex
{
    public class DefaultDeviceCommunicator : IDeviceCommunicator
    {
        private static readonly ILogger LOG = LoggerFactory.GetLogger(typeof(DefaultDeviceCommunicator));
        /// <summary>
        /// Every open, seek, read, write and close in this class goes through this dependency
        /// supplied to the constructor.
        /// </summary>
        private readonly INativeInteract _nativeInteract;

        public DefaultDeviceCommunicator(INativeInteract nativeInteract)
        {
            this._nativeInteract = nativeInteract;
        }

        /// <summary>
        /// Opens for reading, seeks to offset and asks for count bytes in one call; only a read
        /// count of zero or less is treated as failure, otherwise readResult.Data is returned as
        /// the native layer gave it.
        /// </summary>
        public async Task<byte[]> ReadData(string devicePath, int offset, int count)
        {
            SafeFileHandle handle = null;
            try
            {
                handle = OpenHandleAndSeek(devicePath, offset, FileAccess.Read);

                ReadResult readResult = await _nativeInteract.ReadBytes(handle, count);

                if (readResult.ReadCount <= 0)
                {
                    throw new DeviceException("Failed to read from the recorder");
                }

                return readResult.Data;
            }
            catch (DriveNotFoundException e)
            {
                LOG.Error("Couldn't find the physical drive: " + e.Message);
                throw new DeviceException("Could not find the drive");
            }
            catch (FileNotFoundException e)
            {
                LOG.Error("Couldn't open drive: " + e.Message);
                throw new DeviceException("Could not open the drive");
            }
            catch (ArgumentException e)
            {
                LOG.Error("Failed to read device: " + e.Message);
                throw new DeviceException("Could not read the device");
            }
            finally
            {
                CloseQuietly(handle);
            }
        }

        public async Task WriteData(string devicePath, int offset, int count, byte[] data)
        {

            // Uses a timeout of 2500 for ordinary writes; WriteFileToDevice passes 20000 instead.
            await WriteData(devicePath, offset, count, data, 2500);

        }

        public async Task WriteData(string devicePath, int offset, int count, byte[] data, int timeout)
        {
            // This check sits outside the try, so it surfaces as ArgumentException rather than
            // being converted to DeviceException.
            if (data == null || data.Length == 0)
            {
                throw new ArgumentException("data is null");
            }

            // Check to make sure that we aren't trying to write more data than the buffer has
            int size = data.Length;
            // Writes min(count, data.Length) bytes: with a 4096-byte buffer and count 512 only 512
            // go out, and with count 8192 the 4096 available are written.
            if (count < size)
            {
                size = count;
            }


            SafeFileHandle handle = null;
            try
            {
                // Opened ReadWrite with the same write-through and no-buffering flags as reads.
                handle = OpenHandleAndSeek(devicePath, offset, FileAccess.ReadWrite);
                int writeCount = await _nativeInteract.WriteBytes(handle, data, size, timeout);

                // A partial write with a positive count is accepted; only zero or less fails.
                if (writeCount <= 0)
                {
                    throw new DeviceException("Failed to write to the recorder");
                }
            }
            catch (DriveNotFoundException e)
            {
                LOG.Error("Couldn't find the physical drive: " + e.Message);
                throw new DeviceException("Could not find the drive");
            }
            catch (FileNotFoundException e)
            {
                LOG.Error("Couldn't open drive: " + e.Message);
                throw new DeviceException("Could not open the drive");
            }
            catch (ArgumentException e)
            {
                LOG.Error("Failed to read device: " + e.Message);
                throw new DeviceException("Could not read the device");
            }
            finally
            {
                CloseQuietly(handle);
            }
        }

        /// <summary>
        /// Loads the whole file into memory and writes it at offset with the longer 20000 timeout,
        /// then returns the file length, not a count acknowledged by the device.
        /// </summary>
        public async Task<int> WriteFileToDevice(string devicePath, int offset, string filename)
        {
            byte[] data = ReadToBuffer(filename);

            int count = data.Length;

            await WriteData(devicePath, offset, count, data, 20000);

            return count;
        }

        /// <summary>
        /// Writes the command, pauses, then reads one byte at a time into a buffer of
        /// maxResponseSize; the result keeps the delimiter byte or is cut at maxResponseSize, and
        /// an empty array means the first byte was not the prefix.
        /// </summary>
        public async Task<byte[]> SendSerialCommand(string devicePath, byte[] command, string expectedPrefix, string responseDelimiter, int maxResponseSize)
        {
            SafeFileHandle handle = null;
            try
            {
                handle = OpenSerialHandle(devicePath);
                int writeCount = await _nativeInteract.WriteBytes(handle, command, command.Length);

                // Unlike WriteData, a short write counts as failure here.
                if (writeCount < command.Length)
                {
                    LOG.Error("Failed to write command to recorder");

                    throw new DeviceException("Failed to write command to the recorder");
                }

                // A fixed 200 ms pause separates the command from the first read.
                await Task.Delay(200);
                // Only the first UTF-8 byte of each string is compared; an empty string makes the
                // [0] index throw IndexOutOfRangeException, which none of the catches below
                // convert.
                byte prefixByte = System.Text.Encoding.UTF8.GetBytes(expectedPrefix)[0];
                byte delimiterByte = System.Text.Encoding.UTF8.GetBytes(responseDelimiter)[0];

                byte[] finalResponse = new byte[maxResponseSize];
                bool isComplete = false;

                int count = 0;

                while (!isComplete)
                {
                    ReadResult readResult = await _nativeInteract.ReadBytes(handle, 1);

                    if (readResult.ReadCount <= 0)
                    {
                        throw new DeviceException("Failed to read from the recorder");
                    }

                    // The byte is stored before the prefix check, but an invalid prefix returns
                    // without using the buffer.
                    finalResponse[count] = readResult.Data[0];

                    if (count == 0 && prefixByte != readResult.Data[0])
                    {
                        // the first byte is not the expected prefix, return a 0 length array to fail the call
                        LOG.Warn("Prefix not valid, returning empty array");
                        return new byte[0];
                    }

                    ++count;
                    // The delimiter test comes before the size test: with prefix ">" and delimiter
                    // "\n", the bytes >OK\n give a 4-byte result, while a maxResponseSize of 3
                    // stops after >OK.
                    if (delimiterByte == readResult.Data[0])
                    {
                        LOG.Debug("delimiter byte found, completing");
                        isComplete = true;
                    }
                    else if (count >= maxResponseSize)
                    {
                        LOG.Debug("count reached, completing");
                        isComplete = true;
                    }
                }
                // Trims the unused tail of the fixed-size buffer.
                return finalResponse.Take(count).ToArray();
            }
            catch (DriveNotFoundException e)
            {
                LOG.Error("Couldn't find the physical drive: " + e.Message);
                throw new DeviceException("Could not find the drive");
            }
            catch (FileNotFoundException e)
            {
                LOG.Error("Couldn't open drive: " + e.Message);
                throw new DeviceException("Could not open the drive");
            }
            catch (ArgumentException e)
            {
                LOG.Error("Failed to read device: " + e.Message);
                throw new DeviceException("Could not read the device");
            }
            finally
            {
                CloseQuietly(handle);
            }
        }

        /// <summary>
        /// Sets 115200 baud, 8 data bits, no parity, one stop bit, DTR enabled and RTS disabled;
        /// unlike OpenHandleAndSeek, this handle has no write-through or no-buffering flags and no
        /// seek.
        /// </summary>
        private SafeFileHandle OpenSerialHandle(string devicePath)
        {
            SafeFileHandle handle = _nativeInteract.OpenLocation(devicePath, FileAccess.ReadWrite, FileShare.None, FileMode.Open, NativeInteractConstants.FILE_ATTRIBUTE_NORMAL);
            _nativeInteract.SetCommValues(handle, 115200u, 8, Parity.None, StopBits.One, DtrControl.Enable,
                        RtsControl.Disable);
            return handle;

        }

        public event AppendProgress AppendProgress;

        /// <summary>
        /// Copies byteCount bytes from offset on the device to the end of fileName in chunks of at
        /// most 5242880 bytes (5 MiB), raising AppendProgress with a percentage on every second
        /// chunk.
        /// </summary>
        public async Task AppendDataToFile(int requestId, string devicePath, int offset, int byteCount, string fileName)
        {
            int bufferBytesSize = 5242880;
            SafeFileHandle handle = null;
            // Progress is counted in 512-byte units, so the percentage is derived from block
            // counts.
            int lbaCount = (byteCount / 512);
            int completedBytes = 0;
            try
            {
                handle = OpenHandleAndSeek(devicePath, offset, FileAccess.Read);
                
                // File.OpenWrite creates a missing file and does not truncate an existing one, so
                // the seek to its current length below makes the copy append rather than
                // overwrite.
                using (FileStream stream = File.OpenWrite(fileName))
                {
                    LOG.Debug("opened file {0}", fileName);
                    long fileLength = GetFileLength(fileName);
                    LOG.Debug("File seek pos: {0}", fileLength);
                    stream.Seek(fileLength, SeekOrigin.Begin);
                    int iterCount = 0;
                    while (completedBytes < byteCount)
                    {
                        ++iterCount;
                        int remainingBytesToRead = byteCount - completedBytes;
                        int toRead = bufferBytesSize;
                        if (remainingBytesToRead < bufferBytesSize)
                        {
                            toRead = remainingBytesToRead;
                        }

                        // A short read is accepted: only the bytes actually returned are written
                        // and counted, and the next pass asks for the remainder.
                        ReadResult readResult = await _nativeInteract.ReadBytes(handle, toRead);
                        
                        if (readResult.ReadCount <= 0)
                        {
                            throw new DeviceException("Failed to read the LBA");
                        }

                        stream.Write(readResult.Data, 0, readResult.ReadCount);
                        completedBytes += readResult.ReadCount;

                        if (LOG.IsDebugEnabled)
                        {
                            LOG.Debug("completed transferring " + completedBytes + " bytes of " + byteCount);
                        }

                        // only update every 2 iterations
                        if (iterCount % 2 == 0)
                        {
                            // Uses integer math: with 10 MiB done of 20 MiB, 20480 blocks * 100 /
                            // 40960 = 50. Since events fire only on even iterations, a transfer
                            // ending on an odd one sends no event for its last chunk.
                            int progress = (completedBytes / 512) * 100 / lbaCount;
                            LOG.Debug("progress updated, requestId: {0}, value: {1}", requestId, progress);
                            SubmitProgress(requestId, progress);
                        }
                    }
                }
            }
            catch (DriveNotFoundException e)
            {
                LOG.Error("Couldn't find the physical drive: " + e.Message);
                throw new DeviceException("Could not find the drive");
            }
            catch (FileNotFoundException e)
            {
                LOG.Error("Couldn't open drive: " + e.Message);
                throw new DeviceException("Could not open the drive");
            }
            catch (ArgumentException e)
            {
                LOG.Error("Failed to read device: " + e.Message);
                throw new DeviceException("Could not read the device");
            }
            finally
            {
                CloseQuietly(handle);
            }
        }

        /// <summary>
        /// Raises AppendProgress synchronously on the thread running the copy, passing the request
        /// id and percentage.
        /// </summary>
        private void SubmitProgress(int requestId, int progress)
        {
            AppendProgress?.Invoke(this, requestId, progress);
        }

        /// <summary>
        /// Returns 0 for a missing file so writing starts at the beginning of the newly created
        /// file.
        /// </summary>
        private long GetFileLength(string fileName)
        {
            FileInfo info = new FileInfo(fileName);

            if (info.Exists)
            {
                LOG.Debug("File {0} exists, length: {1}",fileName, info.Length);
                return info.Length;
            } else
            {
                LOG.Debug("File {0} does not exist", fileName);
                return 0;
            }
        }

        /// <summary>
        /// Sizes the buffer from FileInfo.Length and fills it with a single Read call; the reader
        /// is closed in finally whether or not reading succeeds.
        /// </summary>
        private byte[] ReadToBuffer(string fileName)
        {
            FileInfo info = new FileInfo(fileName);
            byte[] buffer = new byte[info.Length];
            BinaryReader reader = null;
            try
            {
                reader = new BinaryReader(info.OpenRead());
                reader.Read(buffer, 0, buffer.Length);
                return buffer;
            }
            finally
            {
                reader?.Close();
            }
        }

        /// <summary>
        /// Every block read and write opens the path with exclusive share mode and write-through
        /// and no-buffering flags, then positions at offset from the start.
        /// </summary>
        protected SafeFileHandle OpenHandleAndSeek(string devicePath, int offset, FileAccess access)
        {
            // write-through, no buffering, normal attribute
            SafeFileHandle fileHandle = _nativeInteract.OpenLocation(devicePath, access, FileShare.None, FileMode.Open,
                NativeInteractConstants.FILE_FLAG_WRITE_THROUGH | NativeInteractConstants.FILE_FLAG_NO_BUFFERING | NativeInteractConstants.FILE_ATTRIBUTE_NORMAL);
            _nativeInteract.SeekBytePosition(fileHandle, offset, SeekOrigin.Begin);
            return fileHandle;
        }

        /// <summary>
        /// Close errors are logged and swallowed so they never replace the result or exception of
        /// the operation whose finally calls this; handle is null when opening threw.
        /// </summary>
        protected void CloseQuietly(SafeFileHandle handle)
        {
            try
            {
                _nativeInteract.CloseLocation(handle);
            }
            catch(Exception)
            {
                LOG.Warn("Failed to close file handle.");
            }
        }
    }
}
