using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.LaunchApplication
{
    /// <summary>
    /// 起動画面に渡すパラメータ
    /// </summary>
    public class LaunchViewParam
    {
        /// <summary>
        /// initialize.jsonにルーティング表作成不具合対応前は
        /// DefaultStartUpScreenはMembershipMenu(307) か TopHome(401 or 402)
        /// </summary>
        public eScreenID? StartUpID { get; set; }

        /// <summary>
        /// natOrgService.StartUp.UpdateURLの値
        /// natOrgService.StartUp()のURLユーティリティ戻り値URLTypeがValid(OpenAppUpdWebAPI#1)のときのみ設定する
        /// </summary>
        public string? UpdateURL { get; set; }

        /// <summary>
        /// Terminal画面に表示するメッセージ
        /// </summary>
        public string? ScreenParam { get; set; }

        /// <summary>
        /// 会員TOP画面UpdateScratchPad画面やReissueMobileSuica画面に戻る際に使用する
        /// ReissueMobileSuica用
        /// </summary>
        public eScreenID? ScreenWhenUpdateCancelled { get; set; }

        /// <summary>
        /// スクラッチパッド存在確認結果
        /// </summary>
        public eDecisionCode? DecisionCode { get; set; }

        /// <summary>
        /// リフレッシュトークンが保存されている場合の有効判定結果(有効:true/無効:false)
        /// </summary>
        public bool IsRefreshTokenValid { get; set; } = false;

        /// <summary>
        /// お知らせ情報が0より大きいレコード数を返した場合に1を返し、それ以外は0を返す
        /// ※入会案内表示モード = 0 の場合
        /// お知らせ情報が0のレコード数を返した場合に2を返し、それ以外は0を返す
        /// ※入会案内表示モード = 1 の場合
        /// </summary>
        public bool ArticlesDisplayFlag { get; set; }

        /// <summary>
        /// ログインボタン押下時、Selected(待遇ロックが解除された)のメッセージを表示する
        /// </summary>
        public List<GetAppStartUpInfoResponse.ArticlesInformationListItem>? ArticlesInformation { get; set; }

        /// <summary>
        /// ログインしていない場合は0<br/>
        /// リフレッシュトークンの有効判定が正常ではない場合は1<br/>
        /// [認証リンク生成]非ありならば２<br/>
        /// [認証リンク生成]非なしの場合は３が設定される<br/>
        /// それ以外は[認証リンク生成]認証リンク設定状態コード
        /// </summary>
        public int EvdeNexLinkState { get; set; }

        /// <summary>
        /// 誘導先画面によってはIDmNotFoundForRaderDetectedをスローし、データ選択画面に遷移する
        /// * Terminal:デバイスからIDmが取得できなかったことを画面表示する際にtrue
        /// * それ以外: データ選択画面に遷移処理している完了時にtrue
        /// </summary>
        public bool CardAddDeterFlag { get; set; }
    }
}
