namespace Suica.ViewModel
{
    /// <summary>
    /// Constants of the chip's card info. LoginViewModel creates one and reads none of them yet.
    /// </summary>
    public class CardInfoConstants
    {
    }
}
