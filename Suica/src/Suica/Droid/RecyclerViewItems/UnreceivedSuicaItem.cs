/*
 * Holds the data for one unreceived Suica card row: IDm, CID, card name, balance text, message,
 * type code and display flags, all as plain auto-properties with no logic.
 */
namespace Suica.Droid.RecyclerViewItems;

public class UnreceivedSuicaItem
{
    public string? IDm { get; set; }
    public string? Cid { get; set; }
    public bool IsCommuterPass { get; set; }
    public string? CardName { get; set; }
    public bool IsBalanceDecided { get; set; }
    public string? BalanceText { get; set; }
    public string? Message { get; set; }
    public bool Enabled { get; set; }
    public string? SuicaTypeCode { get; set; }
}
