/*
 * Stands in for the model-change service by returning fixed data after fixed delays, without
 * network calls. The async methods wait three seconds, or 1.5 seconds for the Suica lookup and
 * import steps, then return a constant result, so callers can exercise loading and result paths.
 * Screens observe the subject properties, which replay their latest value to each new subscriber.
 * The import step also pushes a signal on the wallet wake-up stream before it completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.Client;
using Newtonsoft.Json;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Encryption;
using Suica.Model.MemberShips;
using Debug = System.Diagnostics.Debug;

namespace Suica.Model.ModelChange;

public class MockModelChangeService : IModelChangeService
{
    private readonly ISessionProvider _sessionProvider;
    private readonly IWebAPI _webAPI;
    private readonly IAppStateService _appStateService;
    private readonly IPersonalEntity _personalEntity;

    /// <summary>
    /// Mail-address subjects start as empty strings, so a new subscriber first receives "" until
    /// something pushes a real value.
    /// </summary>
    private BehaviorSubject<string> _mailAddress = new BehaviorSubject<string>("");
    private BehaviorSubject<string> _maskedMailAddress = new BehaviorSubject<string>("");
    private BehaviorSubject<string?> _suicaPasswordAfter = new BehaviorSubject<string?>(null);
    /// <summary>
    /// Settable, so a caller can swap in its own subject; it starts at "".
    /// </summary>
    public BehaviorSubject<string> LatestImportedCardCid { get; set; } = new BehaviorSubject<string>("");
    private Subject<Unit> _getSuicaCardInfoErrorObservable = new Subject<Unit>();
    private Subject<Unit> _wakeUpWalletUpObservable = new Subject<Unit>();

    public MockModelChangeService(
        IWebAPI webAPI,
        IAppStateService appStateService,
        ISessionProvider sessionProvider,
        IPersonalEntity personalEntity)
    {
        this._webAPI = webAPI;
        this._appStateService = appStateService;
        this._sessionProvider = sessionProvider;
        this._personalEntity = personalEntity;
    }

    public BehaviorSubject<string> BusinessType { get; set; } = new BehaviorSubject<string>("");
    public BehaviorSubject<string> MailAddress => _mailAddress;
    public BehaviorSubject<string> MaskedMailAddress => _maskedMailAddress;
    public BehaviorSubject<string?> SuicaPasswordAfter => _suicaPasswordAfter;
    public BehaviorSubject<string?> AccountMailAddress => new BehaviorSubject<string>("");
    public BehaviorSubject<string?> AccountPassword => new BehaviorSubject<string>("");

    /// <summary>
    /// Each read builds a new read-only collection holding one sample card (Cid "123", balance 500,
    /// name "test"), so two reads never return the same instance.
    /// </summary>
    public ReadOnlyObservableCollection<GetBeforeChgCardInfoResponse.Card>? ImportableCardList => 
        new ReadOnlyObservableCollection<GetBeforeChgCardInfoResponse.Card>(
            new ObservableCollection<GetBeforeChgCardInfoResponse.Card>(new[]
            {
                new GetBeforeChgCardInfoResponse.Card()
                {
                    Cid = "123",
                    IDm = "234",
                    ModelChangeInfo = new GetBeforeChgCardInfoResponse.ModelChangeInfo()
                    {
                        SfBalance = 500,
                    },
                    UserInfo = new GetBeforeChgCardInfoResponse.UserInfo()
                    {
                        Group = new GetBeforeChgCardInfoResponse.Group()
                        {
                            SuicaCardName = "test",
                        }
                    }
                }
            })
        );

    public IObservable<Unit> GetSuicaCardInfoErrorObservable => _getSuicaCardInfoErrorObservable;

    public List<GetBeforeChgCardInfoResponse.Card> ImportedCardList { get; }

    public IObservable<Unit> WakeUpWalletAppObservable => _wakeUpWalletUpObservable;
    /// <summary>
    /// Observable.Return emits true once and then completes, whatever has been typed.
    /// </summary>
    public IObservable<bool> IsValidAccountMailAddress => Observable.Return(true);
    public IObservable<bool> IsValidAccountPassword => Observable.Return(true);
    public BehaviorSubject<string?> FirstName { get; }
    public BehaviorSubject<string?> LastName { get; }
    public IObservable<bool> IsValidFirstName { get; }
    public IObservable<bool> IsValidLastName { get; }

    public BehaviorSubject<string?> InputBirthDay { get; }
    public BehaviorSubject<int?> BirthYear { get; }
    public BehaviorSubject<int?> BirthMonth { get; }
    public BehaviorSubject<int?> BirthDay { get; }
    public IObservable<bool> IsValidBirthDate { get; }
    public BehaviorSubject<string?> ConfirmCode { get; }
    public IObservable<bool> IsValidConfirmCode { get; }

    public void initializeChangeMailAddress()
    {
        // 特に何もしない
    }

    /// <summary>
    /// After three seconds, any non-empty code passes: "0" gives true, while null or "" gives
    /// false.
    /// </summary>
    public async Task<bool> CheckAuthenticationCodeObservable(string confirmCode)
    {
        await Task.Delay(3000);

        if (!string.IsNullOrEmpty(confirmCode))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Always reports success after three seconds, so the flow can move on to code entry.
    /// </summary>
    public async Task<bool> GetAuthenticationCodeObservable()
    {
        await Task.Delay(3000);
        return true;
    }

    /// <summary>
    /// Always returns false after three seconds, which drives the caller down its failure path.
    /// </summary>
    public async Task<bool> UpdatePasswordObservable(string password)
    {
        await Task.Delay(3000);
        return false;
    }

    /// <summary>
    /// Completes at once with a default LoginResponse, with no delay, and ignores both arguments.
    /// </summary>
    public Task<LoginResponse> ModelChangeLoginAsync(string mailAddress, string password)
    {
        return Task.FromResult(new LoginResponse());
    }

    public async Task<bool> GetImportableSuicaObservable()
    {
        await Task.Delay(1500);
        return true;
    }

    /// <summary>
    /// Returns false after 1.5 seconds, but first emits on the wake-up stream. Subject does not
    /// replay, so only subscribers attached before this call see the signal, and OnNext runs their
    /// handlers before the task completes.
    /// </summary>
    public async Task<bool> ImportSuicaObservable(GetBeforeChgCardInfoResponse.Card suica)
    {
        await Task.Delay(1500);
        _wakeUpWalletUpObservable.OnNext(Unit.Default);
        return false;
    }

    public void TempStoreAccessToken()
    {
        
    }

    /// <summary>
    /// Ignores both arguments and gives a default LoginResponse after three seconds.
    /// </summary>
    public async Task<LoginResponse> ModelChangeEvdenexLoginAsync(string oneTimeKey, string guid)
    {
        await Task.Delay(3000);
        return new LoginResponse();
    }
}
