/*
 * Signals a failed user authentication that needs re-authentication; it carries no data.
 */
using System;
namespace MobileSuicaNGAPI.Exceptions
{
	/// <summary>
	/// ユーザー認証失敗（再認証が必要です。）エラー
	/// </summary>
	public class ApiUnAuthorizedException : Exception
	{
		public ApiUnAuthorizedException()
		{
		}
	}
}
