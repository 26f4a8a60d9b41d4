namespace Suica.ViewModel.Entities
{
    /// <summary>
    /// 路線情報のインターフェイス
    /// </summary>
    public interface ILineData
    {
        /// <summary>
        /// 路線（列挙型）
        /// </summary>
        LineType LineType { get; }

        /// <summary>
        /// 鉄道会社名
        /// </summary>
        string CompanyName { get; }
    }

}
