/*
 * Contract for stored-fare history: a readable list of history entries plus an async fetch keyed
 * by a card's IDm and CID.
 */
using MobileSuicaNGAPI.API.NAIQIR;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Suica.StoredFareHistory
{
    public interface IStoredFareHistoryService
    {
        public List<GetSuicaSfHistoryResponse.SfHistoryInfo> StoredFareHistoryList { get; }

        public Task<GetSuicaSfHistoryResponse> ProcessStoredFareHistory(
            string currentIdm,
            string currentCid);
    }
}
