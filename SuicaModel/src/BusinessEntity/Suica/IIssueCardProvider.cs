
/*
 * Pairs a synchronous IssueCard returning a BeforeIssuedCard with async load and save steps
 * returning bool.
 */
namespace Suica.Model.BusinessEntity.Suica;

public interface IIssueCardProvider
{
    Task<bool> LoadBeforeIssueCards();
    BeforeIssuedCard IssueCard();
    Task<bool> SaveIssueCards();
}
