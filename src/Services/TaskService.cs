/*
 * Starts the foreground service unless its static running flag says it runs; the instance made
 * with new only reaches that flag and the start helper.
 */
namespace ZendeNia.Services
{
    /// <summary>
    /// Starts the app's long-running task.
    /// </summary>
    public static class TaskService
    {
        public static void StartAppTask()
        {
            try
            {
                IForegroundServices foregroundServices = new ForegroundServices();

                if (!foregroundServices.IsForegroundServiceRunning())
                {
                    foregroundServices.StartMyForegroundServices();
                }
            }
            catch
            {

            }
        }
    }
}
