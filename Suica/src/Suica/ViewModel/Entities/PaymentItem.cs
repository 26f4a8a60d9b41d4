namespace Suica.ViewModel.Entities
{
  /// <summary>
  /// 支払い情報のリストの各項目
  /// </summary>
  public class PaymentItem
  {
    /// <summary>
    /// サービス名
    /// </summary>
    public string ServiceName { get; }

    /// <summary>
    /// 取引先名
    /// </summary>
    public string ShopName { get; }

    /// <summary>
    /// 価格
    /// </summary>
    public string Price { get; }

    /// <summary>
    /// 支払い期日
    /// </summary>
    public string Due { get; }

    /// <summary>
    /// 支払依頼 ID
    /// </summary>
    public string RequestID { get; }

    /// <summary>
    /// 注文 ID
    /// </summary>
    public string SettlementID { get; }

    /// <summary>
    /// Price comes before shopName here, unlike the property order, so positional callers must keep
    /// that order.
    /// </summary>
    public PaymentItem(string serviceName, string price, string shopName, string due, string requestId, string settlementID)
    {
      ServiceName = serviceName;
      ShopName = shopName;
      Price = price;
      Due = due;
      RequestID = requestId;
      // All values are stored as given strings with no parsing or validation.
      SettlementID = settlementID;
    }
  }
}
