/*
 * A station search record is defined here that is stored in Realm and filled from JSON, along with
 * plain in-memory copies of it and of its Green entries. SearchStationEntityStandAlone takes any
 * ISearchStationEntity and copies each value into its own properties. It turns the alias and Green
 * lists into new arrays, so the copy holds no Realm lists or Green objects. Both station classes
 * pass ordering to SearchStationEntityExtension.CompareTo, so stored records and copies sort by
 * the same rule.
 */
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Suica.Model.SearchStation
{
    [JsonObject]
    [Preserve(AllMembers = true)]
    public class SearchStationEntity : RealmObject, ISearchStationEntity, IComparable<ISearchStationEntity>
    {
        [JsonProperty(PropertyName = "display")]
        public string? DisplayName { get; set; }

        [JsonProperty(PropertyName = "resultName")]
        public string? ResultName { get; set; }

        [JsonProperty(PropertyName = "realName")]
        [Indexed]
        public string? RealName { get; set; }

        [JsonProperty(PropertyName = "senkuName")]
        public string? SenkuName { get; set; }

        [JsonProperty(PropertyName = "kana")]
        [Indexed]
        public string KanaName { get; set; }

        /// <summary>
        /// Realm list properties are getter-only and Realm supplies the list itself, so there is no
        /// setter or initial value; `= null!` only silences the nullable warning.
        /// </summary>
        [JsonProperty(PropertyName = "alias")]
        public IList<string> Alias { get; } = null!;

        [JsonProperty(PropertyName = "suicaAreaCD")]
        public int SuicaAreaCD { get; set; }

        [JsonProperty(PropertyName = "key")]
        public string Key { get; set; }

        [JsonProperty(PropertyName = "validFlg")]
        public bool ValidFlg { get; set; }

        [JsonProperty(PropertyName = "startDate")]
        public DateTimeOffset StartDate { get; set; }

        [JsonProperty(PropertyName = "endDate")]
        public DateTimeOffset EndDate { get; set; }

        [JsonProperty(PropertyName = "kaisyaCD")]
        public string KaisyaCD { get; set; }

        [JsonProperty(PropertyName = "sinkansenEkiFLG")]
        public string? ShinkansenEkiFLG { get; set; }

        [JsonProperty(PropertyName = "greenTeisyaEkiFLG")]
        public string? GreenTeisyaEkiFLG { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft.Json reads and writes it under its property
        /// name.
        /// </summary>
        public bool CanPurchaseGreenTicket { get; set; }

        [JsonProperty(PropertyName = "tasyaKaisyaCD")]
        public int TasyaKaisyaCD { get; set; }

        /// <summary>
        /// MapTo fixes the persisted Realm property name as "Green", while JSON uses the key
        /// "green".
        /// </summary>
        [JsonProperty(PropertyName = "green")]
        [MapTo("Green")]
        public IList<Green> Green { get; } = null!;

        public int CompareTo(ISearchStationEntity? other)
            => SearchStationEntityExtension.CompareTo(this, other);

        /// <summary>
        /// Casts each stored Green to IGreen and copies the results into a new List, so adding or
        /// removing items changes only that list.
        /// </summary>
        public IList<IGreen> GetGreen()
            => Green.Cast<IGreen>().ToList();
    }

    /// <summary>
    /// A detached copy of a station record that has no Realm base class.
    /// </summary>
    public class SearchStationEntityStandAlone : ISearchStationEntity, IComparable<ISearchStationEntity>
    {
        public SearchStationEntityStandAlone(ISearchStationEntity entity)
        {
            this.DisplayName = entity.DisplayName;
            this.ResultName = entity.ResultName;
            this.RealName = entity.RealName;
            this.SenkuName = entity.SenkuName;
            this.KanaName = entity.KanaName;
            // ToArray gives the copy its own alias array; because it is an array, Add or Remove on
            // this IList throws NotSupportedException.
            this.Alias = entity.Alias.ToArray();
            this.SuicaAreaCD = entity.SuicaAreaCD;
            this.Key = entity.Key;
            this.ValidFlg = entity.ValidFlg;
            this.StartDate = entity.StartDate;
            this.EndDate = entity.EndDate;
            this.KaisyaCD = entity.KaisyaCD;
            this.ShinkansenEkiFLG = entity.ShinkansenEkiFLG;
            this.GreenTeisyaEkiFLG = entity.GreenTeisyaEkiFLG;
            this.CanPurchaseGreenTicket = entity.CanPurchaseGreenTicket;
            this.TasyaKaisyaCD = entity.TasyaKaisyaCD;
            // Each Green entry is rebuilt as a new GreenStandAlone with its three values copied,
            // so the copy holds none of the source's Green objects.
            this.Green = entity.GetGreen().Select(g => new GreenStandAlone()
            {
                Key = g.Key,
                TicketFlg = g.TicketFlg,
                PassFlg = g.PassFlg
            }).ToArray();
        }

        [JsonProperty(PropertyName = "display")]
        public string? DisplayName { get; set; }

        [JsonProperty(PropertyName = "resultName")]
        public string? ResultName { get; set; }

        [JsonProperty(PropertyName = "realName")]
        public string? RealName { get; set; }

        [JsonProperty(PropertyName = "senkuName")]
        public string? SenkuName { get; set; }

        [JsonProperty(PropertyName = "kana")]
        public string? KanaName { get; set; }

        /// <summary>
        /// The private setter means only the constructor assigns the alias list.
        /// </summary>
        [JsonProperty(PropertyName = "alias")]
        public IList<string>? Alias { get; private set; }

        [JsonProperty(PropertyName = "suicaAreaCD")]
        public int SuicaAreaCD { get; set; }

        [JsonProperty(PropertyName = "key")]
        public string? Key { get; set; }

        [JsonProperty(PropertyName = "validFlg")]
        public bool ValidFlg { get; set; }

        [JsonProperty(PropertyName = "startDate")]
        public DateTimeOffset StartDate { get; set; }

        [JsonProperty(PropertyName = "endDate")]
        public DateTimeOffset EndDate { get; set; }

        [JsonProperty(PropertyName = "kaisyaCD")]
        public string KaisyaCD { get; set; }

        [JsonProperty(PropertyName = "sinkansenEkiFLG")]
        public string? ShinkansenEkiFLG { get; set; }

        [JsonProperty(PropertyName = "greenTeisyaEkiFLG")]
        public string? GreenTeisyaEkiFLG { get; set; }

        public bool CanPurchaseGreenTicket { get; set; }

        [JsonProperty(PropertyName = "tasyaKaisyaCD")]
        public int TasyaKaisyaCD { get; set; }

        [JsonProperty(PropertyName = "green")]
        [MapTo("Green")]
        public IList<GreenStandAlone> Green { get; private set; } = null!;

        /// <summary>
        /// Uses the same comparison as SearchStationEntity, so stored records and copies can be
        /// sorted together.
        /// </summary>
        public int CompareTo(ISearchStationEntity? other)
            => SearchStationEntityExtension.CompareTo(this, other);

        /// <summary>
        /// Returns a new fixed-size array cast to IGreen, so callers cannot grow or shrink it.
        /// </summary>
        public IList<IGreen> GetGreen()
            => Green.Cast<IGreen>().ToArray();
    }

    /// <summary>
    /// A plain IGreen that uses the same JSON keys as Green but has no Realm base class.
    /// </summary>
    public class GreenStandAlone: IGreen
    {
        [JsonProperty(PropertyName = "key")]
        public string? Key { get; set; }

        [JsonProperty(PropertyName = "ticketFlg")]
        public bool TicketFlg { get; set; }

        [JsonProperty(PropertyName = "passFlg")]
        public bool PassFlg { get; set; }
    }

}
