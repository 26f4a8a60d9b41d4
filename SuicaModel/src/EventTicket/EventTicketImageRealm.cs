/*
 * Realm object holding raw image bytes under a unique URL primary key; notification weaving is
 * disabled.
 */
using PropertyChanged;
using Realms;

namespace Suica.Model.EventTicket;

[Preserve(AllMembers = true)]
public class EventTicketImageRealm : RealmObject
{
	[PrimaryKey]
	[DoNotNotify]
	public string? Url { get; set; }

	[DoNotNotify]
	public byte[]? ImageBody { get; set; }
}
