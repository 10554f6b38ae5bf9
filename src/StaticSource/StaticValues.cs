using Android.OS;

namespace ZendeNia.StaticSource
{
    /// <summary>
    /// Values kept for the whole process: MainActivity sets them, the background service reads them.
    /// </summary>
    public static class StaticValues
    {
        public static PowerManager _powerManager;
        public static PowerManager.WakeLock wakeLock;

        // Set once the app task has been started in this process.
        public static bool isAppTaskStarted;
    }
}
