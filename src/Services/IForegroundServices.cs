/*
 * Contract to start, stop and query a running foreground service.
 */
namespace ZendeNia.Services;

public interface IForegroundServices
{
    void StartMyForegroundServices();
    void StopMyForegroundServices();
    bool IsForegroundServiceRunning();
}
