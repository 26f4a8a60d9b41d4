/*
 * Holds a ticket face's type and display strings, treats two faces as equal when type, first
 * display text and expiration end match, and maps the type to a title whose "\n" splits it over
 * two lines.
 */
using System.Collections.Generic;
using System;

namespace Suica.Model.BusinessEntity.Tickets
{
	/// <summary>
	/// 券面情報。
	/// 特急券、定期券等の情報を含む。
	/// </summary>
	[Serializable]
	public class TicketFace : IEquatable<TicketFace>
	{
		// MARK: - プロパティ

		/// <summary>
		/// 券種
		/// </summary>
		public TicketType TicketType { get; set; }

		/// <summary>
		/// 券面表示
		/// </summary>
		public string TicketDisplay { get; set; }

		/// <summary>
		/// 有効期限末
		/// </summary>
		public string ExpirationEnd { get; set; }

		/// <summary>
		/// 券面表示2
		/// </summary>
		public string TicketDisplay2 { get; set; }


		// MARK: - 等価・重複比較

		/// <summary>
		/// 等価性比較。
		/// </summary>
		/// <param name="obj">比較対象</param>
		/// <returns>等価ならtrue</returns>
		public override bool Equals(object obj)
		{
			// A non-null object of another type becomes null here, so the typed overload returns
			// false.
			return Equals(obj as TicketFace);
		}

		/// <summary>
		/// 等価性比較。
		/// </summary>
		/// <param name="other">比較対象</param>
		/// <returns>等価ならtrue</returns>
		public bool Equals(TicketFace other)
		{
			// TicketDisplay2 is left out, so faces differing only there count as equal.
			return other != null &&
					TicketType == other.TicketType &&
					TicketDisplay == other.TicketDisplay &&
					ExpirationEnd == other.ExpirationEnd;
		}

		public override int GetHashCode()
		{
			int hashCode = -1016229628;
			hashCode = hashCode * -1521134295 + TicketType.GetHashCode();
			// The hash uses the same three fields as Equals, so equal faces share a code; null
			// strings hash without throwing.
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TicketDisplay);
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ExpirationEnd);
			return hashCode;
		}

		public string TicketTitle()
		{
			// Unknown and any unlisted value both yield an empty title.
			switch (TicketType)
			{
				case TicketType.Unknown:
					return "";
				case TicketType.Green:
					return "Suica\nグリーン券";
				case TicketType.Teiki:
					return "定期券";
				case TicketType.EventTicket:
					return "おトクな\nきっぷ";
				default:
					return "";
			}
		}
	}
}
