using MobileSuicaNGAPI.API.NACMSB;
using Suica.Model.MemberShips;

namespace Suica.Model.RegisterCreditCard
{
    /// <summary>
    /// クレジットカード登録情報の業務種別を決定する列挙型を保持するインターフェース.
    /// </summary>
    public interface IBusinessTypeSelectable
    {
        /// <summary>
        /// クレジットカード新規登録では、セキュリティコードが必要な情報.
        /// </summary>
        string SecurityCodeConfirmationForNecessity { get; }

        /// <summary>
        /// セキュリティコード入力後でないと、クレジットカード情報登録判定ＡＰＩが使えないケース.
        /// </summary>
        string SecurityCodeConfirmationAfterInput { get; }

        /// <summary>
        /// 入力された個人情報からAPI要求情報を作成する.
        /// </summary>
        /// <param name="personalEntity">個人情報.</param>
        /// <returns>API要求情報.</returns>
        CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity);
    }
}
