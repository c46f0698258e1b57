using System.Reactive.Concurrency;
using Microsoft.Extensions.Hosting;

namespace Deployment.UpdateScheduler.Services.UpdateScheduler;

/// <summary>
/// The update scheduler of one artifact kind. Every interval it runs the updates that are due,
/// one after another, by the clock of its scheduler.
/// </summary>
public class UpdateService<TKey, TVersion> : IUpdateScheduler, IHostedService, IDisposable
{
    private sealed class Updater(TimeSpan interval, Func<CancellationToken, Task> update)
    {
        public TimeSpan Interval { get; } = interval;

        public Func<CancellationToken, Task> Update { get; } = update;

        /// <summary>
        /// The earliest scheduler time at which the update may run again.
        /// </summary>
        public DateTimeOffset Due { get; set; }
    }

    private readonly TimeSpan _interval;
    private readonly IScheduler _scheduler;
    private readonly List<Updater> _updaters = [];
    private readonly CancellationTokenSource _stopping = new();
    private IDisposable _timer;

    public UpdateService(TimeSpan interval, IScheduler scheduler = null)
    {
        _interval = interval;
        _scheduler = scheduler ?? Scheduler.Default;
    }

    public void RegisterUpdater(string name, TimeSpan interval, Func<CancellationToken, Task> update)
    {
        // A new updater is due at once and runs on the next pass.
        lock (_updaters)
            _updaters.Add(new Updater(interval, update) { Due = _scheduler.Now });
    }

    /// <summary>
    /// Runs every registered update once before it returns.
    /// </summary>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        // Awaited, so host start waits until every registered update has run once.
        await RunDueUpdatesAsync();
        _timer = _scheduler.SchedulePeriodic(_interval, () => RunDueUpdatesAsync());
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        _timer?.Dispose();
        // Updates that are still running see the cancellation through their token.
        _stopping.Cancel();
        return Task.CompletedTask;
    }

    private async Task RunDueUpdatesAsync()
    {
        Updater[] due;
        lock (_updaters)
            due = _updaters.Where(updater => updater.Due <= _scheduler.Now).ToArray();
        foreach (var updater in due)
        {
            // The next due time is set before the run. Example: with a 10 minute interval, a run
            // starting at minute 0 is due again at minute 10, however long it takes.
            updater.Due = _scheduler.Now + updater.Interval;
            await updater.Update(_stopping.Token);
        }
    }

    public void Dispose()
    {
        _timer?.Dispose();
        _stopping.Dispose();
    }
}
