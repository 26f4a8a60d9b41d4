namespace Suica.Model.SuicaNameChange
{
    /// <summary>
    /// Plain holder for a card's IDm and Cid; nothing is validated.
    /// </summary>
    public class GetUserInfoDataCard
    {
        public string IDm { get; set; }

        public string Cid { get; set; }
    }
}
