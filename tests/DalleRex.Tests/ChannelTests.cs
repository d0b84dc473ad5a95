/*
 * Talks to the service process shared by the class fixture through client connections. The tests
 * check that Hello is answered with the names swapped, that an unknown request type gets an error
 * carrying the request's Id, and that a client who disconnects can connect again and be served.
 * The service collection keeps these tests from running in parallel with other classes in it.
 */
using DalleRex.Messages;
using Xunit;

namespace DalleRex.Tests
{
    [Collection("service")]
    public class ChannelTests : IClassFixture<ServiceProcess>
    {
        private readonly ServiceProcess _service;

        public ChannelTests(ServiceProcess service)
        {
            _service = service;
        }

        [Fact]
        public void HelloIsAnsweredWithTheNamesSwapped()
        {
            // Taking the drain count before the request lets the wait below end only on a drain
            // after this reply, not on one from an earlier test.
            int drained = _service.Occurrences("finished waiting for pipe drain");
            using (var client = _service.Connect())
            {
                var response = client.Ask(new Request
                {
                    Id = 7,
                    Type = Request.Types.RequestType.Hello,
                    Hello = new Hello { Name = "service", SenderName = "client" }
                });

                Assert.Equal(7, response.Id);
                Assert.Equal(Response.Types.ResponseType.Hello, response.Type);
                Assert.Equal("client", response.Hello.Name);
                Assert.Equal("service", response.Hello.SenderName);
                _service.WaitFor("finished waiting for pipe drain", drained + 1);
                Assert.DoesNotContain("Failed to write response", _service.Output);
            }
        }

        [Fact]
        public void UnknownRequestTypeIsAnsweredWithAnError()
        {
            using (var client = _service.Connect())
            {
                // 99 is cast to the enum as a type the service answers with an error.
                var response = client.Ask(new Request { Id = 8, Type = (Request.Types.RequestType)99 });

                Assert.Equal(8, response.Id);
                Assert.Equal(Response.Types.ResponseType.ErrorResponse, response.Type);
                Assert.Equal("Unknown request type received", response.ErrorResponse.Message);
            }
        }

        [Fact]
        public void AClientThatComesBackIsServedAgain()
        {
            var hello = new Request { Id = 1, Type = Request.Types.RequestType.Hello, Hello = new Hello { Name = "a", SenderName = "b" } };
            using (var first = _service.Connect())
            {
                Assert.Equal("b", first.Ask(hello).Hello.Name);
            }
            // The second connection is made only after the service logs that it recreated its
            // channel once the first client left.
            _service.WaitFor("request channel disconnected, recreating");

            using (var second = _service.Connect())
            {
                Assert.Equal("b", second.Ask(hello).Hello.Name);
            }
        }
    }
}
