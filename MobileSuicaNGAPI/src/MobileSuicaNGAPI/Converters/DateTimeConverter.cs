/*
 * Reads JSON strings into full date-time values and writes them as "yyyy-MM-dd HH:mm:ss"; JSON
 * null, empty text and unparseable text all read as null.
 */
using System;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.Converters
{
    public class DateTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if(reader.TokenType != JsonToken.Null)
            {
                var str = serializer.Deserialize<string>(reader);
                // Parsing follows the current culture, and an empty string skips parsing and falls
                // through to null.
                if(!string.IsNullOrEmpty(str) && DateTime.TryParse(str, out DateTime dateTime))
                {
                    return dateTime;
                }
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value != null)
            {
                // Uses 24-hour time with whole seconds, so fractional seconds and any offset are
                // lost on a round trip.
                serializer.Serialize(writer, (((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss")));
            }
            else
            {
                serializer.Serialize(writer, null);
            }
        }
    }
}
