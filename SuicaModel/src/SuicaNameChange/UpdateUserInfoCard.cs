namespace Suica.Model.SuicaNameChange
{
    /// <summary>
    /// Carries a card's IDm and Cid with the new card name, unvalidated.
    /// </summary>
    public class UpdateUserInfoCard
    {
        public string IDm { get; set; }

        public string Cid { get; set; }

        public string SuicaCardName { get; set; }
    }
}
