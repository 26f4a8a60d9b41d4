// Stand-in for android.speech.SpeechRecognizer of the phone's platform (Mono.Android): only the events the Rx wrappers of Android attach to. The platform raises them from its Java listeners;
// here the host raises them with Android.Runtime.HostEvents.Raise.
#pragma warning disable CS0067 // raised by the host through HostEvents.Raise

namespace Android.Speech
{
	public class SpeechRecognizer
	{
		public event EventHandler? BeginningOfSpeech;
		public event EventHandler<BufferReceivedEventArgs>? BufferReceived;
		public event EventHandler? EndOfSpeech;
		public event EventHandler<ErrorEventArgs>? Error;
		public event EventHandler<EventEventArgs>? Event;
		public event EventHandler<PartialResultsEventArgs>? PartialResults;
		public event EventHandler<ReadyForSpeechEventArgs>? ReadyForSpeech;
		public event EventHandler<ResultsEventArgs>? Results;
		public event EventHandler<RmsChangedEventArgs>? RmsChanged;
	}
}
