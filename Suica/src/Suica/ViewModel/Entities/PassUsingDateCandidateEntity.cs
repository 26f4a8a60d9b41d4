/*
 * Holds a pair of suggested start and end dates. It is returned when a commuter or student pass
 * cannot be bought for the requested dates, and either date may be null.
 */
namespace Suica.ViewModel.Entities
{
    /// <summary>
    /// 通勤・通学定期券の買えない日付指定で返す
    /// </summary>
    public class PassUsingDateCandidateEntity
    {
        /// <summary>
        /// 開始日の候補
        /// </summary>
        public DateTime? CandidateStart { get; set; }

        /// <summary>
        /// 終了日の候補
        /// </summary>
        public DateTime? CandidateEnd { get; set; }

        /// <summary>
        /// Stores both dates as given, with no check on their order and no null handling.
        /// </summary>
        public PassUsingDateCandidateEntity(DateTime? candidateStart, DateTime? candidateEnd) 
        {
            CandidateStart = candidateStart;
            CandidateEnd = candidateEnd;
        }
    }
}
