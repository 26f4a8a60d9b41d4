namespace MobileSuicaNGAPI.Client.WebAPI
{
    /// <summary>
    /// リフレッシュトークンの保存先
    /// </summary>
    public interface IUpdateRefreshToken
    {
        /// <summary>
        /// リフレッシュトークンを保存
        /// </summary>
        /// <param name="token">リフレッシュトークン</param>
        void SaveToken(string token);
    }
}
