using System;

namespace MFCCommonLibrary.Exceptions
{
    /// <summary>
    /// An error whose message is shown before the store page at StoreUrl is opened to update an app.
    /// </summary>
    public class MfiViewGoStoreException : MfiException
    {
        public string StoreUrl { get; }

        public MfiViewGoStoreException(string message, string storeUrl, Exception innerException, string errorMethodNum) : base(message, innerException)
        {
            StoreUrl = storeUrl;
            ErrorMethodNum = errorMethodNum;
        }
    }
}
