/*
 * Converts a result code string into a BusinessResultCode by finding the ResultCode field that
 * holds that string and parsing the field's name; null or unmatched input gives Unknown.
 */
using MobileSuicaNGAPI.Constants;
using System;
using System.Reflection;
using Suica.Debug.Utility;

namespace Suica.Model.Enum
{
    public static class BusinessResultCodeConverter
    {
        public static BusinessResultCode Convert(string resultCode)
        {
            if (resultCode == null)
            {
                Logger.Debug( "ResultCode is null");
                return BusinessResultCode.Unknown;
            }

            Type ty = typeof(ResultCode);
            foreach (FieldInfo info in ty.GetFields())
            {
                var value = (info.GetValue(ty) as string);

                if (resultCode == value)
                {
                    Logger.Debug("ResultCode is ..." + info.Name);
                    // The enum needs a member named exactly like the matched field, or Parse
                    // throws.
                    return (BusinessResultCode)BusinessResultCode.Parse(typeof(BusinessResultCode), info.Name);
                }
            }

            Logger.Debug("Invalid resultCode");
            return BusinessResultCode.Unknown;
        }
    }
}
