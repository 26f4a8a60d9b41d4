/*
 * Gives screens a base view model that turns background work, commands and exceptions into
 * observable signals a view subscribes to. These signals are navigation tags on a transition
 * stream, popup requests on a set of Unit subjects, and the background task service's indicator
 * stream. Commands built by CreateMSAsyncCommand and CreateMSCommand go through ExecuteBusyTask or
 * ExecuteBusyAction, which keep static names under one static lock, so one busy operation at a
 * time holds the running slot across all instances; a running one can be suspended so a dialog can
 * run, then resumed. Exceptions from those commands reach HandleException, which writes
 * suicaMessageString and then publishes one popup subject chosen by exception type and two flags.
 * HandleException goes through RegisterCallBack, so while IsActiveated is false the handling is
 * stored until ExecuteCallback runs it.
 */
using MobileSuicaNGAPI.Exceptions;
using MFCCommonLibrary.Exceptions;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Services.BackgroundTask;
using Suica.ViewModel.ADSC_10;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Net;
using Suica.ViewModel.Entities;

using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using MobileSuicaNGAPI.Interfaces;

namespace Suica.ViewModel
{
    /// <summary>
    /// Subclasses supply the services through the constructor and use the protected Transition
    /// methods, popup subjects and busy helpers; Dispose only clears _disposeBag.
    /// </summary>
    public abstract class SuicaBaseViewModel : ReactiveObject, IDisposable
    {
        protected const string BaseTag = "BaseViewModel";

        protected IBackgroundTaskService _backgroundTaskService;

        protected IAppStateService _appStateService;

        protected ILogger _logger;

        /// <summary>
        /// When true, WebApiErrorException and the sorry result codes "9204" and "9205" choose the
        /// critical, reboot or sorry popups instead of returning to the top screen; nothing in this
        /// class sets it, so it stays false unless a subclass assigns it.
        /// </summary>
        protected bool _flagResultCode3xxxToAppFinish;

        public ViewModelActivator Activator { get; set; }
    
        /// <summary>
        /// The IsLoginSubject property.
        /// </summary>
        protected IObservable<bool> IsLoginSubject {
            get {
                // AsObservable hides the subject so callers can only subscribe, and the
                // ReplaySubject(1) behind it hands each new subscriber the last value pushed by
                // CheckLoginState at once.
                return _isLoginSubject.AsObservable ();
            }
        }
        
        /// <summary>
        /// The isLoginSubject property.
        /// </summary>
        protected readonly ReplaySubject<bool> _isLoginSubject = new ReplaySubject<bool> (1);

        /// <summary>
        /// Commands made by CreateMSAsyncCommand and CreateMSCommand are added here, so Dispose
        /// disposes them along with anything else a subclass adds.
        /// </summary>
        protected CompositeDisposable _disposeBag = new CompositeDisposable();

        /// <summary>
        /// Each value pushed here cancels all tasks through the background task service; the
        /// subscription is set up in the constructor.
        /// </summary>
        private Subject<System.Reactive.Unit> _cancelAllBackgroundTasksSubject = new Subject<System.Reactive.Unit>();

        /// <summary>
        /// Replays its latest value to new subscribers, and awaitResume waits on it for a true
        /// value; it is separate from the IsActiveated property, which this class reads but never
        /// sets.
        /// </summary>
        public ReplaySubject<bool> IsActivatedSubject = new ReplaySubject<bool>(1);

        /// <summary>
        /// Chooses which of the two branches HandleException and HandleMfiException take; the
        /// linkage branch of HandleException sets it back to false after it has published its
        /// popup.
        /// </summary>
        protected bool _isProgressingWithLinkageData;


        /// <summary>
        /// These subjects carry no data: a view subscribes to the one for a popup style and, when
        /// it fires, reads suicaMessageString and, where used, suicaMessageExecute and
        /// suicaMessageStoreUrl.
        /// </summary>
        protected Subject<Unit> _showCmnPopup = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupToFragment = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupToTop = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupCritical = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupCriticalReboot = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupSorry = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupSorryToTop = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupAuth = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupTimeout = new Subject<Unit> ();

        protected Subject<Unit> _showCmnPopupGoStore = new Subject<Unit> ();

        /// <summary>
        /// The handlers in this class set it to null before publishing most popups and never assign
        /// a command to it.
        /// </summary>
        public ReactiveCommand<Unit, Unit> suicaMessageExecute;

        /// <summary>
        /// Written only in the MfiViewGoStoreException cases, before their popup subject fires;
        /// other popups leave an earlier value in place.
        /// </summary>
        public string suicaMessageStoreUrl;

        /// <summary>
        /// Fed by HandleError and read through ErrorStream; nothing in this class subscribes to it.
        /// </summary>
        private Subject<Exception> _errorStream = new Subject<Exception> ();

        public ReactiveUI.Interaction<string, Unit> LaunchGoogleCustomTabs { get; } = new ReactiveUI.Interaction<string, Unit> ();

        /// <summary>
        /// Carries navigation tags: a view model type name from Transition&lt;T&gt;, or the back
        /// key from GoBackImpl.
        /// </summary>
        protected readonly Subject<string> _transitionStream = new Subject<string> ();
        
        public Subject<string> ExternalAccessStream { get; } = new Subject<string> ();
        
        /// <summary>
        /// The logger is optional; OutputLog is the only member that uses it and logs nothing when
        /// it is null, while the rest of the class logs through the static Logger.
        /// </summary>
        public SuicaBaseViewModel (IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ILogger logger = null)
        {
            Activator = new ViewModelActivator ();
            _backgroundTaskService = backgroundTaskService;
            _appStateService = appStateService;
            _logger = logger;

            // These three commands call their methods directly, not through ExecuteBusyTask, so a
            // busy or suspended operation does not block them, and they are not added to
            // _disposeBag.
            GoMain = ReactiveCommand.CreateFromTask (GoMainImpl);
            Logout = ReactiveCommand.CreateFromTask (LogoutImpl);
            GoSplashCmd = ReactiveCommand.CreateFromTask (GoSplash);

            // Subject delivers OnNext synchronously, so a value pushed by the view through
            // CancelAllBackgroundTasksSubject cancels the service's tasks on the pushing thread
            // before OnNext returns.
            _cancelAllBackgroundTasksSubject.Subscribe (_ => {
                _backgroundTaskService.CancelAllTasks ();
            });
        }


