/*
 * Builds observable streams about the current Suica card's commuter pass from the app state and
 * the commuter pass state provider. Card-face streams start from the current-card Cid subject.
 * Each emitted Cid is looked up in the app state's card list, and the matching card's commuter
 * pass ticket face, or null, is passed on. Each display property then takes one field, or text
 * built from fields, out of that face. Availability flags and the pass-menu ticket face are
 * forwarded unchanged from the state provider.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json.Linq;
using Realms;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Utils;
using System;
using System.Linq;
using System.Reactive.Linq;

namespace Suica.Model.BusinessEntity.Tickets
{
    /// <summary>
    /// Keeps no state beyond the three injected services; every stream reads its values from them.
    /// The face is read again only when the Cid subject emits, so a change to the card list alone
    /// pushes nothing. Most derived streams end in Publish().RefCount(), which shares one upstream
    /// subscription among subscribers of the same returned instance. Each property read still
    /// builds a new chain.
    /// </summary>
    public class CurrentCommuterPassProvider : ICurrentCommuterPassProvider
    {
        /// <summary>
        /// Source of the current card Cid and IDm subjects and of the card list that is searched
        /// for the ticket face.
        /// </summary>
        private readonly IAppStateService _appStateService;
        /// <summary>
        /// Supplies the pass-menu ticket face and every availability flag, all of which are passed
        /// through without transformation.
        /// </summary>
        private readonly ICommuterPassStateProvider _commuterPassStateProvider;
        /// <summary>
        /// Used only by the two name streams, to turn full-width kana into half-width kana.
        /// </summary>
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

        /// <summary>
        /// カレントSUICAカードの通学定期券の表面情報
        /// </summary>
        public IObservable<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace> CurrentCommuterPassTicketFace => _appStateService.CurrentSuicaCardCidSubject.Select(cid =>
            _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.CommuterPassInfo?.TicketFace)
            .Publish().RefCount();

        /// <summary>
        /// 定期券の状態によって、定期券有効状態に変化した際に発行または
        /// 定期券メニューの途中で、定期券の状態が変化した場合
        /// </summary>
        public IObservable<GetPassMenuInfoResponse.CommuterPassInfoTicketFace> PassMenuInfoTicketFace => this._commuterPassStateProvider.TicketFace;



        #region 定期券の状態
        /// <summary>
        /// 購入済みの定期券が存在するか。(全ての定期券有効状態)
        /// </summary>
        public IObservable<bool> ExistsPurchasedPass => this._commuterPassStateProvider.ExistsPurchasedPass;

        /// <summary>
        /// 継続購入可能な定期券が存在するか。(全ての継続可能な定期券有効状態（通定／学定定期券/　乗車券―定期券継続＋空撮区間あり・空撮区間なし＋上記が変更可能の時のみ全ての条件満たした場合）)
        /// </summary>
        public IObservable<bool> CanChangeSection => this._commuterPassStateProvider.CanChangeSection;

        /// <summary>
        /// 新規購入定期券購入可能(状態５か８のみ)
        /// </summary>
        public IObservable<bool> CanPurchaseNew => this._commuterPassStateProvider.CanPurchaseNewPass;

        /// <summary>
        /// 継続定期券購入可能(状態６か７の場合)
        /// </summary>
        public IObservable<bool> CanContinue => this._commuterPassStateProvider.CanContinue;

        /// <summary>
        /// 履歴から購入できるか(eCanHistoryPurchase＝10or20or30＋通学定期券の場合はStudent=0)
        /// </summary>
        public IObservable<bool> CanPurchaseFromHistory => this._commuterPassStateProvider.CanHistoryPurchase;

        /// <summary>
        /// Forwards the provider's history-purchase enum value unchanged; the yes/no form is
        /// CanPurchaseFromHistory.
        /// </summary>
        public IObservable<eHistoryPurchase> HistoryPurchase => this._commuterPassStateProvider.HistoryPurchase;

        /// <summary>
        /// 現在払戻が可能か(「払戻不可を除く」全ての定期券有効状態、状態３、-1、-2、上記仮状態のときのみ発行)
        /// </summary>
        public IObservable<bool> CanRefund => this._commuterPassStateProvider.CanRefund;

        /// <summary>
        /// 未受取券ありかどうか(未受取状態)
        /// </summary>
        public IObservable<bool> ExistsReDeliveryTicket => this._commuterPassStateProvider.ExistsReDeliveryTicket;

        /// <summary>
        /// 予約券ありかどうか(「払戻不可状態」を除く「仮状態」「売上情報待ち状態」の状態が存在するとき)
        /// </summary>
        public IObservable<bool> ExistsReservationTicket => this._commuterPassStateProvider.ExistsReservationTicket;

        /// <summary>
        /// 予約券ありかどうか(利用区間変更可能の時のみ「払戻不可状態」を除く「仮状態」「売上情報待ち状態」の状態が存在するとき)
        /// </summary>
        public IObservable<bool> ExistsReservationChangeSectionTicket => this._commuterPassStateProvider.ExistsReservationChangeSectionTicket;

        /// <summary>
        /// 払戻に利用される予約券が存在するか
        /// </summary>
        public IObservable<bool> ExistsRefundReservationTicket => this._commuterPassStateProvider.ExistsRefundReservationTicket;

        /// <summary>
        /// 学割定期券の審査中の予約券が存在するか
        /// </summary>
        public IObservable<bool> ExistsReservationSchoolPassUnApproved => this._commuterPassStateProvider.ExistsReservationSchoolPassUnApproved;

        /// <summary>
        /// Forwarded unchanged from the state provider, like the other flags in this region.
        /// </summary>
        public IObservable<bool> ExistsReservationNonPurchase => this._commuterPassStateProvider.ExistsReservationNonPurchase;
        #endregion

        /// <summary>
        /// 現在のSUICAカードの種別を表すCid(中央サーバから与えられる固有値)
        /// </summary>
        public IObservable<string> CurrentCommuterPassCid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();

        /// <summary>
        /// 現在の端末に登録されているSUICAカードのIdm(物理的なカードID情報)
        /// </summary>
        public IObservable<string> CurrentCommuterPassIDm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();


        /// <summary>
        /// Only stores the services; nothing is subscribed here, because each stream is built when
        /// its property is read.
        /// </summary>
        public CurrentCommuterPassProvider(IAppStateService appStateService, ICommuterPassStateProvider commuterTicketInfoService, IJapaneseCharacterConverter japaneseCharacterConverter)
        {
            _appStateService = appStateService;
            _commuterPassStateProvider = commuterTicketInfoService;
            _japaneseCharacterConverter = japaneseCharacterConverter;
        }


        /// <summary>
        /// 出発駅1（MobileSuicaでは出発駅）関連の表示情報
        /// </summary>
        public IObservable<string> DepartureStation => CurrentCommuterPassTicketFace.Select(face =>
            face?.DepartureStationName1NoLine).Publish().RefCount();

        /// <summary>
        /// 入場駅1（MobileSuicaでは到着駅）関連の表示情報
        /// </summary>
        public IObservable<string> ArrivalStation => CurrentCommuterPassTicketFace.Select(face =>
            face?.ArrivalStationName1NoLine).Publish().RefCount();

        /// <summary>
        /// 出発駅2（MobileSuicaでは出発駅）関連の表示情報
        /// </summary>
        public IObservable<string> DepartureStation2 => CurrentCommuterPassTicketFace.Select(face =>
            face?.DepartureStationName2NoLine).Publish().RefCount();

        /// <summary>
        /// 入場駅2（MobileSuicaでは到着駅）関連の表示情報
        /// </summary>
        public IObservable<string> ArrivalStation2 => CurrentCommuterPassTicketFace.Select(face =>
            face?.ArrivalStationName2NoLine).Publish().RefCount();

        /// <summary>
        /// The special-section names are plain projections; SpecialSection below joins them with a
        /// label.
        /// </summary>
        public IObservable<string> SpecialSectionDepartureStationName => CurrentCommuterPassTicketFace.Select(face =>
            face?.SpecialSectionDepartureStationNameNoLine).Publish().RefCount();

        public IObservable<string> SpecialSectionArrivalStationName => CurrentCommuterPassTicketFace.Select(face =>
            face?.SpecialSectionArrivalStationNameNoLine).Publish().RefCount();

        /// <summary>
        /// 新幹線利用区間、グリーン車利用区間関連の表示情報
        /// </summary>
        public IObservable<string> SpecialSection => CurrentCommuterPassTicketFace.Select(face =>
        {
            // The nullable pass type is null when the face is null. A null converted result
            // matches no case, so it falls through to the empty string.
            switch ((face?.PassType).ConvertCommuterPassType())
            {
                case CommuterPassPurchase.PassType.BulletPass:
                case CommuterPassPurchase.PassType.StudentBulletPass:
                case CommuterPassPurchase.PassType.BulletPassDoubleSection:
                case CommuterPassPurchase.PassType.StudentBulletPassDoubleSection:
                    // Example: a bullet pass with special-section names A and B yields the bullet
                    // label followed by A⇔B. A null name adds nothing, because string
                    // concatenation treats null as empty.
                    return "新幹線利用区間：" + face?.SpecialSectionDepartureStationNameNoLine + "⇔" +
                           face?.SpecialSectionArrivalStationNameNoLine;
                // Green passes get their own label but the same departure⇔arrival layout.
                case CommuterPassPurchase.PassType.GreenPass:
                case CommuterPassPurchase.PassType.GreenPassDoubleSection:
                    return "グリーン車利用区間：" + face?.SpecialSectionDepartureStationNameNoLine + "⇔" +
                           face?.SpecialSectionArrivalStationNameNoLine;
            }
            // Ordinary passes and null types give an empty string rather than null.
            return "";
        }).Publish().RefCount();

        /// <summary>
        /// 新幹線利用区間・グリーン車利用区間等の特殊区間情報を表示するかどうかの判定
        /// </summary>
        public IObservable<bool> IsSpecialSectionVisible => CurrentCommuterPassTicketFace.Select(face =>
        {
            // Must list the same six pass types as SpecialSection, so the text is shown for
            // exactly the types that receive a label.
            switch ((face?.PassType).ConvertCommuterPassType())
            {
                case CommuterPassPurchase.PassType.BulletPass:
                case CommuterPassPurchase.PassType.StudentBulletPass:
                case CommuterPassPurchase.PassType.BulletPassDoubleSection:
                case CommuterPassPurchase.PassType.StudentBulletPassDoubleSection:
                case CommuterPassPurchase.PassType.GreenPass:
                case CommuterPassPurchase.PassType.GreenPassDoubleSection:
                    return true;
            }
            return false;
        }).Publish().RefCount();

        /// <summary>
        /// Not wrapped in Publish().RefCount(), so each subscriber runs its own conversion over the
        /// face stream.
        /// </summary>
        public IObservable<PassType?> PassType => CurrentCommuterPassTicketFace.Select(face =>
            (face?.PassType).ConvertCommuterPassType());

        /// <summary>
        /// Numeric and date fields pass through as nullable values and emit null whenever there is
        /// no current pass face.
        /// </summary>
        public IObservable<int?> Fare => CurrentCommuterPassTicketFace.Select(face =>
            face?.Fare).Publish().RefCount();

        public IObservable<int?> TermOfValidity => CurrentCommuterPassTicketFace.Select(face =>
            face?.TermOfValidity).Publish().RefCount();

        public IObservable<DateTime?> UsingStartDate => CurrentCommuterPassTicketFace.Select(face =>
            face?.StartDate).Publish().RefCount();

        public IObservable<DateTime?> UsingEndDate => CurrentCommuterPassTicketFace.Select(face =>
            face?.EndDate).Publish().RefCount();

        public IObservable<int?> UsingExpired => CurrentCommuterPassTicketFace.Select(face =>
            face?.Expired).Publish().RefCount();

        /// <summary>
        /// Read from the pass-menu face rather than the card face, so it follows the state
        /// provider's emissions, not changes of the current Cid.
        /// </summary>
        public IObservable<int?> Status => PassMenuInfoTicketFace.Select(face =>
            face?.Status).Publish().RefCount();

        public IObservable<string> RoutedStationSummaryDisplay => CurrentCommuterPassTicketFace.Select(face =>
            face?.RoutedStationSummaryDisplay).Publish().RefCount();

        /// <summary>
        /// 有効期限状態
        /// </summary>
        public IObservable<TicketExpiryState?> PassExpiryState => UsingExpired.Select(expired =>
        {
            // A missing expiry code gives a null state without calling TicketUtils.
            if (!expired.HasValue) return default(TicketExpiryState?);
            return TicketUtils.GetExpiryState(expired.Value);
        }).Publish().RefCount();

        /// <summary>
        /// Same null handling as PassExpiryState, but maps the menu Status through the
        /// pass-menu-specific TicketUtils function.
        /// </summary>
        public IObservable<TicketExpiryState?> PassMenuInfoExpiryState => Status.Select(expired =>
        {
            if (!expired.HasValue) return default(TicketExpiryState?);
            return TicketUtils.GetExpiryStateForGetPassMenuInfo(expired.Value);
        }).Publish().RefCount();

        /// <summary>
        /// 表示名
        /// 姓 名の順で結合して返す。氏名がない場合はempty文字
        /// </summary>
        public IObservable<string> Name =>
            CurrentCommuterPassTicketFace.Select(face =>
            {
                // A null face gives an empty name rather than a lone space.
                if (face == null)
                    return "";
                var lastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.LastNameKana);
                var fastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.FirstNameKana);
                // Joins last name then first name with one space, so family kana and given kana
                // become "LAST FIRST" in half-width form.
                return lastName + " " + fastName;
            }).Publish().RefCount();

        /// <summary>
        /// Same name formatting as Name, applied to the pass-menu face from the state provider
        /// instead of the current card's face.
        /// </summary>
        public IObservable<string> PassMenuInfoName =>
            PassMenuInfoTicketFace.Select(face =>
            {
                if (face == null)
                    return "";
                var lastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.LastNameKana);
                var fastName = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(face?.FirstNameKana);
                return lastName + " " + fastName;
            }).Publish().RefCount();

        /// <summary>
        /// Exposes the face's OriginalDate under this name; emits null when there is no current
        /// pass.
        /// </summary>
        public IObservable<DateTime?> PublishDate => CurrentCommuterPassTicketFace.Select(face =>
            face?.OriginalDate).Publish().RefCount();
    }
}
