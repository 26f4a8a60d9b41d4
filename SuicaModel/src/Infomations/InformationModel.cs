/*
 * Defines the shapes a notice message takes along its way. NoticeList and Notice match the server
 * JSON: "InfoMessage" wraps the list, and each JsonProperty name fixes a key. NoticeRealm is the
 * row stored in Realm, with dates kept as strings; it adds local-only suppress, read and
 * image-byte fields that Notice lacks. NoticeForView holds those same local fields next to typed
 * dates for display. NoticeWithDidRead is a small JSON pair that records whether a message ID has
 * been read.
 */
using MobileSuicaNGAPI.Client;
using Newtonsoft.Json;
using PropertyChanged;
using Realms;
using Suica.Debug.Utility;
using Suica.Model.Utils;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.Infomations
{
    /// <summary>
    /// お知らせメッセージ既読情報
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class NoticeWithDidRead
    {
        /// <summary>
        /// The class is OptIn, so only members marked with JsonProperty are written. ID has no
        /// setter, so Json.NET fills it through the constructor by matching the parameter name id.
        /// </summary>
        [JsonProperty] public string ID { get; }

        [JsonProperty] public bool DidRead { get; set; }

        public NoticeWithDidRead(string id, bool didRead)
        {
            ID = id;
            DidRead = didRead;
        }
    }

    /// <summary>
    /// お知らせメッセージ
    /// </summary>
    public class NoticeForView
    {
        /// <summary>メッセージID</summary>
        public int MessageId { get; set; }
        /// <summary>配信開始日時</summary>
        public DateTime StartDate { get; set; }
        /// <summary>配信終了日時</summary>
        public DateTime EndDate { get; set; }
        /// <summary>メッセージタイトル</summary>
        public string Title { get; set; }
        /// <summary>メッセージ本文</summary>
        public string Message { get; set; }
        /// <summary>外部リンクURL</summary>
        public string Url { get; set; }
        /// <summary>ポップアップ表示フラグ</summary>
        public bool PopupDisplayFlag { get; set; }
        /// <summary>ポップアップ抑止フラグ</summary>
        public bool PopupSuppressFlag { get; set; }
        /// <summary>既読フラグ</summary>
        public bool IsAlreadyRead { get; set; }
        /// <summary>画像</summary>
        public byte[] ImageBody { get; set; }
    }

    /// <summary>
    /// お知らせメッセージリストレスポンス
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class NoticeList
    {
        /// <summary>
        /// When the JSON has no "InfoMessage" key, Notices stays null rather than becoming an empty
        /// list.
        /// </summary>
        [JsonProperty(PropertyName = "InfoMessage")]
        public List<Notice> Notices { get; set; }
    }

    /// <summary>
    /// お知らせメッセージ
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Notice
    {
        /// <summary>メッセージID</summary>
        [JsonProperty(PropertyName = "MessageId")]
        public int MessageId { get; set; }
        /// <summary>メッセージタイトル</summary>
        [JsonProperty(PropertyName = "Title")]
        public string Title { get; set; }
        /// <summary>配信開始日時</summary>
        [JsonProperty(PropertyName = "StartDate")]
        public DateTime StartDate { get; set; }
        /// <summary>配信終了日時</summary>
        [JsonProperty(PropertyName = "EndDate")]
        public DateTime EndDate { get; set; }
        /// <summary>メッセージ本文</summary>
        [JsonProperty(PropertyName = "Message")]
        public string Message { get; set; }
        /// <summary>表示順</summary>
        [JsonProperty(PropertyName = "OrderRow")]
        public int OrderRow { get; set; }
        /// <summary>配信対象</summary>
        [JsonProperty(PropertyName = "InfoTarget")]
        public string InfoTarget { get; set; }
        /// <summary>外部リンクURL</summary>
        [JsonProperty(PropertyName = "Url")]
        public string Url { get; set; }
        /// <summary>ポップアップ表示フラグ</summary>
        [JsonProperty(PropertyName = "PopupDisplayFlag")]
        public bool PopupDisplayFlag { get; set; }
        /// <summary>画像</summary>
        [JsonProperty(PropertyName = "Image")]
        public string Image { get; set; }
        /// <summary>画像更新日時</summary>
        [JsonProperty(PropertyName = "ImageUpdateDate")]
        public string ImageUpdateDate { get; set; }
    }

    /// <summary>
    /// Preserve(AllMembers) keeps the linker from removing properties that Realm only reaches
    /// through reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    class NoticeRealm: RealmObject
    {
        /// <summary>
        /// Realm keys rows by MessageId, so there is at most one stored row per message.
        /// </summary>
        [PrimaryKey]
        [DoNotNotify]
        [Preserve]
        public int MessageId { get; set; }

        /// <summary>
        /// DoNotNotify keeps PropertyChanged weaving off these properties, which Realm manages
        /// itself.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string Title { get; set; }

        /// <summary>
        /// The start and end dates are stored as strings, unlike the DateTime values in Notice and
        /// NoticeForView.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string StartDate { get; set; }

        [DoNotNotify]
        [Preserve]
        public string EndDate { get; set; }

        [DoNotNotify]
        [Preserve]
        public string Message { get; set; }

        [DoNotNotify]
        [Preserve]
        public int OrderRow { get; set; }

        [DoNotNotify]
        [Preserve]
        public string Url { get; set; }

        [DoNotNotify]
        [Preserve]
        public bool PopupDisplayFlag { get; set; }

        [DoNotNotify]
        [Preserve]
        public string Image { get; set; }

        [DoNotNotify]
        [Preserve]
        public string ImageUpdateDate { get; set; }

        /// <summary>
        /// This field, IsAlreadyRead and ImageBody do not appear in Notice, so a fresh server list
        /// cannot supply them.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public bool PopupSuppressFlag { get; set; }

        [DoNotNotify]
        [Preserve]
        public bool IsAlreadyRead { get; set; }

        [DoNotNotify]
        [Preserve]
        public byte[] ImageBody { get; set; }
    }
}
