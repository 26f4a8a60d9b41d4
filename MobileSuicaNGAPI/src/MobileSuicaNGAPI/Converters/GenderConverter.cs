using System;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.Converters
{
    /// <summary>
    /// Maps the sex codes of ISO/IEC 5218 ("0" not known, "1" male, "2" female) to eGender.
    /// </summary>
    public class GenderConverter : JsonConverter
    {
        static readonly Dictionary<string, eGender> Codes = new Dictionary<string, eGender>()
        {
            { "0", eGender.NotSelected },
            { "1", eGender.Male },
            { "2", eGender.Female },
        };

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(eGender) || objectType == typeof(eGender?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if(reader.TokenType != JsonToken.Null)
            {
                // A number token is read as its digits, so 1 and "1" both give Male.
                var str = serializer.Deserialize<string>(reader);
                // An unknown code gives null rather than an error.
                return ParseGender(str);
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value != null)
            {
                var str = ToString(value);
                if(!string.IsNullOrEmpty(str))
                {
                    serializer.Serialize(writer, str);
                }
            }
            else
            {
                serializer.Serialize(writer, null);
            }
        }

        /// <summary>
        /// 文字列から性別に変換
        /// </summary>
        /// <param name="value">性別コード</param>
        /// <returns>性別</returns>
        eGender? ParseGender(string value)
        {
            if(!string.IsNullOrEmpty(value) && Codes.TryGetValue(value, out var gender))
            {
                return gender;
            }

            return null;
        }

        /// <summary>
        /// 性別コードに変換
        /// </summary>
        /// <param name="gender">性別</param>
        /// <returns>性別コード</returns>
        string ToString(object gender)
        {
            return Codes.FirstOrDefault(pair => pair.Value.Equals(gender)).Key;
        }
    }
}
