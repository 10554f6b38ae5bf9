// Stand-in for Mono.Android's Android.Net and Java.Net: only the members the app calls, handed on
// to System.Net.Sockets (real DNS, connects and timeouts).
using System.Net;
using System.Net.Sockets;

namespace Android.Net
{
    public record Uri(string UriString)
    {
        public static Uri Parse(string uriString) => new(uriString);

        public override string ToString() => UriString;
    }

    /// <summary>A network the phone can reach; sockets bound to it leave from its local address.</summary>
    public class Network(string localAddress)
    {
        private readonly IPAddress address = IPAddress.Parse(localAddress);

        public void BindSocket(Java.Net.Socket socket) => socket.Inner.Bind(new IPEndPoint(address, 0));

        public void BindSocket(Java.Net.DatagramSocket socket)
        {
            socket.Inner.Dispose();
            socket.Inner = Java.Net.DatagramSocket.Open(address);
        }
    }
}

namespace Java.Net
{
    public class InetAddress
    {
        internal IPAddress Address { get; init; }

        public string HostAddress => Address.ToString();

        /// <summary>
        /// IPv6 results become plain InetAddress here, not Inet6Address as in Java.
        /// </summary>
        public static InetAddress[] GetAllByName(string host) => Dns.GetHostAddresses(host)
            .Select(a => a.AddressFamily == AddressFamily.InterNetwork ? new Inet4Address { Address = a } : new InetAddress { Address = a }).ToArray();
    }

    public class Inet4Address : InetAddress
    {
    }

    public abstract class SocketAddress
    {
        internal EndPoint EndPoint { get; init; }
    }

    public class InetSocketAddress : SocketAddress
    {
        public InetSocketAddress(InetAddress addr, int port) => EndPoint = new IPEndPoint(addr.Address, port);

        public InetSocketAddress(string hostname, int port) => EndPoint = new DnsEndPoint(hostname, port);
    }

    public class Socket : IDisposable
    {
        internal System.Net.Sockets.Socket Inner { get; } = new(SocketType.Stream, ProtocolType.Tcp);

        public async Task ConnectAsync(SocketAddress remoteAddr, int timeout)
        {
            // A timeout of 0 cancels at once here, while Java treats 0 as no timeout.
            using var cancellation = new CancellationTokenSource(timeout);
            await Inner.ConnectAsync(remoteAddr.EndPoint, cancellation.Token);
        }

        public void Dispose() => Inner.Dispose();
    }

    /// <summary>Bound to a free port as soon as it is made, as in Java.</summary>
    public class DatagramSocket : IDisposable
    {
        internal System.Net.Sockets.Socket Inner { get; set; } = Open(IPAddress.Any);

        public bool IsBound => Inner.IsBound;

        public InetAddress LocalAddress => new() { Address = ((IPEndPoint)Inner.LocalEndPoint).Address };

        internal static System.Net.Sockets.Socket Open(IPAddress address)
        {
            var socket = new System.Net.Sockets.Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(address, 0));
            return socket;
        }

        public void Dispose() => Inner.Dispose();
    }
}
