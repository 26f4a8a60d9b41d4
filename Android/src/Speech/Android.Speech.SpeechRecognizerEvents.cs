/*
 * Turns the callbacks of a SpeechRecognizer into nine observable streams, covering readiness and
 * speech boundaries, partial and final results, errors and level changes. The wrapper holds only
 * the recognizer, and every property getter creates a new observable through Observable.FromEvent.
 * Nothing is attached until a subscription starts, and the handler is removed when that
 * subscription is disposed. Senders are dropped and no stream completes on its own, so an observer
 * that wants one recognition's results has to limit or dispose its subscription.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Speech;

namespace Android.Speech
{
    public static class EventExtensions
    {
        public static RxSpeechRecognizerEvents Events(this SpeechRecognizer item)
        {
            return new RxSpeechRecognizerEvents(item);
        }
    }

    public class RxSpeechRecognizerEvents
    {
        /// <summary>
        /// The recognizer the handlers are added to. It is stored without a null check.
        /// </summary>
        readonly SpeechRecognizer _data;

        public RxSpeechRecognizerEvents(SpeechRecognizer data)
        {
            _data = data;
        }

        public IObservable<EventArgs> BeginningOfSpeech
        {
            get
            {
                // BeginningOfSpeech and EndOfSpeech use the non-generic EventHandler, so their
                // items are base EventArgs.
                return Observable.FromEvent<EventHandler, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.BeginningOfSpeech += h,
                    h => _data.BeginningOfSpeech -= h
                );
            }
        }

        public IObservable<BufferReceivedEventArgs> BufferReceived
        {
            get
            {
                return Observable.FromEvent<EventHandler<BufferReceivedEventArgs>, BufferReceivedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.BufferReceived += h,
                    h => _data.BufferReceived -= h
                );
            }
        }

        public IObservable<EventArgs> EndOfSpeech
        {
            get
            {
                return Observable.FromEvent<EventHandler, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.EndOfSpeech += h,
                    h => _data.EndOfSpeech -= h
                );
            }
        }

        public IObservable<ErrorEventArgs> Error
        {
            get
            {
                // Recognition errors arrive as OnNext items, not OnError, so Retry or Catch do not
                // see them.
                return Observable.FromEvent<EventHandler<ErrorEventArgs>, ErrorEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Error += h,
                    h => _data.Error -= h
                );
            }
        }

        public IObservable<EventEventArgs> Event
        {
            get
            {
                // The event named Event is exposed under the same name, with EventEventArgs items.
                return Observable.FromEvent<EventHandler<EventEventArgs>, EventEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Event += h,
                    h => _data.Event -= h
                );
            }
        }

        public IObservable<PartialResultsEventArgs> PartialResults
        {
            get
            {
                return Observable.FromEvent<EventHandler<PartialResultsEventArgs>, PartialResultsEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PartialResults += h,
                    h => _data.PartialResults -= h
                );
            }
        }

        public IObservable<ReadyForSpeechEventArgs> ReadyForSpeech
        {
            get
            {
                // Subscribe before starting recognition, because a ReadyForSpeech raised earlier
                // is not replayed.
                return Observable.FromEvent<EventHandler<ReadyForSpeechEventArgs>, ReadyForSpeechEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.ReadyForSpeech += h,
                    h => _data.ReadyForSpeech -= h
                );
            }
        }

        public IObservable<ResultsEventArgs> Results
        {
            get
            {
                // Each property read builds a new observable, so subscribing to PartialResults and
                // Results separately attaches one handler to each event.
                return Observable.FromEvent<EventHandler<ResultsEventArgs>, ResultsEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Results += h,
                    h => _data.Results -= h
                );
            }
        }

        public IObservable<RmsChangedEventArgs> RmsChanged
        {
            get
            {
                // RmsChanged can be raised often. Each raise becomes one item, with no throttling
                // here.
                return Observable.FromEvent<EventHandler<RmsChangedEventArgs>, RmsChangedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.RmsChanged += h,
                    h => _data.RmsChanged -= h
                );
            }
        }
    }
}
