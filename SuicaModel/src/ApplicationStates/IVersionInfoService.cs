/*
 * Read-only OS version, model and build version, each marked with a Json.NET JsonProperty
 * attribute for serialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Realms;

namespace Suica.Model.ApplicationStates
{
    [JsonObject]
    public interface IVersionInfoService
    {
        [JsonProperty]
        string OSVersion { get; }

        [JsonProperty]
        string Model { get; }

        [JsonProperty]
        string BuildVersion { get; }

    }
}
