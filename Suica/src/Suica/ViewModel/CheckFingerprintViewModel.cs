/*
 * Runs a fingerprint check through the token provider inside a dialog and reports the outcome to
 * the view. ShowFingerprintView awaits the provider's CheckFingerprint and branches on the
 * returned code: 0 goes to FingerprintSuccess, 7 to FingerprintError, and any other value to
 * FingerprintCancel. In all three cases the dismiss stream is signalled once the view's handler
 * finishes. CancelExecutingFingerPrint forwards cancellation to the same provider, and
 * FingerprintErrorCount passes the provider's stream straight through, so this class keeps no
 * fingerprint state of its own.
 */
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Reactive.Subjects;

namespace Suica.ViewModel
{
    public class CheckFingerprintViewModel : SuicaDialogBaseViewModel
    {
        private IRefleshTokenProvider _refleshTokenProvider;
        public string SubMailAddress => _subMailAddress.Value;
        private ObservableAsPropertyHelper<string> _subMailAddress;
        public ReactiveCommand<Unit, Unit> ShowFingerprintView { get; }
        public IObservable<int> FingerprintErrorCount => _refleshTokenProvider.FingerprintErrorCount;
        public ReactiveCommand<Unit, Unit> CancelExecutingFingerPrint { get; }
        public Interaction<Unit, Unit> FingerprintSuccess { get; } = new();
        public Interaction<Unit, Unit> FingerprintError { get; } = new();
        public Interaction<Unit, Unit> FingerprintCancel { get; } = new();
        public CheckFingerprintViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IRefleshTokenProvider refleshTokenProvider) : base(backgroundTaskService, appStateService)
        {
            _refleshTokenProvider = refleshTokenProvider;
            ShowFingerprintView = CreateMSAsyncCommand(ShowFingerprintViewImpl, null, null, false, true);
            CancelExecutingFingerPrint = CreateMSAsyncCommand(CancelExecutingFingerprintImpl, null, null, false, true);
        }

        private async Task ShowFingerprintViewImpl()
        {
            var result = await _refleshTokenProvider.CheckFingerprint();
            // Dismissal is signalled only after Handle returns, so the view's handler completes
            // first. If no handler is registered, ReactiveUI's Handle throws, and the dismiss
            // signal is not sent.
            switch (result)
            {
                case 0:
                    await FingerprintSuccess.Handle(Unit.Default);
                    _dismissStream.OnNext(Unit.Default);
                    break;

                case 7:
                    await FingerprintError.Handle(Unit.Default);
                    _dismissStream.OnNext(Unit.Default);
                    break;
                // Covers every code other than 0 and 7, so an unexpected value is reported as a
                // cancel.
                default:
                    await FingerprintCancel.Handle(Unit.Default);
                    _dismissStream.OnNext(Unit.Default);
                    break;
            }
        }

        /// <summary>
        /// The provider call is synchronous, so a completed task is returned only to fit the async
        /// command factory.
        /// </summary>
        private Task CancelExecutingFingerprintImpl()
        {
            _refleshTokenProvider.CancelExecutingFingerprint();
            return Task.CompletedTask;
        }
    }


}
