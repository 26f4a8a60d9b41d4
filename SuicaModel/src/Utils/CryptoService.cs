using System;
using System.Linq;
using System.Security.Cryptography;

namespace Suica.Model.Utils
{
    /// <summary>
    /// 暗号化サービス
    /// RSA alone only takes a few hundred bytes, so data of any length is encrypted with a fresh
    /// AES-256 key (CBC, PKCS7), and that key is encrypted with RSA (OAEP SHA-1, as
    /// Encryption.SessionProvider does). Output: RSA-encrypted key, then the IV, then the cipher.
    /// </summary>
    public class CryptoService : ICryptoService
    {
        private readonly RSA _rsa;

        public CryptoService()
        {
            // The app holds no public key of the receiving system, so the service keeps its own
            // key pair for the life of the app, as Encryption.SessionProvider does.
            _rsa = RSA.Create(2048);
        }

        public byte[] EncryptLargeData(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.KeySize = 256;
                aes.GenerateKey();
                aes.GenerateIV();
                var cipher = aes.EncryptCbc(data, aes.IV, PaddingMode.PKCS7);
                var encryptedKey = _rsa.Encrypt(aes.Key, RSAEncryptionPadding.OaepSHA1);
                return encryptedKey.Concat(aes.IV).Concat(cipher).ToArray();
            }
        }
    }
}
