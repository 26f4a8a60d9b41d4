/*
 * Reads JSON strings into dates with the time of day dropped and writes dates as "yyyy-MM-dd"
 * strings; JSON null, empty text and unparseable text all read as null.
 */
using System;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.Converters
{
    public class DateConverter : JsonConverter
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
                // DateTime.TryParse follows the current culture, so the accepted input forms
                // depend on the device settings.
                if(!string.IsNullOrEmpty(str) && DateTime.TryParse(str, out DateTime dateTime))
                {
                    // Date keeps only the day at midnight, so a timestamp string loses its time
                    // here.
                    return dateTime.Date;
                }
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value != null)
            {
                // The time of day is not written, which matches what ReadJson keeps.
                serializer.Serialize(writer, (((DateTime)value).ToString("yyyy-MM-dd")));
            }
            else
            {
                serializer.Serialize(writer, null);
            }
        }
    }
}
