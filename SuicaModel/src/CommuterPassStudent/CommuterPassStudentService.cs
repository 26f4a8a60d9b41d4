/*
 * Collects a student commuter pass application and sends it to the school pass reservation API.
 * Screens fill the ticket face, business type, route, school and address subjects, and the
 * graduation month. ReservationCommuterPassStudent maps the business type to a header code and
 * copies the ticket and student data that type needs. It then adds the student card images and
 * converts the result code. CheckInputStudentInfo sends only the school and address data under
 * business type "20" and returns the raw response. Card Idm and Cid come from the app state
 * service's current card subjects.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.Utils;

namespace Suica.Model.CommuterPassStudent
{
    public class CommuterPassStudentService : ICommuterPassStudentService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        public bool _isCameraError = false;
        public ReplaySubject<GetPurchaseRefundPassInfoResponse.TicketFace> PurchaseTicketFace { get; } = new(1);
        public ReplaySubject<CommuterPassStudentBusinessType> ReservationStudentPassBusinessType { get; } = new(1);
        public ReplaySubject<byte[]> StudentCardFrontData { get; } = new(1);
        public ReplaySubject<byte[]> StudentCardBackData { get; } = new(1);
        /// <summary>
        /// All five text subjects start as null. Both request methods call Trim on their values, so
        /// screens must set them first.
        /// </summary>
        private BehaviorSubject<string?> _schoolName = new(null);
        private BehaviorSubject<string?> _schoolAddress = new(null);
        private BehaviorSubject<string?> _schoolNearestStation = new BehaviorSubject<string?>(null);
        private BehaviorSubject<string?> _customerAddress = new BehaviorSubject<string?>(null);
        private BehaviorSubject<string?> _customerNearestStation = new(null);
        public ReplaySubject<List<string>> ReservationPassRouteInfo { get; } = new(1);
        public CommuterPassStudentService(IWebAPI webAPI, IAppStateService appStateService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
        }

        /// <summary>
        /// These are the app state service's own subjects, not copies, so they always reflect the
        /// card currently selected in the app.
        /// </summary>
        public ReplaySubject<string> Idm => _appStateService.CurrentSuicaCardIdmSubject;
        public ReplaySubject<string> Cid => _appStateService.CurrentSuicaCardCidSubject;

        public BehaviorSubject<string?> SchoolName => _schoolName;
        public BehaviorSubject<string?> SchoolAddress => _schoolAddress;
        public BehaviorSubject<string?> SchoolNearestStation => _schoolNearestStation;
        public BehaviorSubject<string?> CustomerAddress => _customerAddress;
        public BehaviorSubject<string?> CustomerNearestStation => _customerNearestStation;

        public bool IsCameraError { get => _isCameraError; set => _isCameraError = value; }
        public GetPurchaseRefundPassInfoResponse.Condition PurchaseCondition { get; set; }
        /// <summary>
        /// The reservation request includes this only when it is non-empty, while the input check
        /// sends it as it stands.
        /// </summary>
        public string? GraduationYM { get; set; }

        /// <summary>
        /// The base64 front and back images are sent for every business type. The returned code
        /// comes from converting the response header's result code.
        /// </summary>
        public async Task<BusinessResultCode> ReservationCommuterPassStudent(string? base64FrontCard, string? base64BackCard)
        {
            var callback = new RequestSchoolPassReservationRequest();
            var studentPassBusinessType = await ReservationStudentPassBusinessType.GetValueOrDefault();
            // Any type outside these four leaves BusinessType at the request's default.
            switch (studentPassBusinessType)
            {
                case CommuterPassStudentBusinessType.New:
                    callback.Header.BusinessType = "01";
                    break;
                case CommuterPassStudentBusinessType.History:
                    callback.Header.BusinessType = "03";
                    break;
                case CommuterPassStudentBusinessType.Continue:
                    callback.Header.BusinessType = "04";
                    break;
                case CommuterPassStudentBusinessType.Reservation:
                    callback.Header.BusinessType = "05";
                    break;
            }
            var idm = await Idm.GetValueOrDefault();
            var cid = await Cid.GetValueOrDefault();
            var ticketFaceInfo = await PurchaseTicketFace.GetValueOrDefault();
            var ticketFace = new RequestSchoolPassReservationRequest.TicketFace();
            // Only a new application sends stations and pass type. Other types send just term of
            // validity, start date and fare.
            if (studentPassBusinessType == CommuterPassStudentBusinessType.New)
            {
                //学生定期（新規）では全ての定期情報が入る
                ticketFace.DepartureStationName1 = ticketFaceInfo.DepartureStationName1;
                ticketFace.ArrivalStationName1 = ticketFaceInfo.ArrivalStationName1;
                ticketFace.PassType = ticketFaceInfo.PassType;
                ticketFace.TermOfValidity = ticketFaceInfo.TermOfValidity;
                ticketFace.StartDate = ticketFaceInfo.StartDate;
                ticketFace.Fare = ticketFaceInfo.Fare;
            }
            else
            {
                ticketFace.TermOfValidity = ticketFaceInfo.TermOfValidity;
                ticketFace.StartDate = ticketFaceInfo.StartDate;
                ticketFace.Fare = ticketFaceInfo.Fare;
            }

            var routeInfo = await ReservationPassRouteInfo.GetValueOrDefault();
            //学生証はかならず入る
            var studentCard = new RequestSchoolPassReservationRequest.StudentCardInfo()
            {
                StudentCardFront = base64FrontCard,
                StudentCardBack = base64BackCard,
            };
            var studentInfo = new RequestSchoolPassReservationRequest.StudentInfo();
            // History and Continue send an empty StudentInfo, apart from a graduation month if one
            // is set.
            if(studentPassBusinessType == CommuterPassStudentBusinessType.History || studentPassBusinessType == CommuterPassStudentBusinessType.Continue)
            {
                //履歴ありの場合と継続の場合は全てnullになる
            }
            else
            {
                // Each address is joined to its nearest station with no separator after trimming.
                // For example, "Minato 1-1 " and " Tamachi" become "Minato 1-1Tamachi".
                studentInfo.SchoolName = TextUtil.ReplaceYenToBackSlash(_schoolName.Value!.Trim());
                studentInfo.SchoolAddress = TextUtil.ReplaceYenToBackSlash(_schoolAddress.Value!.Trim()) + TextUtil.ReplaceYenToBackSlash(_schoolNearestStation.Value!.Trim());
                studentInfo.UserAddress = TextUtil.ReplaceYenToBackSlash(_customerAddress.Value!.Trim()) + TextUtil.ReplaceYenToBackSlash(_customerNearestStation.Value!.Trim());
            }
            if (!string.IsNullOrEmpty(GraduationYM))
            {
                studentInfo.GraduationYM = GraduationYM;
            }
            // When the response or its header is null, the converter receives a null result code.
            callback.AddCard(idm, cid, ticketFace, routeInfo, studentCard, studentInfo);
            //MobileSuicaNGAPIでWebAPIをたたきます
            return BusinessResultCodeConverter.Convert((await _webAPI.RequestSchoolPassReservationAsync(callback))?.Header?.ResultCode);
        }
        public async Task<RequestSchoolPassReservationResponse> CheckInputStudentInfo()
        {
            var callback = new RequestSchoolPassReservationRequest();
            // Code "20" is the input check. AddCard_20 carries no ticket face, route or card
            // images.
            callback.Header.BusinessType = "20";
            var idm = await Idm.GetValueOrDefault();
            var cid = await Cid.GetValueOrDefault();
            var studentInfo = new RequestSchoolPassReservationRequest.StudentInfo()
            {
                SchoolName = TextUtil.ReplaceYenToBackSlash(_schoolName.Value!.Trim()),
                SchoolAddress = TextUtil.ReplaceYenToBackSlash(_schoolAddress.Value!.Trim()) + TextUtil.ReplaceYenToBackSlash(_schoolNearestStation.Value!.Trim()),
                UserAddress = TextUtil.ReplaceYenToBackSlash(_customerAddress.Value!.Trim()) + TextUtil.ReplaceYenToBackSlash(_customerNearestStation.Value!.Trim()),
                GraduationYM = GraduationYM,
            };
            callback.AddCard_20(idm, cid, studentInfo);
            //MobileSuicaNGAPIでWebAPIをたたきます
            return await _webAPI.RequestSchoolPassReservationAsync(callback);
        }
        /// <summary>
        /// Resets the text subjects and the route to null. The ticket face, business type, card
        /// images, GraduationYM, PurchaseCondition and IsCameraError keep their values.
        /// </summary>
        public void Initialize()
        {
            _schoolName.OnNext(null);
            _schoolAddress.OnNext(null);
            _schoolNearestStation.OnNext(null);
            _customerAddress.OnNext(null);
            _customerNearestStation.OnNext(null);
            ReservationPassRouteInfo.OnNext(null);
        }
    }
}
