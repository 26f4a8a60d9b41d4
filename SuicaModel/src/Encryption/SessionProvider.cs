/*
 * Builds a session token by RSA-encrypting, with OAEP-SHA1 padding, the device id bytes, the
 * current UTC time and a random value, and returns the ciphertext as Base64. The 32 random
 * non-zero bytes are created once per SessionProvider on first use and reused for every later
 * session.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Suica.Model.Encryption
{
	public class SessionProvider : ISessionProvider
	{
		Lazy<byte[]> _randomizeLaunchId;
		public byte[] RandomizeLaunchId => _randomizeLaunchId.Value;

		public SessionProvider()
		{
			_randomizeLaunchId = new Lazy<byte[]>(() => CreateRandomNum());
		}

		static readonly DateTime unixTime = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);

		public string GenerateSession(Guid deviceId)
		{
			var v = deviceId.ToByteArray().Concat(CreatePosixTime()).Concat(RandomizeLaunchId).ToArray();

			using (var csp = new RSACryptoServiceProvider())
			{
				return Convert.ToBase64String(csp.Encrypt(v, RSAEncryptionPadding.OaepSHA1));
			}
		}

		byte[] CreatePosixTime()
		{
			// Ticks count 100-nanosecond units since the Unix epoch, and BitConverter writes them
			// as 8 bytes in the machine's byte order.
			var d = DateTime.Now.ToUniversalTime() - unixTime;

			return BitConverter.GetBytes(d.Ticks);
		}

		byte[] CreateRandomNum()
		{
			using (var randomUtil = RandomNumberGenerator.Create())
			{
				var bytes = new byte[32];
				randomUtil.GetNonZeroBytes(bytes);

				return bytes;
			}
		}

	}
}
