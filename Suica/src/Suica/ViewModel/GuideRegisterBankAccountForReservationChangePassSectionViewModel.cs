/*
 * Builds the guide screen shown before bank account registration for a commuter pass refund. The
 * constructor feeds the current pass's ticket face into TicketFace and into a half-width kana
 * Name, and feeds the refund service's RefundInfo stream into RefundInfo, adding each helper to
 * _disposeBag. The four display texts are then formatted once from whatever RefundInfo holds at
 * the end of construction, so later emissions change RefundInfo but not those texts.
 * GoInputBankAccount moves on to the bank account input screen.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHTK;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.Reservation;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.Utils;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using Suica.ViewModel.ADSC_10;

namespace Suica.ViewModel
{
    /// <summary>
    /// 定期券払戻後の預かり金などを払い戻す銀行口座の情報を登録画面に移行する前の案内画面
    /// </summary>
    public class GuideRegisterBankAccountForReservationChangePassSectionViewModel : SuicaBaseViewModel
    {
        readonly IReservationCommuterPassService _reservationCommuterPassService;
        readonly ICurrentCommuterPassProvider _currentCommuterPassProvider;
        readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        readonly ITextResourceProvider _textResourceProvider;

        /// <summary>
        /// The view binds to this command, which runs the transition to
        /// InputBankAccountInfoWhenReservationChangeCommuterPassViewModel through CreateMSCommand.
        /// </summary>
        public ReactiveCommand<Unit, Unit> GoInputBankAccount { get; private set; }

        readonly ObservableAsPropertyHelper<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace> _ticketFace;
        public GetSuicaCardInfoResponse.CommuterPassInfoTicketFace TicketFace => _ticketFace.Value;

        readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        public GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;

        readonly ObservableAsPropertyHelper<string> _name;
        public string Name => _name.Value;

        /// <summary>
        /// These texts are plain settable properties rather than helpers, so they raise change
        /// notifications only when something assigns them, here only the constructor.
        /// </summary>
        string _lastUsageDateText;
        public string LastUsageDateText
        {
            get => _lastUsageDateText;
            set => this.RaiseAndSetIfChanged(ref _lastUsageDateText, value);
        }

        string _remainingFareText;
        public string RemainingFareText
        {
            get => _remainingFareText;
            set => this.RaiseAndSetIfChanged(ref _remainingFareText, value);
        }

        string _feeValueText;
        public string FeeValueText
        {
            get => _feeValueText;
            set => this.RaiseAndSetIfChanged(ref _feeValueText, value);
        }

        string _refundingAmountValueText;
        public string RefundingAmountValueText
        {
            get => _refundingAmountValueText;
            set => this.RaiseAndSetIfChanged(ref _refundingAmountValueText, value);
        }

        public GuideRegisterBankAccountForReservationChangePassSectionViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICurrentCommuterPassProvider currentCommuterPassProvider,
            IReservationCommuterPassService reservationCommuterPassService,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            ITextResourceProvider textResourceProvider)
            : base(backgroundTaskService, appStateService)
        {
            _reservationCommuterPassService = reservationCommuterPassService;
            _currentCommuterPassProvider = currentCommuterPassProvider;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _textResourceProvider = textResourceProvider;

            _ticketFace = _currentCommuterPassProvider.CurrentCommuterPassTicketFace.ToProperty(this, vm => vm.TicketFace)
                .DisposeWith(_disposeBag);

            // Each emitted ticket face becomes "last first", with both kana parts converted from
            // full-width to half-width and joined by one space, so Name follows every new face.
            _name = _currentCommuterPassProvider.CurrentCommuterPassTicketFace.Select(face =>
            {
                var lastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.LastNameKana);
                var firstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.FirstNameKana);
                return $"{lastName} {firstName}";
            })
                .ToProperty(this, vm => vm.Name)
                .DisposeWith(_disposeBag);

            GoInputBankAccount = CreateMSCommand(Transition<InputBankAccountInfoWhenReservationChangeCommuterPassViewModel>);

            // RefundInfo is read straight after this statement, so the texts below see only the
            // value the helper holds at that moment, which is null if the service stream has not
            // produced one yet.
            _refundInfo = _reservationCommuterPassService.RefundInfo
                .ToProperty(this, x => x.RefundInfo)
                .DisposeWith(_disposeBag);

            // The text is empty when any link from RefundInfo down to LastDate is null. Otherwise
            // the year, month and day are passed as arguments to text resource "lastDate3" of
            // "ADSC-0605-04".
            LastUsageDateText = RefundInfo?.Pass?.LastDate is not null
                ? _textResourceProvider.GetTextResourceById("ADSC-0605-04", "lastDate3", RefundInfo.Pass.LastDate.Value.Year, RefundInfo.Pass.LastDate.Value.Month, RefundInfo.Pass.LastDate.Value.Day)
                : "";
            // Amounts use the "#,0" format, so 12345 becomes "12,345円". A missing fare or fee
            // leaves only "円", while the refund amount below carries no unit and falls back to "".
            RemainingFareText = $"{RefundInfo?.Pass?.Contents?.RefundPassFare?.ToString("#,0")}円";
            FeeValueText = $"{RefundInfo?.Pass?.Contents?.RefundFee?.ToString("#,0")}円";
            RefundingAmountValueText = RefundInfo?.Pass?.Contents?.RefundAmount?.ToString("#,0") ?? "";
        }


        /// <summary>
        /// Returns, for a single ticket face, the same "last first" half-width kana string that the
        /// Name projection in the constructor produces.
        /// </summary>
        string GetNameFromCurrentCommuterPassTicketFace(GetSuicaCardInfoResponse.CommuterPassInfoTicketFace face)
        {
            var lastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.LastNameKana);
            var firstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.FirstNameKana);
            return $"{lastName} {firstName}";
        }
    }
}
