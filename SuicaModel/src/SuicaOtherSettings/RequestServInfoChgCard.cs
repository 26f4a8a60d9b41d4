/*
 * Plain data holder pairing a card's IDm and Cid strings with three on/off flags: SfUsable,
 * VoiceGuidance and ShinkansenBySF.
 */
namespace Suica.Model.SuicaOtherSettings
{
    public class RequestServInfoChgCard
    {
        public string IDm { get; set; }
        public string Cid { get; set; }
        public bool SfUsable { get; set; }
        public bool VoiceGuidance { get; set; }
        public bool ShinkansenBySF { get; set; }
    }
}
