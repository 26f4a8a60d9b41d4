/*
 * Holds display data for one Suica card: identifiers, name, balance text and wallet link status as
 * plain properties. SuicaType is the only property with logic: its setter turns a type code string
 * into a fixed label and stores the label, not the code.
 */
namespace Suica.ViewModel
{
    using MobileSuicaNGAPI.API.NAVAMC;
    using ReactiveUI;
    using Suica.Model.ApplicationStates;
    using Suica.Model.ModelChange;
    using Suica.Model.Services;

    public class ImportedSuicaInfo
    {
        public string IDm { get; set; }
        public string Cid { get; set; }
        public string SuicaCardName { get; set; }

        private string _suicaType;
        public string SuicaType
        {
            get => _suicaType;
            // Reading back gives the label, so setting "11" and then getting returns the My Suica
            // label; any code not listed, such as "9" or null, stores null.
            set
            {
                switch (value)
                {
                    case "0":
                        _suicaType = "無記名 Suica";
                        break;
                    case "11":
                    case "1":
                    case "8":
                        _suicaType = "My Suica（記名式）";
                        break;
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                        _suicaType = "Suica定期券";

                        break;
                    default:
                        _suicaType = null;
                        break;
                }
            }
        }

        public bool IsBalanceDecided { get; set; }

        public string BalanceText { get; set; }

        public GetBeforeChgCardInfoResponse.eWalletLinkStatus? WalletLinkStatus { get; set; }
    }
}
