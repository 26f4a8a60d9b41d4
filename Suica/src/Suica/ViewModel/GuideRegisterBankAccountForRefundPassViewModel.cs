/*
 * Prepares the guidance screen shown before bank account registration when a commuter pass is
 * refunded. All data comes from the refund service. The refunded pass's ticket face, the refund
 * details and the pass expiry state are bound as properties, and the holder's name is derived from
 * the ticket face in half-width kana. The constructor formats the last usage date, remaining fare,
 * fee and refund amount once, from the values present during construction, so later emissions
 * update the bound properties but not these strings. GoInputBankAccount moves on to bank account
 * entry for the refund.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.RefundCommuterPass;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_10;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel
{
    /// <summary>
    /// GuideRegisterBankAccountForRefundPassView のビューモデルです。
    /// </summary>
    public class GuideRegisterBankAccountForRefundPassViewModel : SuicaBaseViewModel
    {
        private readonly IRefundCommuterPassService _refundCommuterPassService;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

        public ReactiveCommand<Unit, Unit> GoInputBankAccount { get; private set; }

        /// <summary>
        /// Ticket face of the pass being refunded; within this class it feeds only Name.
        /// </summary>
        private readonly ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.CommuterPassInfoTicketFace> _refundPassInfoTicketFace;

        public MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.CommuterPassInfoTicketFace RefundPassInfoTicketFace => _refundPassInfoTicketFace.Value;

        private readonly ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        public MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;
        /// <summary>
        /// TicketExpiryState
        /// </summary>
        private readonly ObservableAsPropertyHelper<TicketExpiryState?> _passExpiryState;
        /// <summary>
        /// Mirrors the refund service's expiry state and stays null until the service emits.
        /// </summary>
        public TicketExpiryState? PassExpiryState => _passExpiryState.Value;

        /// <summary>
        /// ADSC-0605-04 - lastDate
        /// </summary>
        private string _lastUsageDateText;
        public string LastUsageDateText
        {
            get => _lastUsageDateText;
            set => this.RaiseAndSetIfChanged(ref _lastUsageDateText, value);
        }
        /// <summary>
        /// remainingCommuterpassで計算する金額
        /// 99,999,990円
        /// </summary>
        private string _remainingFareText;
        public string RemainingFareText
        {
            get => _remainingFareText;
            set => this.RaiseAndSetIfChanged(ref _remainingFareText, value);
        }
        /// <summary>
        /// refundCommuterpassで計算する金額
        /// 99,999,990円
        /// </summary>
        private string _feeValueText;
        public string FeeValueText
        {
            get => _feeValueText;
            set => this.RaiseAndSetIfChanged(ref _feeValueText, value);
        }
        /// <summary>
        /// Refund amount digits without a yen suffix, or an empty string when the amount is
        /// unknown.
        /// </summary>
        private string _refundingAmountValueText;
        public string RefundingAmountValueText
        {
            get => _refundingAmountValueText;
            set => this.RaiseAndSetIfChanged(ref _refundingAmountValueText, value);
        }

        private readonly ObservableAsPropertyHelper<string> _name;
        public string Name => _name.Value;

        /// <summary>
        /// ビューモデルを初期化します。
        /// </summary>
        public GuideRegisterBankAccountForRefundPassViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IRefundCommuterPassService refundCommuterPassService,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            ITextResourceProvider textResourceProvider
            )
             : base(backgroundTaskService, appStateService, null)
        {
            _refundCommuterPassService = refundCommuterPassService;
            _japaneseCharacterConverter = japaneseCharacterConverter;

            // Moves to bank account entry for the commuter pass refund.
            GoInputBankAccount = CreateMSCommand(Transition<InputBankAccountInfoWhenRefundCommuterPassViewModel>);

            _refundPassInfoTicketFace = _refundCommuterPassService.RefundPassInfoTicketFace
                                          .ToProperty(this, x => x.RefundPassInfoTicketFace)
                                          .DisposeWith(_disposeBag);
            _refundInfo = _refundCommuterPassService.RefundInfo
                            .ToProperty(this, x => x.RefundInfo)
                            .DisposeWith(_disposeBag);

            // Half-width kana name, last name first and separated by one space, recomputed on each
            // ticket face emission.
            _name = _refundCommuterPassService.RefundPassInfoTicketFace
                    .Select(face =>
                    {
                        string hankanaLastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.LastNameKana); // 姓カナ
                        string hankanaFirstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.FirstNameKana); // 名カナ

                        return hankanaLastName + " " + hankanaFirstName;
                    })
                    .ToProperty(this, vm => vm.Name)
                    .DisposeWith(_disposeBag);
            // Lets the view read the expiry state of the refunded pass as an ordinary property.
            _passExpiryState = _refundCommuterPassService.PassExpiryState
                                .ToProperty(this, x => x.PassExpiryState)
                                .DisposeWith(_disposeBag);

            // Uses resource "lastDate" of ADSC-0605-04, passing the year, month and day; when
            // RefundInfo, Pass or LastDate is missing, the text stays empty.
            if (RefundInfo?.Pass?.LastDate.HasValue == true)
            {
                LastUsageDateText = textResourceProvider.GetTextResourceById("ADSC-0605-04", "lastDate"
                    , RefundInfo.Pass.LastDate.Value.Year
                    , RefundInfo.Pass.LastDate.Value.Month
                    , RefundInfo.Pass.LastDate.Value.Day);
            }
            else
            {
                LastUsageDateText = "";
            }

            // An amount of 5000 becomes "5,000円"; if RefundInfo, Pass, Contents or the amount is
            // null, the text is only "円".
            RemainingFareText = RefundInfo?.Pass?.Contents?.RefundPassFare?.ToString("#,0") + "円";
            FeeValueText = RefundInfo?.Pass?.Contents?.RefundFee?.ToString("#,0") + "円";
            // Unlike the two strings above, no suffix is added, and a missing amount gives an
            // empty string.
            RefundingAmountValueText = RefundInfo?.Pass?.Contents?.RefundAmount?.ToString("#,0") ?? "";
        }
        /// <summary>
        /// Returns the same string as the Name projection in the constructor.
        /// </summary>
        private string GetName(GetSuicaCardInfoResponse.CommuterPassInfoTicketFace face)
        {
            string hankanaLastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.LastNameKana); // 姓カナ
            string hankanaFirstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.FirstNameKana); // 名カナ

            return hankanaLastName + " " + hankanaFirstName;
        }
    }
}
