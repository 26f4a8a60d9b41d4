// The phone's part, on a console: builds the app through its start class, opens its first
// screen and then takes typed lines (or lines from a file) until `quit`.
//   dotnet run --project start [-- --script file] [--assets dir] [--data dir]
// The app's log is written to <data>/app.log.
using Suica.App;
using Suica.Start;

string assets = Path.Combine(AppContext.BaseDirectory, "Assets");
string data = Path.Combine(Environment.CurrentDirectory, ".suica-data");
string? script = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--assets": assets = args[i + 1]; break;
        case "--data": data = args[i + 1]; break;
        case "--script": script = args[i + 1]; break;
        default: throw new ArgumentException($"Unknown option {args[i]}");
    }
}

// The app's log (the phone's logcat) goes to a file in the data folder; the console shows the screens.
var screen = Console.Out;
Directory.CreateDirectory(data);
var log = new StreamWriter(Path.Combine(data, "app.log"), append: true) { AutoFlush = true };
Console.SetOut(TextWriter.Synchronized(log));

using var app = new SuicaApp(new SuicaAppOptions(assets, data));
var runner = new ScreenRunner(app.Resolve, new[] { typeof(SuicaApp).Assembly }, screen) { Launch = app.Launch };
runner.Show(app.Start());
await runner.WaitUntilQuietAsync();
runner.Print();

if (script != null)
{
    foreach (var line in File.ReadLines(script))
    {
        screen.WriteLine($"> {line}");
        if (!await runner.ExecuteAsync(line)) return;
    }
}

while (Console.ReadLine() is { } typed)
{
    if (!await runner.ExecuteAsync(typed)) return;
}
