namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 結果コード
    /// </summary>
    /// <remarks>
    /// BusinessResultCodeConverter (SuicaModel) parses each field's name into BusinessResultCode, so the
    /// names must stay equal to that enum's members.
    /// </remarks>
    public static class ResultCode
    {
        /// <summary>
        /// Held as strings so leading zeros survive; "0000" parsed as a number would lose its
        /// width.
        /// </summary>
        public const string Succeeded = "0000";
        /// <summary>
        /// In the codes below, the first digit rises with severity (1 notice, 2 warning, 3 error, 4
        /// critical, 9 custom) and the second names the layer (1 infrastructure, 2 native common, 3
        /// service).
        /// </summary>
        public const string InfrastructureNotice = "1100";
        public const string NativeCommonNotice = "1200";
        public const string ServiceNotice = "1300";
        public const string InfrastructureWarning = "2100";
        public const string NativeCommonWarning = "2200";
        public const string ServiceWarning = "2300";
        public const string InfrastructureError = "3100";
        public const string InfrastructureParameterError = "3101";
        public const string NativeCommonError = "3200";
        public const string NativeCommonParameterError = "3201";
        public const string ServiceError = "3300";
        public const string ServiceParameterError = "3301";
        public const string InfrastructureCriticalError = "4101";
        public const string NativeCommonCriticalError = "4200";
        public const string ServiceCriticalError = "4300";
        public const string NativeCommonCustomUnfinishedProcessError = "9202";
        public const string NativeCommonCustomNegaError = "9203";
        public const string NativeCommonCustomOutOfServiceError = "9204";
        public const string UnfinishedProcessError = "9302";
        public const string NegaError = "9303";
        public const string CheckSSSError = "9305";
    }
}
