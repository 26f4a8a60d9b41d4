using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;

namespace Suica.Model.Utils
{
    public static class ObservableExtensions
    {
        /// <summary>
        /// The first value the source emits, or default(T) when none comes within timeoutMs or the
        /// source completes empty. With no timeout only a value the source gives at subscription
        /// (such as a BehaviorSubject's current value) counts. An error of the source is thrown.
        /// </summary>
        public static Task<T> GetValueOrDefault<T>(this IObservable<T> source, int timeoutMs = 0)
        {
            var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            var subscription = new SingleAssignmentDisposable();
            subscription.Disposable = source.Subscribe(
                value => completion.TrySetResult(value),
                error => completion.TrySetException(error),
                () => completion.TrySetResult(default!));

            if (!completion.Task.IsCompleted)
            {
                if (timeoutMs <= 0)
                {
                    completion.TrySetResult(default!);
                }
                else
                {
                    Task.Delay(timeoutMs).ContinueWith(_ => completion.TrySetResult(default!), TaskScheduler.Default);
                }
            }

            completion.Task.ContinueWith(_ => subscription.Dispose(), TaskScheduler.Default);
            return completion.Task;
        }
    }
}
