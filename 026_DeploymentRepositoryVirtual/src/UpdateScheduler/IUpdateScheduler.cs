namespace Deployment.UpdateScheduler.Services.UpdateScheduler;

/// <summary>
/// Runs registered updates in the background: each once when the scheduler starts, then again
/// whenever its interval has passed, until the scheduler stops.
/// </summary>
public interface IUpdateScheduler
{
    void RegisterUpdater(string name, TimeSpan interval, Func<CancellationToken, Task> update);
}
