using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Resto.Front.Api.CallaZa.Clients;
using Xunit;

namespace Resto.Front.Api.CallaZa.Tests
{
    public class PMSClientTests
    {
        public PMSClientTests()
        {
            PluginContext.Log = new ConsoleLog();
        }

        [Fact]
        public void SendStatus_with_nothing_listening_throws_HttpRequestException()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var client = new PMSClient("http://127.0.0.1", port.ToString(), "key");

            var e = Assert.Throws<HttpRequestException>(() => client.SendStatus());
            Assert.IsType<SocketException>(e.InnerException);
        }
    }
}
