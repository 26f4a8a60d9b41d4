/*
 * An empty EventArgs subclass; the event type alone carries the signal.
 */
using System;

#nullable disable
namespace Suica.ViewModel
{
    public class UnfinishedRecoveryEventArgs : EventArgs
    {
        public UnfinishedRecoveryEventArgs() { }
    }
}
