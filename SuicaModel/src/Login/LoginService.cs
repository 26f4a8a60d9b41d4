/*
 * Logs in through the web API in three ways: the Mobile Suica password, the ID and password held
 * in MyRalraVioId and MyRalraVioPassword, or a one-time key. Each request carries the IDm of every
 * card in the app state's card list. The password, its hash, the scratch-pad flag and the
 * ID/password pair are read from the BehaviorSubjects, so callers must push those values before
 * calling. On success the group user number is written to the app state and a refresh token is
 * saved through the token provider. Only the password login turns a service warning or error into
 * LoginErrorException; every variant reports other failures through its return value.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Interfaces;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.Utils;
using System.Reactive.Subjects;
using static MobileSuicaNGAPI.Constants.CommonConstants;

namespace Suica.Model.Login
{
    /// <summary>
    /// ログインサービス
    /// </summary>
    public class LoginService : ILoginService
    {
        /// <summary>
        /// [MobileSuicaCheckPassword]ログイン方針情報.ログイン方針
        /// </summary>
        public const int LoginPolicyBased = 0;

        /// <summary>
        /// [MobileSuicaCheckPassword]ログイン方針情報.ログイン方針
        /// 違反時のログイン処理
        /// </summary>
        public const int LoginPolicyViolation = 1;

        /// <summary>
        /// [MobileSuicaCheckPassword]ログインエラーフラグ.ログインエラー
        /// </summary>
        public const int LoginError = 0;

        /// <summary>
        /// [MobileSuicaCheckPassword]ログインエラーフラグ.メイン画面に遷移 
        /// </summary>
        public const int LoginToMain = 1;

        /// <summary>
        /// [MobileSuicaCheckPassword]ログインエラーフラグ.パスワード変更画面に遷移
        /// </summary>
        public const int LoginToPasswordChange = 2;

        /// <summary>
        /// MobileSuica パスワードのObservableフィールド
        /// </summary>
        public BehaviorSubject<string> MobileSuicaPassword { get; } = new("");

        /// <summary>
        /// MobileSuica パスワードHash値のObservableフィールド
        /// </summary>
        public BehaviorSubject<string> MobileSuicaPasswordHash { get; } = new("");

        /// <summary>
        /// ScratchPad使用フラグのObservableフィールド
        /// </summary>
        public BehaviorSubject<bool> UseScratchPad { get; } = new(false);

        /// <summary>
        /// JREポイントId(eメールアドレス)のObservableフィールド
        /// </summary>
        public BehaviorSubject<string> MyRalraVioId { get; } = new("");

        /// <summary>
        /// JREポイントパスワードのObservableフィールド
        /// </summary>
        public BehaviorSubject<string> MyRalraVioPassword { get; } = new("");

        /// <summary>
        /// Injected collaborators. All are set once in the constructor, and the felica provider is
        /// not used by any method in this class.
        /// </summary>
        readonly ILogger _logger;
        readonly IRefleshTokenProvider _refleshTokenProvider;
        readonly IFelicaProvider _felicaProvider;
        readonly IWebAPI _webAPI;
        readonly IAppStateService _appStateService;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoginService(ILogger logger,
                            IRefleshTokenProvider refleshTokenProvider,
                            IFelicaProvider felicaProvider,
                            IWebAPI webAPI,
                            IAppStateService appStateService
                            )
        {
            _logger = logger;
            _refleshTokenProvider = refleshTokenProvider;
            _felicaProvider = felicaProvider;
            _webAPI = webAPI;
            _appStateService = appStateService;
        }

        /// <summary>
        /// モバイルSuicaログイン（パスワードあり）
        /// </summary>
        /// <param name="password">パスワード</param>
        /// <returns>取得したデータ【[MobileSuicaCheckPassword]ログイン方針情報.ログイン方針】</returns>
        /// <exception cref="InvalidRequestException">IDmが取得できない</exception>
        /// <exception cref="LoginErrorException">System hold の場合</exception>
        public async Task<int> MobileSuicaLoginAsync(string password)
        {
            // The same request type serves all three logins. What is set on it (a password, an
            // ID/password pair or a one-time key) decides which kind of login is sent.
            var request = new LoginRequest();

            // A null or empty list throws below before anything is sent, so a login never goes out
            // without at least one card having been listed.
            var cardList = _appStateService.SuicaCardInfoList;

            // SuicaCardInfoListItemからIDｍ取得
            if (cardList is not null && cardList.Any())
            {
                foreach (var card in cardList)
                {
                    string? idm = card.GetIDm();
                    // Cards with a null or empty IDm are skipped. For example, three cards where
                    // one has no IDm add two IDms. A non-empty list whose IDms are all empty adds
                    // none and does not throw.
                    if (!string.IsNullOrEmpty(idm))
                    {
                        request.AddCard(idm);
                    }
                }
            }
            else
            {
                // The exception carries LoginPolicyBased (0) as its argument.
                throw new InvalidRequestException(LoginPolicyBased);
            }

            // モバイルSuicaパスワード設定
            if (UseScratchPad.Value)
            {
                // スクラッチパッドがONは入力されたパスワードのHash値をオーガナイザのWEBAPIに渡す（logのパスワードはマスク）
                request.SetSuicaPassword(MobileSuicaPasswordHash.Value, useScratchpad: true);
            }
            else
            {
                // With the scratch pad off, an empty or null password is sent as null rather than
                // as an empty string.
                if (!string.IsNullOrEmpty(password))
                {
                    request.SetSuicaPassword(password, useScratchpad: false);
                }
                else
                {
                    request.SetSuicaPassword(null, useScratchpad: false);
                }
            }

            var response = await _webAPI.LoginAsync(request);

            // The result code is checked before the general success test. A service warning or
            // error therefore throws LoginErrorException instead of returning LoginError.
            var busiResultCode = BusinessResultCodeConverter.Convert(response.Header!.ResultCode);
            if (busiResultCode is BusinessResultCode.ServiceWarning or BusinessResultCode.ServiceError)
            {
                // システムホールドの場合は、ログアウト画面に自動遷移させる為、例外とする
                throw new LoginErrorException(response.Header.Message!);
            }

            // Any other unsuccessful header returns LoginError (0). In that case no user number or
            // token is stored.
            if (!WebApiUtil.Succeeded(response.Header))
            {
                return LoginError;
            }

            // A missing group user number is only logged here. The cast below still runs on the
            // value.
            if (!(response.Result?.GroupUserNumber).HasValue)
            {
                Logger.Debug("GroupUserNumber has no value.");
            }

            // 総合ユーザ番号
            _appStateService.SetGroupUserNumber((int)response.Result!.GroupUserNumber!);

            // [トークン使用:有効]時のみ、レスポンスのトークンを保持する
            if (response?.Result?.RefreshToken != null)
            {
                // The token is saved only when the response contains one. Otherwise any token
                // already saved stays unchanged.
                _refleshTokenProvider.SaveToken(response.Result.RefreshToken);
            }

            // NonPasswordFlg true returns LoginToPasswordChange (2), and false returns LoginToMain
            // (1).
            return response!.Result!.NonPasswordFlg!.Value ? LoginToPasswordChange : LoginToMain;
        }

        /// <summary>
        /// myjreアカウントログイン
        /// </summary>
        /// <returns>ログインに成功した場合はtrue</returns>
        /// <exception cref="InvalidRequestException">IDmが取得できない</exception>
        public async Task<bool> MyRalraVioLoginAsync()
        {
            var request = new LoginRequest();

            // The ID is set after ReplaceYenToBackSlash is applied. The password is set exactly as
            // entered.
            request.SetMyEVDENEX(MyRalraVioId.Value.ReplaceYenToBackSlash(), MyRalraVioPassword.Value);

            var cardList = _appStateService.SuicaCardInfoList;

            // SuicaCardInfoListItemからIDｍ取得
            if (cardList is not null && cardList.Any())
            {
                foreach (var card in cardList)
                {
                    string? idm = card.GetIDm();
                    if (!string.IsNullOrEmpty(idm))
                    {
                        request.AddCard(idm);
                    }
                }
            }
            else
            {
                throw new InvalidRequestException(LoginPolicyBased);
            }

            // This variant has no LoginErrorException path. Every unsuccessful header, including a
            // service warning or error, simply returns false.
            var response = await _webAPI.LoginAsync(request);
            if (!WebApiUtil.Succeeded(response.Header))
            {
                return false;
            }

            if (!(response.Result?.GroupUserNumber).HasValue)
            {
                Logger.Debug("GroupUserNumber has no value.");
            }

            // 総合ユーザ番号
            _appStateService.SetGroupUserNumber((int)response.Result.GroupUserNumber!);

            // [トークン使用:有効]時のみ、レスポンスのトークンを保持する
            if (response?.Result?.RefreshToken != null)
            {
                // As with the password login, the token is saved only when the response contains
                // one.
                _refleshTokenProvider.SaveToken(response.Result.RefreshToken);
            }
            return true;
        }


        /// <summary>
        /// ワンタイムキーでのログイン処理
        /// </summary>
        /// <param name="oneTimeKey">ワンタイムキー</param>
        /// <returns>ログインに成功した場合はtrue</returns>
        /// <exception cref="InvalidRequestException">IDmが取得できない</exception>
        public async Task<bool> OneTimeLoginAsync(string oneTimeKey)
        {
            var request = new LoginRequest();

            // The one-time key is set before the cards are added. If the card list is empty, the
            // exception below still fires after the key is set.
            request.SetOneTimeKey(oneTimeKey);

            var cardList = _appStateService.SuicaCardInfoList;

            // SuicaCardInfoListItemからIDｍ取得
            if (cardList is not null && cardList.Any())
            {
                foreach (var card in cardList)
                {
                    string? idm = card.GetIDm();
                    if (!string.IsNullOrEmpty(idm))
                    {
                        request.AddCard(idm);
                    }
                }
            }
            else
            {
                throw new InvalidRequestException(LoginPolicyBased);
            }

            var response = await _webAPI.LoginAsync(request);
            if (!WebApiUtil.Succeeded(response.Header))
            {
                return false;
            }

            if (!(response.Result?.GroupUserNumber).HasValue)
            {
                Logger.Debug("GroupUserNumber has no value.");
            }

            // 総合ユーザ番号
            _appStateService.SetGroupUserNumber((int)response.Result.GroupUserNumber!);

            // リフレッシュトークンをファイルに保存する
            _refleshTokenProvider.SaveToken(_webAPI.RefreshToken);

            return true;
        }

        /// <summary>
        /// リフレッシュトークンを保持します
        /// </summary>
        /// <param name="token">リフレッシュトークン</param>
        public void SaveToken(string token)
        {
            // This forwards directly to the token provider and does not touch the app state or the
            // observable fields.
            _refleshTokenProvider.SaveToken(token);
        }

        /// <summary>
        /// 保存されているリフレッシュトークンを削除します
        /// </summary>
        public void RemoveToken()
        {
            // This forwards directly to the token provider. The group user number already set in
            // the app state is left as it is.
            _refleshTokenProvider.RemoveToken();
        }

        /// <summary>
        /// 入力データ不正例外
        /// </summary>
        public class InvalidInputException : Exception
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="message">メッセージ</param>
            public InvalidInputException(string message) : base(message)
            {

            }
        }

        /// <summary>
        /// ログイン認証エラー例外
        /// </summary>
        public class LoginErrorException : Exception
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="message">メッセージ</param>
            public LoginErrorException(string message) : base(message)
            {

            }
        }
    }
}
