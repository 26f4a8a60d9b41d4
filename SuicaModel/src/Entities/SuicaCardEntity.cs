/*
 * Holds a Suica card's name, number, commuter-pass flag and an optional expiry date.
 */
using System;

namespace Suica.Model.Entities
{
    public class SuicaCardEntity : ISuicaCardEntity
    {
        public string SuicaName { get; set; }

        public int SuicaNumber { get; set; }

        public bool IsCommuterPass { get; set; }

        public DateTime? ExpiringDate { get; set; }
    }
}
