using Android.Views;
using JalvolorSharedSDK.Services;
using LocaltonetSDK;
using Stubs;
using Xunit;
using ZendeNia.Data;
using ZendeNia.StaticSource;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZendeNia.Tests
{
    /// <summary>Each test starts on a fresh phone in a fresh process: the stand-in and the app's statics reset.</summary>
    public abstract class AppTest
    {
        protected AppTest()
        {
            Device.Reset();
            NewProcess();
            SocketServiceForClient._network = null;
        }

        /// <summary>What a restart of the process forgets; the data folder stays.</summary>
        protected static void NewProcess()
        {
            StaticValues._powerManager = null;
            StaticValues.wakeLock = null;
            StaticValues.isAppTaskStarted = false;
            CommonService.sharedPreferences = null;
            SignalRClient.deviceId = null;
        }

        protected static T View<T>(int id) where T : View
        {
            return (T)Device.Views.Single(v => v.Id == id);
        }
    }
}
