/*
 * Copies the history service's entries into display rows once, in the constructor, and exposes
 * them as a read-only list. Missing data is filled with defaults rather than dropped, so every
 * entry gives exactly one row, in the service's order.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.MemberStoreService;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using Suica.StoredFareHistory;
using Suica.ViewModel.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reactive.Disposables;

namespace Suica.ViewModel
{
    /// <summary>
    /// Turns the service's usage history into read-only display rows, built once at construction.
    /// </summary>
    public class StoredFareHistoryViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Read only in the constructor, so a later change to the service's list does not update
        /// the rows.
        /// </summary>
        private readonly IStoredFareHistoryService _storedFareHistoryService;

        public ReadOnlyCollection<StoredFareHistoryEntity> StoredFareHistoryDisplayList { get; }

        public StoredFareHistoryViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IStoredFareHistoryService storedFareHistoryService) : base(backgroundTaskService, appStateService)
        {
            _storedFareHistoryService = storedFareHistoryService;

            var tempList = new List<StoredFareHistoryEntity>();
            // A null or empty history gives an empty list rather than null.
            if (_storedFareHistoryService.StoredFareHistoryList?.Any() ?? false)
            {
                foreach (var item in _storedFareHistoryService.StoredFareHistoryList)
                {
                    // Each row is filled field by field with fallbacks. An entry with no Record
                    // gets null in every record field and "" as its display time. A null Valid
                    // becomes false and a null Message becomes "". A record whose Date has no
                    // value also shows "" instead of a formatted time.
                    tempList.Add(new StoredFareHistoryEntity
                    {
                        Date = item.Record?.Date,
                        DisplayUsageDateTime = item.Record?.Date.HasValue != true ? "" : item.Record.Date.Value.DateTimeToStoredFareHistoryDisplay(),
                        Valid = item.Valid ?? false,
                        Type1 = item.Record?.Type1,
                        Type2 = item.Record?.Type2,
                        Place1 = item.Record?.Place1,
                        Place2 = item.Record?.Place2,
                        Balance = item.Record?.Balance,
                        Amount = item.Record?.Amount,
                        Message = item.Message ?? "",
                    });
                }
            }
            // Wrapped read-only so the view cannot change the rows after they are built.
            StoredFareHistoryDisplayList = new ReadOnlyCollection<StoredFareHistoryEntity>(tempList);
        }
    }
}
