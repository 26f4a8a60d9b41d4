namespace Suica.Model.Constants
{
    /// <summary>
    /// Only required is pinned, to 0. Every later code counts up by one in declaration order, so
    /// allowedCharacters is 16. default(ValidationErrorCode) therefore reads as required. Add new
    /// codes at the end to keep existing numbers.
    /// </summary>
    public enum ValidationErrorCode
    {
        /// <summary>
        /// 入力必須
        /// </summary>
        required = 0,

        /// <summary>
        /// Shift_JIS変換に失敗
        /// </summary>
        shiftJisConverting,
        /// <summary>
        /// Shift_JISバイト数制限オーバー
        /// </summary>
        shiftJisByteLength,

        /// <summary>
        /// /// 文字数制限オーバー
        /// </summary>
        charactersCount,

        /// <summary>
        /// 半角文字以外
        /// </summary>
        halfWidth,
        /// <summary>
        /// 全角文字以外
        /// </summary>
        fullWidth,
        /// <summary>
        /// 全角カタカナ以外
        /// </summary>
        fullWidthKatakana,

        /// <summary>
        /// 未来日付をしている
        /// </summary>
        futureDate,

        /// <summary>
        /// 1900年1月1日より過去
        /// </summary>
        before_1900_01_01,

        /// <summary>
        /// 半角数字以外
        /// </summary>
        halfWidthNumber,

        /// <summary>
        /// 半角英数以外
        /// </summary>
        halfWidthAlphanumeric,

        /// <summary>
        /// 半角英数と指定された文字以外の文字
        /// </summary>
        halfWidthAlphanumericsAndAllowedCharacters,

        /// <summary>
        /// @が2つ以上含まれている
        /// </summary>
        numberOfAtmark,

        /// <summary>
        /// 月として不正な値
        /// </summary>
        monthRange,

        /// <summary>
        /// 2種類以上の文字がふくまれえて居ない（パスワードで使用）
        /// </summary>
        atLeast2TypesOf,

        /// <summary>
        /// 英数混合でない（パスワードで使用）
        /// </summary>
        mixedAlphanumeric,

        /// <summary>
        /// カード名で使用不可な文字が入力された
        /// </summary>
        allowedCharacters

    }
}
