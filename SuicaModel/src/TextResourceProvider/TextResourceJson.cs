/*
 * Maps the text-resource JSON onto objects for Newtonsoft.Json. The root holds one Resource, which
 * holds a list of screens, and each screen holds a list of components. Opt-in member serialization
 * means only the attributed properties are read or written.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suica.Model.TextResourceProvider
{
    [JsonObject(MemberSerialization.OptIn)]
    public class TextResourceJson
    {
        [JsonProperty(PropertyName = "Resource")] public Resource Resource { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Resource
    {
        [JsonProperty(PropertyName = "stringList")]
        public List<StringResource> StringList { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class StringResource
    {
        /// <summary>
        /// Deserialization throws if screenId is absent, while a missing componentList or
        /// stringList is simply left null.
        /// </summary>
        [JsonProperty(PropertyName = "screenId", Required = Required.Always)]
        public string ScreenId { get; set; }

        [JsonProperty(PropertyName = "componentList")]
        public List<Component> ComponentList { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Component
    {
        /// <summary>
        /// All three component fields are required, so one incomplete component makes the whole
        /// document fail to deserialize.
        /// </summary>
        [JsonProperty(PropertyName = "id", Required = Required.Always)]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "type", Required = Required.Always)]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "value", Required = Required.Always)]
        public string Value { get; set; }
    }
}
