/*
 * Runs a password reset as three server calls against the current Suica card: fetch a confirmation
 * code, verify the user's code with name and birthday and then log in, and update the password.
 * Inputs and server-issued values live in replay subjects of size one, seeded in the constructor,
 * and each call reads their latest values through WithLatestFrom. The calls depend on order:
 * GetAuthenticationCodeObservable stores _oneTimeCode, CheckAuthenticationCodeObservable replaces
 * it, fills _oneTimeKey, logs in and parks the access token, and UpdatePasswordObservable restores
 * that token for one request and clears it afterwards.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.Utils;
using MobileSuicaNGAPI.API.NAKALG;

namespace Suica.Model.ResetPassword
{
    public class ResetPasswordService : IResetPasswordService
    {
        private readonly IWebAPI _webApi;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IRefleshTokenProvider _refleshTokenProvider;

        /// <summary>
        /// Each input subject replays its last value, so a request built later sees what the screen
        /// set most recently, or the seeded default if it was never set.
        /// </summary>
        public ReplaySubject<string> MailAddress 
        {
            get;
        } = new ReplaySubject<string>(1);

        public ReplaySubject<string> SubMailAddress 
        {
            get;
        } = new ReplaySubject<string>(1);

        public ReplaySubject<string> FirstName
        {
            get;
        } = new ReplaySubject<string>(1);

        public ReplaySubject<string> LastName
        {
            get;
        } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputBirthDay 
        {
            get;
        } = new ReplaySubject<string>(1);

        public ReplaySubject<int?> BirthYear
        {
            get;
        } = new ReplaySubject<int?>(1);

        public ReplaySubject<int?> BirthMonth
        {
            get;
        } = new ReplaySubject<int?>(1);

        public ReplaySubject<int?> BirthDay
        {
            get;
        } = new ReplaySubject<int?>(1);

        public ReplaySubject<string> ConfirmCode
        {
            get;
        } = new ReplaySubject<string>(1);

        public ReplaySubject<string> Password
        {
            get;
        } = new ReplaySubject<string>(1);

        /// <summary>
        /// UpdatePasswordObservable reads this when it builds the request: "22" selects AddCard_22
        /// without the one-time code, and any other value selects the "41" form. The constructor
        /// replaces the initial "" with "41".
        /// </summary>
        public BehaviorSubject<string> BusinessType { get; set; }  = new BehaviorSubject<string>("");

        /// <summary>
        /// Filled by the code-fetch response, sent in the check request, replaced by the check
        /// response, and sent again in the "41" update request.
        /// </summary>
        private ReplaySubject<string> _oneTimeCode = new ReplaySubject<string>(1);
        /// <summary>
        /// Filled only by a successful check response and read by LoginImpl for the login request.
        /// </summary>
        private ReplaySubject<string> _oneTimeKey = new ReplaySubject<string>(1);

        public ResetPasswordService(
            IWebAPI webApi,
            IAppStateService appStateService,
            IFelicaProvider felicaProvider,
            IRefleshTokenProvider refleshTokenProvider
        )
        {
            _webApi = webApi;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _refleshTokenProvider = refleshTokenProvider;

            // Seeding every subject with null lets CombineLatest emit straight away. Any field the
            // screen never sets therefore reaches the request as null.
            MailAddress.OnNext(default);
            SubMailAddress.OnNext(default);
            FirstName.OnNext(default);
            LastName.OnNext(default);
            InputBirthDay.OnNext(default);
            BirthYear.OnNext(default);
            BirthMonth.OnNext(default);
            BirthDay.OnNext(default);
            ConfirmCode.OnNext(default);
            Password.OnNext(default);
            BusinessType.OnNext("41");
            _oneTimeCode.OnNext(default);
            _oneTimeKey.OnNext(default);
        }

        /// <summary>
        /// True only while the entered code has at least one non-whitespace character.
        /// </summary>
        public IObservable<bool> IsValidConfirmCode 
            => ConfirmCode.Select(confirmCode => !string.IsNullOrWhiteSpace(confirmCode));

        private IObservable<string> _currentSuicaIdm => 
            _appStateService.CurrentSuicaCardIdmSubject.AsObservable<string>();
        
        private IObservable<string> _currentSuicaCid => 
            _appStateService.CurrentSuicaCardCidSubject.AsObservable<string>();

        public async Task<BusinessResultCode> GetAuthenticationCodeObservable()
        {
            // Observable.Return gives one trigger, WithLatestFrom attaches the latest IDm and Cid
            // pair, SelectMany runs the request, and Take(1) plus the awaiter yield a single
            // result code. If either card stream has no value yet, the trigger is dropped and
            // awaiting the empty sequence throws.
            var result = await Observable.Return(Unit.Default)
                .WithLatestFrom(_currentSuicaIdm.CombineLatest(_currentSuicaCid, (x, y) => (IDm: x, Cid: y)), (_, x) => x)
                .SelectMany(async ((string IDm, string Cid) a) =>
                {
                    var request = new GetConfirmCodeRequest();
                    request.Header.BusinessType = "03";
                    request.AddCard(a.IDm, a.Cid);

                    var response = await _webApi.GetConfirmCodeAsync(request);

                    // A missing header becomes a null code for the converter. The one-time code
                    // and both mail addresses are published only on a success code.
                    var businessResultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
                    if (BusinessResultCodeConstants.IsSuccessCode(businessResultCode)) {
                        _oneTimeCode.OnNext(response.Result.OneTimeCode);
                        MailAddress.OnNext(TextUtil.ReplaceBackSlashToYen(response.Result.MailAddress));
                        SubMailAddress.OnNext(TextUtil.ReplaceBackSlashToYen(response.Result.SubMailAddress));
                    }
                    
                    return businessResultCode;
                })
                .Take(1)
                .GetAwaiter();

            return result;
        }

        /// <summary>
        /// Afterwards the app state holds no access token, but the web API keeps a copy until
        /// RestoreAccessToken in UpdatePasswordObservable.
        /// </summary>
        public void TempStoreAccessToken()
        {
            _webApi.TempStoreAccessToken();
            _appStateService.ClearAccessToken();
        }

        public async Task<BusinessResultCode> CheckAuthenticationCodeObservable()
        {
            // Builds the birthday as eight digits, for example 1990, 4, 7 gives "19900407". A null
            // part formats as an empty string, so unset parts shorten the value.
            var result = await Observable.Return(Unit.Default)
                .WithLatestFrom(BirthYear.CombineLatest(BirthMonth, BirthDay, (y, m, d) => $"{y:D4}{m:D2}{d:D2}"), (_, x) => x)
                .WithLatestFrom(
                    LastName.CombineLatest(FirstName, (l, f) => (LastName: l, FirstName: f)), 
                    (x, y) => new CheckConfirmCodeRequest.Personal
                    {
                        Birthday = x,
                        LastNameKana = y.LastName,
                        FirstNameKana = y.FirstName
                    })
                .WithLatestFrom(_currentSuicaIdm
                    .CombineLatest(_currentSuicaCid, _oneTimeCode, ConfirmCode, (idm, cid, onetimeCode, confirmCode) =>
                        (IDm: idm, Cid: cid, OneTimeCode: onetimeCode, ConfirmCode: confirmCode)),
                    (x, y) =>
                    {
                        var request = new CheckConfirmCodeRequest();
                        request.Header.BusinessType = "03";
                        request.AddCard(y.IDm, y.Cid, x);
                        request.SetConfirmCode(y.OneTimeCode, y.ConfirmCode);
                        return request;
                    })
                .SelectMany(async request =>
                 {
                    var response = await _webApi.CheckConfirmCodeAsync(request);

                    var businessResultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
                    // A failure code is returned as is, with no login and no change to stored
                    // tokens.
                    if(BusinessResultCodeConstants.IsSuccessCode(businessResultCode) == false)
                    {
                        return businessResultCode;
                    }
                    // A missing key returns Default and keeps the earlier key. A missing code also
                    // returns Default, but only after the new key has already been stored.
                    if (string.IsNullOrEmpty(response.Result?.OneTimeKey))
                    {
                        Logger.Debug($"Required value {nameof(response.Result.OneTimeKey)} is null.");
                        return BusinessResultCode.Default;
                    }
                    _oneTimeKey.OnNext(response.Result.OneTimeKey);

                    if (string.IsNullOrEmpty(response.Result?.OneTimeCode))
                    {
                        Logger.Debug($"Required value {nameof(response.Result.OneTimeCode)} is null.");
                        return BusinessResultCode.Default;
                    }
                    _oneTimeCode.OnNext(response.Result.OneTimeCode);

                    // LoginImpl throws when no card list is available. The exception propagates
                    // out of this await and ends the returned task with that error.
                    var loginResponse = await LoginImpl();
                    
                    // Runs whatever result code the login returned, so the token is parked even
                    // after a failed login.
                    TempStoreAccessToken();

                    // The caller gets the login's result code, not the check's.
                    return BusinessResultCodeConverter.Convert(loginResponse?.Header?.ResultCode);
                })
                .Take(1)
                .GetAwaiter();
            return result;
        }

        /// <summary>
        /// Builds a login request from every card reported by the provider that has a non-empty
        /// IDm, plus the one-time key stored by the check step.
        /// </summary>
        private async Task<LoginResponse> LoginImpl() {
            var request = new LoginRequest();
            request.Header.BusinessType = "50";
            var cards = await _felicaProvider.GetCardList(false);
            if (cards != null && cards.Any())
            {
                foreach (var card in cards)
                {
                    var idm = card.GetIDm();
                    if (string.IsNullOrEmpty(idm) == false)
                    {
                        request.AddCard(idm);
                    }
                }
            }
            else
            {
                // A null or empty card list throws. A list whose IDms are all empty does not
                // throw; it sends a request with no cards.
                throw new InvalidRequestException(0);
            }
            var onetimekey = await _oneTimeKey.GetValueOrDefault(1500);
            request.SetOneTimeKey(onetimekey);
            
            return await _webApi.LoginAsync(request);
        }

        public async Task<BusinessResultCode> UpdatePasswordObservable()
        {
            // The request is built inside the CombineLatest selector, so BusinessType, password
            // and one-time code are read when the trigger arrives.
            return await Observable.Return(Unit.Default)
                .WithLatestFrom(_currentSuicaIdm.CombineLatest(_currentSuicaCid, Password, _oneTimeCode, (idm, cid, password, oneTimeCode) =>
                {
                    var request = new UpdateUserInfoRequest();
                    if (BusinessType.Value == "22")
                    {
                        request.Header.BusinessType = "22";
                        request.AddCard_22(idm, cid, password);
                    }
                    else
                    {
                        request.Header.BusinessType = "41";
                        request.AddCard_41(idm, cid, password, oneTimeCode);
                    }
                    return request;
                }), (_, x) => x)
                .SelectMany(async request =>
                {
                    UpdateUserInfoResponse response = null;
                    try
                    {
                        // Restores the token parked by TempStoreAccessToken before the call. The
                        // finally block clears it whether the call returns or throws, and the
                        // catch rethrows unchanged.
                        _webApi.RestoreAccessToken();
                        response = await _webApi.UpdateUserInfoAsync(request);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        _webApi.ClearAccessToken();
                    }
                    // A null response or header gives the converter a null code.
                    return BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
                })
                .Take(1)
                .GetAwaiter();
        }
    }
}
