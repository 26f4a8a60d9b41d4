/*
 * Fetches the stored-fare history for one card. It reads the card's raw history entries through
 * the FeliCa provider, then sends them with the card's IDm and Cid to the NAIQIR01 web API. It
 * keeps the returned entries, sorted by Order, in StoredFareHistoryList. The caller always gets
 * the server response back, but the kept list is replaced only on success with a non-empty
 * matching card and otherwise keeps its previous contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAIQIR;
using MobileSuicaNGAPI.Client;
using Suica.Model.ApplicationStates;

namespace Suica.StoredFareHistory
{
  public class StoredFareHistoryService : IStoredFareHistoryService
  {
    private IAppStateService _appStateService;
    private IFelicaProvider _felicaProvider;
    private IWebAPI _webApi;

    public List<GetSuicaSfHistoryResponse.SfHistoryInfo> StoredFareHistoryList => _storedFareHistoryList;
    private List<GetSuicaSfHistoryResponse.SfHistoryInfo> _storedFareHistoryList = new List<GetSuicaSfHistoryResponse.SfHistoryInfo>();

    public StoredFareHistoryService(
        IAppStateService appStateService,
        IFelicaProvider felicaProvider,
        IWebAPI webApi)
    {
      _appStateService = appStateService;
      _felicaProvider = felicaProvider;
      _webApi = webApi;
    }

    public async Task<GetSuicaSfHistoryResponse> ProcessStoredFareHistory(string currentIdm, string currentCid)
    {

      var historyDataList = await _felicaProvider.GetCardHistories(new List<string> { currentCid }, false).GetAwaiter();
      // Only the first result's entries are used; a null at any step leaves the array null and
      // triggers the fallback below.
      var historyDataArray = historyDataList.FirstOrDefault()?.HistoryDataList?.ToArray();
      // 履歴がなかった時に「0」を20行送らねばならないというルールがFelicaLibにあったので対応
      if (historyDataArray == null || !historyDataArray.Any())
      {
        historyDataArray = new string[20];
        for (int i = 0; i < 20; i++)
        {
          historyDataArray[i] = "0";
        }
      }
      var request = PrepareRequest(currentIdm, currentCid, historyDataArray);
      var response = await _webApi.GetSuicaSfHistoryAsync(request);
      // A null response or header also fails this check, so the method then returns null or the
      // unsuccessful response unchanged.
      if (!"0000".Equals(response?.Header?.ResultCode))
      {
        return response;
      }

      // The card must match on both IDm and Cid; other cards in the response are ignored.
      var storedFareList = response.CardList.FirstOrDefault(c => c.IDm == currentIdm && c.Cid == currentCid)?.SfHistoryInfoList;

      if (storedFareList == null || !storedFareList.Any())
      {
        return response;
      }
    

      _storedFareHistoryList = new List<GetSuicaSfHistoryResponse.SfHistoryInfo>(
        storedFareList?.OrderBy(s => s.Order)
      );
      return response; 
    }

    private static GetSuicaSfHistoryRequest PrepareRequest(string currentIdm, string currentCid, string[] historyDataArray){
      // The nested initializer sets properties on the Header object the request already holds; it
      // does not assign a new one.
      var request = new GetSuicaSfHistoryRequest
      {
        Header =
        {
          ApiID = "NAIQIR01",
          BusinessType = "00"
        }
      };
      request.AddCard(currentIdm, currentCid, historyDataArray);
      return request;
    }
    
  }
}
