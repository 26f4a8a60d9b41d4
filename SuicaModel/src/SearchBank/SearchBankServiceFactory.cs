/*
 * Builds a SearchBankService for each IBankSearchable it is given, passing along the web API and
 * character converter it was constructed with.
 */
using MobileSuicaNGAPI.Client;
using Suica.Model.Utils;

namespace Suica.Model.SearchBank
{
    public class SearchBankServiceFactory : ISearchBankServiceFactory
    {
        private readonly IWebAPI _webAPI;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

        public SearchBankServiceFactory(
            IWebAPI webAPI,
            IJapaneseCharacterConverter japaneseCharacterConverter)
        {
            _webAPI = webAPI;
            _japaneseCharacterConverter = japaneseCharacterConverter;
        }

        /// <summary>
        /// Explicit interface implementation, so callable only through ISearchBankServiceFactory;
        /// each call returns a new service.
        /// </summary>
        ISearchBankService ISearchBankServiceFactory.SearchBankServiceFactory(IBankSearchable bankSearchable)
        {
            return new SearchBankService(bankSearchable,
                _webAPI,
                _japaneseCharacterConverter);
        }
    }
}
