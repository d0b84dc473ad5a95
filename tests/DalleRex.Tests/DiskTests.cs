/*
 * Checks reading, writing, writing from a file and transferring to a file against image files that
 * stand in for disks. Each request names its image by PhysicalPath, and answers are matched by Id.
 * Random patterns with fixed seeds make the expected bytes known. After each request, the test
 * reads the image or target file back from disk to compare.
 */
using System;
using System.IO;
using System.Linq;
using DalleRex.Messages;
using Google.Protobuf;
using Xunit;

namespace DalleRex.Tests
{
    [Collection("service")]
    public class DiskTests : IClassFixture<ServiceProcess>
    {
        private readonly ServiceProcess _service;

        public DiskTests(ServiceProcess service)
        {
            _service = service;
        }

        /// <summary>
        /// A fixed seed gives the same bytes on each call within one runtime, and the tests use
        /// different seeds so their images differ.
        /// </summary>
        private static byte[] Pattern(int length, int seed)
        {
            var random = new Random(seed);
            var bytes = new byte[length];
            random.NextBytes(bytes);
            return bytes;
        }

        [Fact]
        public void ReadRequestGetsTheBytesAtTheOffsetAndLeavesNoHandleOpen()
        {
            byte[] content = Pattern(8192, 1);
            string image = _service.File("read.img", content);
            using (var client = _service.Connect())
            {
                var response = client.Ask(new Request
                {
                    Id = 11,
                    Type = Request.Types.RequestType.ReadRequest,
                    ReadRequest = new ReadRequest { PhysicalPath = image, Offset = 1000, Count = 600 }
                });

                Assert.Equal(Response.Types.ResponseType.ReadResponse, response.Type);
                Assert.Equal(11, response.Id);
                // Offset 1000 and Count 600 select bytes 1000 through 1599 of the image.
                Assert.Equal(content.Skip(1000).Take(600), response.ReadResponse.Data.ToByteArray());
                // Once it has answered, the service must no longer hold the image open.
                Assert.DoesNotContain(image, _service.OpenFiles());
            }
        }

        [Fact]
        public void ReadRequestForAMissingDeviceGetsAnError()
        {
            using (var client = _service.Connect())
            {
                var response = client.Ask(new Request
                {
                    Id = 12,
                    Type = Request.Types.RequestType.ReadRequest,
                    ReadRequest = new ReadRequest { PhysicalPath = Path.Combine(_service.Root, "absent.img"), Offset = 0, Count = 512 }
                });

                Assert.Equal(Response.Types.ResponseType.ErrorResponse, response.Type);
                // A path that does not exist gets this exact message rather than the system's.
                Assert.Equal("Could not open the drive", response.ErrorResponse.Message);
            }
        }

