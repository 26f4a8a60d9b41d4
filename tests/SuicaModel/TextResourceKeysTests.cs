using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class TextResourceKeysTests
{
    /// <summary>
    /// CallerFilePath is this file's path at compile time; two levels up is the repository root, so
    /// the sources must be on disk where they were built.
    /// </summary>
    private static string RepositoryRoot([CallerFilePath] string path = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path)!, "..", ".."));

    /// <summary>A key missing from the texts throws InvalidTextResourceException in the screen that reads it.</summary>
    [Theory]
    [InlineData("start/Assets/common.json")]
    [InlineData("stubs/ApiServer/data/files/text/common.json")]
    public void EveryTextTheCodeReadsIsInTheTexts(string texts)
    {
        var root = RepositoryRoot();
        // Keys are screenId.componentId over every screen in the file.
        var held = JObject.Parse(File.ReadAllText(Path.Combine(root, texts)))["Resource"]!["stringList"]!
            .SelectMany(s => s["componentList"]!.Select(c => $"{s["screenId"]}.{c["id"]}")).ToHashSet();
        var read = new[] { "Suica", "SuicaModel" }
            .SelectMany(part => Directory.EnumerateFiles(Path.Combine(root, part, "src"), "*.cs", SearchOption.AllDirectories))
            .SelectMany(file => Regex.Matches(File.ReadAllText(file), @"(?:GetTextResourceById|IsRichText)\(\s*""([^""]+)""\s*,\s*""([^""]+)""")
                .Select(m => $"{m.Groups[1].Value}.{m.Groups[2].Value}"))
            .ToHashSet();

        // Proves the scan finds a known call, so an empty scan cannot pass.
        Assert.Contains("ADSC-0606-01.descriptionText3", read);
        Assert.Empty(read.Except(held).Order());
    }
}
