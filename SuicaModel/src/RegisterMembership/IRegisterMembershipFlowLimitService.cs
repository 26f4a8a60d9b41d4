using System.Threading.Tasks;

namespace Suica.Model.RegisterMembership
{
    /// <summary>
    /// 会員登録画面遷移制限サービスインターフェース.
    /// </summary>
    public interface IRegisterMembershipFlowLimitService
    {
        /// <summary>
        /// 会員登録関連プロセスへの遷移制限を確認して設定します.
        /// </summary>
        /// <returns>処理結果.</returns>
        Task<bool> CheckAndSetRegisterMembershipLimit();
    }
}
