/*
 * Exercises the service's device requests through files. The tests expect a file created under a
 * folder named for a WMI class to appear as an instance of that class, and a deleted one to go.
 * That covers disk arrival and departure, the device and serial port queries and a serial command
 * without hardware. Arrivals are pushed to the client unasked with Id 0, mixed in with request
 * answers, and a separate python3 recorder process serves the serial port path.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DalleRex.Messages;
using Google.Protobuf;
using Xunit;

namespace DalleRex.Tests
{
    [Collection("service")]
    public class DeviceTests : IClassFixture<ServiceProcess>
    {
        private readonly ServiceProcess _service;

        public DeviceTests(ServiceProcess service)
        {
            _service = service;
        }

        /// <summary>
        /// Each entry is a 4096-byte zero-filled file, and the full path returned is what the
        /// service reports as the device's physical path.
        /// </summary>
        private string Entry(string className, string name)
        {
            return _service.File(Path.Combine(className, name), new byte[4096]);
        }

        [Fact]
        public void QueryForExistingDevicesIsAnsweredThenEachDiskArrives()
        {
            // The dropped-response count is taken before the two disks are created, so the wait
            // below needs two new drops, one per arrival.
            int dropped = _service.Occurrences("Response channel not connected, dropping response");
            string first = Entry("Win32_DiskDrive", "first.img");
            string second = Entry("Win32_DiskDrive", "second.img");
            // Their arrival is dropped while no client listens, so that only the query reports them.
            _service.WaitFor("Response channel not connected, dropping response", dropped + 2);
            using (var client = _service.Connect())
            {
                client.Send(new Request { Id = 21, Type = Request.Types.RequestType.QueryForExistingDevices });
                // One query answer and two DeviceArrived pushes are expected in no fixed order, so
                // the answer is picked out by type.
                var responses = new[] { client.Receive(), client.Receive(), client.Receive() };

                var answer = Assert.Single(responses, r => r.Type == Response.Types.ResponseType.QueryForExistingDevices);
                Assert.Equal(21, answer.Id);
                var arrived = responses.Where(r => r != answer).ToArray();
                Assert.All(arrived, r => Assert.Equal(Response.Types.ResponseType.DeviceArrived, r.Type));
                Assert.All(arrived, r => Assert.Equal(0, r.Id));
                // Paths are sorted before comparing because the push order is not asserted; a
                // device's Id is the entry's file name, not its path.
                Assert.Equal(new[] { first, second }, arrived.Select(r => r.DeviceArrived.PhysicalPath).OrderBy(p => p));
                Assert.Contains(arrived, r => r.DeviceArrived.Id == "first.img");
            }
        }

        [Fact]
        public void DisksPluggedInAndRemovedArePushedUnasked()
        {
            using (var client = _service.Connect())
            {
                DateTime start = DateTime.Now;
                string image = Entry("Win32_DiskDrive", "plugged.img");
                var arrived = client.Receive();
                Assert.Equal(Response.Types.ResponseType.DeviceArrived, arrived.Type);
                Assert.Equal(image, arrived.DeviceArrived.PhysicalPath);
                // The arrival must be received within 11 seconds of a time taken before the file
                // was written.
                Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(11));

                File.Delete(image);
                var departed = client.Receive();
                Assert.Equal(Response.Types.ResponseType.DeviceDeparted, departed.Type);
                Assert.Equal(image, departed.DeviceDeparted.PhysicalPath);
            }
        }

        [Fact]
        public void QueryForSerialPortsListsEachPort()
        {
            using (var client = _service.Connect())
            {
                var ask = new Request { Id = 22, Type = Request.Types.RequestType.QueryForSerialPorts };
                // The first query expects no ports, so no Win32_SerialPort entry may be left by
                // earlier tests; the port made below is deleted for the same reason.
                Assert.Empty(client.Ask(ask).SerialPortsResponse.Ports);

                string port = Entry("Win32_SerialPort", "COM4");
                var response = client.Ask(ask);
                Assert.Equal(Response.Types.ResponseType.QueryForSerialPorts, response.Type);
                Assert.Equal(new[] { port }, response.SerialPortsResponse.Ports);
                File.Delete(port);
            }
        }

        [Fact]
        public void SerialCommandGetsTheRecordersReplyUpToTheDelimiterOrTheMaximum()
        {
            // The port is a path under the service root handed to the recorder, not an entry in
            // the Win32_SerialPort folder; the client connects only once the recorder prints that
            // it is on.
            string port = Path.Combine(_service.Root, "COM3");
            var output = new StringBuilder();
            var recorder = ServiceProcess.Start("python3", "recorder.py " + port, output);
            try
            {
                ServiceProcess.WaitFor(output, "recorder on");
                using (var client = _service.Connect())
                {
                    Func<string, string, int, Request> request = (text, prefix, max) => new Request
                    {
                        Id = 23,
                        Type = Request.Types.RequestType.SerialCommandRequest,
                        SerialCommandRequest = new SerialCommandRequest
                        {
                            PhysicalPath = port,
                            Command = ByteString.CopyFromUtf8(text),
                            ExpectedPrefix = prefix,
                            ResponseDelimiter = "\r",
                            MaxResponseSize = max
                        }
                    };
                    Func<string, int, byte[]> command = (prefix, max) =>
                        client.Ask(request("#VER\r", prefix, max)).SerialCommandResponse.Data.ToByteArray();

                    // The reply is the command itself with its \r delimiter included. A maximum of
                    // 3 cuts it to its first 3 bytes, and an expected prefix of @, which it does
                    // not start with, gives empty data.
                    Assert.Equal("#VER\r", Encoding.ASCII.GetString(command("#", 64)));
                    Assert.Equal("#VE", Encoding.ASCII.GetString(command("#", 3)));
                    Assert.Empty(command("@", 64));

                    // The recorder goes away before the delimiter comes: the command fails.
                    client.Send(request("#VE", "#", 64));
                    // The recorder is killed a second after the request is sent; the error
                    // response is then the one answer read.
                    Thread.Sleep(1000);
                    recorder.Kill();
                    Assert.Equal(Response.Types.ResponseType.ErrorResponse, client.Receive().Type);
                }
            }
            finally
            {
                // Kills the recorder if an assertion failed before the kill above.
                if (!recorder.HasExited)
                {
                    recorder.Kill();
                }
            }
        }
    }
}
