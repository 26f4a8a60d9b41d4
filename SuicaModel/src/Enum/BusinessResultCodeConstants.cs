using System;
using System.Linq;

namespace Suica.Model.Enum
{
    /// <summary>
    /// in Suica library project, some BusinessResultCodes are considered as success and continue task
    ///  depends if is valid or not. This class define which BusinessResultCode is valud or not.
    /// </summary>
    public static class BusinessResultCodeConstants
    {
        /// <summary>
        /// Codes that let a task continue; the three notice codes mean the call succeeded but
        /// carried a warning.
        /// </summary>
        public static BusinessResultCode[] SuccessCodes { get; } = new BusinessResultCode[]
        {
            BusinessResultCode.Succeeded,           // success
            BusinessResultCode.InfrastructureNotice,// success but api send some warning
            BusinessResultCode.NativeCommonNotice,  // success but api send some warning
            BusinessResultCode.ServiceNotice,       // success but api send some warning
        };

        /// <summary>
        /// Any code not in SuccessCodes, including Unknown, returns false.
        /// </summary>
        public static bool IsSuccessCode(this BusinessResultCode resultCode)
        {
            return SuccessCodes.Any(successCode => successCode == resultCode);
        }
    }
}
