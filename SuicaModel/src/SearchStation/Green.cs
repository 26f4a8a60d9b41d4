/*
 * Green is a Realm-stored record that also maps to JSON under the keys "key", "ticketFlg" and
 * "passFlg", carrying a key and two boolean flags.
 */
using Newtonsoft.Json;
using Realms;

namespace Suica.Model.SearchStation;

[JsonObject]
[Preserve(AllMembers = true)]
public class Green : RealmObject, IGreen
{
    /// <summary>
    /// Parameterless constructor that Realm and JSON deserialization use to create instances.
    /// </summary>
    public Green()
    {
    }

    public Green(string key, bool ticketFlg, bool passFlg)
    {
        this.Key = key;
        this.TicketFlg = ticketFlg;
        this.PassFlg = passFlg;
    }

    [JsonProperty(PropertyName = "key")]
    public string Key { get; set; } = null!;

    [JsonProperty(PropertyName = "ticketFlg")]
    public bool TicketFlg { get; set; }

    [JsonProperty(PropertyName = "passFlg")]
    public bool PassFlg { get; set; }
}
