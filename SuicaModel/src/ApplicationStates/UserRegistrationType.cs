namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// 会員種別
    /// </summary>
    public enum UserRegistrationType
    {
        /// <summary>
        /// 非会員
        /// </summary>
        NotRegister,   // 非会員状態.
        /// <summary>
        /// 匿名会員
        /// </summary>
        AnonymousUser, // 匿名会員状態.
        /// <summary>
        /// 会員
        /// </summary>
        User,           // 会員状態.
    }
}
