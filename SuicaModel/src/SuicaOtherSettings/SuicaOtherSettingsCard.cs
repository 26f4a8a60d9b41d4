/*
 * Plain data holder carrying a card's IDm and Cid strings and nothing else.
 */
namespace Suica.Model.SuicaOtherSettings
{
    public class SuicaOtherSettingsCard
    {
        public string IDm { get; set; }
        public string Cid { get; set; }
    }
}
