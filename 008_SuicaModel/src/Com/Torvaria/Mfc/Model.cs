using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reactive.Concurrency;
namespace Com.Torvaria.Mfc
{
	public class FenranorFelicaNotFormattingException : Exception
	{

		/// <summary>
		/// The only constructor, so every throw supplies a cause argument.
		/// </summary>
		public FenranorFelicaNotFormattingException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}
	public class FenranorFelicaNonRecoverableException : Exception
	{
		public FenranorFelicaNonRecoverableException(string message) : base(message)
		{
		}

		public FenranorFelicaNonRecoverableException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}

/// <summary>
/// Derives directly from Exception, so a catch for this type misses the not-formatted and
/// non-recoverable chip errors.
/// </summary>
public class FenranorFelicaException : Exception
    {
        public FenranorFelicaException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

}
