// Stand-in for the phone the app runs on: what the host (the launcher or a test) sets, what the
// phone shows or did, and what the host does.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using System.Xml.Linq;

namespace Stubs
{
    public record Alarm(AlarmType Type, long TriggerAt, long Interval, PendingIntent Operation);

    public record PermissionRequest(Activity Activity, int Code, string[] Permissions);

    public static class Device
    {
        // Set by the host.
        public static int SdkInt;
        public static string DataDir;
        public static HashSet<string> Granted;
        public static bool CanDrawOverlays, IgnoringBatteryOptimizations;
        public static string Clipboard, CameraImage;

        // What the phone shows or did.
        public static Application App;
        public static List<Activity> Stack;
        public static AlertDialog Dialog;
        public static List<string> Toasts;
        public static List<Intent> Intents;
        public static List<PermissionRequest> Requests;
        public static List<Alarm> Alarms;
        public static List<Service> Services;
        public static HashSet<string> Channels;
        public static Notification Notification;

        public static string PackageName => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attribute("package").Value;

        public static Activity Top => Stack.LastOrDefault();

        public static IEnumerable<View> Views => Top?.views ?? [];

        static Device() => Reset();

        /// <summary>A fresh phone: defaults, nothing running, preferences in a new empty folder.</summary>
        public static void Reset()
        {
            Services?.ToList().ForEach(s => s.StopSelf());
            SdkInt = 34;
            DataDir = Directory.CreateTempSubdirectory().FullName;
            Granted = [];
            CanDrawOverlays = IgnoringBatteryOptimizations = false;
            Clipboard = CameraImage = null;
            App = new Application();
            Stack = [];
            Dialog = null;
            Toasts = [];
            Intents = [];
            Requests = [];
            Alarms = [];
            Services = [];
            Channels = [];
            Notification = null;
        }

        /// <summary>A tap on the app icon.</summary>
        public static Activity Launch(Type activity)
        {
            App.StartActivity(new Intent(App, activity).AddFlags(ActivityFlags.NewTask));
            return Top;
        }

        /// <summary>The user's answer to the permission request with this code.</summary>
        public static void Answer(int code, bool grant)
        {
            foreach (var request in Requests.Where(r => r.Code == code).ToList())
            {
                Requests.Remove(request);
                if (grant)
                {
                    Granted.UnionWith(request.Permissions);
                }
                request.Activity.OnRequestPermissionsResult(code, request.Permissions, request.Permissions.Select(_ => grant ? Permission.Granted : Permission.Denied).ToArray());
            }
        }

        /// <summary>Fires every alarm once; one that does not repeat is then gone.</summary>
        public static void FireAlarms()
        {
            foreach (var alarm in Alarms.ToList())
            {
                if (alarm.Interval == 0)
                {
                    Alarms.Remove(alarm);
                }
                Intent intent = alarm.Operation.Intent;
                if (alarm.Operation.IsBroadcast)
                {
                    ((BroadcastReceiver)Activator.CreateInstance(intent.Component)).OnReceive(App, intent);
                }
                else
                {
                    App.StartActivity(intent);
                }
            }
        }

        public static void Back() => Top?.OnBackPressed();
    }
}
