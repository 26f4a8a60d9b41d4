/*
 * A view model for the screen shown after registration completes, which only passes its two
 * services to the base.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;

using Suica.Model;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;

namespace Suica.ViewModel;

public class CompleteRegisterCreditCardViewModel : SuicaBaseViewModel
{
    public CompleteRegisterCreditCardViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState)
        : base(backgroundTaskService, appState)
    {

    }
}
