/*
 * Carries a RechargeResult as event data, and the result can be replaced after construction.
 */
using System;

namespace Suica.ViewModel
{
    public class RechargeEventArgs : EventArgs
    {
        public RechargeEventArgs(RechargeResult rechargeResult)
        {
            RechargeResult = rechargeResult;
        }
        public RechargeResult RechargeResult { get; set; }
    }
}
