/*
 * Signals a Web API timeout; it carries no data and uses the default message.
 */
using System;
namespace MobileSuicaNGAPI.Exceptions
{
	/// <summary>
	/// WebAPIタイムアウトエラー
	/// </summary>
	public class WebApiTimeoutException : Exception
	{
		public WebApiTimeoutException()
		{
		}
	}
}
