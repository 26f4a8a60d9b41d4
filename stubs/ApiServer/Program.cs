// Stand-in for the app's web API server. Usage:
//   dotnet run --project stubs/ApiServer [-- --port N] [--seed path] [--files dir]
// Defaults come from ApiServer.json beside the program; it listens on 127.0.0.1 only.
using ApiServer;
using Newtonsoft.Json.Linq;

var baseDir = AppContext.BaseDirectory;
var settingsPath = Path.Combine(baseDir, "ApiServer.json");
var settings = File.Exists(settingsPath) ? JObject.Parse(File.ReadAllText(settingsPath)) : new JObject();

int port = (int?)settings["Port"] ?? 50180;
string seed = (string?)settings["SeedFile"] ?? "data/seed.json";
string files = (string?)settings["FilesDirectory"] ?? "data/files";

for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[i + 1]); break;
        case "--seed": seed = args[i + 1]; break;
        case "--files": files = args[i + 1]; break;
        default: throw new ArgumentException($"Unknown option {args[i]}");
    }
}

var state = ServerState.Load(Path.Combine(baseDir, seed));
using var host = new ApiServerHost(state, port, Path.Combine(baseDir, files));
host.Start();
Console.WriteLine($"[ApiServer] listening on {host.BaseUrl}");

var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
await stop.Task;