        /// <summary>
        /// 遷移先管理
        /// </summary>
        public ReactiveCommand<Unit, Unit> GoMain { get; }

        public ReactiveCommand<Unit, Unit> Logout { get; }

        public ReactiveCommand<Unit, Unit> GoSplashCmd { get; }


        public IObservable<(bool IsRunning, TitleDescriptionPair Description)> IsBackgroundTaskRunningObservable
        {
            get {
                // Returned as is from the service, with no scheduling or filtering added here.
                return _backgroundTaskService.ShowIndicatorObservable;
            }
        }

        public Subject<System.Reactive.Unit> CancelAllBackgroundTasksSubject
        {
            get {
                // Exposed as the subject itself, not as an observable, so the view can push values
                // into it.
                return _cancelAllBackgroundTasksSubject;
            }
        }

        /// <summary>
        /// 実行中のバックグラウンドタスクをキャンセルする
        /// </summary>
        /// <param name="tokenSource">CancellationTokenSource</param>
        protected void CancelTask (CancellationTokenSource tokenSource)
        {
            // Hands the source itself, not a token, to the service, which does the cancelling.
            _backgroundTaskService.CancelTask (tokenSource);
        }

        /// <summary>
        /// バックグラウンドで実行するタスクをキックする
        /// </summary>
        /// <returns>The back ground task.</returns>
        /// <param name="action">キック対象のメソッド</param>
        public async Task ExecuteBackGroundTask (Func<CancellationToken, Task> action, string description = "")
        {
            // Task.Run starts the service call on a thread-pool thread, so the caller's context is
            // not held while the work starts; the fixed true and empty-string arguments and
            // description go to the service unchanged, and any service exception surfaces when the
            // returned task is awaited.
            await Task.Run(async () => 
            {
                 await _backgroundTaskService.ExecuteBackGroundTask (action, true, "", description);
            });
           
        }

        /// <summary>
        /// Same path as the overload above, with the service's result passed back out through both
        /// awaits.
        /// </summary>
        public async Task<T> ExecuteBackGroundTask<T>(Func<CancellationToken, Task<T>> action, string description = "")
        {
            return await Task.Run<T>(async () =>
            {
                return await _backgroundTaskService.ExecuteBackGroundTask<T>(action, true, "", description);
            });
        }

        #region 遷移先管理

        public void CheckLoginState()
        {
            // Publishes true only when both IsOnline and IsLogin are true; for example online but
            // not logged in gives false. IsLoginSubject changes only when a caller runs this
            // method.
            _isLoginSubject.OnNext (_appStateService.IsOnline && _appStateService.IsLogin);
        }

        /// <summary>
        /// Completes synchronously after the type name has been pushed onto the transition stream,
        /// which lets a task-based command wrap it.
        /// </summary>
        protected Task GoMainImpl()
        {
            //遷移先ViewModelで新たにスタックを生成するため引数にキーは使用しない
            Transition<SuicaMainParentViewModel>();
            return Task.CompletedTask;
        }

        /// <summary>
        /// SuicaマネジメントTOP画面遷移
        /// </summary>
        protected Task GoSuicaManagementTop()
        {
            //遷移先ViewModelで新たにスタックを生成するため引数にキーは使用しない
            Transition<SuicaManagementTopViewModel>();
            return Task.CompletedTask;
        }

