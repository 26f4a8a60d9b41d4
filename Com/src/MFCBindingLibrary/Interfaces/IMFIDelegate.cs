/*
 * Lets callers obtain an Android Context and start an Intent, observing an int result.
 */
using System;
using System.Reactive;
using Android.Content;

namespace MFCBindingLibrary.Interfaces
{
    public interface IMFIDelegate
    {
        Context GetContext();
        IObservable<int> StartActivity(Intent intent);
    }
}
