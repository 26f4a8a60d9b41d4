/*
 * Presents a MediaDrm object's EventHas, expiration-update, key-change and provision-request
 * events as Rx observables. Each getter builds a new FromEvent observable over the stored object.
 * Subscribing attaches a handler that forwards only the event arguments, and disposing the
 * subscription detaches it.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    public class RxMediaDrmEvents
    {
        /// <summary>
        /// The wrapped object. It is not checked for null.
        /// </summary>
        readonly MediaDrm _data;

        public RxMediaDrmEvents(MediaDrm data)
        {
            _data = data;
        }

        public IObservable<MediaDrm.EventHasRemoteEventArgs> EventHas
        {
            get
            {
                // Each item is the EventHasRemoteEventArgs instance that was raised, with the
                // sender dropped.
                return Observable.FromEvent<EventHandler<MediaDrm.EventHasRemoteEventArgs>, MediaDrm.EventHasRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.EventHas += h,
                    h => _data.EventHas -= h
                );
            }
        }

        public IObservable<MediaDrm.ExpirationUpdateRemoteEventArgs> ExpirationUpdate
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaDrm.ExpirationUpdateRemoteEventArgs>, MediaDrm.ExpirationUpdateRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.ExpirationUpdate += h,
                    h => _data.ExpirationUpdate -= h
                );
            }
        }

        public IObservable<MediaDrm.KeysChangeRemoteEventArgs> KeysChange
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaDrm.KeysChangeRemoteEventArgs>, MediaDrm.KeysChangeRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.KeysChange += h,
                    h => _data.KeysChange -= h
                );
            }
        }

        public IObservable<MediaDrm.ProvisionRequestRemoteEventArgs> ProvisionRequest
        {
            get
            {
                // The stream never completes, so an observer waiting for one provision request
                // should take a single item or dispose its subscription, which removes the
                // handler.
                return Observable.FromEvent<EventHandler<MediaDrm.ProvisionRequestRemoteEventArgs>, MediaDrm.ProvisionRequestRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.ProvisionRequest += h,
                    h => _data.ProvisionRequest -= h
                );
            }
        }
    }
}
