namespace Suica.ViewModel;

/// <summary>
/// Suica情報連携のセル表示用パラメータ
/// </summary>
public class SuicaInfomationCellParam
{
    /// <summary>
    /// 画像
    /// </summary>
    public byte[] ImageBody { get; set; }

    /// <summary>
    /// 情報タイトル
    /// </summary>
    public string InfomationTitle { get; set; }

    /// <summary>
    /// 表示状態（spinner：なし/既読：グレーアウト/未読：濃い表示）
    /// </summary>
    public bool IsAlreadyRead { get; set; }

    /// <summary>
    /// お知らせID
    /// </summary>
    public int MessageId { get; set; }
}
