using System;
namespace MobileSuicaNGAPI.Exceptions
{
	/// <summary>
	/// 不正な応答であることを表す例外
	/// </summary>
	public class InvalidResponseException : Exception
	{
		/// <summary>
		/// 不正な応答の内容
		/// </summary>
		public string Contents { get; }

		/// <summary>
		/// 不正な応答であることを表す例外を発生させる
		/// </summary>
		/// <param name="contents">不正な応答の内容</param>
		public InvalidResponseException(string contents) : base("Invalid response.") 
        {
            // Keeps the raw body so the unparsable content can be logged or shown.
            Contents = contents;   
		}

        /// <summary>
        /// 不正な応答であることを表す例外を発生させる
        /// </summary>
        /// <param name="message">例外メッセージ文</param>
        /// <param name="contents">不正な応答の内容</param>
        public InvalidResponseException(string message, string contents) : base(message)
        {
            // Lets a specific message replace the default "Invalid response.".
            Contents = contents;
        }

        /// <summary>
        /// 不正な応答であることを表す例外を発生させる
        /// </summary>
        /// <param name="message">例外メッセージ文</param>
        /// <param name="innerException">内部例外</param>
        /// <param name="contents">不正な応答の内容</param>
        public InvalidResponseException(string message, Exception innerException, string contents) : base(message, innerException)
        {
            // Keeps the parse failure as the inner exception.
            Contents = contents;
        }
	}
}
