/*
 * Turns the result code in a response header into a pass or fail answer, and raises a notification
 * for the UI on the subject that matches that code. Each dialog subject is hot, so a value sent
 * while nobody is subscribed is lost. Only the informational codes make IsValid wait: it pauses
 * until a listener completes ContinueObservable.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Interfaces;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.ResponseHandler
{
    public class ResponseHandlerService : IResponseHandlerService
    {
        /// <summary>
        /// Each read of this property builds a new Publish().RefCount() wrapper, so subscribers
        /// share one subscription only if they use the same returned instance.
        /// </summary>
        public IObservable<ErrorDialogInfo> ShowDialogAndContinue => _showDialogAndContinue.AsObservable().Publish().RefCount();
        Subject<ErrorDialogInfo> _showDialogAndContinue = new Subject<ErrorDialogInfo>();

        public IObservable<ErrorDialogInfo> ShowErrorDialogObservable => _showErrorDialogSubject.AsObservable().Publish().RefCount();
        Subject<ErrorDialogInfo> _showErrorDialogSubject = new Subject<ErrorDialogInfo>();

        /// <summary>
        /// IsValid replaces this subject on every call, so a listener must read ContinueObservable
        /// after its dialog event fires, not cache it beforehand.
        /// </summary>
        Subject<Unit> _continueObservable;
        public Subject<Unit> ContinueObservable => _continueObservable;

        public IObservable<ErrorDialogInfo> RestartActivityObservable => _restartActivitySubject.AsObservable().Publish().RefCount();
        Subject<ErrorDialogInfo> _restartActivitySubject = new Subject<ErrorDialogInfo>();

        public IObservable<ErrorDialogInfo> ShowDialogAndRegisterNegaObservable => _showDialogAndRegisterNegaSubject.AsObservable().Publish().RefCount();
        Subject<ErrorDialogInfo> _showDialogAndRegisterNegaSubject = new Subject<ErrorDialogInfo>();

        public IObservable<ErrorDialogInfo> ShowDialogAndRecoveryObservable => _showDialogAndRecoverySubject.AsObservable().Publish().RefCount();
        Subject<ErrorDialogInfo> _showDialogAndRecoverySubject = new Subject<ErrorDialogInfo>();

        public IObservable<Unit> ShowOutOfServiceDialogObservable => _showOutOfServiceDialogSubject;
        Subject<Unit> _showOutOfServiceDialogSubject = new Subject<Unit>();

        public IObservable<ErrorDialogInfo> ShowWarningDialogObservable => _showWaringDialogSubject.AsObservable().Publish().RefCount();
        Subject<ErrorDialogInfo> _showWaringDialogSubject = new Subject<ErrorDialogInfo>();

        public async Task<bool> IsValid(CommonResponseHeader header)
        {
            _continueObservable = new Subject<Unit>();

            switch (header.ResultCode)
            {
                case "1100":
                case "1200":
                case "1300":
                    _showDialogAndContinue.OnNext(new ErrorDialogInfo
                    {
                        Title = "ご案内",
                        Message = header.Message
                    });

                    // Awaiting a Subject finishes only on OnCompleted and yields the last value,
                    // so the listener must call OnNext and then OnCompleted; completing with no
                    // value makes this await throw InvalidOperationException.
                    await _continueObservable; // 継続
                    return true;
                // These warning codes, and every failing code below, notify once and return false
                // at once without waiting for the user.
                case "2100":
                case "2200":
                case "2300":
                    _showWaringDialogSubject.OnNext(new ErrorDialogInfo
                    {
                        Title = "注意事項",
                        Message = header.Message
                    });
                    return false;

                case "3100":
                case "3101":
                case "3200":
                case "3201":
                case "3300":
                case "3301":
                    _showErrorDialogSubject.OnNext(new ErrorDialogInfo
                    {
                        Title = "エラー",
                        Message = header.Message
                    });
                    return false;

                case "4100":
                case "4200":
                case "4300":
                    _restartActivitySubject.OnNext(new ErrorDialogInfo
                    {
                        Title = "エラー",
                        Message = header.Message
                    });
                    return false;

                // These codes and 9203/9303 below share a title but go to different subjects, so
                // the UI can choose a different follow-up for each.
                case "9202":
                case "9302":
                    _showDialogAndRecoverySubject.OnNext(new ErrorDialogInfo
                    {
                        Title = "未了復旧処理を行います",
                        Message = header.Message
                    });
                    return false;

                case "9203":
                case "9303":
                    _showDialogAndRegisterNegaSubject.OnNext(new ErrorDialogInfo
                    {
                        Title = "未了復旧処理を行います",
                        Message = header.Message
                    });
                    return false;

                // The out-of-service notification carries Unit only, so the header's message is
                // not passed on.
                case "9204":
                    _showOutOfServiceDialogSubject.OnNext(Unit.Default);
                    return false;

                // Success returns true without raising any notification.
                case "0000":
                    return true;
            }

            // Any result code not listed above, including a null ResultCode, ends up here and
            // fails with no dialog raised.
            return false;
        }
    }
}
