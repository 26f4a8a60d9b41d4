/*
 * Shows the completion screen for a recovered net payment. Shop, service, date, return URL and
 * extra info are read from the service's recovered settlement info on every property access, and
 * balances come from the service's shared value streams. getDisplayType classifies the screen from
 * the return URL and the transaction ID display flag. That one result sets the top button's
 * visibility and text, the bottom button's text, and where the bottom button leads. The
 * constructor seeds the shared price, builds both footer commands, and binds the selected card's
 * IDm and Cid through helpers disposed with _disposeBag.
 */
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.NetPayment;
using Suica.ViewModel.ADSC_10;
using System;
using System.Reactive;
using ReactiveUI;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberStoreService;
using Suica.Model.LaunchApplication;
using MobileSuicaNGAPI.API.NACMSB;
using Suica.ViewModel.ADSC_Main;
using System.Reactive.Subjects;
using System.Reactive.Disposables;

namespace Suica.ViewModel;
public class NetPaymentPaymentCompleteWhenRecoveredNetPaymentViewModel : SuicaBaseViewModel
{
    enum eDisplayType
    {
        TypeA,  //返却URLが空の場合
        TypeB,  //返却URLが空でない場合、かつ、トランザクションID押下状態が押下済みの場合
        TypeC   //返却URLが空でない場合、かつ、トランザクションID押下状態が未押下の場合
    }
    private readonly INetPaymentService _netPaymentService;
    private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
    private readonly IMainViewModelParam _mainViewModelParam;
    private readonly ILaunchAppService _launchAppService;
    private readonly IMemberStoreService _memberStoreService;
    private readonly Subject<Unit> _getSfSettlementInfoErrorSubject = new Subject<Unit>();
    private readonly ObservableAsPropertyHelper<string> _selectedSuicaCardIDm;
    private readonly ObservableAsPropertyHelper<string> _selectedSuicaCardCid;
    public NetPaymentPaymentCompleteWhenRecoveredNetPaymentViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, INetPaymentService netPaymentService, IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService, ILaunchAppService launchAppService, IMemberStoreService memberStoreService, IMainViewModelParam mainViewModelParam) : base(backgroundTaskService, appStateService, null)
    {
        _netPaymentService = netPaymentService;
        _mainViewModelParam = mainViewModelParam;
        _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
        _launchAppService = launchAppService;
        _memberStoreService = memberStoreService;

        // Seeds the shared price with the recovered amount, or 0 when no recovered info exists, so
        // Price reads it from the start.
        _netPaymentService.Price.OnNext(_netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.Amount ?? 0);

        FooterTopButtonClickCommand = CreateMSCommand(FooterTopButtonClickCommandoImpl);
        FooterBottomButtonClickCommand = CreateMSAsyncCommand(TransitionMainViewImpl);

        // ToProperty subscribes immediately, so SelectedSuicaCardIDm always returns the latest
        // value the service has published. DisposeWith ends the subscription when _disposeBag is
        // disposed.
        _selectedSuicaCardIDm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm
        .ToProperty(this, x => x.SelectedSuicaCardIDm)
        .DisposeWith(_disposeBag);

        _selectedSuicaCardCid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
        .ToProperty(this, x => x.SelectedSuicaCardCid)
        .DisposeWith(_disposeBag);
    }

    public decimal TransitBalance
    {
        get
        {
            // The TryGetValue result is ignored. When no value is available, the out parameter
            // keeps decimal's default, so the balance reads 0.
            _netPaymentService.TransitBalance.TryGetValue(out decimal transitBalance);
            return transitBalance;
        }
    }
    /// <summary>
    /// This and the other recovered-info properties return null when the service or the recovered
    /// info is null, because each access is null-conditional.
    /// </summary>
    public string ServiceName => _netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.ServiceName;
    //SF決済で行った決済の決済先店舗
    public string UseShopName => _netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.ShopName;
    /// <summary>
    /// The recovery read the balance after the chip's write, so it is already the balance after
    /// the payment.
    /// </summary>
    public decimal NetPaymentBalanceAfterPayment => TransitBalance;
    //決済完了日時
    public string NetPaymentPaymentCompletedDate => _netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.CompleteDate?.ToString("yyyy/MM/dd HH:mm");
    //追加情報
    public string AddInfo => _netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.AddInfo;
    //追加情報Visibility
    public bool AddInfoVisibility => !string.IsNullOrEmpty(AddInfo);
    //トップボタンの表示
    public bool IsTopButtonDisplay
    {
        get
        {
            // Only TypeC shows the top button. TypeA and TypeB hide it, and for them TopButtonText
            // is also empty.
            if (getDisplayType() == eDisplayType.TypeC)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    public string ReturnUrl => _netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.ReturnUrl;
    public decimal Price
    {
        get
        {
            // Price returns the latest value on the shared Price stream, which the constructor
            // seeds. For example, a recovered Amount of 500 reads 500, and with no recovered info
            // it reads 0 unless another component pushes a newer value.
            _netPaymentService.Price.TryGetValue(out decimal price);
            return price;
        }
    }

    public string TopButtonText
    {
        get
        {
            if (getDisplayType() == eDisplayType.TypeC)
            {
                return "ネット決済カードに設定する";
            }
            else
            {
                return "";
            }
        }
    }

    public string BottomButtonText
    {
        get
        {
            // getDisplayType can run twice on one read. Each call re-reads ReturnUrl and the
            // recovered info, so both calls see the same state unless the service changes in
            // between.
            if (getDisplayType() == eDisplayType.TypeC)
            {
                return "設定せずに終了する";
            }
            else if (getDisplayType() == eDisplayType.TypeB)
            {
                return "OK（購入サイトへ）";
            }
            else
            {
                return "OK";
            }
        }
    }

    private async Task TransitionMainViewImpl()
    {
        // For TypeB, the stored launch parameters and the launch query are cleared first. The
        // method then waits for the view to finish handling the return URL, and only after that
        // runs GoSplash.
        if (getDisplayType() == eDisplayType.TypeB)
        {
            _launchAppService.ClearLaunchViewParam();
            _launchAppService.LunchParameterQuery = "";
            await WebUrlInteraction.Handle(ReturnUrl);
            await GoSplash();
        }
        else
        {
            // For TypeA and TypeC, the shared main-view parameter is set to Top before GoMainImpl
            // runs.
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            await GoMainImpl();
        }


    }

    private void FooterTopButtonClickCommandoImpl()
    {
        // This command is reachable only from the top button, which IsTopButtonDisplay shows only
        // for TypeC.
        Transition<NetPaymentPaymentCompleteRegisterCardWhenRecoveredViewModel>();
    }

    /// <summary>
    /// The checks run in order. If the recovered info is null, ReturnUrl is null and TypeA returns
    /// before the transaction ID check dereferences the info without a null check. Examples:
    /// ReturnUrl "" gives TypeA; a non-empty URL with NonDisplay gives TypeB; a non-empty URL with
    /// any other value gives TypeC.
    /// </summary>
    private eDisplayType getDisplayType()
    {
        if (string.IsNullOrEmpty(ReturnUrl))
        {
            return eDisplayType.TypeA;
        }
        else if (_netPaymentService?.SfSettlementCompleteInfoWhenRecovered.CreateTransactionID == CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
        {
            return eDisplayType.TypeB;
        }
        else
        {
            return eDisplayType.TypeC;
        }
    }
    public string SelectedSuicaCardIDm => _selectedSuicaCardIDm.Value;
    public string SelectedSuicaCardCid => _selectedSuicaCardCid.Value;
    public ReactiveCommand<Unit, Unit> FooterTopButtonClickCommand { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterBottomButtonClickCommand { get; private set; }
    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; }
    /// <summary>
    /// Exposing the subject only through AsObservable lets subscribers listen without being able to
    /// push values into it.
    /// </summary>
    public IObservable<Unit> GetSfSettlementInfoErrorObservable => _getSfSettlementInfoErrorSubject.AsObservable();
    public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();
}
