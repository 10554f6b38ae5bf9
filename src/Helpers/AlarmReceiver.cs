using Android.App;
using Android.Content;

namespace ZendeNia.Helpers
{
    /// <summary>
    /// Receives the restart alarm that MainActivity.ScheduleAppRestart sets and starts
    /// MainActivity again in a new task.
    /// </summary>
    [BroadcastReceiver]
    public class AlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                Intent mainIntent = new Intent(context, typeof(MainActivity));

                mainIntent.AddFlags(ActivityFlags.NewTask);

                context.StartActivity(mainIntent);
            }
            catch
            {

            }
        }
    }
}
