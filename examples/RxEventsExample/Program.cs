// Example for Android: subscribes to platform objects' events through the Rx wrappers and prints
// what the host raises. On the phone the platform raises them; here HostEvents.Raise does.
using Android.Media;
using Android.Runtime;
using Android.Speech;

var player = new MediaPlayer ();
var recognizer = new SpeechRecognizer ();

var completion = player.Events ().Completion.Subscribe (e => Console.WriteLine ($"MediaPlayer.Completion: {e.GetType ()}"));
using var playerError = player.Events ().Error.Subscribe (e => Console.WriteLine ($"MediaPlayer.Error: {e.GetType ()}"));
using var speechError = recognizer.Events ().Error.Subscribe (e => Console.WriteLine ($"SpeechRecognizer.Error: {e.GetType ()}"));

HostEvents.Raise (player, nameof (MediaPlayer.Completion), new MediaPlayer.CompletionEventArgs ());
HostEvents.Raise (player, nameof (MediaPlayer.Error), new MediaPlayer.ErrorEventArgs ());
HostEvents.Raise (recognizer, nameof (SpeechRecognizer.Error), new Android.Speech.ErrorEventArgs ());

completion.Dispose ();
HostEvents.Raise (player, nameof (MediaPlayer.Completion), new MediaPlayer.CompletionEventArgs ());
Console.WriteLine ("(a second Completion after unsubscribing prints nothing)");
