// Stand-in for Mono.Android's Android.OS: only the members the app calls, working against
// Stubs.Device instead of a phone.
using Stubs;

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        O = 26,
        S = 31,
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)Device.SdkInt;
        }
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime() => Environment.TickCount64;
    }

    [Flags]
    public enum WakeLockFlags
    {
        Partial = 1,
        AcquireCausesWakeup = 0x10000000,
        OnAfterRelease = 0x20000000,
    }

    public class PowerManager
    {
        /// <summary>
        /// The package name is ignored; Android answers for the package it is given.
        /// </summary>
        public bool IsIgnoringBatteryOptimizations(string packageName) => Device.IgnoringBatteryOptimizations;

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new();

        public class WakeLock
        {
            public bool IsHeld { get; private set; }

            public void Acquire() => IsHeld = true;

            public void Release() => IsHeld = false;
        }
    }
}
