/*
 * Abstract base for dialog view models that passes its services to SuicaBaseViewModel and adds a
 * dismiss signal: derived classes push Unit into the protected subject, and observers subscribe
 * through DismissStream, which hides the subject behind AsObservable.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MobileSuicaNGAPI.Interfaces;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public abstract class SuicaDialogBaseViewModel : SuicaBaseViewModel
    {
        public SuicaDialogBaseViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ILogger logger = null) : base(backgroundTaskService, appStateService, logger)
        {
        }

        protected Subject<Unit> _dismissStream { get; } = new Subject<Unit>();

        public IObservable<Unit> DismissStream => _dismissStream.AsObservable();
    }
}
