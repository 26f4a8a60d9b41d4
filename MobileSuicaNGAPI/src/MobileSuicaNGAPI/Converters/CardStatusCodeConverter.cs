/*
 * Converts the card status code enum of the card info response to and from a JSON string. Reading
 * looks up the enum member whose name is the string with a leading underscore added, and writing
 * strips the underscore again.
 */
using System;
using MobileSuicaNGAPI.API.NAVAMC;
using Newtonsoft.Json;
using MobileSuicaNGAPI.Extensions;

namespace MobileSuicaNGAPI.Converters
{
    public class CardStatusCodeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Accepts the nullable form too, so optional status fields can use this converter.
            return objectType == typeof(GetBeforeChgCardInfoResponse.eCardStatusCode) || objectType == typeof(GetBeforeChgCardInfoResponse.eCardStatusCode?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if(reader.TokenType != JsonToken.Null)
            {
                // The token is read as a string first, so the JSON must hold a string or a value
                // convertible to one.
                var str = serializer.Deserialize<string>(reader);
                return ParseCardStatusCode(str);
            }

            // A JSON null yields null rather than a default enum member.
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
        /// 文字列からカードステータス区分に変換
        /// </summary>
        /// <param name="value">カードステータス区分文字列</param>
        /// <returns>カードステータス区分</returns>
        GetBeforeChgCardInfoResponse.eCardStatusCode? ParseCardStatusCode(string value)
        {
            if(!string.IsNullOrEmpty(value))
			{
				// The prefix makes the JSON text match the member name; for example, the string
				// "X" is looked up as the member "_X".
				return ("_" + value).ParseEnum<GetBeforeChgCardInfoResponse.eCardStatusCode>();
            }

            return null;
        }

        /// <summary>
        /// カードステータス区分の文字列に変換
        /// </summary>
        /// <param name="cardStatusCode">カードステータス区分</param>
        /// <returns>カードステータス区分文字列</returns>
        string ToString(object cardStatusCode)
        {
            if(cardStatusCode != null)
            {
                // TrimStart removes every leading underscore, reversing the prefix added when
                // parsing.
                return Enum.GetName(typeof(GetBeforeChgCardInfoResponse.eCardStatusCode), cardStatusCode).TrimStart('_');
            }

            return null;
        }
    }
}
