using System;
using System.Reactive;

namespace MFCCommonLibrary.Interfaces
{
    /// <summary>
    /// A card held by the card service, with the operations that take server linkage data.
    /// </summary>
    public interface ICard
    {
        ICardInfo CardInfo { get; }

        IObservable<Unit> Access(string linkageData);

        IObservable<Unit> Delete(string linkageData);
    }
}
