/*
 * Prepares the guidance screen shown before bank account registration when a commuter pass section
 * is changed. The constructor binds the current pass ticket face and the refund information from
 * two services and derives the holder's name in half-width kana. It also formats the last usage
 * date and the fare, remaining fare, fee and refund amounts as display strings. These strings are
 * computed once, from the values the bound properties hold during construction, so later emissions
 * update CurrentPassInfoTicketFace and RefundInfo but not the strings. The footer command moves on
 * to bank account entry for the pass change.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_10;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MobileSuicaNGAPI.API.NAIQCI;

namespace Suica.ViewModel
{
    /// <summary>
    /// GuideRegisterBankAccountForChangePassSectionView のビューモデルです。
    /// </summary>
    public class GuideRegisterBankAccountForChangePassSectionViewModel : SuicaBaseViewModel
    {
        private readonly IChangePassSectionService _changePassSectionService;
        private readonly ICurrentCommuterPassProvider _currentCommuterPassProvider;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly ITextResourceProvider _textResourceProvider;

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// Latest ticket face of the current commuter pass; its Fare feeds OriginalPriceText and
        /// its kana names feed Name.
        /// </summary>
        private readonly ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.CommuterPassInfoTicketFace> _currentPassInfoTicketFace;
        public MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.CommuterPassInfoTicketFace CurrentPassInfoTicketFace => _currentPassInfoTicketFace.Value;
        /// <summary>
        /// Latest refund details; Pass.LastDate and the Pass.Contents amounts feed the text
        /// properties below.
        /// </summary>
        private readonly ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        public MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;
        /// <summary>
        /// 'yyyy年MM月dd日' + '有効'
        /// </summary>
        private string _lastUsageDateText;
        public string LastUsageDateText
        {
            get => _lastUsageDateText;
            set => this.RaiseAndSetIfChanged(ref _lastUsageDateText, value);
        }
        /// <summary>
        /// 'XXX,XX0円'
        /// </summary>
        private string _originalPriceText;
        public string OriginalPriceText
        {
            get => _originalPriceText;
            set => this.RaiseAndSetIfChanged(ref _originalPriceText, value);
        }
        /// <summary>
        /// 'XXX,XX0円'
        /// </summary>
        private string _remainingFareText;
        public string RemainingFareText
        {
            get => _remainingFareText;
            set => this.RaiseAndSetIfChanged(ref _remainingFareText, value);
        }
        /// <summary>
        /// 'XXX,XX0円'
        /// </summary>
        private string _feeValueText;
        public string FeeValueText
        {
            get => _feeValueText;
            set => this.RaiseAndSetIfChanged(ref _feeValueText, value);
        }
        /// <summary>
        /// 'XXX,XX0'
        /// </summary>
        private string _refundingAmountValueText;
        public string RefundingAmountValueText
        {
            get => _refundingAmountValueText;
            set => this.RaiseAndSetIfChanged(ref _refundingAmountValueText, value);
        }

        /// <summary>
        /// Holder name in half-width kana, recomputed each time the ticket face stream emits.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _name;
        public string Name => _name.Value;

        public GuideRegisterBankAccountForChangePassSectionViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICurrentCommuterPassProvider currentCommuterPassProvider,
            IChangePassSectionService changePassSectionService,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            ITextResourceProvider textResourceProvider
            )
             : base(backgroundTaskService, appStateService, null)
        {
            _changePassSectionService = changePassSectionService;
            _currentCommuterPassProvider = currentCommuterPassProvider;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _textResourceProvider = textResourceProvider;

            // The footer button leads to bank account entry for the commuter pass change.
            FooterButton_Click = CreateMSCommand(Transition<InputBankAccountInfoWhenChangeCommuterPassViewModel>);
            _currentPassInfoTicketFace = _currentCommuterPassProvider.CurrentCommuterPassTicketFace
                                         .ToProperty(this, x => x.CurrentPassInfoTicketFace)
                                         .DisposeWith(_disposeBag);

            _refundInfo = _changePassSectionService.RefundInfo
                            .ToProperty(this, x => x.RefundInfo)
                            .DisposeWith(_disposeBag);

            // Converts each name part separately and joins them with one half-width space, last
            // name first; GetName builds the same string.
            _name = _currentCommuterPassProvider.CurrentCommuterPassTicketFace
                    .Select(face =>
                    {
                        string hankanaLastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.LastNameKana); // 姓カナ
                        string hankanaFirstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.FirstNameKana); // 名カナ

                        return hankanaLastName + " " + hankanaFirstName;
                    })
                    .ToProperty(this, vm => vm.Name)
                    .DisposeWith(_disposeBag);

            // The ?. chain turns a missing RefundInfo or Pass into null, which is not equal to
            // true, so the date text falls back to an empty string instead of throwing. Resource
            // "lastDate2" of ADSC-0605-04 receives the year, month and day as separate arguments.
            if (RefundInfo?.Pass?.LastDate.HasValue == true)
            {
                LastUsageDateText = _textResourceProvider.GetTextResourceById("ADSC-0605-04", "lastDate2"
                    , RefundInfo.Pass.LastDate.Value.Year
                    , RefundInfo.Pass.LastDate.Value.Month
                    , RefundInfo.Pass.LastDate.Value.Day);
            }
            else
            {
                LastUsageDateText = "";
            }

            // "#,0" groups thousands and drops decimals, so 12345 becomes "12,345円" under a
            // culture that groups with commas. When any link in the chain is null, null
            // concatenated with "円" yields just "円".
            OriginalPriceText = CurrentPassInfoTicketFace?.Fare?.ToString("#,0") + "円";
            RemainingFareText = RefundInfo?.Pass?.Contents?.RefundPassFare?.ToString("#,0") + "円";
            FeeValueText = RefundInfo?.Pass?.Contents?.RefundFee?.ToString("#,0") + "円";
            // Unlike the three strings above, the refund amount carries no yen suffix and falls
            // back to an empty string when it is missing.
            RefundingAmountValueText = RefundInfo?.Pass?.Contents?.RefundAmount?.ToString("#,0") ?? "";
        }
        /// <summary>
        /// Same projection as the Name lambda: converts the last and first kana names to half-width
        /// and joins them with a space.
        /// </summary>
        private string GetName(GetSuicaCardInfoResponse.CommuterPassInfoTicketFace face)
        {
            string hankanaLastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.LastNameKana); // 姓カナ
            string hankanaFirstName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face.FirstNameKana); // 名カナ

            return hankanaLastName + " " + hankanaFirstName;
        }
    }
}
