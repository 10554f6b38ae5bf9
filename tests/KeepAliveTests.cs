using Android.App;
using Stubs;
using Xunit;
using ZendeNia.Helpers;
using ZendeNia.Services;
using ZendeNia.StaticSource;

namespace ZendeNia.Tests
{
    public class KeepAliveTests : AppTest
    {
        /// <summary>
        /// The data URI that the battery and overlay settings intents are expected to carry: the
        /// scheme "package:" followed by the app id.
        /// </summary>
        private const string Package = "package:com.localtonet.localtonetapp";

        [Theory]
        [InlineData(23, true)]
        [InlineData(22, false)]
        public void EachCreateLeavesOneRepeatingRestartAlarm(int sdk, bool immutable)
        {
            Device.SdkInt = sdk;

            Device.Launch(typeof(MainActivity));
            // A second create must replace the alarm rather than add one, so Device.Alarms still
            // holds exactly one.
            Device.Launch(typeof(MainActivity));

            var alarm = Assert.Single(Device.Alarms);
            Assert.Equal(AlarmType.ElapsedRealtimeWakeup, alarm.Type);
            // The repeat interval is 30000 ms, that is 30 seconds.
            Assert.Equal(30000, alarm.Interval);
            Assert.True(alarm.Operation.IsBroadcast);
            Assert.Equal(typeof(AlarmReceiver), alarm.Operation.Intent.Component);
            // The cases expect the Immutable flag at API 23 (BuildVersionCodes.M) and its absence
            // at API 22.
            Assert.Equal(immutable, alarm.Operation.Flags.HasFlag(PendingIntentFlags.Immutable));
        }

        [Fact]
        public void ExactAlarmPermissionIsAskedForFromApi31()
        {
            Device.SdkInt = 33;
            Device.Launch(typeof(MainActivity));
            Assert.Contains(Device.Requests, r => r.Code == 7734);
            // The alarm is already set before the permission request is answered.
            Assert.Single(Device.Alarms);

            Device.Answer(7734, false);
            Assert.Contains("It is necessary for the application to work again when it fails.", Device.Toasts);

            // After a refusal, launching again and granting the permission still leaves a single
            // alarm.
            Device.Launch(typeof(MainActivity));
            Device.Answer(7734, true);
            Assert.Single(Device.Alarms);
        }

        [Fact]
        public void FiredAlarmCreatesMainActivityAgainWithoutRestartingTheAppTask()
        {
            Device.SdkInt = 30;
            var first = Device.Launch(typeof(MainActivity));
            // Stopping the services leaves StaticValues.isAppTaskStarted true. So when the fired
            // alarm creates a new MainActivity, the app task is not started again and no service
            // comes back.
            new ForegroundServices().StopMyForegroundServices();

            Device.FireAlarms();

            Assert.IsType<MainActivity>(Device.Top);
            Assert.NotSame(first, Device.Top);
            Assert.True(StaticValues.isAppTaskStarted);
            Assert.Empty(Device.Services);
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void BatteryExemptionIsAskedForUntilGranted(bool exempt, int requests)
        {
            Device.SdkInt = 23;
            // When the device already reports an exemption, no settings intent is sent; otherwise
            // exactly one is.
            Device.IgnoringBatteryOptimizations = exempt;

            Device.Launch(typeof(MainActivity));

            Assert.Equal(requests, Device.Intents.Count(i => i.Action == Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations && i.Data.ToString() == Package));
        }

        [Fact]
        public void OverlayDialogContinueOpensTheOverlaySettings()
        {
            Device.Launch(typeof(MainActivity));

            // -1 is Android's positive dialog button; -2, used below, is the negative one.
            Device.Dialog.GetButton(-1).PerformClick();

            Assert.Null(Device.Dialog);
            Assert.Contains(Device.Intents, i => i.Action == Android.Provider.Settings.ActionManageOverlayPermission && i.Data.ToString() == Package);
            // Opening the settings leaves MainActivity as the only activity on the stack.
            Assert.IsType<MainActivity>(Assert.Single(Device.Stack));
        }

        [Fact]
        public void OverlayDialogCancelShowsAToastAndGoesWithItsActivity()
        {
            Device.Launch(typeof(MainActivity));
            Device.Dialog.GetButton(-2).PerformClick();
            Assert.Contains(Device.Toasts, t => t.StartsWith("Your tunnels may not work properly"));

            // A relaunched activity shows the dialog again; finishing that activity dismisses the
            // dialog with it.
            Device.Launch(typeof(MainActivity)).Finish();
            Assert.Null(Device.Dialog);

            Device.CanDrawOverlays = true;
            Device.Launch(typeof(MainActivity));
            Assert.Null(Device.Dialog);
        }

        [Theory]
        [InlineData(33, 1)]
        [InlineData(32, 0)]
        public void NotificationPermissionIsAskedForFromApi33(int sdk, int requests)
        {
            Device.SdkInt = sdk;

            Device.Launch(typeof(MainActivity));

            // The request with code 7735 must carry PostNotifications as its only permission, and
            // it is made at API 33 but not at 32.
            Assert.Equal(requests, Device.Requests.Count(r => r.Code == 7735 && r.Permissions.Single() == Android.Manifest.Permission.PostNotifications));
        }
    }
}
