// Stand-in for the BribeNor REST API (its server can't be had).
// GET /<resource> answers the JSON array stored under that name in the data file given as the
// first argument (an object: resource name -> array); 404 when the file lacks it. The file is
// read anew on every request, so it can change between syncs. Listens where --urls says.
// Run: dotnet run --project stubs/BribeNorApi -- stubs/BribeNorApi/sample.json --urls http://127.0.0.1:5080
using System.Text.Json;

if (args.Length == 0 || args[0].StartsWith("-"))
{
    Console.Error.WriteLine("usage: BribeNorApi <data.json> [--urls http://127.0.0.1:PORT]");
    return 2;
}
var dataFile = Path.GetFullPath(args[0]);
if (!File.Exists(dataFile))
{
    Console.Error.WriteLine($"data file not found: {dataFile}");
    return 2;
}

// The data file stays out of the configuration: an absolute path ("/...") would be read there
// as a switch and swallow the next argument.
var app = WebApplication.CreateBuilder(args[1..]).Build();

app.MapGet("/{resource}", (string resource) =>
{
    using var data = JsonDocument.Parse(File.ReadAllText(dataFile));
    return data.RootElement.TryGetProperty(resource, out var rows) && rows.ValueKind == JsonValueKind.Array
        ? Results.Text(rows.GetRawText(), "application/json; charset=utf-8")
        : Results.NotFound();
});

app.Run();
return 0;
