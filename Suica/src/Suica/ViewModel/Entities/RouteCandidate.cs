/*
 * Holds one set of route candidates for a commuter pass together with the text shown for it in a
 * list. The constructor derives that text from the pass type. Green and bullet-train types get a
 * special-section line. Several types add a label after the first and second departure/arrival
 * strings. The routes themselves are kept in a list, read through RouteList, Count and Get. Flags
 * record which reservation or approval lookup produced the candidate.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Suica.Model.CommuterPassPurchase;

namespace Suica.ViewModel.Entities
{
  /// <summary>
  /// 経路情報リストを保持する
  /// </summary>
  public class RouteCandidate
  {
    /// <summary>
    /// Assigned from the constructor argument by reference, so later changes the caller makes to
    /// that list show up here.
    /// </summary>
    private readonly List<Route> _routeList;

    /// <summary>
    /// Each read creates a new read-only wrapper over the same list.
    /// </summary>
    public ReadOnlyCollection<Route> RouteList
    {
      get
      {
        return _routeList.AsReadOnly();
      }
    }

    public RouteCandidate(
      PassType? selectRouteTicketType,
      string departureAndArrival, 
      string specialSectionDeparture, 
      string specialSectionArrival, 
      string viaStaiton, 
      List<Route> routeList, 
      bool reservationRoute, 
      bool isInputViaStationsOfOtherCompanySingleLine,
      string departureAndArrival2nd = null,
      bool reservationNonPurchaseFlag = false,
      bool reservationSchoolPassUnApprovedFlag = false,
      bool reservationSchoolPassModifiableFlag = false)
    {
      SelectedCommuterPassType = selectRouteTicketType;

      SpecialSection = "";

      // The Green and bullet-train type sets do not overlap, so at most one special-section line
      // is built. Any other type leaves an empty string.
      if (SelectedCommuterPassType == PassType.GreenPassDoubleSection || SelectedCommuterPassType == PassType.GreenPass)
      {
        SpecialSection = "グリーン定期券利用区間：" + specialSectionDeparture + " ⇔ " + specialSectionArrival;
      }

      if (SelectedCommuterPassType == PassType.BulletPassDoubleSection ||
        SelectedCommuterPassType == PassType.StudentBulletPassDoubleSection ||
        SelectedCommuterPassType == PassType.BulletPass ||
        SelectedCommuterPassType == PassType.StudentBulletPass)
      {
        SpecialSection = "新幹線定期券利用区間：" + specialSectionDeparture + " ⇔ " + specialSectionArrival;
      }

      // 一覧で表示するために
      string suffix = "";
      string suffix2nd = "";
      // Types with no case, and a null type, leave both suffixes empty. In that case nothing, not
      // even a space, is appended below.
      if (SelectedCommuterPassType is not null)
      {
        switch (SelectedCommuterPassType)
        {
          // The regular and off-peak double-section types share the commuter labels.
          case PassType.CommuterPassDoubleSection:
          case PassType.OffpeakCommuterPassDoubleSection:
            // 最初の1件目のみ通勤あとは通学しか返ってこないので通勤としておく
            suffix = "通勤定期券";
            suffix2nd = "通勤定期券";
            break;
          case PassType.GreenPassDoubleSection:
            suffix = "グリーン定期券";
            suffix2nd = "通勤定期券";
            break;
          case PassType.BulletPassDoubleSection:
            suffix = "新幹線定期券";
            suffix2nd = "通勤定期券";
            break;
          case PassType.StudentPassDoubleSection:
            suffix = "通学定期券（大学生）";
            suffix2nd = "通学定期券（大学生）";
            break;
          // Even single-section types set a second suffix, so DepartureAndArrival2nd gets a label
          // although no second section may be passed.
          case PassType.StudentCommuterPass:
            suffix = "通学定期券（大学生）";
            suffix2nd = "通勤定期券";
            break;
          case PassType.StudentBulletPassDoubleSection:
            suffix = "新幹線通学定期券";
            suffix2nd = "通学定期券（大学生）";
            break;
          case PassType.JuniorHighSchoolStudentPassDoubleSection:
            suffix = "通学定期券（中学生）";
            suffix2nd = "通学定期券（中学生）";
            break;
          case PassType.HighSchoolStudentPassDoubleSection:
            suffix = "通学定期券（高校生）";
            suffix2nd = "通学定期券（高校生）";
            break;
          case PassType.JuniorHighSchoolStudentCommuterPass:
            suffix = "通学定期券（中学生）";
            suffix2nd = "通勤定期券";
            break;
          case PassType.HighSchoolStudentCommuterPass:
            suffix = "通学定期券（高校生）";
            suffix2nd = "通勤定期券";
            break;
        }
      }

      // For example, "X ⇔ Y" with GreenPassDoubleSection becomes "X ⇔ Y グリーン定期券".
      DepartureAndArrival = departureAndArrival + ((string.IsNullOrEmpty(suffix)) ? "" : (" " + suffix));
      ViaStation = viaStaiton;

      // The argument defaults to null, and C# treats null as empty when joining strings. With
      // CommuterPassDoubleSection and no second section, the result is " 通勤定期券" with a leading
      // space. With no suffix it is "".
      DepartureAndArrival2nd = departureAndArrival2nd + ((string.IsNullOrEmpty(suffix2nd)) ? "" : (" " + suffix2nd));

      ReservationRoute = reservationRoute;

      _routeList = routeList;

      ReservationNonPurchaseFlag = reservationNonPurchaseFlag;
      ReservationSchoolPassUnApprovedFlag = reservationSchoolPassUnApprovedFlag;
      ReservationSchoolPassModifiableFlag = reservationSchoolPassModifiableFlag;

      IsInputViaStationsOfOtherCompanySingleLine = isInputViaStationsOfOtherCompanySingleLine;
    }

    /// <summary>
    /// 保持する経路の数
    /// </summary>
    public int Count
    {
      get
      {
        // Returns 0 when no list was supplied, instead of throwing.
        return _routeList?.Count ?? 0;
      }
    }

    /// <summary>
    /// 定期券の種類
    /// </summary>
    public PassType? SelectedCommuterPassType { get; }

    /// <summary>
    /// 発着
    /// </summary>
    public string DepartureAndArrival { get; }

    /// <summary>
    /// 発着2件目（「11　有料特急定期券」用）
    /// </summary>
    public string DepartureAndArrival2nd { get; }

    /// <summary>
    /// 特殊発着
    /// </summary>
    public string SpecialSection { get; }

    /// <summary>
    /// 経由
    /// </summary>
    public string ViaStation { get; }

    /// <summary>
    /// 指定した添え字に該当する経路を返す
    /// </summary>
    /// <param name="index">Subscript</param>
    /// <returns>Route at index.</returns>
    public Route Get(int index)
    {
      // Returns null when no list was supplied. With a list, an index outside 0 to Count-1 throws
      // ArgumentOutOfRangeException from the List indexer.
      return _routeList?[index];
    }

    /// <summary>
    /// 新幹線定期券購入予約取得で処理したか
    /// </summary>
    public bool ReservationRoute { get; }

    /// <summary>
    /// 有料特急定期券申込集計情報取得で処理したか
    /// </summary>
    public bool ReservationNonPurchaseFlag { get; }

    /// <summary>
    /// 学校用定期券未承認履歴取得結果
    /// </summary>
    public bool ReservationSchoolPassUnApprovedFlag { get; }

    /// <summary>
    /// 学校用定期券修正可能履歴取得結果
    /// </summary>
    public bool ReservationSchoolPassModifiableFlag { get; }

    // 経路候補画面「他社複数線別の新幹線定期券」経由駅ありだったか
    public bool IsInputViaStationsOfOtherCompanySingleLine { get; }
  }
}
