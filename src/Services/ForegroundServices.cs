/*
 * Runs a started service that puts itself in the foreground with a low-importance notification
 * and, once per instance, acquires the wake lock it finds in StaticValues. Code elsewhere also
 * creates this class with new and uses it as a plain helper through IForegroundServices. Its start
 * and stop methods send intents through the application context. IsForegroundServiceRunning reads
 * a static flag that OnStartCommand sets and OnDestroy clears, so a helper instance sees the state
 * of the running one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using ZendeNia.StaticSource;

namespace ZendeNia.Services
{
    /// <summary>
    /// The long-running background service. While it runs it is in the foreground with its
    /// notification and holds the wake lock that MainActivity creates.
    /// </summary>
    [Service]
    public class ForegroundServices : Service, IForegroundServices
    {
        private const int NotificationId = 1001;
        private const string ChannelId = "ForegroundServices";

        /// <summary>
        /// Static so that helper instances, which are never started themselves, read the running
        /// service's state; it is set only if every step before it in OnStartCommand succeeded.
        /// </summary>
        private static bool isRunning;

        // The lock acquired here, released on destroy even if MainActivity has made a new one since.
        private PowerManager.WakeLock heldWakeLock;

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            try
            {
                Notification.Builder builder;

                // Notification channels exist from API 26 on.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    var notificationService = GetSystemService(NotificationService);

                    if (notificationService is not null)
                    {
                        ((NotificationManager)notificationService).CreateNotificationChannel(new NotificationChannel(ChannelId, "Tunnels", NotificationImportance.Low));
                    }

                    builder = new Notification.Builder(this, ChannelId);
                }
                else
                {
                    builder = new Notification.Builder(this);
                }

                StartForeground(NotificationId, builder.SetContentTitle("Tunnels").SetContentText("Keeping your tunnels running").SetSmallIcon(Android.Resource.Drawable.IcDialogInfo).Build());

                // Repeated start commands to the same instance find heldWakeLock set and do not
                // acquire again; if MainActivity has made no lock yet, none is held.
                if (heldWakeLock is null && StaticValues.wakeLock is not null)
                {
                    heldWakeLock = StaticValues.wakeLock;
                    heldWakeLock.Acquire();
                }

                isRunning = true;
            }
            catch
            {

            }

            // Sticky asks the system to recreate the service after it is killed, even when the try
            // block failed.
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            try
            {
                heldWakeLock?.Release();
                heldWakeLock = null;
            }
            catch
            {

            }

            // Cleared outside the try, so a failing Release still marks the service as stopped.
            isRunning = false;

            base.OnDestroy();
        }

        public void StartMyForegroundServices()
        {
            Intent intent = new Intent(Application.Context, typeof(ForegroundServices));

            // From API 26 a background start must promise to go to the foreground.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                Application.Context.StartForegroundService(intent);
            }
            else
            {
                Application.Context.StartService(intent);
            }
        }

        public void StopMyForegroundServices()
        {
            Application.Context.StopService(new Intent(Application.Context, typeof(ForegroundServices)));
        }

        public bool IsForegroundServiceRunning()
        {
            return isRunning;
        }
    }
}
