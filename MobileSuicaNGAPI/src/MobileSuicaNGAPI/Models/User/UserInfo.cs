namespace MobileSuicaNGAPI.Models.User
{
    /// <summary>
    /// Plain holder for the user's name fields, in both ordinary and kana form.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 名
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// 姓
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// 名（カナ）
        /// </summary>
        public string FirstNameKana { get; set; }

        /// <summary>
        /// 姓（カナ）
        /// </summary>
        public string LastNameKana { get; set; }
    }
}
