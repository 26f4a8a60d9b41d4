/*
 * Defines three exception types that derive directly from Exception and add no state or logic, so
 * callers can tell these failures apart only by type and message.
 */
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reactive.Concurrency;
namespace Com.Torvaria.Mfc
{
	public class SuicaFelicaNotFormattingException : Exception
	{

		public SuicaFelicaNotFormattingException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}
	/// <summary>
	/// Of the three types, only this one can be built without an inner exception.
	/// </summary>
	public class SuicaFelicaNonRecoverableException : Exception
	{
		public SuicaFelicaNonRecoverableException(string message) : base(message)
		{
		}

		public SuicaFelicaNonRecoverableException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}

public class SuicaFelicaException : Exception
    {
        public SuicaFelicaException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

}
