using System;
using System.Threading.Tasks;

namespace Suica.Model.Evdenex
{
    /// <summary>
    /// The three subjects are BehaviorSubjects, so each new subscriber gets the current mail
    /// address or registration flag at once. The URL methods return strings directly, and their
    /// optional idm, otc and idmlist arguments default to null.
    /// </summary>
    public interface IEvdenexService
    {
        /// <summary>
        /// メールアドレス
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MailAddress { get; }

        /// <summary>
        /// 副メールアドレス
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> SubMailAddress { get; }

        /// <summary>
        /// jreid登録済みチェック
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<bool> IsRegisterEvdenex { get; }

        /// <summary>
        /// ワンタイムキー生成時のguid
        /// </summary>
        Guid LastGenGuid { get; }

        /// <summary>
        /// SIDを使用して「認証画面」へ遷移するためのURL取得API
        /// </summary>
        string RequestIdpAuthenticationURL(string mode, string idm = null, string otc = null, string[] idmlist = null);

        /// <summary>
        /// 共通IDの関連付け画面にリダイレクトするためのURLを取得するAPI
        /// </summary>
        string StartCommonIdAssociateURL(string otc);

        /// <summary>
        /// 共通IDの関連情報問合せ画面にリダイレクトするためのURLを取得するAPI
        /// </summary>
        string RequestCommonIdInquiryInfoURL(string idm, string[] idmlist = null);

        /// <summary>
        /// ログアウトURLを取得するAPI
        /// </summary>
        string RequestCommonIdLogoutURL(string idm = null);

        /// <summary>
        /// 確認コード生成
        /// </summary>
        Task GetConfirmCode();

        /// <summary>
        /// 確認コード確認
        /// </summary>
        Task<MobileSuicaNGAPI.API.NAKAMD.CheckConfirmCodeResponse> CheckConfirmCode(string code);
    }
}
