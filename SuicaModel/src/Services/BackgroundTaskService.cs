using System.Reactive.Linq;
using System.Reactive.Subjects;
using Suica.Debug.Utility;
using Suica.Model.Services.BackgroundTask;

namespace Suica.Model.Services
{
    /// <summary>
    /// Runs the screens' background work: each task gets a cancellation source that CancelTask or
    /// CancelAllTasks can cancel, and the busy indicator shows while any task that asked for it
    /// runs.
    /// </summary>
    public class BackgroundTaskService : IBackgroundTaskService
    {
        private readonly object _lock = new();
        private readonly List<CancellationTokenSource> _running = new();
        /// <summary>
        /// Starts hidden, so a subscriber sees (false, ...) at once, before any task has run.
        /// </summary>
        private readonly BehaviorSubject<(bool, TitleDescriptionPair)> _showIndicator = new((false, new TitleDescriptionPair("", "")));
        private int _indicatorCount;

        /// <summary>
        /// Only a change of the shown flag passes through: while one task keeps the indicator up,
        /// another task's title and description never reach subscribers.
        /// </summary>
        public IObservable<(bool, TitleDescriptionPair)> ShowIndicatorObservable => _showIndicator.DistinctUntilChanged(x => x.Item1);

        public void CancelAllTasks()
        {
            lock (_lock)
            {
                foreach (var source in _running)
                {
                    // Cancel runs each token's registered callbacks on this thread while the lock
                    // is held.
                    source.Cancel();
                }
            }
        }

        public void CancelTask(CancellationTokenSource tokenSource)
        {
            // A null source is ignored. Cancelling does not remove the source from the list; Run
            // removes it when the task ends.
            tokenSource?.Cancel();
        }

        /// <summary>True while any task runs.</summary>
        public bool getRunningTaskCount()
        {
            lock (_lock)
            {
                return _running.Count > 0;
            }
        }

        /// <summary>
        /// This source is never handed out, so only CancelAllTasks can cancel the task.
        /// </summary>
        public Task ExecuteBackGroundTask(Func<CancellationToken, Task> task, bool showIndicator = true, string title = "", string description = "") =>
            Run(async token => { await task(token); return true; }, new CancellationTokenSource(), showIndicator, title, description);

        public Task ExecuteBackGroundTask(Func<Task> task, CancellationTokenSource tokenSource = null, bool showIndicator = true, string title = "", string description = "") =>
            Run(async _ => { await task(); return true; }, tokenSource ?? new CancellationTokenSource(), showIndicator, title, description);

        public Task<T> ExecuteBackGroundTask<T>(Func<CancellationToken, Task<T>> task, bool showIndicator = true, string title = "", string description = "") =>
            Run(task, new CancellationTokenSource(), showIndicator, title, description);

        /// <summary>
        /// The delegate gets no token, so cancelling the source reaches the task only if the
        /// caller's delegate watches that source itself.
        /// </summary>
        public Task<T> ExecuteBackGroundTask<T>(Func<Task<T>> task, CancellationTokenSource tokenSource = null, bool showIndicator = true, string title = "", string description = "") =>
            Run(_ => task(), tokenSource ?? new CancellationTokenSource(), showIndicator, title, description);

        private async Task<T> Run<T>(Func<CancellationToken, Task<T>> task, CancellationTokenSource tokenSource, bool showIndicator, string title, string description)
        {
            lock (_lock)
            {
                _running.Add(tokenSource);
            }
            if (showIndicator)
            {
                ChangeIndicator(+1, title, description);
            }
            try
            {
                return await task(tokenSource.Token);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Cancellations pass through without a log entry; other errors are logged and
                // rethrown to the caller.
                Logger.Error(ex, "Background task failed");
                throw;
            }
            finally
            {
                lock (_lock)
                {
                    // Remove takes out one entry, so a source shared by two running tasks stays
                    // listed until both have ended.
                    _running.Remove(tokenSource);
                }
                if (showIndicator)
                {
                    ChangeIndicator(-1, title, description);
                }
            }
        }

        private void ChangeIndicator(int change, string title, string description)
        {
            int count;
            lock (_lock)
            {
                // This is a count, not a flag: with two indicator tasks it goes to 2, then to 1
                // when one ends, and the indicator stays up until it reaches 0.
                _indicatorCount += change;
                count = _indicatorCount;
            }
            _showIndicator.OnNext((count > 0, new TitleDescriptionPair(title, description)));
        }
    }
}
