/*
 * Links API response checking to a UI popup. A caller registers a popup action with
 * SetShowPopupAction. When a response header's result code starts with "1", IfErrorAsync sends the
 * header message to that action and waits for NotifyPopupClosed before returning false. Other
 * headers are judged by WebApiUtil.Succeeded.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Util;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive;
using System.Reactive.Threading.Tasks;

namespace Suica.Model.Utils;

public class WebAPIHelper : IWebAPIHelper
{
    public class NoticeMessageArgs
    {
        public string Message { get; }

        public NoticeMessageArgs(string message)
        {
            Message = message;
        }
    }

    private Subject<NoticeMessageArgs> _showPopupSubject = new Subject<NoticeMessageArgs>();
    private Subject<Unit> _popupClosedSubject = new Subject<Unit>();
    /// <summary>
    /// Holds the current popup action's subscription. It is null until SetShowPopupAction is first
    /// called, and IfErrorAsync uses it to decide whether a popup can be shown.
    /// </summary>
    private IDisposable _showPopupDisposable;

    public async Task ThrowIfErrorAsync(CommonResponseHeader header)
    {
        await WebApiUtil.ThrowIfErrorAsync(header, IfErrorAsync);
    }

    public void SetShowPopupAction(Action<string> showPopupAction)
    {
        // Disposing the old subscription leaves only the latest action receiving messages.
        _showPopupDisposable?.Dispose();
        _showPopupDisposable =
            _showPopupSubject.Subscribe(args =>
            {
                showPopupAction(args.Message);
            });
    }

    public void NotifyPopupClosed()
    {
        _popupClosedSubject.OnNext(Unit.Default);
    }

    /// <summary>
    /// Returns true when the header counts as an error. A null header is treated as result code ""
    /// and falls through to WebApiUtil.Succeeded. With no popup action set, a "1" code returns
    /// false at once and shows nothing.
    /// </summary>
    private async Task<bool> IfErrorAsync(CommonResponseHeader header)
    {
        if ((header?.ResultCode ?? "").StartsWith("1"))
        {
            if (_showPopupDisposable == null)
            {
                return false;
            }
            // The close subject does not replay, so the subscription is made before the popup is
            // shown. That catches a call made synchronously inside the popup action.
            var closedTask = Observable.Create<Unit>(observer =>
            {
                return _popupClosedSubject.Subscribe(result =>
                {
                    observer.OnNext(result);
                    // Completing after the first close lets ToTask finish, so each wait ends on a
                    // single close.
                    observer.OnCompleted();
                });
            }).ToTask();
            _showPopupSubject.OnNext(new NoticeMessageArgs(header?.Message));
            await closedTask;
            return false;
        }
        return !WebApiUtil.Succeeded(header);
    }
}
