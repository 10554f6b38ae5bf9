// Stand-in for Mono.Android's Android.App: only the members the app calls, working against
// Stubs.Device instead of a phone.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Stubs;
using System.Xml.Linq;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class ServiceAttribute : Attribute
    {
    }

    public class BroadcastReceiverAttribute : Attribute
    {
    }

    public class Application : Context
    {
        public static Context Context => Device.App;
    }

    public class Activity : Context
    {
        internal readonly List<View> views = new();

        public Application Application => Device.App;

        public Window Window { get; } = new();

        internal void Create()
        {
            OnCreate(null);
            if (Device.Stack.Contains(this))
            {
                OnStart();
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnDestroy() { }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public void Finish()
        {
            // Removes the activity and calls OnDestroy at once, while Android calls onDestroy
            // later, after onPause and onStop.
            if (Device.Stack.Remove(this))
            {
                OnDestroy();
            }
        }

        public void RequestPermissions(string[] permissions, int requestCode) => Device.Requests.Add(new PermissionRequest(this, requestCode, permissions));

        /// <summary>Makes a view for each element of the layout file that has an android:id.</summary>
        public void SetContentView(int layoutResID)
        {
            var types = GetType().Assembly.GetTypes();
            var layout = types.First(t => t.FullName.EndsWith(".Resource+Layout")).GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            var ids = types.First(t => t.FullName.EndsWith(".Resource+Id"));
            var strings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "strings.xml")).Root.Elements();
            XNamespace android = "http://schemas.android.com/apk/res/android";
            views.Clear();
            foreach (var element in XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", layout + ".xml")).Descendants())
            {
                string id = (string)element.Attribute(android + "id");
                // Elements without android:id make no view here, unlike Android, which inflates
                // every element of the layout.
                if (id is null)
                {
                    continue;
                }
                var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(View));
                view.Id = (int)ids.GetField(id.Split('/')[1]).GetValue(null);
                if (view is TextView textView)
                {
                    string text = (string)element.Attribute(android + "text") ?? "";
                    textView.Text = text.StartsWith("@string/") ? strings.First(s => (string)s.Attribute("name") == text[8..]).Value : text;
                }
                views.Add(view);
            }
        }

        public T FindViewById<T>(int id) where T : View => views.FirstOrDefault(v => v.Id == id) as T;
    }

    public enum StartCommandResult
    {
        Sticky = 1,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
    }

    public abstract class Service : Context
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual void OnCreate() { }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        /// <summary>A destroyed service's foreground notification goes with it.</summary>
        public virtual void OnDestroy()
        {
            if (Device.Notification?.Service == this)
            {
                Device.Notification = null;
            }
        }

        public void StartForeground(int id, Notification notification)
        {
            notification.Service = this;
            // Only one foreground notification is kept here; a later StartForeground by any
            // service replaces it, unlike Android, which shows one per service.
            Device.Notification = notification;
        }

        public void StopSelf()
        {
            if (Device.Services.Remove(this))
            {
                OnDestroy();
            }
        }
    }

    public class AlertDialog
    {
        private string title, message, positiveText, negativeText;
        private EventHandler<DialogClickEventArgs> positive, negative;

        public void Show() => Device.Dialog = this;

        public void Dismiss()
        {
            if (Device.Dialog == this)
            {
                Device.Dialog = null;
            }
        }

        /// <summary>-1 is the positive button, -2 the negative one; a click runs its handler and dismisses the dialog.</summary>
        public Button GetButton(int whichButton)
        {
            // Makes a new button on each call, even before Show, while Android returns the
            // dialog's own button, or null before the dialog is shown.
            var button = new Button { Text = whichButton == -1 ? positiveText : negativeText };
            button.Click += (sender, e) =>
            {
                (whichButton == -1 ? positive : negative)?.Invoke(this, new DialogClickEventArgs());
                Dismiss();
            };
            return button;
        }

        public override string ToString() => $"{title}: {message} [yes: {positiveText}] [no: {negativeText}]";

        public class Builder
        {
            private readonly AlertDialog dialog = new();

            public Builder(Context context) { }

            public Builder SetTitle(string title) => this.Set(() => dialog.title = title);

            public Builder SetMessage(string message) => this.Set(() => dialog.message = message);

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this.Set(() => (dialog.positiveText, dialog.positive) = (text, handler));

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => this.Set(() => (dialog.negativeText, dialog.negative) = (text, handler));

            public AlertDialog Create() => dialog;
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x8000000,
        Immutable = 0x4000000,
    }

    /// <summary>Two PendingIntents of the same kind, request code and component are the same one.</summary>
    public record PendingIntent(bool IsBroadcast, int RequestCode, Intent Intent, PendingIntentFlags Flags)
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(false, requestCode, intent, flags);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(true, requestCode, intent, flags);

        /// <summary>
        /// Compares only kind, request code and component; Android also compares the intent's
        /// action, data, type and categories.
        /// </summary>
        internal bool Matches(PendingIntent other) => (IsBroadcast, RequestCode, Intent.Component) == (other.IsBroadcast, other.RequestCode, other.Intent.Component);
    }

    public enum AlarmType
    {
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    public class AlarmManager
    {
        /// <summary>
        /// The trigger time is kept but never checked here: Device.FireAlarms fires every alarm
        /// whenever the host asks.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => SetRepeating(type, triggerAtMillis, 0, operation);

        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            Device.Alarms.RemoveAll(a => a.Operation.Matches(operation));
            Device.Alarms.Add(new Alarm(type, triggerAtMillis, intervalMillis, operation));
        }
    }

    public enum NotificationImportance
    {
        Low = 2,
    }

    public record NotificationChannel(string Id, string Name, NotificationImportance Importance);

    public class NotificationManager
    {
        public void CreateNotificationChannel(NotificationChannel channel) => Device.Channels.Add(channel.Id);
    }

    public class Notification
    {
        internal Service Service;
        private string channelId, title, text;
        private int icon;

        public override string ToString() => $"{title}: {text} (channel {channelId}, icon {icon})";

        public class Builder
        {
            private readonly Notification notification = new();

            public Builder(Context context) { }

            public Builder(Context context, string channelId) => notification.channelId = channelId;

            public Builder SetContentTitle(string title) => this.Set(() => notification.title = title);

            public Builder SetContentText(string text) => this.Set(() => notification.text = text);

            public Builder SetSmallIcon(int icon) => this.Set(() => notification.icon = icon);

            public Notification Build() => notification;
        }
    }
}
