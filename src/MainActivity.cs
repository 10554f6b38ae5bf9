/*
 * Entry screen of the app. On creation it keeps a persisted device id, starts the background app
 * task once per process, schedules a repeating alarm and asks for a battery-optimization
 * exemption. If a stored auth token exists it goes straight on to TunnelActivity and closes
 * itself; otherwise it shows the login layout, where the token can be typed, pasted from the
 * clipboard or read from a scanned barcode. Runtime permission requests are sent with numeric
 * request codes, and OnRequestPermissionsResult uses those codes to resume the matching action.
 * Each time it becomes visible, OnStart also prompts for overlay and notification permissions.
 */
using Android.Widget;
using Android.Net;
using LocaltonetSDK.Services;
using Android.OS;
using Android.Content;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZXing.Mobile;
using Android.Provider;
using static Android.Provider.Settings;
using ZendeNia.Data;
using Android.App;
using LocaltonetSDK;
using System;
using System.Text;
using Environment = System.Environment;
using Android.Content.PM;
using Android.Runtime;
using ZendeNia.StaticSource;
using Android.Views;

namespace ZendeNia
{
    /// <summary>
    /// MainLauncher makes this the launcher entry, and Name fixes the Java class name that the
    /// manifest and intents refer to, whatever the C# namespace is.
    /// </summary>
    [Activity(Label = "@string/app_name", Name = "com.localtonet.localtonetapp.MainActivity", MainLauncher = true)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// The view fields are assigned only in the login branch of OnCreate, so they stay null
        /// when the activity forwards to the tunnel screen; OnDestroy null-checks each one for that
        /// reason.
        /// </summary>
        private TextView tvLocaltonet;
        private Button saveTokenButton;
        private EditText authtokenText;
        private Button buttonScan;
        private AlertDialog alertDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                try
                {
                    // Any failure here is swallowed so that startup continues.
                    Environment.SetEnvironmentVariable("MONO_GC_PARAMS", "major=marksweep,minor=simple,no-concurrent-sweep,bridge-implementation=new");
                }
                catch
                {

                }

                base.OnCreate(savedInstanceState);

                // The id is generated once and persisted, so every later launch reuses it; only an
                // empty or missing stored value produces a new GUID.
                string data = CommonService.LoadData("DeviceId");

                if (String.IsNullOrEmpty(data))
                {
                    data = Guid.NewGuid().ToString();
                    CommonService.SaveData("DeviceId", data);
                }

                // The GUID string is 36 ASCII characters, so this yields a 36-byte array.
                SignalRClient.deviceId = Encoding.ASCII.GetBytes(data);

                try
                {
                    // The returned task is not awaited, so logging runs alongside startup and its
                    // failures do not reach this catch.
                    RequestLogService.QueueLogAsync();

                    CommonService.SaveData("AppStartedDate", DateTime.Now.ToString());

                    // The power manager is kept in StaticValues for BatteryOptimization below; if
                    // the service is missing, no exemption prompt is shown. The wake lock is only
                    // created here, not acquired.
                    var powerService = Application.Context.GetSystemService(Context.PowerService);

                    if (powerService is not null)
                    {
                        StaticValues._powerManager = (PowerManager)powerService;
                        StaticValues.wakeLock = StaticValues._powerManager.NewWakeLock(WakeLockFlags.Partial | WakeLockFlags.AcquireCausesWakeup | WakeLockFlags.OnAfterRelease, "AutoStartTag");
                    }

                    Window?.AddFlags(WindowManagerFlags.ShowWhenLocked);
                }
                catch
                {

                }

                // The static flag is set before the start call, so the task starts at most once
                // per process even when the activity is recreated, and it is not retried if
                // StartAppTask throws.
                if (!StaticValues.isAppTaskStarted)
                {
                    StaticValues.isAppTaskStarted = true;
                    Services.TaskService.StartAppTask();
                }

                // Both calls run on every creation, including when the activity immediately
                // forwards to the tunnel screen.
                ScheduleAppRestart();

                BatteryOptimization();

                string authToken = CommonService.LoadData("Authtoken");

                if (!String.IsNullOrEmpty(authToken))
                {
                    StartTunnelActivity();
                }
                else
                {
                    // Each view is null-checked before its handler is attached, and OnDestroy
                    // detaches exactly these handlers.
                    SetContentView(Resource.Layout.LoginActivity);
                    tvLocaltonet = FindViewById<TextView>(Resource.Id.tvLocaltonet);
                    if (tvLocaltonet is not null)
                    {
                        tvLocaltonet.PaintFlags |= PaintFlags.UnderlineText;
                        tvLocaltonet.Click += TvLocaltonet_Click;
                    }

                    saveTokenButton = FindViewById<Button>(Resource.Id.saveTokenButton);

                    if (saveTokenButton is not null)
                    {
                        saveTokenButton.Click += SaveTokenButton_Click;
                    }

                    authtokenText = FindViewById<EditText>(Resource.Id.authtokenText);

                    if (authtokenText is not null)
                    {
                        authtokenText.Click += AuthtokenText_Click;
                        authtokenText.FocusChange += AuthtokenText_FocusChange;
                    }

                    buttonScan = FindViewById<Button>(Resource.Id.buttonScan);

                    if (buttonScan is not null)
                    {
                        buttonScan.Click += ButtonScan_Click;
                    }
                }
            }
            catch
            {

            }
        }

        private void SaveTokenButton_Click(object sender, EventArgs e)
        {
            // A null or empty text is ignored by SaveToken, so pressing the button with an empty
            // field does nothing.
            string authtoken = authtokenText?.Text;

            SaveToken(authtoken);
        }

        void AuthtokenText_Click(object sender, EventArgs e)
        {
            // Clicking the field and focusing it both try a paste; the field changes only when the
            // clipboard holds a qualifying token.
            PasteTokenFromClipboard();
        }

        void ButtonScan_Click(object sender, EventArgs e)
        {
            // Below API 23 no runtime permission is needed. Otherwise the request uses code 7738,
            // and the result handler calls ReadBarcodeAsync itself when the permission is granted,
            // so this path returns without scanning.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (CheckSelfPermission(Android.Manifest.Permission.Camera) != Permission.Granted)
                {
                    RequestPermissions(new string[] { Android.Manifest.Permission.Camera }, 7738);
                    return;
                }
            }

            ReadBarcodeAsync();
        }

        private void AuthtokenText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                PasteTokenFromClipboard();
            }
        }

        private void TvLocaltonet_Click(object sender, EventArgs e)
        {
            try
            {
                var uri = Android.Net.Uri.Parse("https://localtonet.com/usertoken");
                var intent = new Intent(Intent.ActionView, uri);

                StartActivity(intent);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handlers are detached and the overlay dialog from OnStart is dismissed, so that no
        /// window outlives the activity.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (tvLocaltonet is not null)
            {
                tvLocaltonet.Click -= TvLocaltonet_Click;
            }

            if (saveTokenButton is not null)
            {
                saveTokenButton.Click -= SaveTokenButton_Click;
            }

            if (authtokenText is not null)
            {
                authtokenText.Click -= AuthtokenText_Click;
                authtokenText.FocusChange -= AuthtokenText_FocusChange;
            }

            if (buttonScan is not null)
            {
                buttonScan.Click -= ButtonScan_Click;
            }

            alertDialog?.Dismiss();
            alertDialog = null;
        }

        /// <summary>
        /// The empty override makes the back button do nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; every exception is swallowed, and the
        /// finally block uninitializes the scanner on all paths.
        /// </summary>
        public async void ReadBarcodeAsync()
        {
            try
            {
                MobileBarcodeScanner.Initialize(Application);

                var scanner = new MobileBarcodeScanner();

                var scanResult = await scanner.Scan();

                if (scanResult is not null)
                {
                    // The field is looked up again here instead of using the stored reference. A
                    // non-null result overwrites whatever was typed.
                    EditText authtokenText = FindViewById<EditText>(Resource.Id.authtokenText);

                    if (authtokenText is not null)
                    {
                        authtokenText.Text = scanResult.Text;
                        scanner.Cancel();
                    }
                }


            }
            catch
            {

            }
            finally
            {
                MobileBarcodeScanner.Uninitialize(Application);
            }
        }

        /// <summary>
        /// Schedules a launch of MainActivity about 1000 ms from now and then ends the process.
        /// CancelCurrent with the fixed request code replaces any earlier pending restart.
        /// </summary>
        private void RestartApp()
        {
            try
            {
                Intent restartIntent = new Intent(Application.Context, typeof(MainActivity));
                int pendingIntentId = 123456;

                PendingIntent restartPendingIntent = PendingIntent.GetActivity(Application.Context, pendingIntentId, restartIntent, PendingIntentFlags.CancelCurrent | PendingIntentFlags.Immutable);
                var alarmService = Application.Context.GetSystemService(Context.AlarmService);

                if (alarmService is not null && restartPendingIntent is not null)
                {
                    AlarmManager alarmManager = (AlarmManager)alarmService;
                    alarmManager.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + 1000, restartPendingIntent);

                    Java.Lang.JavaSystem.Exit(0);

                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Reads only the first clip item, trims it and accepts it only if it is exactly 33
        /// characters long. For example, a clip of 33 characters plus a trailing newline is
        /// accepted, while one of 32 or 34 characters leaves the field unchanged.
        /// </summary>
        private void PasteTokenFromClipboard()
        {
            try
            {
                var clipboardService = GetSystemService(Context.ClipboardService);

                if (clipboardService is not null)
                {
                    ClipboardManager clipboardManager = (ClipboardManager)clipboardService;

                    if (clipboardManager is not null && clipboardManager.HasPrimaryClip)
                    {
                        ClipData.Item item = clipboardManager.PrimaryClip?.GetItemAt(0);

                        if (item is not null)
                        {
                            string text = item.Text;

                            if (!String.IsNullOrEmpty(text))
                            {
                                text = text.Trim();

                                if (text.Length == 33)
                                {
                                    var authtokenText = FindViewById<EditText>(Resource.Id.authtokenText);

                                    if (authtokenText is not null)
                                    {
                                        authtokenText.Text = text;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The token is stored as entered, untrimmed, and the activity then switches to the tunnel
        /// screen; a null or empty token does neither.
        /// </summary>
        private void SaveToken(String token)
        {
            try
            {
                if (!String.IsNullOrEmpty(token))
                {
                    CommonService.SaveData("Authtoken", token);

                    StartTunnelActivity();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Finish closes this activity after the tunnel screen starts, so it is not left behind
        /// that screen.
        /// </summary>
        private void StartTunnelActivity()
        {
            try
            {
                Intent tunnelIntent = new Intent(Application.Context, typeof(TunnelActivity));

                tunnelIntent.AddFlags(ActivityFlags.NoAnimation);

                StartActivity(tunnelIntent);

                Finish();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Prompts only when API is 23 or higher, the power manager is known and the app is not
        /// already exempt; a null power manager yields a null result and no prompt.
        /// </summary>
        void BatteryOptimization()
        {
            try
            {
                bool? isIgnoringOptimizations = StaticValues._powerManager?.IsIgnoringBatteryOptimizations(PackageName);

                if (Build.VERSION.SdkInt >= BuildVersionCodes.M && StaticValues._powerManager is not null && isIgnoringOptimizations.HasValue && !isIgnoringOptimizations.Value)
                {
                    Intent intent = new Intent();
                    intent.SetAction(Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations);
                    intent.SetData(Android.Net.Uri.Parse("package:" + PackageName));

                    StartActivity(intent);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Request code 0 with UpdateCurrent reuses the same PendingIntent on every call, so a
        /// repeat call replaces the existing alarm instead of adding a second one. The Immutable
        /// flag is only available from API 23, which is why older versions take the last branch.
        /// </summary>
        public void ScheduleAppRestart()
        {
            try
            {
                PendingIntent pendingIntent = null;

                var alarmService = GetSystemService(Context.AlarmService);

                Intent alarmIntent = new Intent(Application.Context, typeof(Helpers.AlarmReceiver));

                // On API 31 and above, the repeating alarm is inexact and needs no exact-alarm
                // permission, so it is set either way. Without the permission it is also
                // requested with code 7734; the result handler calls this method again on a grant.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
                {
                    if (CheckSelfPermission(Android.Manifest.Permission.ScheduleExactAlarm) != Permission.Granted)
                    {
                        RequestPermissions(new string[] { Android.Manifest.Permission.ScheduleExactAlarm }, 7734);
                    }

                    pendingIntent = PendingIntent.GetBroadcast(Application.Context, 0, alarmIntent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
                }
                else if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    pendingIntent = PendingIntent.GetBroadcast(Application.Context, 0, alarmIntent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
                }
                else
                {
                    pendingIntent = PendingIntent.GetBroadcast(Application.Context, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);
                }

                // The first alarm fires at once and then repeats every 30 * 1000 = 30000 ms.
                // ElapsedRealtimeWakeup wakes the device for each alarm.
                long triggerAtMillis = SystemClock.ElapsedRealtime();

                long repeatIntervalMillis = 30 * 1000;

                if (alarmService is not null && pendingIntent is not null)
                {
                    AlarmManager alarmManager = (AlarmManager)alarmService;

                    alarmManager.SetRepeating(AlarmType.ElapsedRealtimeWakeup, triggerAtMillis, repeatIntervalMillis, pendingIntent);
                }
            }
            catch
            {

            }

        }


        /// <summary>
        /// Results are matched by request code, and only the first grant result is checked. Code
        /// 7735, used for notifications in OnStart, has no branch here, so its result is ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            try
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

                if (requestCode == 7734)
                {
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    {
                        ScheduleAppRestart();
                    }
                    else
                    {
                        Toast.MakeText(Application.Context, "It is necessary for the application to work again when it fails.", ToastLength.Long)?.Show();
                    }
                }

                if (requestCode == 7738)
                {
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    {
                        ReadBarcodeAsync();
                    }
                    else
                    {
                        Toast.MakeText(Application.Context, "It is necessary for the application read barcode.", ToastLength.Long)?.Show();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// OnStart runs every time the activity becomes visible, so the overlay prompt reappears
        /// for as long as the permission is missing.
        /// </summary>
        protected override void OnStart()
        {
            try
            {
                base.OnStart();

                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    if (!Settings.CanDrawOverlays(Application.Context))
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(this);
                        builder.SetTitle("Permission Required");
                        builder.SetMessage("This app needs certain permissions to work properly. Please allow");

                        builder.SetPositiveButton("Continue", delegate
                        {
                            // Continue opens a helper activity; Cancel only shows a toast, and the
                            // prompt returns on the next start.
                            Intent i = new Intent(Application.Context, typeof(Helpers.AutoStartOnBootServiceActivity));
                            StartActivity(i);

                        });

                        builder.SetNegativeButton("Cancel", delegate
                        {
                            Toast.MakeText(Application.Context, "Your tunnels may not work properly (Settings-Apps-Localtonet-Advanced- Draw over other apps)", ToastLength.Long)?.Show();
                        });

                        // Any earlier dialog is dismissed before a new one is created, so at most
                        // one prompt is shown at a time.
                        alertDialog?.Dismiss();
                        alertDialog = builder.Create();

                        if (alertDialog is not null)
                        {
                            alertDialog.Show();
                        }
                    }
                }

                // The notification permission is a runtime permission only from API 33, so older
                // versions skip the request.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
                {
                    if (CheckSelfPermission(Android.Manifest.Permission.PostNotifications) != Permission.Granted)
                    {
                        RequestPermissions(new string[] { Android.Manifest.Permission.PostNotifications }, 7735);
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

    }
}
