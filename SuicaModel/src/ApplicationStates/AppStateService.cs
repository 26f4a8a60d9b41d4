using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.AutoLoginSettings;
using Suica.Model.Extensions;
using Suica.Model.Infomations;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.SuicaCardFace;
using Suica.Model.TextResourceProvider;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// The app's shared state: the cards read from the chip (with their balances), the cards'
    /// server data from NAIQCI01, the current card, the session and the screens' flags.
    /// </summary>
    public class AppStateService : IAppStateService
    {
        /// <summary>ICardInfo.CardStatus of a card the member has activated.</summary>
        private const int CardStatusActive = 1;

        /// <summary>ICardInfo.CardPosition of the main (foreground) card.</summary>
        private const int CardPositionForeground = 0;

        private readonly IWebAPI _webAPI;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IRefleshTokenProvider _refleshTokenProvider;
        private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;
        private readonly ISearchStationInfoDownloader _searchStationInfoDownloader;
        private readonly ITextResourceProvider _textResourceProvider;
        private readonly ISuicaInfomationProvider _suicaInfomationProvider;
        private readonly IRealmAccessService _realmAccessService;
        private readonly IAppProperties _appProperties;

        /// <summary>
        /// The screens read these through the read-only wrappers made in the constructor, which
        /// show every change, so they are only ever cleared and refilled here.
        /// </summary>
        private readonly ObservableCollection<ICard> _suicaCardInfoList = new();
        private readonly ObservableCollection<CardProperty> _suicaPassProperties = new();
        private readonly ObservableCollection<GetSuicaCardInfoResponse.Card> _cardList = new();
        private readonly ObservableCollection<GetSuicaCardInfoResponse.Banner> _bannerList = new();
        /// <summary>
        /// Credit card brand by SuicaCardID, filled from the same answer as the card list.
        /// </summary>
        private readonly Dictionary<string, string> _creditCardNames = new();
        private readonly Subject<Unit> _getSuicaCardInfoCompleted = new();

        private string _serviceId = "";
        private string _transitionTargetFragmentName;
        /// <summary>
        /// When the last web API answer came, in UTC; ResetWebApiTimer moves it on.
        /// </summary>
        private DateTime _lastWebApiAccess = DateTime.UtcNow;
        /// <summary>
        /// Last CID put on CurrentSuicaCardCidSubject, kept by the constructor's subscription; null
        /// until a current card is set.
        /// </summary>
        private string _currentCid;

        public AppStateService(IWebAPI webAPI,
                               IFelicaProvider felicaProvider,
                               IRefleshTokenProvider refleshTokenProvider,
                               IAutoLoginSettingsManager autoLoginSettingsManager,
                               ISearchStationInfoDownloader searchStationInfoDownloader,
                               ITextResourceProvider textResourceProvider,
                               ISuicaInfomationProvider suicaInfomationProvider,
                               IRealmAccessService realmAccessService,
                               IAppProperties appProperties)
        {
            _webAPI = webAPI;
            _felicaProvider = felicaProvider;
            _refleshTokenProvider = refleshTokenProvider;
            _autoLoginSettingsManager = autoLoginSettingsManager;
            _searchStationInfoDownloader = searchStationInfoDownloader;
            _textResourceProvider = textResourceProvider;
            _suicaInfomationProvider = suicaInfomationProvider;
            _realmAccessService = realmAccessService;
            _appProperties = appProperties;

            SuicaCardInfoList = new ReadOnlyObservableCollection<ICard>(_suicaCardInfoList);
            SuicaPassProperties = new ReadOnlyObservableCollection<CardProperty>(_suicaPassProperties);
            // Subject callbacks run synchronously, so _currentCid holds the new CID as soon as
            // OnNext returns and can be read without awaiting.
            CurrentSuicaCardCidSubject.Subscribe(cid => _currentCid = cid);
            CardList = new ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card>(_cardList);
            BannerList = new ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Banner>(_bannerList);
            CreditCardNameDictionary = new ReadOnlyDictionary<string, string>(_creditCardNames);
        }

        /// <summary>Forgets what was read from the chip and the server, as at a new start.</summary>
        public void Initialize()
        {
            // The current card subjects and _currentCid are kept, so a card chosen earlier stays
            // current and the next InitializeChip does not replace it.
            _suicaCardInfoList.Clear();
            _suicaPassProperties.Clear();
            _cardList.Clear();
            _bannerList.Clear();
            _creditCardNames.Clear();
            CardFaceInfoCandidateList.Clear();
            ChipDataExists = false;
            DefaultSuicaCardIdm = null;
            DefaultSuicaCardCid = null;
        }

        public bool IsRegistering { get; private set; }

        /// <summary>
        /// True when any network interface is up; it does not tell whether the server answers.
        /// </summary>
        public bool IsOnline => NetworkInterface.GetIsNetworkAvailable();

        public bool ChipDataExists { get; private set; }

        public string TransitionTargetFragmentName
        {
            set => _transitionTargetFragmentName = value;
        }

        /// <summary>Only the screen the app was asked to go to may resume.</summary>
        public bool CanRunResume(string TargetFragmentName) =>
            !string.IsNullOrEmpty(_transitionTargetFragmentName) && _transitionTargetFragmentName == TargetFragmentName;

        public bool ShowChargeDialogFlag { get; set; }

        public bool IsFromBannerManager { get; set; }

        public bool IsFromSingleBanner { get; set; }

        /// <summary>
        /// Size one: a screen that subscribes late gets the current card at once; nothing is
        /// replayed before the first SetCurrentCard.
        /// </summary>
        public ReplaySubject<string> CurrentSuicaCardIdmSubject { get; } = new(1);

        public ReplaySubject<string> CurrentSuicaCardCidSubject { get; } = new(1);

        public string DefaultSuicaCardIdm { get; private set; }

        public string DefaultSuicaCardCid { get; private set; }

        public ReadOnlyObservableCollection<ICard> SuicaCardInfoList { get; }

        public ReadOnlyObservableCollection<CardProperty> SuicaPassProperties { get; }

        public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card> CardList { get; }

        public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Banner> BannerList { get; }

        public List<GetSuicaCardInfoResponse.CardFaceInfoCandidate> CardFaceInfoCandidateList { get; } = new();

        public ReadOnlyDictionary<string, string> CreditCardNameDictionary { get; }

        public event EventHandler GetSuicaCardInfoCompleted;

        public IObservable<Unit> GetSuicaCardInfoCompletedObservable => _getSuicaCardInfoCompleted.AsObservable();

        public bool IsLogin => !string.IsNullOrEmpty(_webAPI.AccessToken);

        public bool IsAutoLoginEnable => _autoLoginSettingsManager.IsAutoLoginEnabled;

        public int GroupUserNumber { get; private set; }

        public bool HasGroupUserNumber { get; private set; }

        public bool ScreenTransitionSource { get; private set; }

        /// <summary>Cards a member may have issued straight onto the phone.</summary>
        public int MaxCardCount => 1;

        /// <summary>The member's cards the server reports as in use.</summary>
        public int CardCount => _cardList.Count(c => c.CardCondition == GetSuicaCardInfoResponse.eCardCondition.available);

        /// <summary>
        /// Only available cards count: with MaxCardCount 1, one available card blocks adding, while
        /// cards in other conditions do not.
        /// </summary>
        public bool CanAddCard => CardCount < MaxCardCount;

        /// <summary>
        /// True if any card is anonymous, even when the member also has registered ones.
        /// </summary>
        public bool IsAnonymousCard =>
            _cardList.Any(c => c.UserInfo?.Group?.SuicaType == GetSuicaCardInfoResponse.eSuicaType.anonymous);

        public bool IsUserInfoRegistered { get; set; }

        public bool redisplayTutorial { get; set; }

        public bool ResultCode2xxxErrorFromLinkageDataApi { get; set; }

        public bool DownloadErrorCardFaceImg { get; set; }

        public bool DownloadSuccessCardFaceImg { get; set; }

        public byte[] NormalImgBitmap { get; set; }

        public Subject<ErrorReason> ErrorStream { get; } = new();

        public string ServiceID
        {
            // Null is stored as an empty string.
            set => _serviceId = value ?? "";
        }

        public bool IsShowTimeoutDialog { get; set; }

        public UserRegistrationType GetUserRegistrationType()
        {
            // Logged out, or no card known to the server, counts as not registered whatever the
            // chip holds.
            if (!IsLogin || _cardList.Count == 0)
            {
                return UserRegistrationType.NotRegister;
            }
            return IsAnonymousCard ? UserRegistrationType.AnonymousUser : UserRegistrationType.User;
        }

        /// <summary>
        /// Reads the chip: this service's cards and their properties (balance). ChipDataExists tells
        /// that the chip's data was read, also when it holds no card yet (a new phone).
        /// </summary>
        public async Task InitializeChip()
        {
            // Cleared first, so it stays false while reading and when the chip read or the
            // property read throws.
            ChipDataExists = false;
            // A null list from the provider is taken as no cards.
            var cards = await _felicaProvider.GetCardList(false) ?? new List<ICard>();
            // Cleared only after the read returns: the old cards stay visible during the read and
            // remain if it throws.
            _suicaCardInfoList.Clear();
            foreach (var card in cards)
            {
                _suicaCardInfoList.Add(card);
            }

            // Needs the card list filled first, since it takes the CIDs from it.
            await ReadCardPropertiesAsync();
            ChipDataExists = true;

            // The main card is the active one in front; the first card when none is.
            var main = cards.FirstOrDefault(c => c.CardInfo.CardPosition == CardPositionForeground && c.CardInfo.CardStatus == CardStatusActive)
                       ?? cards.FirstOrDefault();
            // Both become null when the chip holds no card.
            DefaultSuicaCardIdm = main?.GetIDm();
            DefaultSuicaCardCid = main?.GetCid();
            // A current card is set only when none is set yet; RefleshChip with
            // withResetCurrentCard forces the main card.
            if (main != null && _currentCid == null)
            {
                SetCurrentCard(DefaultSuicaCardIdm, DefaultSuicaCardCid);
            }
        }

        public async Task RefleshChip(bool withResetCurrentCard = false)
        {
            await InitializeChip();
            // With no card on the chip the current card stays as it was.
            if (withResetCurrentCard && DefaultSuicaCardCid != null)
            {
                SetCurrentCard(DefaultSuicaCardIdm, DefaultSuicaCardCid);
            }
            if (IsLogin)
            {
                // The chip was just read, so the server is asked without reading it again.
                await GetSuicaCardInfoAsync(false);
            }
        }

        public Task GetSuicaCardInfoAsync(bool isReadChip = true) =>
            GetSuicaCardInfoAsync(new[] { GetSuicaCardInfoRequest.eTarget.all }, GetSuicaCardInfoRequest.BusinessType_01, isReadChip, replace: true);

        /// <summary>
        /// Never reads the chip; the request names the cards of the last read.
        /// </summary>
        public Task GetSuicaCardInfoAsync(IList<GetSuicaCardInfoRequest.eTarget> targets) =>
            GetSuicaCardInfoAsync(targets, GetSuicaCardInfoRequest.BusinessType_01, isReadChip: false, replace: true);

        /// <summary>The cards not registered to the member (business type 02), added to the card list.</summary>
        public Task GetNotMembersSuicaCardInfoAsync(bool isReadChip = true) =>
            GetSuicaCardInfoAsync(new[] { GetSuicaCardInfoRequest.eTarget.all }, GetSuicaCardInfoRequest.BusinessType_02, isReadChip, replace: false);

        /// <summary>
        /// NAIQCI01 for the cards on the chip. The answer replaces (or adds to) the card list, the
        /// banners and the card faces; a failed answer throws WebApiException and leaves them as
        /// they were.
        /// </summary>
        private async Task GetSuicaCardInfoAsync(IEnumerable<GetSuicaCardInfoRequest.eTarget> targets, string businessType, bool isReadChip, bool replace)
        {
            // Reading first makes the request name the cards on the chip now.
            if (isReadChip)
            {
                await InitializeChip();
            }

            var request = new GetSuicaCardInfoRequest();
            request.Header.BusinessType = businessType;
            request.SetTarget(targets.ToArray());
            // With no card on the chip the request carries no card.
            foreach (var card in _suicaCardInfoList)
            {
                request.AddCard(card.GetIDm(), card.GetCid());
            }

            var response = await _webAPI.GetSuicaCardInfoAsync(request);
            // The timer moves on for any answer, an error one too, since this comes before the
            // check.
            ResetWebApiTimer();
            // Throws before anything below runs, so a failed answer changes no list and fires no
            // completion.
            WebApiUtil.ThrowIfError(response.Header);

            if (replace)
            {
                // Cleared only after a successful answer.
                _cardList.Clear();
                _bannerList.Clear();
                CardFaceInfoCandidateList.Clear();
                _creditCardNames.Clear();
            }
            foreach (var card in response.CardList ?? new List<GetSuicaCardInfoResponse.Card>())
            {
                // A card with the same CID is removed and added again at the end, so each CID
                // appears once, also within one answer.
                var known = _cardList.FirstOrDefault(c => c.Cid == card.Cid);
                if (known != null)
                {
                    _cardList.Remove(known);
                }
                _cardList.Add(card);
                // Banners and face candidates are appended in card order.
                foreach (var banner in card.BannerList ?? new List<GetSuicaCardInfoResponse.Banner>())
                {
                    _bannerList.Add(banner);
                }
                CardFaceInfoCandidateList.AddRange(card.CardFaceInfoCandidate ?? new List<GetSuicaCardInfoResponse.CardFaceInfoCandidate>());
                if (card.UserInfo?.CreditCard?.BrandType != null && card.UserInfo.SuicaCardID != null)
                {
                    // A later card with the same SuicaCardID overwrites the brand.
                    _creditCardNames[card.UserInfo.SuicaCardID] = card.UserInfo.CreditCard.BrandType;
                }
            }
            // Recomputed over the whole list, kept cards included.
            IsUserInfoRegistered = _cardList.Any(c => c.UserInfo?.Personal != null);

            // Both notifications fire only after every list is updated.
            GetSuicaCardInfoCompleted?.Invoke(this, EventArgs.Empty);
            _getSuicaCardInfoCompleted.OnNext(Unit.Default);
        }

        /// <summary>
        /// Downloads the image of each card face design the server offers (NAIQCI01
        /// cardFaceInfoCandidate: a file name under the resource root) that the local table does not
        /// hold yet, into that table (SuicaCardFaceRealm, which the card cells and the design change
        /// read by campaign code), and records whether that worked and brought a new image in place of
        /// one held before.
        /// </summary>
        public async Task GetSuicaCardFaceInfoImpl()
        {
            // Both flags start false at each call, so they describe only this run.
            DownloadSuccessCardFaceImg = false;
            DownloadErrorCardFaceImg = false;
            List<(GetSuicaCardInfoResponse.CardFaceInfoCandidate face, SuicaCardFaceRealm? held)> missing;
            // The instance is disposed before the downloads, so none stays open across the awaits.
            using (var realm = _realmAccessService.GetInstance())
            {
                // One candidate per campaign code, the first; it is fetched when no record is held
                // or the held record's image name differs. A candidate with no image name and no
                // held record is skipped.
                missing = CardFaceInfoCandidateList.GroupBy(c => c.CampaignCode).Select(g => (face: g.First(), held: realm.Find<SuicaCardFaceRealm>(g.Key)))
                    .Where(c => c.held?.cardFaceImageURL != c.face.CardFaceImage).ToList();
            }
            // Taken from what was to be fetched, not from what downloaded: with one held face to
            // renew and one new face, a download of only the new face still sets
            // DownloadSuccessCardFaceImg.
            var replacing = missing.Any(c => c.held != null);
            var downloaded = new List<SuicaCardFaceRealm>();
            foreach (var (face, _) in missing)
            {
                try
                {
                    // The file name is resolved as a relative URI against the root, so a root
                    // without a trailing slash loses its last path segment.
                    using var response = await _webAPI.GetAsync(new Uri(new Uri(_appProperties.Environment.ResourceRootURL), face.CardFaceImage));
                    if (response.IsSuccessStatusCode)
                    {
                        downloaded.Add(new SuicaCardFaceRealm { campaignCode = face.CampaignCode, campaignName = face.CampaignName, cardFaceImageURL = face.CardFaceImage, displayPeriod = face.DisplayPeriod, ImageBody = await response.Content.ReadAsByteArrayAsync() });
                        // Skips the error flag for this face.
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Card face image download failed");
                }
                // A failure status or an exception marks an error, and the loop goes on with the
                // next face.
                DownloadErrorCardFaceImg = true;
            }
            // With nothing downloaded nothing is written and DownloadSuccessCardFaceImg stays
            // false.
            if (downloaded.Count == 0)
            {
                return;
            }
            using (var realm = _realmAccessService.GetInstance())
            {
                // Adding with update replaces a held record that has the same primary key.
                await realm.WriteAsync(() => downloaded.ForEach(face => realm.Add(face, true)));
            }
            DownloadSuccessCardFaceImg = replacing;
        }

        /// <summary>
        /// The contents the server renews between starts: the station master, the text resources,
        /// the notice list, then the current card's face image (which sets the download flags).
        /// </summary>
        public async Task DownloadNewContents()
        {
            // The steps run one after the other; an exception from one skips the later ones.
            await _searchStationInfoDownloader.GetStationListAsync();
            await _textResourceProvider.UpdateTextResourceAsync();
            await _suicaInfomationProvider.GetNoticeListAsync();
            await GetSuicaCardFaceInfoImpl();
        }

        /// <summary>NAVASP01 for the cards on the chip.</summary>
        public async Task<GetAppStartUpInfoResponse> GetAppStartUpInfoAsync()
        {
            var request = new GetAppStartUpInfoRequest();
            foreach (var card in _suicaCardInfoList)
            {
                request.AddCard(card.GetIDm(), card.GetCid());
            }
            // The header is not checked here; the caller gets the raw answer.
            var response = await _webAPI.GetAppStartUpInfoAsync(request);
            ResetWebApiTimer();
            return response;
        }

        /// <summary>
        /// The first card that can pay now, the current card first: in use on the server, with no
        /// unfinished process, active on the chip and not blocked, as each flag asks.
        /// </summary>
        public Task<GetSuicaCardInfoResponse.Card> GetAvailableCardFirstOrDefault(bool judgeAvailable = true,
                                                                                       bool judgeUnfinished = true,
                                                                                       bool judgeCardStatus = true,
                                                                                       bool judgeNegaState = true)
        {
            // OrderBy is stable: the current card comes first and the rest keep the server's
            // order. A card not on the chip fails the status test; a card with no property read
            // passes the block test.
            return Task.FromResult(_cardList
                .OrderBy(c => c.Cid == _currentCid ? 0 : 1)
                .FirstOrDefault(c =>
                    (!judgeAvailable || c.CardCondition == GetSuicaCardInfoResponse.eCardCondition.available)
                    && (!judgeUnfinished || c.UnfinishedState == null || c.UnfinishedState == GetSuicaCardInfoResponse.eUnfinishedState.normal)
                    && (!judgeCardStatus || _suicaCardInfoList.Any(chip => chip.GetCid() == c.Cid && chip.CardInfo.CardStatus == CardStatusActive))
                    && (!judgeNegaState || !_suicaPassProperties.Any(p => p.Cid == c.Cid && p.NegaState))));
        }

        public void ClearAccessToken()
        {
            _webAPI.ClearAccessToken();
        }

        public void ClearRefreshToken()
        {
            _refleshTokenProvider.RemoveToken();
        }

        /// <summary>The wallet keeps no connection open; the next use reads the chip afresh.</summary>
        public void DisconnectFelicaService()
        {
            // Only the flag changes; the card lists stay until the next chip read.
            ChipDataExists = false;
        }

        public void ResetWebApiTimer()
        {
            _lastWebApiAccess = DateTime.UtcNow;
        }

        public void SetGroupUserNumber(int userNumber)
        {
            GroupUserNumber = userNumber;
            HasGroupUserNumber = true;
        }

        public void SetScreenTranslationSource(bool sourceFlag)
        {
            ScreenTransitionSource = sourceFlag;
        }

        private async Task ReadCardPropertiesAsync()
        {
            // Cleared first, so with no usable CID the property list ends empty.
            _suicaPassProperties.Clear();
            // Cards with no CID are not asked for.
            var cids = _suicaCardInfoList.Select(c => c.GetCid()).Where(cid => !string.IsNullOrEmpty(cid)).ToList();
            if (cids.Count == 0)
            {
                return;
            }
            var properties = await _felicaProvider.GetCardProperties(cids);
            foreach (var property in properties ?? new List<CardProperty>())
            {
                // The chip's properties name the card by CID only; the screens match them by IDm too.
                property.IDm ??= _suicaCardInfoList.FirstOrDefault(c => c.GetCid() == property.Cid)?.GetIDm();
                _suicaPassProperties.Add(property);
            }
        }

        private void SetCurrentCard(string idm, string cid)
        {
            // IDm first: a subscriber to the CID subject finds the IDm subject already moved on.
            CurrentSuicaCardIdmSubject.OnNext(idm);
            CurrentSuicaCardCidSubject.OnNext(cid);
        }
    }
}
