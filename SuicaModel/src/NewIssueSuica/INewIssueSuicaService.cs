using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKAEN;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// Suicaカードの新規発行サービスインターフェース.
    /// </summary>
    public interface INewIssueSuicaService
    {
        /// <summary>
        /// Suicaカードの新規発行仮登録 CID.
        /// </summary>
        string DefaultSuicaCardCid { get; }

        /// <summary>
        /// Suicaカードの新規発行仮登録 IDm.
        /// </summary>
        string DefaultSuicaCardIDm { get; }

        /// <summary>
        /// 入力された Suica 名.
        /// </summary>
        ReplaySubject<string> InputSuicaName { get; }

        /// <summary>
        /// 発行されたカードのCID.
        /// </summary>
        ReplaySubject<string> IssuedSuicaCardCid { get; }

        /// <summary>
        /// 発行されたカードのIDm.
        /// </summary>
        ReplaySubject<string> IssuedSuicaCardIdm { get; }

        /// <summary>
        /// 新規SUICA発行メソッドを実行.
        /// </summary>
        /// <param name="creditCard">注文者クレジットカード.</param>
        /// <param name="token">トークン.</param>
        /// <param name="tdsrTransId">tdsrトランザクションＩＤ.</param>
        Task<bool> ExecuteNewIssueSuicaObservable(RegistUserInfoTempProcessRequest.CreditCard creditCard, string token, string? tdsrTransId = null);

        /// <summary>
        /// SUICA新規発行処理.
        /// </summary>
        /// <returns>処理結果をラップした非同期.</returns>
        Task<RegistUserInfoTempProcessResponse> IssueSuicaImpl(RegistUserInfoTempProcessRequest.CreditCard? creditCard, string? token, string? tdsrTransId = null, bool? checkMode = null);

        /// <summary>
        /// SUICAカード取込メソッドを実行.
        /// </summary>
        /// <param name="suicaNumber">原SUICA番号.</param>
        /// <param name="suicaExpiredDate">原SUICA有効期間.</param>
        /// <param name="creditCard">注文者クレジットカード.</param>
        /// <returns>処理実行結果をラップした非同期タスク.</returns>
        Task<bool> ExecuteImportCardObservable(string suicaNumber, DateTime? suicaExpiredDate, RegistUserInfoTempProcessRequest.CreditCard? creditCard);
    }
}
