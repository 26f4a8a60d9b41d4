/*
 * Identifies the app's screens and screen states with one enum whose members carry no explicit
 * values, so each takes its declaration position, starting with login as 0.
 */
namespace Suica.Model.Constants
{
    public enum ScreenID
    {
        /// <summary>
        /// Numbering is implicit, so inserting or reordering a member shifts the value of every
        /// later member. If these values are ever stored or compared as integers, add new members
        /// at the end.
        /// </summary>
        login,                           /* ログイン */
        saveAuthTicket,                  /* 認証チケットの保存 */
        initConfirm,                     /* 初期認証(確認) */
        userLogin,                       /* Suicaユーザログイン */
        suicaSelect,                     /* Suica選択 */
        newInitPre,                      /* 電子認証（事前処理） */
        preUserLogin,                    /* Suicaユーザログイン（事前処理） */
        generalInput,                    /* 申込者情報入力 */
        generalConfirm,                  /* 申込者情報入力（確認） */
        addSuicaAnonymous,               /* 新規発行のみのかんたん記名 */
        sfChargeCommuterPass,            /* SFチャージ１（定期券・緑の窓口） */
        sfCharge,                        /* SFチャージ */
        upgradeInput,                    /* ビューカード・ステータスアップ申込者情報入力 */
        upgradeConfirm,                  /* ビューカード・ステータスアップ申込者情報入力（確認） */
        upgradeComplete,                 /* ビューカード・ステータスアップ完了 */
        addSuicaInput,                   /* 記名カード追加 */
        addSuicaConfirm,                 /* 記名カード追加内容確認画面 */
        sf,                              /* SF繰越 */
        seAccessStart,                   /* SE初期化開始 */
        sfChargeComplete,                /* SFチャージ（完了） */
        sfHistory,                       /* SF入出場精算履歴 */
        teiki,                           /* 定期券・緑の窓口 */
        teikiPurchaseCompleted,          /* 購入完了(チャージ有) */
        teikiPurchaseCompletedToMesia,   /* 購入完了(遷移) */
        green,                           /* 定期券・緑の窓口＞緑の窓口 */
        greenPurchaseCompleted,          /* 購入完了(チャージ有) */
        mobatoku,                        /* もっとトクーダ */
        mobatokuComplete,                /* もっとトクーダ紐付け完了画面 */
        commonMessage,                   /* 汎用メッセージ */
        /// <summary>
        /// IssueNewCard, BeforeScreen, NextDaySF and NextDaySFMediaChange break the lower camel
        /// case of the earlier members; refer to them exactly as spelled.
        /// </summary>
        IssueNewCard,                    /* 新規発行タブ選択状態 */
        BeforeScreen,                    /* 既存画面に遷移（サンリオ分岐用） */
        NextDaySF,                       /* 翌日精算（SFタブ画面内専用） */
        NextDaySFMediaChange,            /* 翌日精算（メディア変更後・SFタブ画面内専用） */
        /// <summary>
        /// ADSC999 is the last of 34 members, so its implicit value is 33.
        /// </summary>
        ADSC999,                         /* ADSC基準 : 変数の格納のみ */
    }
}
