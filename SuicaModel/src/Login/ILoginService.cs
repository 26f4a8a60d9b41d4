/*
 * Declares login. Credentials and the ID sit in BehaviorSubjects, which always hold a current
 * value. Login methods cover the Suica password, the MyRalraVio ID and a one-time key, alongside
 * saving and removing a token.
 */
using System.Threading.Tasks;

namespace Suica.Model.Login
{
    public interface ILoginService
    {
        /// <summary>
        /// 共通ＩＤ
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MyRalraVioId { get; }

        /// <summary>
        /// Suica会員パスワード
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MobileSuicaPassword { get; }

        /// <summary>
        /// Suica会員パスワードハッシュ
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MobileSuicaPasswordHash { get; }

        /// <summary>
        /// スクラッチパッド設定ありフラグ
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<bool> UseScratchPad { get; }

        /// <summary>
        /// 共通IDパスワード
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> MyRalraVioPassword { get; }

        /// <summary>
        /// Returns an int rather than a LoginResult or a bool, so callers must interpret the number
        /// themselves.
        /// </summary>
        public Task<int> MobileSuicaLoginAsync(string password);
        public Task<bool> MyRalraVioLoginAsync();
        public Task<bool> OneTimeLoginAsync(string oneTimeKey);
        public void SaveToken(string token);
        public void RemoveToken();

    }

    /// <summary>
    /// Values are implicit, so Succeeded is 0, Failed is 1 and NotFillPasswordPolicy is 2.
    /// </summary>
    public enum LoginResult
    {
        Succeeded,  // ログイン成功
        Failed,     // ログイン失敗
        NotFillPasswordPolicy, // 基盤のパスワードポリシーにのっとってない
    }
}
