/*
 * Persists raw image bytes in Realm, keyed by URL, so each URL maps to at most one record.
 */
using PropertyChanged;
using Realms;

namespace Suica.Model.EventTicket;

[Preserve(AllMembers = true)]
public class EventTicketFaceImageRealm : RealmObject
{
	[PrimaryKey]
	[DoNotNotify]
	public string? Url { get; set; }

	[DoNotNotify]
	public byte[]? ImageBody { get; set; }
}
