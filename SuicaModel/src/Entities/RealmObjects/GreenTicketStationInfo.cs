/*
 * Builds a Realm-stored fare record for a departure/arrival station pair from eight text columns,
 * such as one split CSV row. NewInstance parses the columns in order as integers, logs and returns
 * null at the first one that fails, and turns the last four into booleans.
 */
using Realms;

namespace Suica.Model.Entities.RealmObjects;
[Preserve(AllMembers = true)]
public class GreenTicketStationInfo : RealmObject
{
    /// <summary>
    /// DoNotNotify keeps PropertyChanged.Fody from weaving change notifications into this property.
    /// </summary>
    [PropertyChanged.DoNotNotify]
    [Preserve]
    public int DepartureStationCode { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public int ArrivalStationCode { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public int NormalFare { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public int RouteCode { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public bool RouteFlag { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public bool CompanyFlag { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public bool GreenTicketFlag { get; set; }

    [PropertyChanged.DoNotNotify]
    [Preserve]
    public bool GreenPassFlag { get; set; }

    /// <summary>
    /// Returns null instead of throwing for short or malformed rows, so callers must skip null
    /// results; any columns past the eighth are ignored.
    /// </summary>
    public static GreenTicketStationInfo? NewInstance(string[] source)
    {
        // Too few columns returns null without logging anything.
        if (source.Length < 8) return null;

        if (!int.TryParse(source[0], out var departureStationCode))
        {
            Debug.Utility.Logger.Debug($"[{source[0]}] can't Parse to 発駅コード");
            return null;
        }

        if (!int.TryParse(source[1], out var arrivalStationCode))
        {
            Debug.Utility.Logger.Debug($"[{source[1]}] can't Parse to 着駅コード");
            return null;
        }

        if (!int.TryParse(source[2], out var normalFare))
        {
            Debug.Utility.Logger.Debug($"[{source[2]}] can't Parse to 基本料金");
            return null;
        }

        if (!int.TryParse(source[3], out var routeCode))
        {
            Debug.Utility.Logger.Debug($"[{source[3]}] can't Parse to 経由コード");
            return null;
        }

        // Flags are parsed as integers first, so a non-numeric flag column rejects the whole row
        // rather than becoming false.
        if (!int.TryParse(source[4], out var routeFlag))
        {
            Debug.Utility.Logger.Debug($"[{source[4]}] can't Parse to 経由フラグ");
            return null;
        }

        if (!int.TryParse(source[5], out var companyFlag))
        {
            Debug.Utility.Logger.Debug($"[{source[5]}] can't Parse to 自他社識別フラグ");
            return null;
        }

        if (!int.TryParse(source[6], out var greenTicketFlag))
        {
            Debug.Utility.Logger.Debug($"[{source[6]}] can't Parse to Suicaグリーン券購入可能フラグ");
            return null;
        }

        if (!int.TryParse(source[7], out var greenPassFlag))
        {
            Debug.Utility.Logger.Debug($"[{source[7]}] can't Parse to グリーン定期券購入可能フラグ");
            return null;
        }

        // Only an exact 1 maps to true; 0, 2 or -1 all give false. Example: flag columns
        // "0","1","0","1" give RouteFlag false, CompanyFlag true, GreenTicketFlag false and
        // GreenPassFlag true.
        return new GreenTicketStationInfo
        {
            DepartureStationCode = departureStationCode,
            ArrivalStationCode = arrivalStationCode,
            NormalFare = normalFare,
            RouteCode = routeCode,
            RouteFlag = routeFlag == 1,
            CompanyFlag = companyFlag == 1,
            GreenTicketFlag = greenTicketFlag == 1,
            GreenPassFlag = greenPassFlag == 1
        };
    }
}
