using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Interfaces;
using System;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.ResponseHandler
{
    /// <summary>
    /// Turns the result code of a web API response into the dialog the screen shows, and tells
    /// whether processing goes on.
    /// </summary>
    public interface IResponseHandlerService
    {
        IObservable<ErrorDialogInfo> ShowDialogAndContinue { get; }

        IObservable<ErrorDialogInfo> ShowErrorDialogObservable { get; }

        /// <summary>
        /// The screen signals here when the user closes a notice dialog, so IsValid goes on.
        /// </summary>
        Subject<Unit> ContinueObservable { get; }

        IObservable<ErrorDialogInfo> RestartActivityObservable { get; }

        IObservable<ErrorDialogInfo> ShowDialogAndRegisterNegaObservable { get; }

        IObservable<ErrorDialogInfo> ShowDialogAndRecoveryObservable { get; }

        IObservable<Unit> ShowOutOfServiceDialogObservable { get; }

        IObservable<ErrorDialogInfo> ShowWarningDialogObservable { get; }

        /// <summary>
        /// True when processing goes on after this response header.
        /// </summary>
        Task<bool> IsValid(CommonResponseHeader header);
    }
}