        [Fact]
        public void WriteRequestWritesItsDataAtTheOffset()
        {
            byte[] content = new byte[16384];
            string image = _service.File("write.img", content);
            byte[] data = Pattern(700, 2);
            using (var client = _service.Connect())
            {
                var response = client.Ask(new Request
                {
                    Id = 13,
                    Type = Request.Types.RequestType.WriteRequest,
                    WriteRequest = new WriteRequest { PhysicalPath = image, Offset = 512, Count = 700, Data = ByteString.CopyFrom(data) }
                });

                Assert.Equal(Response.Types.ResponseType.WriteResponse, response.Type);
                Assert.Equal(700, response.WriteResponse.Count);
                byte[] written = File.ReadAllBytes(image);
                Assert.Equal(data, written.Skip(512).Take(700));
                // 700 bytes at offset 512 fill bytes 512 through 1211, so everything before 512
                // and from 1212 on must still be zero.
                Assert.All(written.Take(512).Concat(written.Skip(1212)), b => Assert.Equal(0, b));

                // A request larger than a pipe buffer, and one sent right behind it, are each read whole.
                byte[] large = Pattern(10000, 5);
                client.Send(new Request
                {
                    Id = 17,
                    Type = Request.Types.RequestType.WriteRequest,
                    WriteRequest = new WriteRequest { PhysicalPath = image, Offset = 4096, Count = 10000, Data = ByteString.CopyFrom(large) }
                });
                // This request has no Data, so it is answered with an error even though the write
                // sent before it succeeds.
                client.Send(new Request
                {
                    Id = 14,
                    Type = Request.Types.RequestType.WriteRequest,
                    WriteRequest = new WriteRequest { PhysicalPath = image, Offset = 0, Count = 10 }
                });
                // The answers are keyed by Id so their order does not matter; two answers with the
                // same Id would make ToDictionary throw.
                var answers = new[] { client.Receive(), client.Receive() }.ToDictionary(r => r.Id);

                Assert.Equal(10000, answers[17].WriteResponse.Count);
                // The large write covers bytes 4096 through 14095 of the 16384-byte image.
                Assert.Equal(large, File.ReadAllBytes(image).Skip(4096).Take(10000));
                Assert.Equal(Response.Types.ResponseType.ErrorResponse, answers[14].Type);
                Assert.Equal("data is null", answers[14].ErrorResponse.Message);
            }
        }

        [Fact]
        public void WriteFromFileRequestWritesTheWholeFile()
        {
            string image = _service.File("fromfile.img", new byte[8192]);
            byte[] data = Pattern(3000, 3);
            string file = _service.File("data.bin", data);
            using (var client = _service.Connect())
            {
                var response = client.Ask(new Request
                {
                    Id = 15,
                    Type = Request.Types.RequestType.WriteFromFileRequest,
                    WriteFileRequest = new WriteFileToDeviceRequest { PhysicalPath = image, Offset = 1024, FilePath = file }
                });

                Assert.Equal(Response.Types.ResponseType.WriteResponse, response.Type);
                // The whole 3000-byte file is written from offset 1024, and the reported count is
                // the file's length.
                Assert.Equal(3000, response.WriteResponse.Count);
                Assert.Equal(data, File.ReadAllBytes(image).Skip(1024).Take(3000));
            }
        }

        [Fact]
        public void TransferRequestAppendsTheDeviceBytesToTheFileWithProgress()
        {
            // A 12 MiB image with an 11 MiB count from offset 512 keeps the read inside the image:
            // it ends 1048064 bytes before the image's end.
            byte[] content = Pattern(12 * 1024 * 1024, 4);
            string image = _service.File("transfer.img", content);
            // The target file starts with three bytes, so the test can see that the transfer
            // appends after them instead of overwriting.
            string file = _service.File("transfer.out", new byte[] { 1, 2, 3 });
            const int count = 11 * 1024 * 1024;
            using (var client = _service.Connect())
            {
                client.Send(new Request
                {
                    Id = 16,
                    Type = Request.Types.RequestType.TransferRequest,
                    TransferRequest = new TransferRequest { PhysicalPath = image, Offset = 512, Count = count, WriteFilePath = file }
                });

                // Exactly one progress message, between 1 and 100 and carrying Id 16, is expected
                // before the completion answer.
                var progress = client.Receive();
                Assert.Equal(Response.Types.ResponseType.TransferProgress, progress.Type);
                Assert.Equal(16, progress.Id);
                Assert.InRange(progress.TransferProgressResponse.Progress, 1, 100);
                var complete = client.Receive();
                Assert.Equal(Response.Types.ResponseType.TransferResponse, complete.Type);
                Assert.Equal(file, complete.TransferCompleteResponse.WriteFilePath);

                byte[] written = File.ReadAllBytes(file);
                Assert.Equal(new byte[] { 1, 2, 3 }, written.Take(3));
                // The 11 MiB after the three original bytes must equal the image from offset 512.
                Assert.True(content.Skip(512).Take(count).SequenceEqual(written.Skip(3)));
            }
        }
    }
}
