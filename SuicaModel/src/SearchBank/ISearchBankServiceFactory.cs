namespace Suica.Model.SearchBank
{
    /// <summary>
    /// <see cref="ISearchBankService"/> を生成する機能を提供するファクトリ。
    /// </summary>
    public interface ISearchBankServiceFactory
    {
        /// <summary>
        /// <see cref="ISearchBankService"/> のインスタンスを作成する。
        /// </summary>
        /// <returns></returns>
        ISearchBankService SearchBankServiceFactory(IBankSearchable bankSearchable);
    }
}
