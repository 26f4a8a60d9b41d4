using System;
namespace Suica.Model.Encryption
{
    /// <summary>
    /// The caller passes its own device's ID and gets the session key back as a string.
    /// </summary>
    public interface ISessionProvider
    {
        /// <summary>
        /// セッションキーを生成する
        /// </summary>
        /// <param name="deviceId">呼出端末のデバイスID</param>
        /// <returns>セッションキー</returns>
        public string GenerateSession(Guid deviceId);
    }
}
