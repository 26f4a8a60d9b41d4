/*
 * Reads card identifiers from an ICard, tolerating a null card or null card info.
 */
using System;
using MFCCommonLibrary.Interfaces;

namespace Suica.Model.Extensions
{
    public static class ICardExtensions
    {
        public static String GetIDm(this ICard card)
        {
            String cid = card?.CardInfo?.Cid;
            // The IDm is the last 16 characters of the CID. A 20-character CID yields characters 4
            // to 19, and a null, empty or shorter CID yields an empty string.
            return !String.IsNullOrEmpty(cid) && cid.Length >= 16 ? cid.Substring(cid.Length - 16) : String.Empty;
        }

        /// <summary>
        /// CIDを取得する
        /// </summary>
        public static String GetCid(this ICard card) => card?.CardInfo?.Cid;
    }
}
