using System;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using System.Collections.ObjectModel;
using System.Reactive;
using Suica.Model.Entities.RealmObjects;

namespace Suica.Model.Infomations
{
    /// <summary>
    /// Both setter methods address a notice by its int messageId. The completion observable emits
    /// Unit, which carries no data, so subscribers read NoticeList again after it fires.
    /// </summary>
    public interface ISuicaInfomationProvider
    {
        /// <summary>
        /// 表示しているお知らせ一覧のクラス。
        /// Realmへの保存前クラスで、Realmと同期する
        /// お知らせ一覧を取得した（ サーバ応答を受け取った）場合のみデータが更新される
        /// </summary>
        ReadOnlyObservableCollection<NoticeForView> NoticeList { get; }

        /// <summary>
        /// お知らせ情報一覧取得
        /// </summary>
        Task<bool> GetNoticeListAsync();

        /// <summary>
        /// ポップアップ抑止を設定
        /// </summary>
        Task SetNoticePopupSuppress(int messageId);

        /// <summary>
        /// お知らせが既読ステータスとさせ、PmSvrへ行為を通知する
        /// </summary>
        Task SetNoticeIsAlreadyRead(int messageId);

        /// <summary>
        /// お知らせ情報が保存されていないお知らせ情報テーブルを削除する
        /// </summary>
        Task RemoveNoticeTable();

        /// <summary>
        /// お知らせ情報一覧取得完了通知を取得する
        /// </summary>
        IObservable<Unit> GetNoticeListCompletedObservable { get; }
    }
}
