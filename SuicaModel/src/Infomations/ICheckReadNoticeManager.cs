/*
 * Keeps notices paired with read state in NoticeList and checks a passed NoticeList against read
 * state, returning a NoticeList.
 */
using MobileSuicaNGAPI.API.NACMSB;
using Realms;
using Suica.Model.Entities.RealmObjects;
using System.Collections.Generic;

namespace Suica.Model.Infomations
{
    public interface ICheckReadNoticeManager
    {
        public IList<NoticeWithDidRead> NoticeList { get; }

        public void LoadAsync();

        /// <summary>
        /// 未読、表示抑止、表示社内行為確認（MAX値）をすべて確認する
        /// </summary>
        public NoticeList CheckAllNoticeDidRead(NoticeList noticeList);
    }
}
