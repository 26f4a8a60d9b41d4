using System.Net.Http;
using Newtonsoft.Json;
using MobileSuicaNGAPI.Util;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.Interfaces
{
    /// <summary>
    /// エラー発生時にダイアログを表示するのに必要な情報
    /// </summary>
    public class ErrorDialogInfo
	{
        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; set; }
	}
}
