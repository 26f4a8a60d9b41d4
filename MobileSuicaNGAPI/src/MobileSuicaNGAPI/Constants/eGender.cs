namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 性別 (carried on the wire by GenderConverter)
    /// </summary>
    public enum eGender
    {
        NotSelected,
        Male,
        Female,
    }
}
