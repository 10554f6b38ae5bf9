// Plain stand-in for the vendor SDKs the app imports (they run the tunnels and can't be had
// here): just the members the app calls.
namespace LocaltonetSDK
{
    public static class SignalRClient
    {
        public static byte[] deviceId;
    }
}

namespace LocaltonetSDK.Services
{
    public static class RequestLogService
    {
        /// <summary>Would send the queued logs to the vendor's server; there is none here.</summary>
        public static Task QueueLogAsync() => Task.CompletedTask;
    }
}

namespace JalvolorSharedSDK.Services
{
    public static class SocketServiceForClient
    {
        /// <summary>The network relay sockets are bound to; null for the phone's default one.</summary>
        public static Android.Net.Network _network;
    }
}
