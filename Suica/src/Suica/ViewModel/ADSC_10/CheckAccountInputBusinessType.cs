namespace Suica.ViewModel.ADSC_10
{
    /// <summary>
    /// その他の業務を画面遷移をする場合に使用するEnum（案件ごとに遷移先が異なるようにパターン分けを行う）
    /// </summary>
    public enum CheckAccountInputBusinessType
    {
        /// <summary>
        /// カード情報画面で選択されたスイカからユーザー情報画面に遷移する、その他の業務を使用するパターン
        /// </summary>
        BusinessType01,

        /// <summary>
        /// カード情報画面で選択されたスイカから地域振興券申し込み画面に遷移する、その他の業務を使用するパターン
        /// </summary>
        BusinessType02,
    }
}
