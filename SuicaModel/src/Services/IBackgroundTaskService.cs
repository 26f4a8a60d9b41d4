/*
 * Runs work as background tasks with an optional indicator. ShowIndicatorObservable emits a flag
 * together with a title and description pair.
 */
using Suica.Model.Services.BackgroundTask;

namespace Suica.Model.Services
{
    public interface IBackgroundTaskService
    {
        IObservable<(bool, TitleDescriptionPair)> ShowIndicatorObservable { get; }
        void CancelAllTasks();
        /// <summary>
        /// Cancels the work tied to one CancellationTokenSource, such as one passed to the
        /// Func&lt;Task&gt; overloads below.
        /// </summary>
        void CancelTask(CancellationTokenSource tokenSource);
        bool getRunningTaskCount();
        /// <summary>
        /// The Func&lt;CancellationToken, ...&gt; overloads hand a token to the task, while the
        /// Func&lt;Task&gt; overloads take an optional CancellationTokenSource instead; title and
        /// description default to empty strings.
        /// </summary>
        Task ExecuteBackGroundTask(Func<CancellationToken, Task> task, bool showIndicator = true, string title = "", string description = "");
        Task ExecuteBackGroundTask(Func<Task> task, CancellationTokenSource tokenSource = null, bool showIndicator = true, string title = "", string description = "");
        Task<T> ExecuteBackGroundTask<T>(Func<CancellationToken, Task<T>> task, bool showIndicator = true, string title = "", string description = "");
        Task<T> ExecuteBackGroundTask<T>(Func<Task<T>> task, CancellationTokenSource tokenSource = null, bool showIndicator = true, string title = "", string description = "");
    }
}
