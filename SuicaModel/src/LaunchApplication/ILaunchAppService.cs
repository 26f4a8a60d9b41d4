/*
 * Handles app launch: it works out the launch pattern as a LaunchViewParam, tries stored tokens,
 * checks login, runs the card migration sequence, and updates the Firebase and agreement tokens.
 * Launch flags, parameters and agreement lists are held as settable properties.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAVASP;
using Suica.Model.AgreementInfo;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Suica.Model.LaunchApplication
{
    public interface ILaunchAppService
    {
        /// <summary>
        /// 起動パターンを判定し、画面遷移用のパラメータを返す
        /// </summary>
        Task<LaunchViewParam> GetLaunchPatternAsync();

        /// <summary>
        /// ローカル保存のトークンを取得を試みる
        /// </summary>
        /// <returns>Task</returns>
        Task<bool> TryGetValidToken(bool isCheckmode);
        /// <summary>
        /// LunchParameterQuery is spelled this way; refer to it exactly as it stands.
        /// </summary>
        string LunchParameterQuery { get; set; }
        LaunchViewParam LaunchViewParam { get; }
        string CustomID { get; set; }
        /// <summary>
        /// LaunchViewParam has only a getter, so this method is the interface's only way to clear
        /// it.
        /// </summary>
        void ClearLaunchViewParam();
        Task<bool> IsLogin();

        #region Migrationシーケンス
        Task<JudgeCardResponse> MigrationJudgeCardAsync(ILocalPartialCardInfo card);
        Task<bool> MigrationSequenceAsync(ILocalPartialCardInfo card);
        #endregion

        string FirebaseDeviceToken { get; set; }
        System.Collections.ObjectModel.ObservableCollection<AgreementInfo.AgreementInfo> AgreementList { get; set; }
        System.Collections.ObjectModel.ObservableCollection<AgreementInfo.AgreementInfo> AgreementListMst { get; set; }

        Task UpdateFirebaseToken();
        Task UpdateAgreementToken(int articlesId, string updateDate);

        Task DerCheckAsync(string fingerprint);

        Task GetAppStartUpInfoAsyncAfterIssueCard();
        Task GetAppStartUpInfoAsyncAfterModelChange();
        IObservable<bool> GetDerCheckResult();
        bool IsAutoLogin { get; set; }
        bool IsMembershipLogin { get; set; }
        bool IsEvdenexLogin { get; set; }
    }

    /// <summary>
    /// Values are explicit, from 0 to 4, so they stay fixed if members are reordered.
    /// </summary>
    public enum eDerCheckResult
    {
        OK = 0,
        NG = 1,
        Error = 2,
        Running = 3,
        None = 4
    }
}
