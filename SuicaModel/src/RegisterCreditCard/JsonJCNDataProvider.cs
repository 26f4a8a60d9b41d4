using static MobileSuicaNGAPI.API.NAKAMD.RegistCreditCardInfoRequest;
using Suica.Debug.Utility;
using Suica.Model.DAO;
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.Model.RegisterCreditCard
{
    /// <summary>
    /// Provides credit card data from json file.
    /// クレジットカードデータ
    /// </summary>
    public class JsonJCNDataProvider : IJCNDataProvider
    {
        readonly IJsonDao _jsonDao;
        readonly string _jcnJsonFilePath;

        /// <summary>
        /// Credit card info.
        /// クレジットカード情報
        /// </summary>
        public CreditCard[] CreditCardInfo { get; private set; } = null;

        public JsonJCNDataProvider(IJsonDao jsonDao, 
                                   string jcnJsonFilePath)
        {
            _jsonDao = jsonDao;
            _jcnJsonFilePath = jcnJsonFilePath;
        }

        /// <summary>
        /// 中間ファイルからクレジットカードの情報を取得する。
        /// 中間ファイルが存在しない場合は空のカード情報を持つ中間ファイルを生成して false を返す
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LoadCreditCardData()
        {
            if (!File.Exists(_jcnJsonFilePath))
            {
                // The file gets a one-element array holding a default card. CreditCardInfo stays
                // null here, so a later load reads this array and returns true.
                await _jsonDao.SerializeJsonAsync(_jcnJsonFilePath, new CreditCard[] { new CreditCard() });
                Logger.Debug("IssueCardFilePath not found. Generate file" + _jcnJsonFilePath);
                return false;
            }
            //from json file.
            CreditCardInfo = await _jsonDao.DeserializeJsonAsync<CreditCard[]>(_jcnJsonFilePath);

            // A null result and an empty array both give false.
            return CreditCardInfo?.Any() ?? false;
        }

        /// <summary>
        /// Get credit card info from jcn file.
        /// If CreditCardInfo is null or empty, LoadCreditCardData is called first.
        /// Then the card with the same cardnumber and cardperiod that are passed from argument is searched.
        /// jcnファイルからクレジットカード情報を取得する
        /// クレジットカード情報が未読み込みまたは空の場合は、
        /// 中間ファイルからクレジットカード情報データの再読み込みを行う
        /// </summary>
        /// <param name="cardNumber">Card number for looking up. 検索対象のクレジットカード番号</param>
        /// <param name="cardPeriod">Card expiration date for looking up. 検索対象のクレジットカード有効期限</param>
        /// <returns>The matching card, or null if not found.</returns>
        public IObservable<CreditCard> GetCreditCardInfo(string cardNumber, string cardPeriod)
        {
            // Nothing runs until subscription, and each subscriber repeats the check and possible
            // reload.
            return Observable.Create<CreditCard>(async observer =>
            {
                // Refresh credit card info when CreditCardInfo was null or no CreditCard data. 
                if (CreditCardInfo is null || !CreditCardInfo.Any())
                    await LoadCreditCardData();

                // This always emits exactly one value. It is null when nothing is loaded or no
                // card matches both strings exactly.
                observer.OnNext(CreditCardInfo?.FirstOrDefault(c => c.CardNumber == cardNumber && c.CardPeriod == cardPeriod));
                observer.OnCompleted();

                // The sequence has already completed by this point, so there is nothing left to
                // cancel.
                return Disposable.Empty;
            });
        }
    }
}
