namespace Suica.Model.TextResourceProvider;

/// <summary>テキストリソースを提供するサービスのインターフェース</summary>
public interface ITextResourceProvider
{
    /// <summary>
    /// The bool tells the caller how the text resource update ended.
    /// </summary>
    Task<bool> UpdateTextResourceAsync();

    /// <summary>
    /// Looks up text by the same screen ID and text ID pair that GetTextResourceById uses.
    /// </summary>
    bool IsRichText(string screenId, string id);


    /// <summary>画面IDと表示文言IDから表示文言を取得する</summary>
    /// <param name="screenId">画面ID</param>
    /// <param name="id">表示文言ID</param>
    /// <returns></returns>
    string GetTextResourceById(string screenId, string id);

    /// <summary>画面IDと表示文言IDから表示文言を取得する</summary>
    /// <param name="screenId">画面ID</param>
    /// <param name="id">表示文言ID</param>
    /// <param name="args">表示文言中のプレースホルダーに格納するパラメータ</param>
    /// <returns></returns>
    string GetTextResourceById(string screenId, string id, params object[] args);
}
