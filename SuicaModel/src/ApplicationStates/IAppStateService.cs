using MobileSuicaNGAPI.API.NAIQCI;
using MFCCommonLibrary.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using MobileSuicaNGAPI.API.NAVASP;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Collections;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// Values are pushed through ErrorStream. Network and Timeout are connection failures, while
    /// UserCancel is a cancel by the user, not a fault. The values are implicit, 0 to 3 in
    /// declaration order. Inserting a member shifts every later number, while appending one keeps
    /// them.
    /// </summary>
    public enum ErrorReason
    {
        //無通信
        Network,
        // タイムアウト
        Timeout,
        // ユーザー操作による例外
        UserCancel,
        /// <summary>
        /// Last member, so its implicit value is 3.
        /// </summary>
        PolicyError

    }

    public interface IAppStateService
    {
        /// <summary>
        /// Synchronous setup, separate from the async InitializeChip, which reads the chip at
        /// startup. Card IDm and CID are ReplaySubjects, so late subscribers still get earlier
        /// values. Completion of GetSuicaCardInfo is exposed both as an event and as an
        /// IObservable, and subscribers to one are not notified through the other. ErrorStream is a
        /// plain Subject, so errors raised before a subscription are not seen by it. The
        /// collections are read-only views, so only the implementation changes them.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Get-only here, so only the implementation sets it.
        /// </summary>
        bool IsRegistering { get; }

        /// <summary>
        /// 通信の状態
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// ICチップにデータが存在するか否か
        /// </summary>
        bool ChipDataExists { get; }


        /// <summary>
        /// 遷移要求を受けたら一度この値を設定してから遷移するのがよい、 遷移先で書き込み
        /// </summary>
        string TransitionTargetFragmentName { set; }

        /// <summary>
        /// アプリから"はじめる"から開始する場合のみ対象画面の復帰を可能にする
        /// </summary>
        bool CanRunResume(string TargetFragmentName);

        /// <summary>
        /// バナーチャージ時の結果画面への遷移フラグ
        ///  true:バナーチャージ画面より遷移 
        /// </summary>
        bool ShowChargeDialogFlag { get; set; }

        /// <summary>
        /// バナーチャージ画面からの遷移かどうか
        /// </summary>
        /// <value><c>true</c> if is from banner manager; otherwise, <c>false</c>.</value>
        bool IsFromBannerManager { get; set; }

        /// <summary>
        /// バナーチャージのリストが1件のみかどうか
        /// </summary>
        /// <value></value>
        bool IsFromSingleBanner { get; set; }

        /// <summary>
        /// 設定中カードIDm
        /// </summary>
        ReplaySubject<string> CurrentSuicaCardIdmSubject { get; }

        /// <summary>
        /// SuicaカードCID
        /// </summary>
        ReplaySubject<string> CurrentSuicaCardCidSubject { get; }

        /// <summary>
        /// 既定のSuicaカードIDm
        /// </summary>
        string DefaultSuicaCardIdm { get; }

        /// <summary>
        /// 既定のSuicaカードCID
        /// </summary>
        string DefaultSuicaCardCid { get; }

        /// <summary>
        /// GetSuicaCardInfo 01 該当CIDのSuicaカード情報
        /// </summary>
        /// <value>The suica card info list.</value>
        ReadOnlyObservableCollection<ICard> SuicaCardInfoList { get; }

        /// <summary>
        /// GetSuicaCardInfo 02 該当CIDのSuicaカードパス情報
        /// </summary>
        /// <value>The suica card pass info list.</value>
        ReadOnlyObservableCollection<MFCCommonLibrary.Models.CardProperty> SuicaPassProperties { get; }

        /// <summary>
        /// GetSuicaCardInfo 04 該当CIDのカード情報
        /// </summary>
        ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card> CardList { get; }

        /// <summary>
        /// 宣伝バナー情報
        /// </summary>
        ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Banner> BannerList { get; }


        /// <summary>
        /// カードフェイス情報を設定する情報 
        /// </summary>
        List<GetSuicaCardInfoResponse.CardFaceInfoCandidate> CardFaceInfoCandidateList { get; }


        /// <summary>
        /// GetSuicaCardInfo 05 非通知要求分クレジットカード情報(カードID:クレカ名)
        /// </summary>
        ReadOnlyDictionary<string, string> CreditCardNameDictionary { get; }



        /// <summary>
        /// GetSuicaCardInfo終了イベント
        /// </summary>
        event EventHandler GetSuicaCardInfoCompleted;

        /// <summary>
        /// このイベントは、観測可能なオブジェクトを取得 を通じて、プロパティとして公開されます
        /// </summary>
        IObservable<Unit> GetSuicaCardInfoCompletedObservable { get; }

        /// <summary>
        /// ユーザーがログインしているかを返す
        /// </summary>
        bool IsLogin { get; }


        /// <summary>
        /// 自動ログイン可能かどうか
        /// </summary>
        bool IsAutoLoginEnable { get; }


        /// <summary>
        /// グループユーザ番号
        /// </summary>
        int GroupUserNumber { get; }

        /// <summary>
        /// グループユーザ番号アドレスが存在する可能性がある場合はtrue
        /// </summary>
        bool HasGroupUserNumber { get; }

        /// <summary>
        /// カードロックの画面遷移元が登録一覧の場合はtrue、上記以外はfalse
        /// </summary>
        bool ScreenTransitionSource { get; }

        /// <summary>
        /// １ユーザーあたりの最大直接発行カード枚数
        /// </summary>
        int MaxCardCount { get; }

        /// <summary>
        /// 1ユーザーあたりの直接発行カード枚数
        /// </summary>
        /// <value>The card count.</value>
        int CardCount { get; }

        /// <summary>
        /// 直接発行カードを追加できるか
        /// </summary>
        bool CanAddCard { get; }

        /// <summary>
        /// 匿名会員でかつ、残高ログインしてるカードがあるか
        /// </summary>
        bool IsAnonymousCard { get; }


        /// <summary>
        /// ユーザー情報登録済みかどうか
        /// </summary>
        /// <value><c>true</c> if is user info registered; otherwise, <c>false</c>.</value>
        bool IsUserInfoRegistered { get; set; }

        /// <summary>
        /// チュートリアル 初回起動表示chkフラグ
        /// </summary>
        bool redisplayTutorial { get; set; }

        /// <summary>
        /// リンクデータ連携API失敗フラグ
        /// </summary>
        bool ResultCode2xxxErrorFromLinkageDataApi { get; set; }

        /// <summary>
        /// カード面画像 ダウンロード失敗
        /// </summary>
        bool DownloadErrorCardFaceImg { get; set; }

        /// <summary>
        /// カード面画像 ダウンロード成功
        /// </summary>
        bool DownloadSuccessCardFaceImg { get; set; }

        /// <summary>
        /// カードフェイス画像　通常image
        /// </summary>
        byte[] NormalImgBitmap { get; set; }

        /// <summary>
        /// Suicaカードをアプリに登録していて、利用しているメールアドレスでログイン済みかどうか
        /// </summary>
        UserRegistrationType GetUserRegistrationType();

        /// <summary>
        /// 起動時アプリ初期化
        /// </summary>
        /// <returns></returns>
        Task InitializeChip();

        /// <summary>
        /// レジューム再開処理
        /// GetSuicaCardInfo nwapiでICを読む
        /// </summary>
        /// <returns></returns>
        Task RefleshChip(bool withResetCurrentCard = false);

        /// <summary>
        /// エラー発生時に使用するオブジェクト
        /// NotifyエラーはPostFragmentで処理
        /// </summary>
        /// <value>The error stream.</value>
        Subject<ErrorReason> ErrorStream { get; }

        /// <summary>
        /// グループユーザ番号設定
        /// </summary>
        /// <param name="userNumber"></param>
        void SetGroupUserNumber(int userNumber);


        /// <summary>
        /// カード会員情報削除・移行結果画面（情報有効期限経過）からの遷移判別用情報設定
        /// </summary>
        /// <param name="sourceFlag"></param>
        void SetScreenTranslationSource(bool sourceFlag);

        Task GetSuicaCardInfoAsync(bool isReadChip = true);

        /// <summary>
        /// Overload that names the response targets to fetch, instead of the isReadChip flag the
        /// other overload takes. The numbered parts in the property docs above (01, 02, 04, 05)
        /// label what each part of the response fills.
        /// </summary>
        Task GetSuicaCardInfoAsync(IList<GetSuicaCardInfoRequest.eTarget> targets);

        Task GetSuicaCardFaceInfoImpl();

        /// <summary>
        /// サーバーで更新された配信コンテンツ（駅マスタ・表示文言・おしらせ・カード面画像）をダウンロードする
        /// </summary>
        Task DownloadNewContents();


        /// <summary>
        ///  非通知要求分のカード情報を取得します
        /// </summary>
        /// <returns></returns>
        Task GetNotMembersSuicaCardInfoAsync(bool isReadChip = true);

        /// <summary>
        /// アプリ起動開始情報取得
        /// スプラッシュ画面表示時間からバージョンチェック処理時間のタイムアウトを引いた時間、LowestVerSion、RecommendVersion、MobileServices.UnavailableStatusの情報を取得
        /// タイムアウトの場合は拾わないようにして、共通エラーは従来のエラーハンドラへ通知
        /// </summary>
        /// <returns>The application start up info async.</returns>
        Task<GetAppStartUpInfoResponse> GetAppStartUpInfoAsync();


        /// <summary>
        /// 現在、決済利用可能なカードを返す
        /// </summary>
        /// <returns></returns>
        Task<GetSuicaCardInfoResponse.Card> GetAvailableCardFirstOrDefault(bool judgeAvailable = true,
                                                                                bool judgeUnfinished = true,
                                                                                bool judgeCardStatus = true,
                                                                                bool judgeNegaState = true);

        /// <summary>
        /// アクセストークンを削除
        /// </summary>
        void ClearAccessToken();

        /// <summary>
        /// リフレッシュトークンを削除
        /// </summary>
        void ClearRefreshToken();

        /// <summary>
        /// FeliCa Service 切断
        /// </summary>
        void DisconnectFelicaService();

        /// <summary>
        /// Web APIタイマーリセット
        /// チャージ通信時の処理に追加
        /// </summary>
        void ResetWebApiTimer();

        /// <summary>
        /// Write-only, so nothing in this interface reads the value back.
        /// </summary>
        string ServiceID { set; }

        /// <summary>
        /// Settable by callers, unlike most state here, so any screen can raise or clear the
        /// timeout dialog flag.
        /// </summary>
        bool IsShowTimeoutDialog { get; set; }
    }

}
