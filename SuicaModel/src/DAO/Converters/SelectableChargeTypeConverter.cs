using System;
using Newtonsoft.Json;
using Suica.Model.Charge;

namespace Suica.Model.DAO.Converters
{
    /// <summary>
    /// Stores a charge type by its member name ("_1000", "Other", ...) rather than its ordinal, so
    /// a saved preference keeps its meaning if members are added. A name that is no member, or a
    /// non-string token, reads as null (nothing selected) instead of failing the whole load.
    /// </summary>
    public class SelectableChargeTypeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(SelectableChargeType) || objectType == typeof(SelectableChargeType?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.String
                && System.Enum.TryParse<SelectableChargeType>((string)reader.Value, out var chargeType)
                && System.Enum.IsDefined(chargeType))
            {
                return chargeType;
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is SelectableChargeType chargeType && System.Enum.IsDefined(chargeType))
            {
                writer.WriteValue(chargeType.ToString());
            }
            else
            {
                writer.WriteNull();
            }
        }
    }
}