        /// <summary>
        /// ログイン画面へ遷移する
        /// </summary>
        protected Task GoLogin()
        {
            //遷移先ViewModelで新たにスタックを生成するため引数にキーは使用しない
            Transition<LoginViewModel>();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 導入時設定画面へ遷移する
        /// </summary>
        protected Task GoSplash()
        {
            //遷移先ViewModelで新たにスタックを生成するため引数にキーは使用しない
            Transition<SplashViewModel> ();
            return Task.CompletedTask;
        }
      

        /// <summary>
        /// ログアウトを行う
        /// </summary>
        protected Task LogoutImpl ()
        {
            // The token is cleared before the transition tag is emitted, so subscribers reacting
            // to the splash tag run after the clear.
            _appStateService.ClearAccessToken ();

            //遷移先ViewModelで新たにスタックを生成するため引数にキーは使用しない
            Transition<SplashViewModel>();
            return Task.CompletedTask;
        }

        public void DisconnectFelicaService ()
        {
            _appStateService.DisconnectFelicaService ();
        }

        //戻る
        protected void GoBackImpl()
        {
            // Sends PopStackKeys.GoBackKey instead of a type name; Transition's parameter comment
            // calls such a tag a history key for going back.
            Transition (PopStackKeys.GoBackKey);
        }
        #endregion
        
        #region 破棄
        public void Dispose ()
        {
            // Clear disposes every item in the bag and empties it, and the bag stays usable; the
            // subjects and the constructor's cancel subscription are not in the bag and are not
            // disposed here.
            _disposeBag.Clear ();
        }
        #endregion

        /// <summary>
        /// フラグメントビューを取る場合はtrue,アクティビィティ
        /// </summary>
        public bool IsDialogFragment { get; set; }

        /// <summary>
        /// IsActiveated
        /// </summary>
        public bool IsActiveated { get; set; } = false;

        /// <summary>
        /// Action callback.
        /// </summary>
        public Action Callback { get; set; }

        /// <summary>
        /// The callback async.
        /// </summary>
        public Func<Task> CallbackAsync { get; set; } = null;

        /// <summary>
        /// Gets a value indicating whether this instance is callback.
        /// </summary>
        /// <value><c>true</c> if this instance is callback; otherwise, <c>false</c>.</value>
        public bool HasCallback { get { return Callback != null || CallbackAsync != null; } }

        /// <summary>
        /// Register the call back.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void RegisterCallBack (Action callback, [CallerMemberName] string memberName = "")
        {
            // An active view model runs the callback at once on the caller's thread. Otherwise it
            // replaces any stored Action, so only the latest pending one is kept, and
            // CallbackAsync is left as it was; memberName appears only in log text.
            Logger.Debug ("RegisterCallback Action -> " + memberName);
            if (IsActiveated) {
                Logger.Debug ("RegisterCallback Action Invoke -> " + memberName);
                callback.Invoke ();
            } else {
                Logger.Debug ("RegisterCallback Action Save. -> " + memberName);
                Callback = callback;
            }
        }

        /// <summary>
        /// Register the call back.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public async Task RegisterCallBack (Func<Task> callback, [CallerMemberName] string memberName = "")
        {
            // Mirrors the Action overload: an active view model awaits the callback now, otherwise
            // it is stored in CallbackAsync, replacing an earlier one; ExecuteCallback prefers
            // Callback, so a stored Action wins when both are set.
            Logger.Debug ("RegisterCallback Task. -> " + memberName);
            if (IsActiveated) {
                Logger.Debug ("RegisterCallback Task Invoke. -> " + memberName);
                await callback.Invoke ();
            } else {
                Logger.Debug ("RegisterCallback Task Save. -> " + memberName);
                CallbackAsync = callback;
            }
        }

        /// <summary>
        /// ExecuteCallback
        /// </summary>
        /// <returns>The callback.</returns>
        public async Task ExecuteCallback ()
        {
            // Both stored callbacks are cleared before the chosen one runs, so one call runs at
            // most one callback, and a callback registered during that run while inactive is kept
            // for the next call.
            try {
                if (Callback != null) {
                    Logger.Debug ("ExecuteCallback Callback Action.");
                    var callback = Callback;
                    Callback = null;
                    CallbackAsync = null;
                    // Runs under the busy guard with the delegate's method name as key, so if
                    // another operation holds the slot or a suspension blocks it the callback is
                    // skipped, and because it was already cleared it does not run again later.
                    ExecuteBusyAction (callback, callback.Method.Name);
                } else if (CallbackAsync != null) {
                    Logger.Debug ("ExecuteCallback Callback Task.");
                    var callbackAsync = CallbackAsync;
                    Callback = null;
                    CallbackAsync = null;
                    await ExecuteBusyTask (callbackAsync, callbackAsync.Method.Name);
                }
            } catch (Exception e) {
                // A callback exception goes back through HandleException, which registers its own
                // callback; if the view model is still inactive, that error handling is stored for
                // a later ExecuteCallback.
                HandleException (e);
            }
        }

        public void ResetCallback ()
        {
            Callback = null;
            CallbackAsync = null;
        }

        protected void OutputLog(string tag, string message, [CallerMemberName] string callerMemberName = null)
        {
            // callerMemberName is filled by the compiler with the calling member, so each log line
            // starts with the caller's name before the message.
            _logger?.Debug(tag, callerMemberName + " - " + message);
        }

        /// <summary>
        /// 非同期Command作成
        /// </summary>
        /// <param name="execute">実行Task</param>
        /// <param name="canExecute">実行可否</param>
        /// <param name="outputScheduler">Schedule</param>
        /// <returns></returns>
        public ReactiveCommand<Unit, Unit> CreateMSAsyncCommand(Func<Task> execute,
            IObservable<bool> canExecute = null,
            IScheduler outputScheduler = null,
            bool isBusyTask = true,
            bool enableOnResume = true)
        {         
            // Exceptions are caught inside, so the command's ThrownExceptions stream does not see
            // them and HandleException shows a popup instead. With isBusyTask the busy key is
            // execute.Method.Name, so commands whose delegates share a method name block each
            // other. The command is added to _disposeBag.
            return ReactiveCommand.CreateFromTask(async () => { 
                try
                {
                    if (isBusyTask)
                    {
                        await ExecuteBusyTask(execute, execute.Method.Name, enableOnResume);
                    }
                    else
                    {
                        await execute.Invoke();
                    }
                }
                catch(Exception e)
                {
                    HandleException(e);
                }

            }, canExecute, outputScheduler).DisposeWith(_disposeBag);
        }

        /// <summary>
        /// 非同期Command作成
        /// </summary>
        /// <param name="execute">実行Task</param>
        /// <param name="canExecute">実行可否</param>
        /// <param name="outputScheduler">Schedule</param>
        /// <returns></returns>
        public ReactiveCommand<Unit, Unit> CreateMSCommand(Action execute,
            IObservable<bool> canExecute = null,
            IScheduler outputScheduler = null,
            bool isBusyTask = true)
        {
            // Synchronous counterpart with no enableOnResume parameter, so ExecuteBusyAction's
            // default of true applies and a suspended operation blocks it unless IsDialogFragment
            // is set.
            return ReactiveCommand.Create(() => {
                try
                {
                    if (isBusyTask)
                    {
                        ExecuteBusyAction(execute, execute.Method.Name);
                    }
                    else
                    {
                        execute.Invoke();
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            },
            canExecute, outputScheduler).DisposeWith(_disposeBag);
        }

        /// <summary>
        /// MfiExceptionを処理する
        /// </summary>
        protected void HandleMfiException(MfiException e)
        {
            // Outside linkage processing the three handled kinds map to the plain popup, the
            // back-to-top popup and the store popup; an MfiException of any other type publishes
            // nothing.
            if (!_isProgressingWithLinkageData)
            {
                // STD-6453 情報表示エラー
                if (e is MfiViewInfoException mfiViewInfoException)
                {
                    // The message is stored before OnNext because Subject delivers synchronously
                    // and the view reads suicaMessageString inside its handler.
                    suicaMessageString = mfiViewInfoException.Message;
                    suicaMessageExecute = null;
                    ShowCmnPopup.OnNext(Unit.Default);
                    return;
                }

                // STD-6450 画面遷移エラー
                if (e is MfiViewGoMainException mfiViewGoMainException)
                {
                    suicaMessageString = mfiViewGoMainException.Message;
                    suicaMessageExecute = null;
                    ShowCmnPopupToTop.OnNext(Unit.Default);
                    return;
                }

                // STD-5925 ストア誘導エラー
                if (e is MfiViewGoStoreException mfiViewGoStoreException)
                {
                    suicaMessageString = mfiViewGoStoreException.Message;
                    suicaMessageExecute = null;
                    // The store link is recorded only here and in the matching linkage case below.
                    suicaMessageStoreUrl = mfiViewGoStoreException.StoreUrl;
                    ShowCmnPopupGoStore.OnNext(Unit.Default);
                    return;
                }
            }
            else
            {
                // STD-6453 情報表示エラー
                if (e is MfiViewInfoException mfiViewInfoException)
                {
                    // During linkage processing the info and store cases switch to the reboot
                    // popup, while the back-to-top case behaves as it does outside linkage.
                    suicaMessageString = mfiViewInfoException.Message;
                    suicaMessageExecute = null;
                    ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                    return;
                }

                // STD-6450 画面遷移エラー
                if (e is MfiViewGoMainException mfiViewGoMainException)
                {
                    suicaMessageString = mfiViewGoMainException.Message;
                    suicaMessageExecute = null;
                    ShowCmnPopupToTop.OnNext(Unit.Default);
                    return;
                }

                // STD-MFCで独自追加したエラー
                if (e is MfiViewGoStoreException mfiViewGoStoreException)
                {
                    suicaMessageString = mfiViewGoStoreException.Message;
                    suicaMessageExecute = null;
                    // The store URL is still recorded here, although the reboot popup is raised
                    // rather than the store popup.
                    suicaMessageStoreUrl = mfiViewGoStoreException.StoreUrl;
                    ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                    return;
                }
            }
        }

        /// <summary>
        /// 再開を待つ（awaitして再開に指示されるまで待機する）
        /// </summary>
        /// <returns></returns>
        public IObservable<Unit> awaitResume()
        {
            // Holds the inner subscription so its handler can end it once a true value arrives; it
            // is a local of the awaitResume call, captured by the lambdas below.
            IDisposable _awaitResumeDisposable = null;
            
            // Observable.Create defers the work, so IsActiveated is read when a caller subscribes,
            // not when awaitResume is called.
            return Observable.Create<Unit>(observer => 
            {
                // Already active: emit one value and complete without subscribing to
                // IsActivatedSubject.
                if (IsActiveated)
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();

                    return Disposable.Empty;
                }

                Logger.Debug("await Resume");

                // False values are ignored, and the first true emits once, completes and disposes
                // the inner subscription; because the subject replays its last value, a true
                // pushed before this subscribe ends the wait at once.
                _awaitResumeDisposable = IsActivatedSubject.Subscribe(x => 
                {
                    if (x)
                    {
                        _awaitResumeDisposable?.Dispose();

                        Logger.Debug("return Resume");

                        observer.OnNext(Unit.Default);
                        observer.OnCompleted();
                    }
                });

                return Disposable.Empty;
            });
        }

        #region 共通ポップアップ
        /// <summary>
        /// Shared text for whichever popup fires next; every handler overwrites it, so it holds
        /// only the latest message.
        /// </summary>
        public String suicaMessageString { get; set; }

        public Subject<Unit> ShowCmnPopup { get { return _showCmnPopup; } }

        public Subject<Unit> ShowCmnPopupToFragment { get { return _showCmnPopupToFragment; } }

        public Subject<Unit> ShowCmnPopupToTop { get { return _showCmnPopupToTop; } }

        public Subject<Unit> ShowCmnPopupCritical { get { return _showCmnPopupCritical; } }

        public Subject<Unit> ShowCmnPopupCriticalReboot { get { return _showCmnPopupCriticalReboot; } }

        public Subject<Unit> ShowCmnPopupSorry { get { return _showCmnPopupSorry; } }

        public Subject<Unit> ShowCmnPopupSorryToTop { get { return _showCmnPopupSorryToTop; } }

        public Subject<Unit> ShowCmnPopupAuth { get { return _showCmnPopupAuth; } }

        public void ShowPopupToTop(bool isSorryPop=false)
        {
            // The charge-dialog flag is cleared before the subject fires, so handlers of the
            // back-to-top popups see it false.
            _appStateService.ShowChargeDialogFlag = false;

            // True picks the sorry variant; HandleException passes true only for result code
            // "9204" and false everywhere else.
            if (isSorryPop)
            {
                ShowCmnPopupSorryToTop.OnNext(Unit.Default);
            }
            else
            {
                ShowCmnPopupToTop.OnNext(Unit.Default);
            }
        }

        public Subject<Unit> ShowCmnPopupTimeout { get { return _showCmnPopupTimeout; } }

        public Subject<Unit> ShowCmnPopupGoStore { get { return _showCmnPopupGoStore; } }
        #endregion

        /// <summary>
        /// 例外ハンドリングを行う
        /// </summary>
        public void HandleException(Exception e)
        {

            // All handling is wrapped in RegisterCallBack, so an inactive view model stores it and
            // shows nothing until ExecuteCallback, and an active one runs it immediately on the
            // calling thread. The flags are read inside the lambda, so their values when it runs
            // choose the branch.
            RegisterCallBack(() =>
            {
                // Normal branch: each matched case sets the message, publishes one popup and
                // returns, and neither flag is reset.
                if (!_isProgressingWithLinkageData)
                {
                    // HTTP 401
                    if (e is ApiUnAuthorizedException)
                    {
                        // Unauthorized responses get the authentication popup with a fixed
                        // message; any server text on the exception is not used.
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H003）";
                        ShowCmnPopupAuth.OnNext(Unit.Default);
                        return;
                    }

                    // Tested before WebApiCriticalException, WebApiTimeoutException and the
                    // general WebApiException, so an exception matching several of these is
                    // handled by the first test it passes.
                    if (e is WebApiErrorException)
                    {
                        var edtl = e as WebApiErrorException;

                        // The flag chooses both the default text and the popup: true gives the
                        // H006 text and the reboot popup, false gives the H005 text and a return
                        // to the top screen.
                        if (_flagResultCode3xxxToAppFinish)
                        {
                            suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H006）";
                        }
                        else
                        {
                            suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H005）";
                        }


                        //resultMessageとMsgCdを入れ替える対応
                        if (!String.IsNullOrEmpty(edtl.ResultMessage))
                        {
                            // A non-empty ResultMessage from the server replaces the fixed text,
                            // and a null or empty one keeps it.
                            suicaMessageString = edtl.ResultMessage;
                        }

                        suicaMessageExecute = null;

                        if (_flagResultCode3xxxToAppFinish)
                        {
                            ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                            return;
                        }
                        else
                        {
                            ShowPopupToTop(false);
                            return;
                        }
                    }

                    if (e is WebApiCriticalException)
                    {
                        var edtl = e as WebApiCriticalException;

                        // Ends in the reboot popup whatever _flagResultCode3xxxToAppFinish holds.
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H007）";
                        //resultMessageとMsgCdを入れ替える対応
                        if (!String.IsNullOrEmpty(edtl.ResultMessage))
                        {
                            suicaMessageString = edtl.ResultMessage;
                        }

                        ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                        return;
                    }

                    if (e is WebApiTimeoutException)
                    {
                        // The access token is cleared before the timeout popup fires, so its
                        // handler runs after the clear.
                        suicaMessageString = "しばらくの間、操作されていなかったため、アプリを終了します。お手数ですが、もう一度はじめから操作してください。（Z005）";
                        _appStateService.ClearAccessToken();
                        ShowCmnPopupTimeout.OnNext(Unit.Default);
                        return;
                    }
                    
                    // Reached only by WebApiException instances that none of the tests above
                    // caught; the warning type gets a different default text, and both go to the
                    // plain popup.
                    if (e is WebApiException)
                    {
                        if (e is WebApiWarningException)
                        {
                            suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H004）";
                        }
                        else
                        {
                            suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";
                        }

                        var ee = e as WebApiException;

                        if (!String.IsNullOrEmpty(ee.ResultMessage))
                        {
                            suicaMessageString = ee.ResultMessage;
                        }

                        suicaMessageExecute = null;
                        ShowCmnPopup.OnNext(Unit.Default);
                        return;

                    }

                    // Uses its own fixed text and ignores the exception's message.
                    if (e is HttpRequestException)
                    {
                        suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                        suicaMessageExecute = null;
                        ShowCmnPopup.OnNext(Unit.Default);
                        return;
                    }

                    // 503 is checked first, then result codes "9204" and "9205"; a sorry exception
                    // that matches none of these publishes nothing here.
                    if (e is HttpSorryException)
                    {
                        var e1 = e as HttpSorryException;

                        // ServiceUnavailable is HTTP 503; server text is used when present,
                        // otherwise the fixed message, and the critical popup fires.
                        if (e1.StatusCode == HttpStatusCode.ServiceUnavailable)
                        {
                            //resultMessageとMsgCdを入れ替える対応
                            if (!String.IsNullOrEmpty(e1.ResultMessage))
                            {
                                suicaMessageString = e1.ResultMessage; 
                            }
                            else
                            {
                                suicaMessageString = "ただ今、サイトが大変混みあっております。お手数ですが、時間をおいてから再度実行してください。（H002）";
                            }

                            ShowCmnPopupCritical.OnNext(Unit.Default);
                            return;
                        }

                        // "9204" always uses a sorry-style popup: the sorry popup when the flag is
                        // set, otherwise ShowPopupToTop(true), which also clears the charge-dialog
                        // flag.
                        if (e1.ResultCode == "9204")
                        {
                            //resultMessageとMsgCdを入れ替える対応
                            suicaMessageString = "サービス提供時間外です。";
                            if (!String.IsNullOrEmpty(e1.ResultMessage))
                            {
                              suicaMessageString = e1.ResultMessage;
                            }

                            suicaMessageExecute = null;

                            if (_flagResultCode3xxxToAppFinish)
                            {
                                ShowCmnPopupSorry.OnNext(Unit.Default);
                                return;
                            }
                            else
                            {
                                ShowPopupToTop(true);
                                return;
                            }
                        }

                        // For "9205" the server message is not used; the flag chooses both the
                        // fixed text (H011 or H010) and the popup.
                        if (e1.ResultCode == "9205")
                        {
                            suicaMessageExecute = null;

                            if (_flagResultCode3xxxToAppFinish)
                            {
                                suicaMessageString = "こちらのサービスは一時的に停止しております。お手数ですが、時間をおいてから再度実行してください。（H011）";
                                ShowCmnPopupCritical.OnNext(Unit.Default);
                                return;
                            }
                            else
                            {
                                suicaMessageString = "こちらのサービスは一時的に停止しております。お手数ですが、時間をおいてから再度実行してください。（H010）";
                                ShowPopupToTop(false);
                                return;
                            }
                        }
                    }
                    else if (e is HttpTimeoutException)
                    {
                        // This test and the ones after it continue an else-if chain from the sorry
                        // test, so they run only when e is not an HttpSorryException.
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H012）";
                        suicaMessageExecute = null;
                        ShowCmnPopup.OnNext (Unit.Default);
                        return;
                    }
                    else if (e is HttpException)
                    {
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H013）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCritical.OnNext (Unit.Default);
                        return;
                    }
                    else if (e is InvalidResponseException)
                    {
                        // Same text as the HttpException case, but the plain popup instead of the
                        // critical one.
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H013）";
                        suicaMessageExecute = null;
                        ShowCmnPopup.OnNext (Unit.Default);
                        return;
                    }
                    else if (e is MfiException)
                    {
                        // HandleMfiException reads the same linkage flag, so from this branch it
                        // takes its non-linkage path.
                        var ex = e as MfiException;
                        HandleMfiException(ex);
                        return;
                    }
                    else if (e is GooglePayException)
                    {
                        // A payment failure shows a fixed message on the plain popup.
                        suicaMessageString = "Google Payでの決済処理ができませんでした。お手数ですが、時間をおいてから再度実行してください。（G001）";
                        suicaMessageExecute = null;
                        ShowCmnPopup.OnNext(Unit.Default);
                        return;
                    }
                    else if (e is InvalidRequestException)
                    {
                        suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消されない場合は、サポートセンターまでご連絡ください。（Z006）";
                        suicaMessageExecute = null;

                        // ErrorType 1 gives the critical popup, and any other value, 0 included,
                        // gives the reboot popup.
                        if ((e as InvalidRequestException).ErrorType==1)
                        {
                            ShowCmnPopupCritical.OnNext(Unit.Default);
                        }
                        else
                        {
                            ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                        }
                        
                        return;
                    }
                    else if (e is InvalidEncryptionKeyException)
                    {
                        // Shows a fixed message on the critical popup whatever the exception
                        // holds.
                        suicaMessageString = "エラーが発生しました。端末の設定から、モバイルSuicaアプリのストレージ削除をお済ませの上、再度操作をお試しください。（Z007）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCritical.OnNext(Unit.Default);
                        return;
                    }
                    else if (e != null)
                    {
                        // Anything unmatched is logged with Logger.Error and shown on the critical
                        // popup; a null e matches no test and publishes nothing.
                        Logger.Error(e, e.Message);

                        suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";

                        suicaMessageExecute = null;
                        ShowCmnPopupCritical.OnNext(Unit.Default);
                        return;
                    }

                }
                else
                {

                    // Linkage branch: no case returns early, so control reaches the flag reset at
                    // the end after any case. HttpRequestException, HttpTimeoutException,
                    // InvalidResponseException and GooglePayException get the reboot popup instead
                    // of the plain one; WebApiException does too, except in the case noted below.
                    if (e is ApiUnAuthorizedException)
                    {
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H003）";
                        ShowCmnPopupAuth.OnNext(Unit.Default);
                    }
                    else if (e is WebApiErrorException)
                    {
                        var edtl = e as WebApiErrorException;

                        if (_flagResultCode3xxxToAppFinish)
                        {
                            suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H006）";
                        }
                        else
                        {
                            suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H005）";
                        }


                        //resultMessageとMsgCdを入れ替える対応
                        if (!String.IsNullOrEmpty(edtl.ResultMessage))
                        {
                            suicaMessageString = edtl.ResultMessage;
                        }

                        suicaMessageExecute = null;

                        if (_flagResultCode3xxxToAppFinish)
                        {
                            ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                        }
                        else
                        {
                            ShowPopupToTop(false);
                        }
                    }
                    else if (e is WebApiCriticalException)
                    {
                        var edtl = e as WebApiCriticalException;

                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H007）";
                        //resultMessageとMsgCdを入れ替える対応
                        if (!String.IsNullOrEmpty(edtl.ResultMessage))
                        {
                            suicaMessageString = edtl.ResultMessage;
                        }

                        ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                    }
                    else if (e is WebApiTimeoutException)
                    {
                        suicaMessageString = "しばらくの間、操作されていなかったため、アプリを終了します。お手数ですが、もう一度はじめから操作してください。（Z005）";
                        _appStateService.ClearAccessToken();
                        ShowCmnPopupTimeout.OnNext(Unit.Default);
                    }
                    else if (e is WebApiException)
                    {
                        if (e is WebApiWarningException)
                        {
                            suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H004）";
                        }
                        else
                        {
                            suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";
                        }

                        var ee = e as WebApiException;

                        if (!String.IsNullOrEmpty(ee.ResultMessage))
                        {
                            suicaMessageString = ee.ResultMessage;
                        }

                        suicaMessageExecute = null;

                        // Only the warning type combined with the app state's linkage result-code
                        // flag falls back to the plain popup; every other WebApiException here,
                        // warning or not, gets the reboot popup.
                        if (e is WebApiWarningException && _appStateService.ResultCode2xxxErrorFromLinkageDataApi)
                        {
                            // 連携データFW経由で呼び出したAPIでSTD-4470～4472のエラーが発生し継続不可の場合の特別処理
                            // STD-5355 ADSC-70 経路選択情報(連携) P157 エラー応答 303
                            // STD-5356 ADSC-100 定期区間更新判定(連携) P133 エラー応答 303
                            // 上記API連携シーケンスして「定期券ID更新」API(P265)を呼び出した時に204のErrorCodeが返却される
                            // 204以外はWebApiWarningExceptionになるので処理を判定している。
                            // それ以外はFW側からの通知処理で処理し画面遷移しても画面を表示させないように処理する
                            ShowCmnPopup.OnNext(Unit.Default);
                        }
                        else
                        {
                            ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                        }
                    }
                    else if (e is HttpRequestException)
                    {
                        suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                    }
                    else if (e is HttpSorryException)
                    {
                        var e1 = e as HttpSorryException;

                        if (e1.StatusCode == HttpStatusCode.ServiceUnavailable)
                        {
                            //resultMessageとMsgCdを入れ替える対応
                            if (!String.IsNullOrEmpty(e1.ResultMessage))
                            {
                                suicaMessageString = e1.ResultMessage;
                            }
                            else
                            {
                                suicaMessageString = "ただ今、サイトが大変混みあっております。お手数ですが、時間をおいてから再度実行してください。（H002）";
                            }

                            ShowCmnPopupCritical.OnNext(Unit.Default);
                        }
                        else if (e1.ResultCode == "9204")
                        {
                            //resultMessageとMsgCdを入れ替える対応
                            suicaMessageString = "サービス提供時間外です。";
                            if (!String.IsNullOrEmpty(e1.ResultMessage))
                            {
                                suicaMessageString = e1.ResultMessage;
                            }

                            suicaMessageExecute = null;

                            if (_flagResultCode3xxxToAppFinish)
                            {
                                ShowCmnPopupSorry.OnNext(Unit.Default);
                            }
                            else
                            {
                                ShowPopupToTop(true);
                            }
                        }
                        else if (e1.ResultCode == "9205")
                        {
                            suicaMessageExecute = null;

                            if (_flagResultCode3xxxToAppFinish)
                            {
                                suicaMessageString = "こちらのサービスは一時的に停止しております。お手数ですが、時間をおいてから再度実行してください。（H011）";
                                ShowCmnPopupCritical.OnNext(Unit.Default);
                            }
                            else
                            {
                                suicaMessageString = "こちらのサービスは一時的に停止しております。お手数ですが、時間をおいてから再度実行してください。（H010）";
                                ShowPopupToTop(false);
                            }
                        }
                    }
                    else if (e is HttpTimeoutException)
                    {
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H012）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCriticalReboot.OnNext (Unit.Default);
                    }
                    else if (e is HttpException)
                    {
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H013）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCritical.OnNext (Unit.Default);
                    }
                    else if (e is InvalidResponseException)
                    {
                        suicaMessageString = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H013）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCriticalReboot.OnNext (Unit.Default);
                    }
                    else if (e is MfiException)
                    {
                        // Called before the reset below, so HandleMfiException still sees the
                        // linkage flag set and takes its linkage path.
                        var ex = e as MfiException;
                        HandleMfiException(ex);
                    }
                    else if (e is GooglePayException)
                    {
                        suicaMessageString = "Google Payでの決済処理ができませんでした。お手数ですが、時間をおいてから再度実行してください。（G001）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                    }
                    else if (e is InvalidRequestException)
                    {
                        suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消されない場合は、サポートセンターまでご連絡ください。（Z006）";
                        suicaMessageExecute = null;

                        if ((e as InvalidRequestException).ErrorType == 1)
                        {
                            ShowCmnPopupCritical.OnNext(Unit.Default);
                        }
                        else
                        {
                            ShowCmnPopupCriticalReboot.OnNext(Unit.Default);
                        }
                    }
                    else if (e is InvalidEncryptionKeyException)
                    {
                        suicaMessageString = "エラーが発生しました。端末の設定から、モバイルSuicaアプリのストレージ削除をお済ませの上、再度操作をお試しください。（Z007）";
                        suicaMessageExecute = null;
                        ShowCmnPopupCritical.OnNext(Unit.Default);
                    }
                    else if (e != null)
                    {
                        Logger.Error(e, e.Message);

                        suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";

                        suicaMessageExecute = null;
                        ShowCmnPopupCritical.OnNext(Unit.Default);
                    }

                    // Both linkage flags are cleared after every exception this branch sees,
                    // matched or not, so the next error takes the normal branch unless a subclass
                    // sets the flag again.
                    _isProgressingWithLinkageData = false;
                    _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
                }

            }, nameof(HandleException));
        }

        /// <summary>
        /// Task caller method name.
        /// </summary>
        public static string TaskCallerMethodName { get; private set; } = null;

        /// <summary>
        /// The busy lock.
        /// </summary>
        private static object _busyLock = new Object ();

        /// <summary>
        /// The caller method name that had requested suspending.
        /// </summary>
        private static string SuspendMethodName { get; set; }

        /// <summary>
        /// Executes the busy task.
        /// </summary>
        /// <returns>The busy task.</returns>
        /// <param name="task">Task.</param>
        public async Task ExecuteBusyTask (Func<Task> task, [CallerMemberName] string memberName = "", bool enableOnResume = true)
        {
            // Set only when the task throws; the finally block uses it to choose between releasing
            // the busy name now or after a delay.
            bool isError = false;

            // The lock and the names are static, so one busy operation blocks busy commands in
            // every view model. For example, command A stores "A" in TaskCallerMethodName, and a
            // tap on B while A runs finds it non-null and returns without running B.
            lock (_busyLock) {
                // 先に要求された実行中の操作があり、今回呼び出しが後から要求されたものか
                // もしくは、停止中の操作がある
                if (TaskCallerMethodName != null
                    || (!IsDialogFragment && SuspendMethodName != null && enableOnResume)) // FragmentNo10000003を除き再開ボタン操作がOKか？
                {
                    // The rejected call returns normally, so the caller cannot tell a skipped run
                    // from a finished one. A suspended operation also blocks, except on a
                    // dialog-fragment view model or when enableOnResume is false.
                    Logger.Debug ("Busy Operation cancelled. caller:" + memberName + ", runnning:" + TaskCallerMethodName);
                    return;
                } else {
                    // The slot is claimed inside the same lock as the check, so two threads cannot
                    // both pass it.
                    TaskCallerMethodName = memberName;
                }
            }

            try {
                Logger.Debug ("Busy Operation start. caller:" + memberName);
                // The task runs outside the lock, so the lock is never held across an await.
                await task.Invoke ();
                return;
            } catch (Exception) {
                Logger.Debug ("Busy Operation throws Exception. caller:" + memberName);
                isError = true;
                // Rethrown after marking the error, so the catch in CreateMSAsyncCommand or the
                // direct caller still handles it.
                throw;
            } finally {
                lock (_busyLock) {
                    Logger.Debug ("Busy Operation stop. caller:" + memberName);
                    // エラーの場合は猶予をもって解除する。
                    if (isError) {
                        // On error the names are released about 500 ms later, so taps arriving
                        // during that interval are still rejected.
                        ClearBusyFlagAsync (memberName);
                    } else {
                        // Each name is cleared only if it still holds this caller's name, so an
                        // operation that took the slot after a suspend is not released when the
                        // older one ends. If this operation finishes while still suspended, the
                        // SuspendMethodName check ends the suspension.
                        if (TaskCallerMethodName == memberName) {
                            TaskCallerMethodName = null;
                        }
                        if (SuspendMethodName == memberName) {
                            SuspendMethodName = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Executes the busy action.
        /// </summary>
        /// <returns>The busy action.</returns>
        /// <param name="task">Task.</param>
        public void ExecuteBusyAction (Action action, [CallerMemberName] string memberName = "", bool enableOnResume = true)
        {
            // Same guard and release rules as ExecuteBusyTask, for a synchronous delegate; the
            // slot is held only while action.Invoke runs.
            bool isError = false;

            lock (_busyLock) {
                // 先に要求された実行中の操作があり、今回呼び出しが後から要求されたものか
                // もしくは、停止中の操作がある（
                if (TaskCallerMethodName != null
                    || (!IsDialogFragment && SuspendMethodName != null && enableOnResume)) // FragmentNo10000000を除き再開ボタン操作がOKか？
                {
                    Logger.Debug ("Operation cancelled. caller:" + memberName + ", runnning:" + TaskCallerMethodName);
                    return;
                } else {
                    TaskCallerMethodName = memberName;
                }
            }

            try {
                Logger.Debug ("Busy Operation start. caller:" + memberName);
                action.Invoke ();
                return;
            } catch (Exception) {
                Logger.Debug ("Busy Operation throws Exception. caller:" + memberName);
                isError = true;
                throw;
            } finally {
                lock (_busyLock) {
                    Logger.Debug ("Busy Operation stop. caller:" + memberName);
                    // エラーの場合は猶予をもって解除する。
                    if (isError) {
                        // Same delayed release as in ExecuteBusyTask.
                        ClearBusyFlagAsync (memberName);
                    } else {
                        if (TaskCallerMethodName == memberName) {
                            TaskCallerMethodName = null;
                        }
                        if (SuspendMethodName == memberName) {
                            SuspendMethodName = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 猶予をもって、実行中フラグ（とその停止フラグ）を解除する
        /// 即時解除だと非同期ExecuteCommand発行競合によって生じる画面ロックを解いたのち、画面ロックフラグが解除されるため
        /// </summary>
        private async void ClearBusyFlagAsync(string memberName)
        {
            // Callers do not wait for this method. After the delay it releases each name only if
            // it still equals memberName, so an operation that started in the meantime under
            // another name keeps its slot.
            await Task.Delay(500);

            if (TaskCallerMethodName == memberName) {
                TaskCallerMethodName = null;
            }

            if (SuspendMethodName == memberName) {
                SuspendMethodName = null;
            }
        }

        /// <summary>
        /// 現在実行中の操作を停止し、新たな操作（ダイアログ）を実行可能にする。
        /// </summary>
        public void SuspendMethodForIntaraction ()
        {
            // Moves the running name into the suspended slot and frees TaskCallerMethodName, so a
            // dialog's busy operation can start. Until a resume, non-dialog view models with
            // enableOnResume true stay blocked. A second call overwrites the first suspended name
            // with whatever is running then.
            lock (_busyLock) {
                Logger.Debug ("Busy Operation SuspendMethodForIntaraction. caller:" + TaskCallerMethodName);
                SuspendMethodName = TaskCallerMethodName;
                TaskCallerMethodName = null;
            }
        }

        /// <summary>
        /// 動作停止中の操作を再開する
        /// </summary>
        public void ResumeMethodForIntaraction ()
        {
            // Restores the suspended name as the running one; if nothing was suspended,
            // TaskCallerMethodName becomes null, releasing whatever operation held the slot.
            lock (_busyLock) {
                Logger.Debug ("Busy Operation ResumeMethodForIntaraction. caller:" + SuspendMethodName);
                TaskCallerMethodName = SuspendMethodName;
                SuspendMethodName = null;
            }
        }

        /// <summary>
        /// BusyのFlagが空いているかチェックする
        /// </summary>
        /// <returns><c>true</c> if this instance is busy free; otherwise, <c>false</c>.</returns>
        public bool isBusyFree ()
        {
            lock (_busyLock) {
                // True only when nothing holds the running slot and nothing is suspended.
                return ((TaskCallerMethodName == null) && (SuspendMethodName == null));
            }
        }

        /// <summary>
        /// ダイアログ用にBusyのFlagが空いているかチェックする
        /// </summary>
        /// <returns><c>true</c> if this instance is busy free; otherwise, <c>false</c>.</returns>
        public bool isBusyDialogFree ()
        {
            lock (_busyLock) {
                // Ignores a suspended operation, because a dialog may run during a suspension.
                return (TaskCallerMethodName == null);
            }
        }

        /// <summary>
        /// 操作中の実行状態フラグを強制クリアする
        /// </summary>
        public void ClearBusyFlag ()
        {
            // Releases both slots whoever holds them; an operation still running will later find
            // its name gone and clear nothing.
            lock (_busyLock) {
                if (TaskCallerMethodName != null) {
                    Logger.Debug ("Busy Operation TaskCallerMethodName forced claer:" + TaskCallerMethodName);
                    TaskCallerMethodName = null;
                }

                if (SuspendMethodName != null) {
                    Logger.Debug ("Busy Operation SuspendMethodName forced claer:" + SuspendMethodName);
                    SuspendMethodName = null;
                }
            }
        }

        /// <summary>
        /// ダイアログを起動できるかフラグをチェックする
        /// </summary>
        /// <returns><c>true</c>, if execute dialog was nothinged, <c>false</c> otherwise.</returns>
        public bool IsNotSuspendForExecuteDialog()
        {
            // True when no suspended name is recorded, whether it is null or empty.
            return string.IsNullOrEmpty(SuspendMethodName);
        }

        /// <summary>
        /// The Error stream.
        /// </summary>
        public IObservable<Exception> ErrorStream {
            get {
                // Publish().RefCount() shares one subscription to the subject among the
                // subscribers of the returned sequence and drops it when the last one leaves; each
                // read of the property builds a new shared sequence. The subject keeps no history,
                // so errors pushed before a subscribe are missed.
                return _errorStream.AsObservable ().Publish ().RefCount ();
            }
        }

        /// <summary>
        /// エラーのハンドリングを行うストリーム
        /// </summary>
        /// <param name="ex">Ex.</param>
        public void HandleError (Exception ex)
        {
            // Only pushes to ErrorStream; unlike HandleException it raises no popup itself.
            _errorStream.OnNext (ex);
        }

        /// <summary>
        /// 遷移先をストリームで取得
        /// </summary>
        public IObservable<string> TransitionStream
        {
            get 
            {
                // Shared in the same way as ErrorStream; tags emitted while nobody is subscribed
                // are lost.
                return _transitionStream.AsObservable().Publish().RefCount();
            }
        }

        /// <summary>
        /// 遷移先の設定
        /// </summary>
        /// <param name="tag">指定したビューモデルクラス名(ShellのVM構造での遷移に使用可能)、もしくは戻る時の履歴判別キー</param>
        protected void Transition (string tag)
        {
            // Subject.OnNext is synchronous, so subscribers that use no scheduler of their own
            // handle the tag before Transition returns.
            Logger.Debug ("Transition to " + tag);
            _transitionStream.OnNext (tag);

        }

        /// <summary>
        /// 遷移先の設定
        /// </summary>
        /// <typeparam name="TTargetViewModel">現在のタイプ</typeparam>
        protected void Transition<TTargetViewModel>()
        {
            // Uses the short type name without its namespace; for example
            // Transition<LoginViewModel>() emits "LoginViewModel".
            Transition (typeof(TTargetViewModel).Name);
        }
        
    }

}
