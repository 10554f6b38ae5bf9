// Stand-in for the rest of Mono.Android that the app names: Android.Provider, Android.Manifest,
// Android.Content.PM, Android.Resource, Android.Runtime and Java.Lang.
using Stubs;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionManageOverlayPermission = "android.settings.action.MANAGE_OVERLAY_PERMISSION";
        public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";

        /// <summary>
        /// Ignores the context and returns the flag the host set on Device.
        /// </summary>
        public static bool CanDrawOverlays(Android.Content.Context context) => Device.CanDrawOverlays;
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
            public const string ScheduleExactAlarm = "android.permission.SCHEDULE_EXACT_ALARM";
        }
    }

    public static class Resource
    {
        public static class Drawable
        {
            public const int IcDialogInfo = 17301659;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.Runtime
{
    public static class JNIEnv
    {
    }
}

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static void Exit(int status) => System.Environment.Exit(status);
    }
}
