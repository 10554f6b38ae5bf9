/*
 * Tests the socket helpers of SocketService against a loopback TcpListener started in the
 * constructor. TCP connects to reachable hosts and gives null when nothing listens. With
 * SocketServiceForClient._network set, both TCP and UDP sockets use that network's local address.
 * AppTest resets _network to null before each test.
 */
using Android.Net;
using JalvolorSharedSDK.Services;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZendeNia.Services;

namespace ZendeNia.Tests
{
    public class SocketTests : AppTest
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads it only after Start.
        /// </summary>
        private readonly TcpListener listener = new(IPAddress.Loopback, 0);

        private int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public SocketTests()
        {
            listener.Start();
        }

        private async Task<string> PeerOf(string host, bool justIpv4)
        {
            using var socket = await new SocketService().CreateTcpClientForTransport(host, Port, justIpv4);
            Assert.NotNull(socket);
            using var accepted = await listener.AcceptSocketAsync();
            // The peer's address is returned as dotted IPv4 text so it can be compared with a
            // literal string.
            return ((IPEndPoint)accepted.RemoteEndPoint).Address.MapToIPv4().ToString();
        }

        [Theory]
        [InlineData("localhost", true)]
        [InlineData("localhost", false)]
        public async Task TcpConnectsToTheListener(string host, bool justIpv4)
        {
            // With or without justIpv4, "localhost" must reach the listener, which is bound to
            // IPv4 loopback only.
            Assert.Equal("127.0.0.1", await PeerOf(host, justIpv4));
            listener.Stop();
        }

        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("::1")]
        public async Task NoConnectionGivesNull(string host)
        {
            // Stopping first means the port refuses the connection. The helper must then return
            // null rather than throw, for both an IPv4 and an IPv6 literal.
            listener.Stop();

            Assert.Null(await new SocketService().CreateTcpClientForTransport(host, Port, true));
        }

        [Fact]
        public async Task TcpLeavesFromTheChosenNetwork()
        {
            SocketServiceForClient._network = new Network("127.0.0.2");

            Assert.Equal("127.0.0.2", await PeerOf("127.0.0.1", true));
            listener.Stop();
        }

        [Fact]
        public void UdpSocketIsBoundToTheChosenNetwork()
        {
            listener.Stop();
            using var plain = new SocketService().CreateAndConnectUdpClientForTransport();
            // Without a chosen network, the UDP socket is still bound.
            Assert.True(plain.IsBound);

            SocketServiceForClient._network = new Network("127.0.0.2");
            using var bound = new SocketService().CreateAndConnectUdpClientForTransport();
            // With a network set, the UDP socket's local address is that network's address.
            Assert.Equal("127.0.0.2", bound.LocalAddress.HostAddress);
        }
    }
}
