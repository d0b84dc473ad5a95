/*
 * Runs the service under mono-service in a fresh temp folder, gathering its stdout and stderr into
 * one shared StringBuilder that tests poll until a marker appears a set number of times. The
 * constructor returns only once the service logs that it is creating the request pipe. Connect
 * waits for one more pipe creation than the number of clients connected so far, then opens a
 * PipeClient. PipeClient writes length-prefixed Requests, and a background thread parses Responses
 * into a queue that Receive drains. Dispose stops the service through its lock file, then deletes
 * the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using DalleRex.Messages;
using Google.Protobuf;
using Xunit;

namespace DalleRex.Tests
{
    /// <summary>
    /// The built DalleRex.exe run under mono-service as the README starts it, with a folder of its
    /// own as DALLEREX_WMI_ROOT.
    /// </summary>
    public class ServiceProcess : IDisposable
    {
        private readonly StringBuilder _output = new StringBuilder();
        private readonly Process _process;
        private readonly string _lockFile;

        public ServiceProcess()
        {
            // The GUID in "N" form gives each instance its own root, so tests never share WMI
            // folders or lock files.
            Root = Path.Combine(Path.GetTempPath(), "dallerex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "Win32_DiskDrive"));
            Directory.CreateDirectory(Path.Combine(Root, "Win32_SerialPort"));
            _lockFile = Path.Combine(Root, "service.lock");
            // Stop later reads the process id to kill from this lock file.
            _process = Start("mono-service", "--no-daemon -l:" + _lockFile + " DalleRex.exe", _output, Root);
            WaitFor("Creating pipe LANRANIXDeviceRequestChannel");
        }

        public string Root { get; }

        public string Output
        {
            get { return Read(_output); }
        }

        public static Process Start(string fileName, string arguments, StringBuilder output, string wmiRoot = null)
        {
            var info = new ProcessStartInfo(fileName, arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            if (wmiRoot != null)
            {
                info.EnvironmentVariables["DALLEREX_WMI_ROOT"] = wmiRoot;
            }
            var process = new Process { StartInfo = info };
            // The handlers run on reader threads, so they append under a lock on the builder, the
            // same lock Read takes; null Data marks end of stream and is skipped.
            DataReceivedEventHandler append = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            process.OutputDataReceived += append;
            process.ErrorDataReceived += append;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public void WaitFor(string text, int count = 1)
        {
            WaitFor(_output, text, count);
        }

        /// <summary>Waits until what a process wrote holds the text count times.</summary>
        public static void WaitFor(StringBuilder output, string text, int count = 1)
        {
            // Polls every 50 ms; after 20 seconds the assertion fails and shows everything
            // captured so far.
            var deadline = DateTime.Now.AddSeconds(20);
            while (Occurrences(output, text) < count)
            {
                Assert.True(DateTime.Now < deadline, "no '" + text + "' in:\n" + Read(output));
                Thread.Sleep(50);
            }
        }

        public int Occurrences(string text)
        {
            return Occurrences(_output, text);
        }

        private static int Occurrences(StringBuilder output, string text)
        {
            string written = Read(output);
            int found = 0;
            // Each search restarts one character past the last match, so overlapping matches
            // count: "aa" in "aaa" gives 2.
            for (int at = written.IndexOf(text); at >= 0; at = written.IndexOf(text, at + 1))
            {
                found++;
            }
            return found;
        }

        private static string Read(StringBuilder output)
        {
            lock (output) return output.ToString();
        }

        /// <summary>
        /// A new client, once the service listens for it: under Mono a client that comes before the
        /// pipes are recreated reaches the ones that are going.
        /// </summary>
        public PipeClient Connect()
        {
            // Each accepted client logs "request channel connected" and is followed by another
            // pipe creation, so with n clients so far, n+1 creation lines mean a new listening
            // pipe; after the first client this waits for 2.
            WaitFor("Creating pipe LANRANIXDeviceRequestChannel", Occurrences("request channel connected") + 1);
            return new PipeClient();
        }

        /// <summary>What the service's file descriptors point at.</summary>
        public string OpenFiles()
        {
            var output = new StringBuilder();
            // Reads /proc, so this works only on Linux; waiting with no timeout lets the
            // asynchronous output readers finish before the text is returned.
            Start("ls", "-l /proc/" + _process.Id + "/fd", output).WaitForExit();
            return output.ToString();
        }

        public string File(string name, byte[] content)
        {
            string path = Path.Combine(Root, name);
            // Overwrites any file of that name already under Root.
            System.IO.File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>Stops the service as the README says: kill the process the lock file names.</summary>
        public void Stop()
        {
            // Lets Dispose call Stop again after a test has already stopped the service.
            if (_process.HasExited)
            {
                return;
            }
            // Trim drops the line ending so kill gets only the number; if the process is still
            // running after 20 seconds it is killed outright.
            Process.Start("kill", System.IO.File.ReadAllText(_lockFile).Trim()).WaitForExit();
            if (!_process.WaitForExit(20000))
            {
                _process.Kill();
            }
        }

        public void Dispose()
        {
            Stop();
            // The recursive delete also removes the WMI subfolders and the lock file.
            Directory.Delete(Root, true);
        }
    }

    /// <summary>A client program: each Request preceded by its length, one Response a message back.</summary>
    public class PipeClient : IDisposable
    {
        private readonly NamedPipeClientStream _requests = new NamedPipeClientStream(".", "LANRANIXDeviceRequestChannel", PipeDirection.InOut);
        private readonly NamedPipeClientStream _responses = new NamedPipeClientStream(".", "LANRANIXDeviceResponseChannel", PipeDirection.InOut);
        /// <summary>
        /// Responses parsed by the reader thread wait here until Receive takes them.
        /// </summary>
        private readonly BlockingCollection<Response> _received = new BlockingCollection<Response>();

        public PipeClient()
        {
            // Each Connect waits up to 20 seconds, with the response pipe connected before the
            // request pipe.
            _responses.Connect(20000);
            _requests.Connect(20000);
            // A background thread, so a read still blocked on the pipe does not keep the test host
            // alive.
            new Thread(ReadResponses) { IsBackground = true }.Start();
        }

        public void Send(Request request)
        {
            // WriteDelimitedTo writes the message's length as a varint before its bytes.
            request.WriteDelimitedTo(_requests);
            _requests.Flush();
        }

        public Response Receive()
        {
            Response response;
            // Waits up to 30 seconds for a parsed response, then fails the test.
            Assert.True(_received.TryTake(out response, 30000), "no response");
            return response;
        }

        public Response Ask(Request request)
        {
            Send(request);
            return Receive();
        }

        // A response may come in more than one read: bytes are kept until they parse.
        private void ReadResponses()
        {
            var pending = new MemoryStream();
            var buffer = new byte[65536];
            // Any exception, such as the pipe being disposed under the blocked read, ends the
            // thread without reporting.
            try
            {
                int size;
                while ((size = _responses.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.Write(buffer, 0, size);
                    try
                    {
                        // The whole pending buffer is parsed; an InvalidProtocolBufferException
                        // leaves the bytes in place so the next read appends to them, and a
                        // successful parse empties the buffer.
                        _received.Add(Response.Parser.ParseFrom(pending.ToArray()));
                        pending.SetLength(0);
                    }
                    catch (InvalidProtocolBufferException)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Closing the pipes ends the reader thread's loop.
            _requests.Dispose();
            _responses.Dispose();
        }
    }
}
