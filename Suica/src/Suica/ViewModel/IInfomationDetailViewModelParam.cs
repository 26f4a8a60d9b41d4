namespace Suica.ViewModel;

/// <summary>
/// お知らせ詳細画面に渡す情報（以降インターフェースの向け）
/// </summary>
/// <description>
/// 使用する画面: "ADSC-02-07"
/// </description>
public interface IInfomationDetailViewModelParam
{
    /// <summary>
    /// お知らせURL
    /// </summary>
    public string URL { get; }

    /// <summary>
    /// お知らせ文面
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// 画像イメージ
    /// </summary>
    public byte[]? ImageBody { get; }

    /// <summary>
    /// 取得情報の格納
    /// </summary>
    /// <param name="url">XMLから取得したURL</param>
    /// <param name="message"> XMLから取得したメッセージ</param>
    /// <param name="imageBody"> APIからImageBody取得して抽出した画像</param>
    void SetParam(string url, string message, byte[]? imageBody);
}
