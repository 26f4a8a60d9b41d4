namespace Suica.ViewModel;

/// <summary>
/// マイナンバーチェックの結果
/// </summary>
public enum MSValidationCheckResult
{
    /// <summary>
    /// 成功
    /// </summary>
    Success,

    /// <summary>
    /// 必須エラー
    /// </summary>
    NoRequiredError,

    /// <summary>
    /// 桁数エラー
    /// </summary>
    LengthError,

    /// <summary>
    /// 文字種エラー
    /// </summary>
    CharTypeError
}

/// <summary>
/// ログイン設定変更パラメータ
/// </summary>
/// <description>
/// ビューモデルに渡される
/// </description>
public enum LoginMethodSettingParam : int
{
    /// <summary>
    /// 通常ログイン
    /// </summary>
    NormalLogin = 0,
    /// <summary>
    /// 生体情報ログイン
    /// </summary>
    BiometricsLogin=1
}

/// <summary>
/// ビューモデルから戻ってくる処理
/// </summary>
/// <description>
/// ビューモデルから戻ってくる
/// </description>
public enum RechargeResult
{
    /// <summary>
    /// 継続チャージ
    /// </summary>
    ContinueCharge,

    /// <summary>
    /// ちょうどチャージ完了
    /// </summary>
    CompleteChoudoCharge,

    /// <summary>
    /// キャンセル
    /// </summary>
    Cancel
}

/// <summary>
/// ビューモデルから戻ってくる処理
/// </summary>
/// <description>
/// ビューモデルから戻ってくる
/// </description>
public enum NoticeDialogExecution
{

    /// <summary>
    /// キャンセル
    /// </summary>
    cancel,

    /// <summary>
    /// リンク遷移
    /// </summary>
    Link,

    /// <summary>
    /// 確認ボタン押下(チェック済)
    /// </summary>
    ButtonWithChecked,

    /// <summary>
    /// 確認ボタン押下(未チェック)
    /// </summary>
    ButtonWithoutChecked
}

/// <summary>
/// お知らせ定期通知ダイアログ表示可否結果
/// </summary>
public enum MigrationResult
{
    /// <summary>
    /// 表示する
    /// </summary>
    Success,

    /// <summary>
    /// 表示しない
    /// </summary>
    NotAvailable,

    /// <summary>
    /// バナー情報が空
    /// </summary>
    None
}

/// <summary>
/// オートチャージお知らせの表示タイプ
/// </summary>
public enum AutoChargeNotificationType
{
    /// <summary>
    /// Explicit values, so stored or passed integers keep their meaning even if members are
    /// reordered.
    /// </summary>
    None = 0,
    Setting = 1,
    Resetting = 2
}

/// <summary>
/// オンボーディングの遷移先
/// </summary>
public enum OnboardingInteractionResult 
{
    /// <summary>
    /// Result the onboarding view returns to pick the next step.
    /// </summary>
    Next,
    Skip,
    End
}
/// <summary>
/// Kinds of result for sub mail address registration, returned to the caller.
/// </summary>
public enum RegisterSubMailAddressOperationKind {
    Register,
    DisableWithoutRegister,
    Cancel,
    Delete,
}
    
/// <summary>
/// These four credit card enums share the same members but are separate types, so a value from one
/// flow cannot be passed to another without a cast.
/// </summary>
public enum RegisterCreditCardMode
{
    AddCard,
    ChangeCard,
    Cancel
}

public enum NewIssueCommuterPassRegisterCreditCardMode
{
    AddCard,
    ChangeCard,
    Cancel
}

public enum NewIssueImportCardRegisterCreditCardMode
{
    AddCard,
    ChangeCard,
    Cancel
}

public enum NewIssueMySuicaRegisterCreditCardMode
{
    AddCard,
    ChangeCard,
    Cancel
}

/// <summary>
/// トップ画面のバナーボタン情報の種類
/// </summary>
public enum BannerButtonType
{
    /// <summary>
    /// Kinds of button in the top screen's banner list, including the expand and collapse buttons.
    /// </summary>
    BannerButton,
    ShowAllBannerButton,
    ShowLessBannerButton
}
