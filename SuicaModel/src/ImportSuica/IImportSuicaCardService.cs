using System;
namespace Suica.Model.ImportSuica
{
    /// <summary>
    /// 他社ICカード取り込みサービス
    /// </summary>
    public interface IImportSuicaCardService
    {
        /// <summary>
        /// suicaカード入力欄
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> SuicaNumber { get; }

        /// <summary>
        /// 有効期限日年
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<int?> ExpiredYear { get; }

        /// <summary>
        /// 有効期限日月
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<int?> ExpiredMonth { get; }

        /// <summary>
        /// 有効期限日日
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<int?> ExpiredDay { get; }

        /// <summary>
        /// ICカードの有効期限日の妥当性の確認
        /// </summary>
        IObservable<bool> ValidExpiredDate { get; }
    }
}
