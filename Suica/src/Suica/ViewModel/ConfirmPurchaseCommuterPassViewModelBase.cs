/*
 * Backs the screen that confirms a commuter pass purchase before payment. The constructor turns
 * the purchase service's ticket-face stream and the app state's card Cid and IDm streams into
 * bindable read-only properties, and copies the payment-token settings and graduation dates into
 * plain members once. Commands bound to the view send credit card, Google Pay and one-shot
 * settlement presses to abstract handlers that subclasses implement, while the footer command
 * cancels after a confirmation. Interactions let the view show popups and return the user's
 * answers, such as a yes or no or a chosen settlement, back to this code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using System.Reactive;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.Utils;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.Model.Constants;
using Suica.Model.ApplicationPreferences;
using Suica.Model.OneShotCreditCard;
using MFCCommonLibrary.Models;
using Suica.Model.SettlementThreeDSecure;

namespace Suica.ViewModel
{
    /// <summary>
    /// 通学定期購入確定ビューモデル
    /// </summary>
    public abstract class ConfirmPurchaseCommuterPassViewModelBase : PurchaseCommuterPassAfterCompletionViewModelBase
    {
        /// <summary>
        /// 通学定期購入情報
        /// </summary>
        protected readonly ICommuterPassPurchasable CommuterPassPurchasable;

        /// <summary>
        /// 在来線入場中画面表示リアクション
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new Interaction<Unit, Unit>();

        /// <summary>
        /// Suica新幹線入場画面表示リアクション
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGate = new Interaction<Unit, Unit>();

        /// <summary>
        /// 日本語文字変換
        /// </summary>
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

        /// <summary>
        /// FeliCa
        /// </summary>
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// アプリケーションプロパティ
        /// </summary>
        private readonly IAppProperties _appProperties;

        /// <summary>
        /// ワンショットクレジットカード払いサービス
        /// </summary>
        private readonly IOneShotCreditCardService _oneShotCreditCardService;

        /// <summary>
        /// Google Pay用トークン
        /// </summary>
        public string Token;

        /// <summary>
        /// 直前に支払い等を行ったかを確認する
        /// </summary>
        public bool UsePaymentToken;

        /// <summary>
        /// 直前の決済情報
        /// </summary>
        public string PaymentToken;

        /// <summary>
        /// Idm
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _idm;

        /// <summary>
        /// Idm
        /// </summary>
        public string IDm => _idm.Value;

        /// <summary>
        /// Cid
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _cid;

        /// <summary>
        /// Cid
        /// </summary>
        public string Cid => _cid.Value;

        /// <summary>
        /// クレジットカード購入可能フラグ
        /// </summary>
        private bool _canPurchaseByCreditCard;

        /// <summary>
        /// クレジットカード購入可能フラグ
        /// </summary>
        public bool CanPurchaseByCreditCard
        {
            get => _canPurchaseByCreditCard;
            // RaiseAndSetIfChanged raises PropertyChanged only when the value actually changes.
            // This notification matters beyond the view binding: the credit card command's
            // canExecute watches this property through WhenAnyValue, so setting it false disables
            // that command straight away.
            set => this.RaiseAndSetIfChanged(ref _canPurchaseByCreditCard, value);
        }

        /// <summary>
        /// 登録されたクレジットカード番号マスク表示
        /// </summary>
        private string _registeredCreditCardNumberDisplay;

        /// <summary>
        /// 登録されたクレジットカード番号マスク表示
        /// </summary>
        public string RegisteredCreditCardNumberDisplay
        {
            get => _registeredCreditCardNumberDisplay;
            // Notifies bindings only on an actual change, so assigning the same masked number
            // again causes no redraw.
            set => this.RaiseAndSetIfChanged(ref _registeredCreditCardNumberDisplay, value);
        }

        /// <summary>
        /// 登録されたクレジットカードのブランド
        /// </summary>
        private eCreditCardType? _registeredCreditCardType;

        /// <summary>
        /// 登録されたクレジットカードのブランド
        /// </summary>
        public eCreditCardType? RegisteredCreditCardType
        {
            get => _registeredCreditCardType;
            // Nullable, so null can stand for no registered brand; it is raised like the other
            // settable properties so the view's brand display follows changes.
            set => this.RaiseAndSetIfChanged(ref _registeredCreditCardType, value);
        }

        /// <summary>
        /// Google Pay決済可能
        /// </summary>
        private bool _canPurchaseByGPay;

        /// <summary>
        /// Google Pay決済可能
        /// </summary>
        public bool CanPurchaseByGPay
        {
            get => _canPurchaseByGPay;
            // Unlike CanPurchaseByCreditCard, this flag is not wired into the Google Pay command's
            // canExecute in the constructor, so it only reaches the view through property change
            // notification.
            set => this.RaiseAndSetIfChanged(ref _canPurchaseByGPay, value);
        }

        /// <summary>
        /// 購入対象の券面情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.TicketFace> _ticketFace;

        /// <summary>
        /// 購入対象の券面情報
        /// </summary>
        public GetPurchaseRefundPassInfoResponse.TicketFace TicketFace => _ticketFace.Value;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.PassType"/>
        private readonly ObservableAsPropertyHelper<PassType?> _passType;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.PassType"/>
        public PassType? PassType => _passType.Value;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.Fare"/>
        private readonly ObservableAsPropertyHelper<int?> _fare;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.Fare"/>
        public int? Fare => _fare.Value;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.TermOfValidity"/>
        private readonly ObservableAsPropertyHelper<int?> _termOfValidity;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.TermOfValidity"/>
        public int? TermOfValidity => _termOfValidity.Value;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.StartDate"/>
        private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;

        /// <inheritdoc cref="GetPurchaseRefundPassInfoResponse.TicketFace.StartDate"/>
        public DateTime? UsingStartDate => _usingStartDate.Value;

        /// <inheritdoc cref="ICommuterPassPurchasable.IsAgreementOffpeak"/>
        private readonly ObservableAsPropertyHelper<bool> _isAgreementOffpeak;

        /// <inheritdoc cref="ICommuterPassPurchasable.IsAgreementOffpeak"/>
        public bool IsAgreementOffpeak => _isAgreementOffpeak.Value;

        /// <summary>
        /// ワンショット購入完了フラグ
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isCompletedOneShot;

        /// <summary>
        /// ワンショット購入完了フラグ
        /// </summary>
        public bool IsCompletedOneShot => _isCompletedOneShot.Value;

        /// <summary>
        /// 時間帯表記
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeak;

        /// <summary>
        /// 時間帯表記
        /// </summary>
        public bool IsVisibleOffpeak => _isVisibleOffpeak.Value;

        /// <summary>
        /// 購入ボタン押下
        /// </summary>
        public Interaction<Unit, bool> PaymentConfirmPopup { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// 購入キャンセルの確認リアクション
        /// </summary>
        public Interaction<Unit, bool> CancelPurchaseConfirmation { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// 購入完了ポップアップ表示リアクション
        /// </summary>
        public Interaction<Unit, Unit> ShowPurchaseCompletePopup { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 精算選択リアクション
        /// </summary>
        public Interaction<Unit, StudentPassSettlement> ShowSelectSettlementPopup { get; } = new Interaction<Unit, StudentPassSettlement>();

        /// <summary>
        /// エラー表示リアクション
        /// </summary>
        public Interaction<Unit, Unit> ShowErrorPopup { get; } = new Interaction<Unit, Unit> ();

        /// <summary>
        /// Google Payment依頼リアクション
        /// </summary>
        public Interaction<string, string> GooglePaymentInteraction { get; } = new();

        /// <summary>
        /// 利用者氏名カタカナ（<see cref="TicketFace.LastNameKana"/> + <see cref="TicketFace.FirstNameKana"/>）
        /// </summary>
        private string _name;

        /// <summary>
        /// 利用者氏名カタカナ（<see cref="TicketFace.LastNameKana"/> + <see cref="TicketFace.FirstNameKana"/>）
        /// </summary>
        public string Name
        {
            get => _name;
            // Set once in the constructor from the ticket face available at that moment; later
            // ticket-face emissions do not rebuild it.
            set => this.RaiseAndSetIfChanged(ref _name, value);
        }
        /// <summary>
        /// 卒業年月日
        /// </summary>
        public string GraduationYMDDate { get; set; }

        /// <summary>
        /// 卒業年月日の表示設定
        /// </summary>
        public bool IsShowGraduationYMDDate { get; set; }

        /// <summary>
        /// 卒業年月
        /// </summary>
        public string GraduationYMDate { get; set; }

        /// <summary>
        /// 卒業年月の表示設定
        /// </summary>
        public bool IsShowGraduationYMDate { get; set; }


        /// <summary>
        /// 購入ボタン押下の時の処理
        /// </summary>
        /// <param name="isLachCheck">改札試行の疎通確認実行フラグ</param>
        /// <returns></returns>
        protected abstract Task PayByCreditButton_Click(bool isLachCheck);

        /// <summary>
        /// Google Pay決済ボタン押下の時の処理
        /// </summary>
        /// <param name="isLachCheck">改札試行の疎通確認実行フラグ</param>
        /// <returns></returns>
        protected abstract Task PayByGPayButton_Click(bool isLachCheck);

        /// <summary>
        /// ワンショット精算をするボタンを押下したときの処理
        /// </summary>
        /// <returns></returns>
        protected abstract Task OneShotSettlementButton_Click();

        /// <summary>
        /// 精算方法を選択するボタン押下時の処理
        /// </summary>
        /// <returns></returns>
        protected abstract Task SelectSettlementButton_Click();

        /// <inheritdoc cref="PayByCreditButton_Click" />
        public ReactiveCommand<Unit, Unit> Cmd_payByCreditButton_Click { private set; get; }

        /// <inheritdoc cref="PayByGPayButton_Click" />
        public ReactiveCommand<Unit, Unit> Cmd_payByGPayButton_Click { private set; get; }

        /// <inheritdoc cref="Footer_LinkTextClick" />
        public ReactiveCommand<Unit, Unit> Cmd_footer_LinkTextClick { private set; get; }

        /// <inheritdoc cref="OneShotSettlementButton_Click" />
        public ReactiveCommand<Unit, Unit> Cmd_oneShotSettlementButton_Click { private set; get; }

        /// <summary>
        /// 指定の改札口を出場しているかを返却する
        /// </summary>
        /// <returns></returns>
        protected async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Queries the FeliCa provider with a one-element list holding the current Cid, with
            // false as the second argument, and takes the first card properties returned.
            var card = (await _felicaProvider.GetCardProperties(new List<string>() { Cid }, false)).FirstOrDefault();

            // The two station flags map to four states. Both true gives insideBoth, only
            // IsInStation gives insideLocal, and only IsInBulletTrainStation gives insideBullet.
            // Both false gives outside.
            if (card.IsInStation && card.IsInBulletTrainStation)
                return TicketGateStatus.insideBoth;
            else if (card.IsInStation && !card.IsInBulletTrainStation)
                return TicketGateStatus.insideLocal;
            else if (!card.IsInStation && card.IsInBulletTrainStation)
                return TicketGateStatus.insideBullet;
            else
                return TicketGateStatus.outside;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
        /// <param name="appStateService">前回状態保存</param>
        /// <param name="preferencesManager">プリファレンス</param>
        /// <param name="commuterPassPurchaseService">通学定期購入サービス</param>
        /// <param name="japaneseCharacterConverter">日本語文字変換</param>
        /// <param name="felicaProvider">FeliCa</param>
        /// <param name="appProperties">アプリケーションプロパティ</param>
        /// <param name="oneShotCreditCardService">ワンショットクレジットカードサービス</param>
        /// <param name="settlementThreeDSecureService">3Dセキュアサービス</param>
        public ConfirmPurchaseCommuterPassViewModelBase(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICommuterPassPurchasable commuterPassPurchaseService,
            IPreferencesManager preferencesManager,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            IFelicaProvider felicaProvider,
            IAppProperties appProperties,
            IOneShotCreditCardService oneShotCreditCardService,
            ISettlementThreeDSecureService settlementThreeDSecureService
            ) : base(backgroundTaskService, appStateService, preferencesManager, settlementThreeDSecureService, null)
        {
            // Dependencies are stored before any stream is wired, because the ToProperty calls
            // below and the Name computation read from them during construction.
            CommuterPassPurchasable = commuterPassPurchaseService;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _felicaProvider = felicaProvider;
            _appProperties = appProperties;
            _oneShotCreditCardService = oneShotCreditCardService;

            // Cid follows the app state's current card Cid stream. GetTicketGateStatus reads its
            // latest value when it runs, so that check uses whichever card is current at the time.
            _cid = _appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, vm => vm.Cid)
                .DisposeWith(_disposeBag);

            // IDm follows the app state's current card IDm stream in the same way; every
            // ToProperty helper is added to _disposeBag so its subscription ends when the bag is
            // disposed.
            _idm = _appStateService.CurrentSuicaCardIdmSubject
                .ToProperty(this, vm => vm.IDm)
                .DisposeWith(_disposeBag);

            // The face's raw pass type goes through ConvertCommuterPassType as a nullable, so a
            // missing face passes null into the conversion instead of throwing.
            _passType = CommuterPassPurchasable.PurchaseTicketFace
                .Select(face => (face?.PassType).ConvertCommuterPassType())
                .ToProperty(this, vm => vm.PassType)
                .DisposeWith(_disposeBag);

            // The null-conditional operator makes Fare null when the stream emits a null face, so
            // the view can tell a missing fare apart from zero.
            _fare = CommuterPassPurchasable.PurchaseTicketFace
                .Select(face => face?.Fare)
                .ToProperty(this, vm => vm.Fare)
                .DisposeWith(_disposeBag);

            // Term of validity also becomes null when no face is present.
            _termOfValidity = CommuterPassPurchasable.PurchaseTicketFace
                .Select(face => face?.TermOfValidity)
                .ToProperty(this, vm => vm.TermOfValidity)
                .DisposeWith(_disposeBag);

            // The start date also becomes null when no face is present.
            _usingStartDate = CommuterPassPurchasable.PurchaseTicketFace
                .Select(face => face?.StartDate)
                .ToProperty(this, vm => vm.UsingStartDate)
                .DisposeWith(_disposeBag);

            // The whole face is kept as well. The constructor reads TicketFace for Name and the
            // graduation dates, so those results depend on whether this stream has already
            // produced a value by then.
            _ticketFace = CommuterPassPurchasable.PurchaseTicketFace
                .ToProperty(this, vm => vm.TicketFace)
                .DisposeWith(_disposeBag);

            // The off-peak agreement flag passes through from the purchase service unchanged.
            _isAgreementOffpeak = CommuterPassPurchasable.IsAgreementOffpeak
                .ToProperty(this, vm => vm.IsAgreementOffpeak)
                .DisposeWith(_disposeBag);

            // Visibility is derived from the same pass-type conversion as PassType. The four
            // listed commuter and off-peak pass types show the time-band field; any other type, including null
            // when no ticket face exists, hides it.
            _isVisibleOffpeak = CommuterPassPurchasable.PurchaseTicketFace.Select(face => (face?.PassType).ConvertCommuterPassType())
                .Select(
                    passType =>
                    {
                        // 対象のパス種別の場合は「時間帯表記」欄を表示する
                        if (passType is Suica.Model.CommuterPassPurchase.PassType.CommuterPass ||
                            passType is Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPass ||
                            passType is Suica.Model.CommuterPassPurchase.PassType.CommuterPassDoubleSection ||
                            passType is Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPassDoubleSection)
                            return true;

                        return false;
                    })
                .ToProperty(this, vm => vm.IsVisibleOffpeak)
                .DisposeWith(_disposeBag);

            // Both subscription and observation run on the main thread scheduler, so
            // IsCompletedOneShot changes, and the property notifications they raise, happen on the
            // UI thread.
            _isCompletedOneShot = _oneShotCreditCardService.IsCompletedOneShot.SubscribeOn(RxApp.MainThreadScheduler).ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.IsCompletedOneShot)
                .DisposeWith(_disposeBag);

            // Each kana part goes through the full-width to half-width conversion and the parts
            // are joined with one space. For example, a last name and a first name in full-width
            // katakana become two half-width runs separated by a space. This runs only once, so
            // Name keeps this value even if TicketFace changes later.
            Name = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.LastNameKana) +
                " " +
                _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.FirstNameKana);

            // クレジットカード決済
            Cmd_payByCreditButton_Click = CreateMSAsyncCommand(
                () => PayByCreditButton_Click(true),
                this.WhenAnyValue(x => x.CanPurchaseByCreditCard)
                );

            // Google Pay決済
            Cmd_payByGPayButton_Click = CreateMSAsyncCommand(
                () => PayByGPayButton_Click(true)
                );

            // リンクテキストクリック
            Cmd_footer_LinkTextClick = CreateMSAsyncCommand(Footer_LinkTextClick);

            // ワンショットクレジットカード
            Cmd_oneShotSettlementButton_Click = CreateMSAsyncCommand(
                () => IsCompletedOneShot ? OneShotSettlementButton_Click() : SelectSettlementButton_Click()
                );

            // Both token settings are read from the app properties only once, at construction.
            // Later changes to those properties do not reach these public fields, and code that
            // assigns the fields does not write back to the properties.
            UsePaymentToken = _appProperties.UsePaymentToken;
            PaymentToken = _appProperties.PaymentToken;

            // GraduationYMD is nullable. The display text is built only when it has a value, so
            // .Value below cannot be reached with null.
            if (TicketFace?.GraduationYMD is not null)
            {
                // A plain auto-property with no change notification, so the view sees only the
                // value set during construction.
                IsShowGraduationYMDDate = true;
                // The M and d specifiers give no zero padding, so month 3 and day 5 render as the
                // year followed by 年3月5日.
                GraduationYMDDate = TicketFace.GraduationYMD.Value.ToString("yyyy年M月d日");
            }
            else
            {
                // GraduationYMDDate is left unassigned here, so it stays null and only the flag
                // tells the view to hide the row.
                IsShowGraduationYMDDate = false;
            }

            // The year-month field is handled separately from the full date, so the face may show
            // either one, both, or neither.
            if (TicketFace?.GraduationYM is not null)
            {
                IsShowGraduationYMDate = true;
                // Month 3 renders as the year followed by 年3月, again with no zero padding.
                GraduationYMDate = TicketFace.GraduationYM.Value.ToString("yyyy年M月");
            }
            else
            {
                // GraduationYMDate also stays null in this branch.
                IsShowGraduationYMDate = false;
            }
        }

        #region プライベート処理
        /// <summary>
        /// フッターリンクテキストクリック
        /// </summary>
        /// <returns></returns>
        private async Task Footer_LinkTextClick()
        {
            // 確認ポップアップを表示する
            if (await CancelPurchaseConfirmation.Handle(Unit.Default))
            {
                // Reached only when the confirmation interaction returns true. Declining leaves
                // the user on this screen, and the callback is handed to RegisterCallBack rather
                // than called here directly.
                await RegisterCallBack(CancelPurchaseConfirmationCallback);
            }
        }

        /// <summary>
        /// Used as the callback for a confirmed cancel, and does nothing except move to the main
        /// screen through GoMainImpl.
        /// </summary>
        private async Task CancelPurchaseConfirmationCallback()
        {
            // Awaited, so the callback's task completes only after GoMainImpl's task completes.
            await GoMainImpl();
        }

        #endregion
    }
}
