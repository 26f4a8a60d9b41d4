/*
 * Exception that carries an integer ErrorType. Whichever constructor is used sets it once, since
 * the property has no setter.
 */
using System;

#nullable disable
public class InvalidRequestException : Exception
{
    /// <summary>
    /// ErrorType when no FeliCa card is registered on the phone.
    /// </summary>
    public const int eTypeIsFeliCaCardNotRegistrated = 1;

    public int ErrorType { get; }

    /// <summary>
    /// Without a caller message, the base message is fixed to "Invalid response.".
    /// </summary>
    public InvalidRequestException(int errorType)
      : base("Invalid response.")
    {
        this.ErrorType = errorType;
    }

    public InvalidRequestException(string message, int errorType)
      : base(message)
    {
        this.ErrorType = errorType;
    }

    public InvalidRequestException(string message, Exception innerException, int errorType)
      : base(message, innerException)
    {
        this.ErrorType = errorType;
    }
}
