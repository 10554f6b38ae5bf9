/*
 * Tests that launching MainActivity starts ForegroundServices once, with a notification and a held
 * wake lock, and that the service interface can stop and restart that state. The wake lock is read
 * from StaticValues after the first launch, so each test checks the object created then rather
 * than one made later.
 */
using Stubs;
using Xunit;
using ZendeNia.Services;
using ZendeNia.StaticSource;

namespace ZendeNia.Tests
{
    public class AppTaskTests : AppTest
    {
        [Theory]
        [InlineData(34, 1)]
        [InlineData(25, 0)]
        public void LaunchStartsTheServiceOnceInTheForeground(int sdk, int channels)
        {
            Device.SdkInt = sdk;

            Device.Launch(typeof(MainActivity));
            // Captured between the two launches, so the later assertion proves the second launch
            // kept this lock held rather than replacing or releasing it.
            var wakeLock = StaticValues.wakeLock;
            Device.Launch(typeof(MainActivity));

            Assert.IsType<ForegroundServices>(Assert.Single(Device.Services));
            Assert.NotNull(Device.Notification);
            // The cases expect one notification channel at API 34 and none at API 25.
            Assert.Equal(channels, Device.Channels.Count);
            Assert.True(wakeLock.IsHeld);
        }

        [Fact]
        public void StopReleasesTheWakeLockAndStartRunsAgain()
        {
            Device.Launch(typeof(MainActivity));
            var wakeLock = StaticValues.wakeLock;
            // A fresh instance still stops the lock captured from the launch, because that lock
            // lives in StaticValues, not in the service object.
            IForegroundServices service = new ForegroundServices();

            service.StopMyForegroundServices();
            Assert.False(service.IsForegroundServiceRunning());
            Assert.False(wakeLock.IsHeld);
            Assert.Null(Device.Notification);

            service.StartMyForegroundServices();
            Assert.True(service.IsForegroundServiceRunning());
            Assert.True(wakeLock.IsHeld);
        }
    }
}
