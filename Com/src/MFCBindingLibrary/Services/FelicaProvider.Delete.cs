/*
 * Exposes card operations as cold observables built with Observable.FromAsync, so the work for
 * each starts only when a subscriber arrives and runs again for each new subscriber. Most
 * operations hand their inner observable, with a method-name constant, to OnlineOperation or
 * Activate; DeleteCard and SelectCard return theirs directly. Issuing cards and updating balance
 * or green sale info need MfiUtil to be a WalletJsonMFIUtil; with any other implementation they
 * log a message and fail with NotSupportedException. DeleteCard finds its card in a card list and
 * delegates the delete to that card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCBindingLibrary.Services.Mock;

namespace MFCBindingLibrary.Services
{
    /// <summary>
	/// FelicaProvider
    /// </summary>
    public partial class FelicaProvider : IFelicaProvider
    {
		///------------------------
		/// Public Method
		///------------------------
		#region DeleteCard method

		/// <summary>
		/// DeleteCard method
		/// </summary>
		/// <param name="cid">ID of the card to delete</param>
		/// <param name="linkageData">linkage data passed to the delete</param>
		public IObservable<Unit> DeleteCard(string cid,
										string linkageData)
		{
			// The lookup and the delete happen per subscription, not when DeleteCard is called, so
			// a card added after the call can still be found.
			return Observable.FromAsync(async () =>
			{
				ICard card = null;
				// string.Compare returning 0 means the IDs are equal; the comparison is
				// case-sensitive, so "a1" does not match "A1".
				var cards = await GetCardListCacheAsync(true);
				card = cards.FirstOrDefault(c => string.Compare(c.CardInfo.Cid, cid) == 0);

				if (card == null)
				{
					// A second fetch, with false, is made only when the first list holds no match,
					// so a missing card costs two fetches.
					cards = await GetCardListCacheAsync(false);
					card = cards.FirstOrDefault(c => string.Compare(c.CardInfo.Cid, cid) == 0);
				}

				if (card == null)
				{
	                // The message is logged before throwing, and subscribers receive the
	                // MfiCardNotFoundException through OnError.
	                var message = $"CardDelete - card not found. (cid:{cid})";
	                OutputLog(message);
	                throw new MfiCardNotFoundException(cid, message);
				}

				// The card's Unit result becomes the single value emitted before completion.
				return await card.Delete(linkageData);
			});
		}

		#endregion  DeleteCard method

        #region DeleteUnsupportMfiService1CardCache method

        /// <summary>
        /// DeleteUnsupportMfiService1CardCache method
        /// </summary>
        /// <param name="linkageData">linkage data passed to the delete</param>
        public IObservable<Unit> DeleteUnsupportMfiService1CardCache(string linkageData)
        {
            return Observable.FromAsync(async () =>
            {
                // The delete is wrapped in its own observable so Activate receives it together
                // with its method constant; the outer observable completes once Activate's task
                // finishes.
                await Activate(Observable.FromAsync(async () =>
                            {
                                await MfiUtil.DeleteUnsupportMfiService1Card(linkageData);
                            }),
                            METHOD_MFI_DELETEUNSUPPORTMFISERVICE1CARD);
            });
        }

        #endregion  DeleteUnsupportMfiService1CardCache method

		#region GetLocalPartialCardInfoList method

		/// <summary>
		/// GetLocalPartialCardInfoList method
		/// </summary>
		/// <param name="serviceId">service ID</param>
		/// <returns>Local card list</returns>
		public IObservable<List<ILocalPartialCardInfo>> GetLocalPartialCardInfoList(string serviceId)
		{
			return OnlineOperation(Observable.FromAsync(async () =>
			{
	            // The list is logged and then returned unchanged.
	            var partialCards = await MfiUtil.GetLocalPartialCardInfoList(serviceId);
				OutputLocalPartialCardInfoListLog(partialCards);
				return partialCards;
			}), METHOD_MFI_GETLOCALPARTIALCARDINFOLIST);
		}

		#endregion GetLocalPartialCardInfoList method

		#region IssueNewCard method

		/// <summary>
		/// IssueNewCard method
		/// </summary>
		/// <param name="idm">IDm</param>
		/// <param name="cid">card ID</param>
		/// <param name="amount">initial balance</param>
		/// <returns>An ICard object for a card to be issued.</returns>
		public IObservable<ICard> IssueNewCard(string idm, string cid, int amount)
		{
			return OnlineOperation(Observable.FromAsync(async () =>
			{
				// A null MfiUtil fails this type pattern, so it reaches the NotSupportedException
				// branch the same way as any other implementation.
				if (MfiUtil is WalletJsonMFIUtil walletJsonMfiUtil)
				{
					return await walletJsonMfiUtil.IssueNewCard(idm, cid, amount);
				}
				else
				{
					var message = "IssueNewCard - Operation not supported.";
					OutputLog(message);
					throw new NotSupportedException(message);
				}
			}), METHOD_DMYMFI_ISSUENEWCARD);
		}

		#endregion  IssueNewCard method

        #region UpdateBalance method

		/// <summary>
		/// UpdateBalance method
		/// </summary>
		/// <param name="cid">card ID</param>
		/// <param name="amount">new balance</param>
		public IObservable<Unit> UpdateBalance(string cid, int amount)
		{
			return OnlineOperation(Observable.FromAsync(async () =>
			{
				if (MfiUtil is WalletJsonMFIUtil walletJsonMfiUtil)
				{
	                // Same rule as IssueNewCard: only a WalletJsonMFIUtil can update the balance.
	                return await walletJsonMfiUtil.UpdateBalance(cid, amount);
				}
				else
				{
	                var message = "UpdateBalance - Operation not supported.";
	                OutputLog(message);
	                throw new NotSupportedException(message);

				}
			}), METHOD_DMYMFI_UPDATEBALANCE);
		}

		#endregion  UpdateBalance method

		#region UpdateGreenSaleInfo method

		/// <summary>
		/// UpdateGreenSaleInfo method
		/// </summary>
		/// <param name="cid">card ID</param>
		/// <param name="greenSaleInfo">green sale information</param>
		public IObservable<Unit> UpdateGreenSaleInfo(string cid, string greenSaleInfo)
		{
			return OnlineOperation(Observable.FromAsync(async () =>
			{
				if (MfiUtil is WalletJsonMFIUtil walletJsonMfiUtil)
				{
	                // Same rule as IssueNewCard: only a WalletJsonMFIUtil can update green sale
	                // info.
	                return await walletJsonMfiUtil.UpdateGreenSaleInfo(cid, greenSaleInfo);
				}
				else
				{
	                var message = "UpdateGreenSaleInfo - Operation not supported.";
	                OutputLog(message);
	                throw new NotSupportedException(message);
				}
			}), METHOD_DMYMFI_UPDATEGREENSALEINFO);
		}

		#endregion  UpdateGreenSaleInfo method

		#region SelectCard method

		/// <summary>
		/// SelectCard method
		/// </summary>
		/// <param name="cid">card ID</param>
		public IObservable<Unit> SelectCard(string cid)
		{
			return Observable.FromAsync(async () =>
			{
				var result = Unit.Default;
				// When SeInfo is null, SeType evaluates to null and the comparison is non-zero, so
				// the call goes to the Select(3) overload instead of selecting by cid.
				if (string.Compare(SeInfo?.SeType, "10") == 0)
				{
					result = await MfiUtil.Select(cid);
				}
				else
				{
					result = await MfiUtil.Select(3);
				}
				// The result is already known, so awaiting Task.FromResult returns it at once.
				return await Task.FromResult(result);
			});
		}

		#endregion SelectCard method
    }
}
