using System;
using System.Collections.Generic;
using System.Reactive;
using MFCCommonLibrary.Models;

namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// Access to the FeliCa chip and the card service behind it. Each call emits one result and
    /// completes, or ends with an Mfi exception.
    /// </summary>
    public interface IFelicaProvider
    {
        IObservable<FelicaVersionCheckResult> CheckFelicaVersion(string mfiLowestVersion);

        IObservable<ISeInfo> GetSeInfo();

        IObservable<eIdentifyServiceResult> IdentifyService();

        IObservable<string> GetIDmIgnoreTimeoutException();

        IObservable<List<CardProperty>> GetCardProperties(List<string> cidList, bool useCache = false);

        IObservable<List<CardHistory>> GetCardHistories(List<string> cidList, bool useCache = false);

        IObservable<ICard> IssueNewCard(string linkageData, string otp);

        IObservable<List<ICard>> GetCardList(bool useCache);

        IObservable<List<ICard>> GetAllCardList(bool useCache);

        IObservable<Unit> CardAccess(string cid, string linkageData);

        IObservable<Unit> CardDelete(string cid, string linkageData);

        IObservable<Unit> DeleteUnsupportMfiService1Card(string linkageData);

        IObservable<List<ILocalPartialCardInfo>> GetLocalPartialCardInfoList(string serviceId);

        IObservable<Unit> ProvisionServerOperation();
    }
}
