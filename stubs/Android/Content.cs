// Stand-in for Mono.Android's Android.Content: only the members the app calls, working against
// Stubs.Device instead of a phone.
using Android.App;
using Android.Content.PM;
using Android.OS;
using Stubs;
using System.Xml.Linq;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoAnimation = 0x10000,
        NewTask = 0x10000000,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public abstract class Context
    {
        public const string AlarmService = "alarm";
        public const string ClipboardService = "clipboard";
        public const string NotificationService = "notification";
        public const string PowerService = "power";

        public string PackageName => Device.PackageName;

        public object GetSystemService(string name) => name switch
        {
            AlarmService => new AlarmManager(),
            ClipboardService => new ClipboardManager(),
            NotificationService => new NotificationManager(),
            PowerService => new PowerManager(),
            _ => null,
        };

        public Permission CheckSelfPermission(string permission) => Device.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        /// <summary>
        /// Reads the file anew on each call, while Android keeps one shared object per name in the
        /// process.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(Path.Combine(Device.DataDir, "shared_prefs", name + ".xml"));

        /// <summary>An app activity is created and started on top; any other intent goes to another app.</summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Component?.IsSubclassOf(typeof(Activity)) != true)
            {
                Device.Intents.Add(intent);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            Device.Stack.Add(activity);
            activity.Create();
        }

        public void StartService(Intent service)
        {
            var running = Running(service);
            if (running is null)
            {
                running = (Service)Activator.CreateInstance(service.Component);
                Device.Services.Add(running);
                running.OnCreate();
            }
            // Always passes flags 0 and start id 1, while Android numbers each start command.
            running.OnStartCommand(service, 0, 1);
        }

        /// <summary>
        /// Same as StartService here, with no deadline for calling StartForeground, unlike Android
        /// from API 26 on.
        /// </summary>
        public void StartForegroundService(Intent service) => StartService(service);

        public bool StopService(Intent service)
        {
            var running = Running(service);
            running?.StopSelf();
            return running is not null;
        }

        private static Service Running(Intent service) => Device.Services.FirstOrDefault(s => s.GetType() == service.Component);
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Type Component { get; }
        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent() { }

        public Intent(Context packageContext, Type type) => Component = type;

        public Intent(string action, Android.Net.Uri uri) => (Action, Data) = (action, uri);

        public Intent AddFlags(ActivityFlags flags) => this.Set(() => Flags |= flags);

        public Intent SetAction(string action) => this.Set(() => Action = action);

        public Intent SetData(Android.Net.Uri data) => this.Set(() => Data = data);

        public override string ToString() => $"{Component?.Name ?? Action} {Data}".Trim();
    }

    internal static class Setters
    {
        /// <summary>Runs the setter and hands back the object, for the chained Set and Add calls.</summary>
        internal static T Set<T>(this T target, Action set)
        {
            set();
            return target;
        }
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class ClipboardManager
    {
        public bool HasPrimaryClip => Device.Clipboard is not null;

        public ClipData PrimaryClip => HasPrimaryClip ? new ClipData() : null;
    }

    /// <summary>The clip holds one item: the text on Stubs.Device.Clipboard.</summary>
    public class ClipData
    {
        /// <summary>
        /// Any index but 0 gives null here, while Android's ClipData throws for an index out of
        /// range.
        /// </summary>
        public Item GetItemAt(int index) => index == 0 ? new Item(Device.Clipboard) : null;

        public record Item(string Text);
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    /// <summary>Strings kept in an XML file under Stubs.Device.DataDir, as Android keeps them.</summary>
    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly string file;
        private readonly Dictionary<string, string> values = new();

        public SharedPreferences(string file)
        {
            this.file = file;
            foreach (var element in File.Exists(file) ? XDocument.Load(file).Root.Elements() : [])
            {
                values[(string)element.Attribute("name")] = element.Value;
            }
        }

        public string GetString(string key, string defValue) => values.GetValueOrDefault(key, defValue);

        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            values[key] = value;
            return this;
        }

        /// <summary>
        /// Writes the file at once, while Android's apply updates memory at once and writes to disk
        /// later.
        /// </summary>
        public void Apply()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).Save(file);
        }
    }
}
