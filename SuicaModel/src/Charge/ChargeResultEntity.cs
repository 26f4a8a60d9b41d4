/*
 * Holds the outcome of a card charge (card identifiers, balances before and after, the selected
 * charge type and the last charge amount) as a JSON-serializable value with value-based equality
 * and hashing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suica.Model.Charge
{
    /// <summary>
    /// OptIn serializes only the members marked with JsonProperty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ChargeResultEntity : IEquatable<ChargeResultEntity>
    {
        [JsonProperty]
        public string Cid { get; set; }

        [JsonProperty]
        public string IDm { get; set; }

        [JsonProperty]
        public int BeforeChargeAmount { get; set; }

        [JsonProperty]
        public int AfterChargeAmount { get; set; }

        [JsonProperty]
        public SelectableChargeType? LastSelectedChargeType { get; set; }

        [JsonProperty]
        public int LastChargeAmount { get; set; }

        /// <summary>
        /// Stores each argument as given, without validation.
        /// </summary>
        public ChargeResultEntity(string cid, string idm, int before, int after, SelectableChargeType? type, int lastChargeAmount)
        {
            this.Cid = cid;
            this.IDm = idm;
            this.BeforeChargeAmount = before;
            this.AfterChargeAmount = after;
            this.LastSelectedChargeType = type;
            this.LastChargeAmount = lastChargeAmount;
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for a non-ChargeResultEntity argument, so the result is
            // false.
            return this.Equals(obj as ChargeResultEntity);
        }

        public bool Equals(ChargeResultEntity other)
        {
            // Strings compare by value, and the nullable type compares equal when both are null.
            return other != null &&
                   this.Cid == other.Cid &&
                   this.IDm == other.IDm &&
                   this.BeforeChargeAmount == other.BeforeChargeAmount &&
                   this.AfterChargeAmount == other.AfterChargeAmount &&
                   this.LastSelectedChargeType == other.LastSelectedChargeType;
        }

        public override int GetHashCode()
        {
            // Wraps on overflow instead of throwing, even in a checked build.
            unchecked
            {
                var hashCode = -440179890;
                // The default comparer returns 0 for a null string, so a null Cid does not throw.
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Cid);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.IDm);
                hashCode = hashCode * -1521134295 + this.BeforeChargeAmount.GetHashCode();
                hashCode = hashCode * -1521134295 + this.AfterChargeAmount.GetHashCode();
                // A null charge type hashes to 0.
                hashCode = hashCode * -1521134295 + this.LastSelectedChargeType.GetHashCode();
                hashCode = hashCode * -1521134295 + this.LastChargeAmount.GetHashCode();
                return hashCode;
            }
        }
    }
}
