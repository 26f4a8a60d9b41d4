// Stand-in for the event argument types that the phone's platform (Mono.Android) declares at the
// level of namespace Android.Speech, for the events the Rx wrappers of Android attach to. Declared here, in
// the platform namespace, they take precedence over System.IO.ErrorEventArgs in those wrappers.
namespace Android.Speech
{
	/// <summary>Arguments of SpeechRecognizer.BufferReceived.</summary>
	public class BufferReceivedEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of SpeechRecognizer.Error.</summary>
	public class ErrorEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of SpeechRecognizer.Event.</summary>
	public class EventEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of SpeechRecognizer.PartialResults.</summary>
	public class PartialResultsEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of SpeechRecognizer.ReadyForSpeech.</summary>
	public class ReadyForSpeechEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of SpeechRecognizer.Results.</summary>
	public class ResultsEventArgs : EventArgs
	{
	}

	/// <summary>Arguments of SpeechRecognizer.RmsChanged.</summary>
	public class RmsChangedEventArgs : EventArgs
	{
	}
}
