/*
 * Describes one searchable station: several name forms, aliases, area and company codes, a
 * validity flag with a start and end date, and green-ticket attributes.
 */
using Realms;
using System;
using System.Collections.Generic;

namespace Suica.Model.SearchStation
{
    /// <summary>
    /// Extending IComparable lets result lists be sorted by the entity's own ordering.
    /// </summary>
    public interface ISearchStationEntity: IComparable<ISearchStationEntity>
    {
        string DisplayName { get; set; }
        string ResultName { get; set; }
        string RealName { get; set; }
        string SenkuName { get; set; }
        string KanaName { get; set; }
        /// <summary>
        /// A get-only list: callers can change its contents but cannot replace it.
        /// </summary>
        IList<string> Alias { get; }
        int SuicaAreaCD { get; set; }
        string Key { get; set; }
        bool ValidFlg { get; set; }
        DateTimeOffset StartDate { get; set; }
        DateTimeOffset EndDate { get; set; }

        string KaisyaCD { get; set; }
        /// <summary>
        /// These two flags are strings, unlike the bool flags elsewhere in this interface.
        /// </summary>
        string ShinkansenEkiFLG { get; set; }
        string GreenTeisyaEkiFLG { get; set; }
        bool CanPurchaseGreenTicket { get; set; }
        int TasyaKaisyaCD { get; set; }
        /// <summary>
        /// A method rather than a property, returning a list of IGreen entries.
        /// </summary>
        IList<IGreen> GetGreen();
    }
}
