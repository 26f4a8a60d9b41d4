namespace Suica.Model.Cryptography
{
    /// <summary>
    /// PrepareKey must have created a key for the alias first. Every Encrypt and Decrypt overload
    /// returns null when the alias has no key, so callers check the result for null.
    /// </summary>
    public interface ISecureKeyStore
    {
        /// <summary>
        /// エイリアス(名前)に対応する鍵のペアの生成を試みる
        /// </summary>
        bool PrepareKey(string alias);

        /// <summary>
        /// エイリアス(名前)に対応する鍵が生成済みなら、dataを暗号化する
        /// </summary>
        /// <returns>エイリアスに対応する鍵が見つからないならnull</returns>
        byte[] Encrypt(string alias, byte[] data);

        /// <summary>
        /// エイリアス(名前)に対応する鍵が生成済みなら、dataを復号化する
        /// </summary>
        /// <returns>エイリアスに対応する鍵が見つからないならnull</returns>
        byte[] Decrypt(string alias, byte[] data);

        /// <summary>
        /// エイリアス(名前)に対応する鍵が生成済みなら、dataを暗号化する
        /// </summary>
        /// <returns>エイリアスに対応する鍵が見つからないならnull</returns>
        string Encrypt(string alias, string data);

        /// <summary>
        /// エイリアス(名前)に対応する鍵が生成済みなら、dataを復号化する
        /// </summary>
        /// <returns>エイリアスに対応する鍵が見つからないならnull</returns>
        string Decrypt(string alias, string data);
    }
}
