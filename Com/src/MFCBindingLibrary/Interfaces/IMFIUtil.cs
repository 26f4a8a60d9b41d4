using System;
using System.Collections.Generic;
using System.Reactive;
using Android.Content;
using MFCCommonLibrary.Interfaces;

namespace MFCBindingLibrary.Interfaces
{
    /// <summary>
    /// Reactive wrapper over the chip and card service operations; each call emits its result
    /// through an observable.
    /// </summary>
    public interface IMFIUtil
    {
        // - felica isFelicaSupported() 
        IObservable<bool> IsFelicaSupported();

        // - felica getVersion
        IObservable<string> GetMFCVersion(Context context);

        /// <summary>
        /// Takes a Context like the MFC version call, since both read installed component versions.
        /// </summary>
        IObservable<string> GetMfiClientVersion(Context context);

        // - mfc connect  
        IObservable<Unit> Connect(Context context);

        // - mfc disconnect 
        IObservable<Unit> Disconnect(Context context);

        // - mfc activate 
        IObservable<Unit> Activate();

        //- mfc inactivate 
        IObservable<Unit> Inactivate();

        // - felica open 
        IObservable<Unit> Open();

        // - felica close 
        IObservable<Unit> Close();

        // - felica select by systemcode 
        IObservable<Unit> Select(int systemCode);

        // - felica select by cid 
        IObservable<Unit> Select(string cid);

        // - felica getIDm 
        IObservable<string> GetSelectedIDm();

        // - felica getICCode 
        IObservable<string> GetSelectedICCode();

        // - felica readCyclicData 
        IObservable<byte[]> ReadCyclicData(int serviceCode, int blockNo);

        // - felica readRandomData 
        IObservable<byte[]> ReadRandomData(int serviceCode, int blockNo);

        /// <summary>
        /// Emits an int identifying the service on the selected chip.
        /// </summary>
        IObservable<int> IdentifyService();

        // - mfc getCurrentAccountHash 
        IObservable<string> GetCurrentAccountHash();

        // - mfc getSeInformation 
        IObservable<ISeInfo> GetSeInformation();

        // - mfc provisionServerOperation 
        IObservable<Unit> ProvisionServerOperation();

        // - mfc silentStart 
        IObservable<Unit> SilentStart(int code, Func<Intent, IObservable<int>> startActivity);

        // - mfc stop 
        IObservable<Unit> Stop(bool autoMfiServerLogout);

        // - Mfi issueMifareCard 
        IObservable<ICard> IssueCard(string linkageData, string otp);

        /// <summary>
        /// Returns the cards as a managed List built from the card list callback's array.
        /// </summary>
        IObservable<List<ICard>> GetCardList();

        /// <summary>
        /// Results are filtered by the given service id.
        /// </summary>
        IObservable<List<ICardInfoWithSpStatus>> GetCardInfoListWithSpStatus(string serviceId);

        IObservable<List<ILocalPartialCardInfo>> GetLocalPartialCardInfoList(string serviceId);

        /// <summary>
        /// Takes linkage data and emits whether the delete succeeded.
        /// </summary>
        IObservable<bool> DeleteUnsupportMfiService1Card(string linkageData);
    }
}
