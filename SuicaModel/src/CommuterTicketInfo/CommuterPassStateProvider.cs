using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Enum;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.CommuterTicketInfo
{
    /// <summary>
    /// 定期券メニュー情報（NAKHTK01）の状態を保持するプロバイダ.
    /// Every stream replays the last fetched value, so screens built after the fetch see it.
    /// </summary>
    public class CommuterPassStateProvider : ICommuterPassStateProvider
    {
        /// <summary>
        /// Nothing is emitted until GetPassMenuObservable succeeds once.
        /// </summary>
        private readonly IWebAPI _webAPI;

        private readonly ReplaySubject<bool> _existsPurchasedPass = new(1);
        private readonly ReplaySubject<bool> _canPurchaseNewPass = new(1);
        private readonly ReplaySubject<bool> _canChangeSection = new(1);
        private readonly ReplaySubject<bool> _canContinue = new(1);
        private readonly ReplaySubject<bool> _canHistoryPurchase = new(1);
        private readonly ReplaySubject<bool> _canRefund = new(1);
        private readonly ReplaySubject<bool> _existsReDeliveryTicket = new(1);
        private readonly ReplaySubject<bool> _existsReservationTicket = new(1);
        private readonly ReplaySubject<bool> _existsRefundReservationTicket = new(1);
        private readonly ReplaySubject<bool> _existsReservationChangeSectionTicket = new(1);
        private readonly ReplaySubject<bool> _existsReservationSchoolPassUnApproved = new(1);
        private readonly ReplaySubject<bool> _existsReservationNonPurchase = new(1);
        private readonly ReplaySubject<GetPassMenuInfoResponse.CommuterPassInfoTicketFace> _ticketFace = new(1);
        private readonly ReplaySubject<int> _newPassPurchase = new(1);
        private readonly ReplaySubject<eHistoryPurchase> _historyPurchase = new(1);
        private readonly ReplaySubject<eRedelivery> _redelivery = new(1);
        private readonly ReplaySubject<eReservationNewPass> _reservationNewPass = new(1);
        private readonly ReplaySubject<string> _currentCommuterPassIDm = new(1);
        private readonly ReplaySubject<string> _currentCommuterPassCid = new(1);
        private readonly ReplaySubject<bool> _existsReservationSchoolPassModifiable = new(1);
        private readonly ReplaySubject<bool> _schoolPassServiceBlockage = new(1);
        private readonly ReplaySubject<bool> _otherCompanyValidPass = new(1);

        public CommuterPassStateProvider(IWebAPI webAPI)
        {
            _webAPI = webAPI;
        }

        public IObservable<bool> ExistsPurchasedPass => _existsPurchasedPass.AsObservable();
        public IObservable<bool> CanPurchaseNewPass => _canPurchaseNewPass.AsObservable();
        public IObservable<bool> CanChangeSection => _canChangeSection.AsObservable();
        public IObservable<bool> CanContinue => _canContinue.AsObservable();
        public IObservable<bool> CanHistoryPurchase => _canHistoryPurchase.AsObservable();
        public IObservable<bool> CanRefund => _canRefund.AsObservable();
        public IObservable<bool> ExistsReDeliveryTicket => _existsReDeliveryTicket.AsObservable();
        public IObservable<bool> ExistsReservationTicket => _existsReservationTicket.AsObservable();
        public IObservable<bool> ExistsRefundReservationTicket => _existsRefundReservationTicket.AsObservable();
        public IObservable<bool> ExistsReservationChangeSectionTicket => _existsReservationChangeSectionTicket.AsObservable();
        public IObservable<bool> ExistsReservationSchoolPassUnApproved => _existsReservationSchoolPassUnApproved.AsObservable();
        public IObservable<bool> ExistsReservationNonPurchase => _existsReservationNonPurchase.AsObservable();
        public IObservable<GetPassMenuInfoResponse.CommuterPassInfoTicketFace> TicketFace => _ticketFace.AsObservable();
        public IObservable<int> NewPassPurchase => _newPassPurchase.AsObservable();
        public IObservable<eHistoryPurchase> HistoryPurchase => _historyPurchase.AsObservable();
        public IObservable<eRedelivery> Redelivery => _redelivery.AsObservable();
        public IObservable<eReservationNewPass> ReservationNewPass => _reservationNewPass.AsObservable();
        public IObservable<string> CurrentCommuterPassIDm => _currentCommuterPassIDm.AsObservable();
        public IObservable<string> CurrentCommuterPassCid => _currentCommuterPassCid.AsObservable();
        public IObservable<bool> ExistsReservationSchoolPassModifiable => _existsReservationSchoolPassModifiable.AsObservable();
        public IObservable<bool> SchoolPassServiceBlockage => _schoolPassServiceBlockage.AsObservable();
        public IObservable<bool> OtherCompanyValidPass => _otherCompanyValidPass.AsObservable();
        public ReplaySubject<CommuterPassState> CommuterPassState { get; } = new(1);

        /// <summary>
        /// 定期券メニュー情報を取得し、各状態を発行する.
        /// </summary>
        /// <returns>取得に成功したか.</returns>
        public async Task<bool> GetPassMenuObservable(string idm, string cid)
        {
            // On failure this returns false and every stream keeps its previous value.
            var request = new GetPassMenuInfoRequest();
            request.AddCard(idm, cid);
            var response = await _webAPI.GetPassMenuInfoAsync(request);
            if (!BusinessResultCodeConverter.Convert(response?.Header?.ResultCode).IsSuccessCode())
            {
                return false;
            }

            // When no card has this cid, the first card in the list is used instead.
            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid) ?? response.CardList?.FirstOrDefault();
            var info = card?.CommuterPassInfo;
            var face = info?.TicketFace;
            // A missing condition is replaced by an empty one, so the reads below never
            // dereference null.
            var condition = info?.Condition ?? new GetPassMenuInfoResponse.Condition();

            // The IDm and Cid published are the ones requested, even when the card came from the
            // fallback above.
            _currentCommuterPassIDm.OnNext(idm);
            _currentCommuterPassCid.OnNext(cid);
            _ticketFace.OnNext(face);
            // This tests the raw pass type code, while CommuterPassState goes through the
            // converted type.
            _existsPurchasedPass.OnNext(face?.PassType != null);

            var newPassPurchase = condition.NewPassPurchase ?? 0;
            _newPassPurchase.OnNext(newPassPurchase);
            // Only code 1 allows a new purchase; a missing code becomes 0. The raw code is still
            // published.
            _canPurchaseNewPass.OnNext(newPassPurchase == 1);
            _canContinue.OnNext(condition.ContinuePassPurchaseFlag == true);
            // Any value other than Related, including null, is published as NotRelation.
            var historyPurchase = condition.HistoryPurchase == (int)eHistoryPurchase.Related ? eHistoryPurchase.Related : eHistoryPurchase.NotRelation;
            _historyPurchase.OnNext(historyPurchase);
            _canHistoryPurchase.OnNext(historyPurchase == eHistoryPurchase.Related);
            _canChangeSection.OnNext(condition.ChangeSectionFlag == true);
            _canRefund.OnNext(condition.RefundFlag == true);

            // 再出力・次回予約はコード値をそのまま列挙値として扱い、0（非表示）以外なら対象券がある.
            var redelivery = ToEnum(condition.ReDelivery, eRedelivery.invisible);
            _redelivery.OnNext(redelivery);
            _existsReDeliveryTicket.OnNext(redelivery != eRedelivery.invisible);
            var reservationNewPass = ToEnum(condition.ReservationNewPass, eReservationNewPass.invisible);
            _reservationNewPass.OnNext(reservationNewPass);
            _existsReservationTicket.OnNext(reservationNewPass != eReservationNewPass.invisible);

            _existsRefundReservationTicket.OnNext(condition.RefundReservationFlag == true);
            _existsReservationChangeSectionTicket.OnNext(condition.ReservationChangeSectionFlag == true);
            _existsReservationSchoolPassUnApproved.OnNext(condition.ReservationSchoolPassUnApprovedFlag == true);
            _existsReservationNonPurchase.OnNext(condition.ReservationNonPurchaseFlag == true);
            _existsReservationSchoolPassModifiable.OnNext(condition.ReservationSchoolPassModifiableFlag == true);
            _schoolPassServiceBlockage.OnNext(condition.SchoolPassServiceBlockageFlag == true);
            _otherCompanyValidPass.OnNext(info?.MenuControlCondition?.OtherCompanyValidPassFlag == true);

            // The overall state is pushed last, after every other stream has its new value.
            CommuterPassState.OnNext(StateOf(face));
            return true;
        }

        /// <summary>
        /// A null code or a code with no defined member falls back to the given default, so an
        /// unknown server value hides the entry instead of failing the cast.
        /// </summary>
        private static T ToEnum<T>(int? code, T none) where T : struct, System.Enum =>
            code.HasValue && System.Enum.IsDefined(typeof(T), code.Value) ? (T)(object)code.Value : none;

        /// <summary>券面から定期券の状態を判定する.</summary>
        private static CommuterPassState StateOf(GetPassMenuInfoResponse.CommuterPassInfoTicketFace face)
        {
            // Checks run in a fixed order: no pass, expired, expiring soon, renewal, then green or
            // normal. An expired or expiring pass therefore reports expiry even if it is renewed
            // or green.
            var passType = face?.PassType.ConvertCommuterPassType();
            if (passType == null)
            {
                return CommuterTicketInfo.CommuterPassState.None;
            }
            var today = DateTime.Today;
            // A missing end date makes both comparisons false, so such a pass never reports
            // expiry. The date is compared with local DateTime.Today.
            if (face.EndDate?.Date < today)
            {
                return CommuterTicketInfo.CommuterPassState.Expired;
            }
            // With ExpireSoonDays N, an end date from today to today plus N inclusive is expiring
            // soon; an end date of yesterday was already caught as expired.
            if (face.EndDate?.Date <= today.AddDays(TicketUtils.ExpireSoonDays))
            {
                return CommuterTicketInfo.CommuterPassState.ExpiringSoon;
            }
            if (face.ContinuedPassFlag == true)
            {
                return CommuterTicketInfo.CommuterPassState.Renewal;
            }
            return passType == PassType.GreenPass || passType == PassType.GreenPassDoubleSection
                ? CommuterTicketInfo.CommuterPassState.Green
                : CommuterTicketInfo.CommuterPassState.Normal;
        }
    }
}
