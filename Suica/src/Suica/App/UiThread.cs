using System.Collections.Concurrent;
using System.Reactive.Concurrency;

namespace Suica.App
{
    /// <summary>
    /// The phone's main (UI) thread: one thread for the process with a message queue, as the phone's
    /// main looper. Screens are built and their commands run on it; what is scheduled on
    /// <see cref="Scheduler"/> (RxApp.MainThreadScheduler) runs after the work that scheduled it, and
    /// an await on this thread comes back to it.
    /// </summary>
    public sealed class UiThread : SynchronizationContext
    {
        public static UiThread Instance { get; } = new();

        private readonly BlockingCollection<(SendOrPostCallback Callback, object? State)> _queue = new();
        private readonly Thread _thread;
        private int _waiting;

        private UiThread()
        {
            Scheduler = new SynchronizationContextScheduler(this, alwaysPost: true);
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public IScheduler Scheduler { get; }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>Nothing is queued or running.</summary>
        public bool IsIdle => Volatile.Read(ref _waiting) == 0;

        /// <summary>What a piece of work left unhandled, which would stop the app on the phone.</summary>
        public event Action<Exception>? Crashed;

        public override void Post(SendOrPostCallback d, object? state)
        {
            Interlocked.Increment(ref _waiting);
            _queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object? state) => Invoke(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the work here and waits for it; at once when called on this thread.</summary>
        public T Invoke<T>(Func<T> work) => IsCurrent ? work() : RunAsync(work).GetAwaiter().GetResult();

        public void Invoke(Action work) => Invoke(() => { work(); return true; });

        /// <summary>Queues the work here; the task ends with it.</summary>
        public Task<T> RunAsync<T>(Func<T> work)
        {
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(_ =>
            {
                try
                {
                    result.SetResult(work());
                }
                catch (Exception ex)
                {
                    result.SetException(ex);
                }
            }, null);
            return result.Task;
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in _queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception ex)
                {
                    Suica.Debug.Utility.Logger.Error(ex, "Unhandled on the UI thread");
                    Crashed?.Invoke(ex);
                }
                finally
                {
                    Interlocked.Decrement(ref _waiting);
                }
            }
        }
    }
}
