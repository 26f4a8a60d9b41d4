namespace Suica.Model.Utils
{
    /// <summary>
    /// 暗号化サービス
    /// </summary>
    public interface ICryptoService
    {
        /// <summary>
        /// Encrypts data of any length and returns the cipher bytes.
        /// </summary>
        byte[] EncryptLargeData(byte[] data);
    }
}
