/*
 * Creates Android Java sockets for a transport, each first bound to
 * SocketServiceForClient._network when that is set, with bind errors ignored. The TCP method
 * connects within 15 seconds and returns null on any failure; the UDP method only creates and
 * binds its socket.
 */
using Java.Net;
using JalvolorSharedSDK.Services;

namespace ZendeNia.Services
{
    public class SocketService
    {

        public async Task<Java.Net.Socket> CreateTcpClientForTransport(string host, int port, bool justIpv4 = false)
        {
            Java.Net.Socket socket = new();
            try
            {
                try
                {
                    // Binding is best effort: if it throws, the socket is used unbound.
                    SocketServiceForClient._network?.BindSocket(socket);
                }
                catch
                {

                }

                // Resolution runs even when justIpv4 is false, so an unknown host throws here and
                // ends with null.
                var addresses = InetAddress.GetAllByName(host);
                if (justIpv4)
                {
                    foreach (var address in addresses)
                    {

                        if (address is Inet4Address ipv4Address)
                        {
                            SocketAddress ep = new InetSocketAddress(ipv4Address, port);
                            // Only the first IPv4 address is tried; if it fails, the catch returns
                            // null without trying the next one.
                            await socket.ConnectAsync(ep, 15000);
                            return socket;
                        }
                    }
                }
                else
                {
                    SocketAddress ip = new InetSocketAddress(host, port);
                    await socket.ConnectAsync(ip, 15000);
                    return socket;
                }

                // Reached only when no IPv4 address exists; the socket is closed and null comes back.
                socket.Dispose();
            }
            catch (Exception)
            {
                socket.Dispose();
            }
            return null;
        }



        public DatagramSocket CreateAndConnectUdpClientForTransport()
        {

            try
            {
                DatagramSocket socket = new();

                try
                {
                    SocketServiceForClient._network?.BindSocket(socket);
                }
                catch
                {

                }
                // No remote address is set here.
                return socket;
            }
            catch (Exception)
            {

            }
            return null;
        }

    }
}
