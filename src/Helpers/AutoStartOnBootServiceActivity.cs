using Android.App;
using Android.Content;
using Android.OS;

namespace ZendeNia.Helpers
{
    /// <summary>
    /// Opened by Continue on the overlay dialog: sends the user to the overlay permission
    /// settings for this package, then finishes.
    /// </summary>
    [Activity]
    public class AutoStartOnBootServiceActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                var uri = Android.Net.Uri.Parse("package:" + PackageName);
                var intent = new Intent(Android.Provider.Settings.ActionManageOverlayPermission, uri);

                StartActivity(intent);
            }
            catch
            {

            }

            Finish();
        }
    }
}
