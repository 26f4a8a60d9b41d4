using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAEN;
using Suica.Model.SearchBank;
using System.Reactive.Subjects;

namespace Suica.Model.RegisterBank
{
    /// <summary>
    /// 銀行口座登録モデルのインターフェース.
    /// </summary>
    public interface IRegisterBankService : IBankSearchable
    {
        /// <summary>
        /// 対象IDm.
        /// </summary>
        ReplaySubject<string?> CurrentSuicaBankIDm { get; }

        /// <summary>
        /// 対象CID.
        /// </summary>
        ReplaySubject<string?> CurrentSuicaBankCid { get; }
    }
}
