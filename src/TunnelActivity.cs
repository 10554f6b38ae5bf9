using Android.App;
using Android.OS;

namespace ZendeNia
{
    /// <summary>
    /// The screen shown once a token is stored; the tunnels themselves run in the vendor SDK.
    /// </summary>
    [Activity(Label = "@string/app_name")]
    public class TunnelActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.TunnelActivity);
            }
            catch
            {

            }
        }
    }
}
