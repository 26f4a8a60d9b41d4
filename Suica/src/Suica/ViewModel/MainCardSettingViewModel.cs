/*
 * Exposes the Cid of the current Suica card, kept in step with app state. It also offers a button
 * command that asks the view, through WakeUpWalletUpPopup, to show a wallet popup and awaits the
 * view's bool answer.
 */
namespace Suica.ViewModel;

using ReactiveUI;
using System;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using MobileSuicaNGAPI.API.NAIQCI;
using MFCCommonLibrary.Interfaces;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Models;

public class MainCardSettingViewModel : SuicaBaseViewModel
{
    #region フィールド
    private readonly ObservableAsPropertyHelper<string> _currentCid;
    #endregion

    #region プロパティ
    //現在のCid
    public string CurrentCid => _currentCid.Value;
    public ReactiveCommand<Unit, Unit> MainCardSettingButton_Click { get; }
    public Interaction<Unit, bool> WakeUpWalletUpPopup { get; } = new();
    #endregion

    #region コンストラクタ
    public MainCardSettingViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
    {
        // The subject updates CurrentCid. The subscription is disposed together with _disposeBag.
        _currentCid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, vm => vm.CurrentCid).DisposeWith(_disposeBag);
        MainCardSettingButton_Click = CreateMSAsyncCommand(MainCardSettingButton_ClickImpl);
    }
    #endregion

    #region コマンド実処理
    async Task MainCardSettingButton_ClickImpl()
    {
        // Handle completes only when a handler registered by the view supplies the bool answer.
        bool result = await WakeUpWalletUpPopup.Handle(Unit.Default);
    }
    #endregion
}
