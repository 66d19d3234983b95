using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A player at the host, with a save folder of its own: each test types its lines.</summary>
public class Play
{
	public readonly Host Host = new Host();
	readonly string saveFolder = Path.Combine(Path.GetTempPath(), "village-test-" + Guid.NewGuid().ToString("N"));

	public Play(params string[] save)
	{
		Directory.CreateDirectory(saveFolder);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveFolder);
		if (save.Length > 0) File.WriteAllLines(Path.Combine(saveFolder, "prefs.tsv"), save.Select(s => s.Replace('=', '\t')));
		Host.Launch();
		Type("seed 1", "wait 1");
	}

	public string Type(params string[] lines) { return string.Concat(lines.Select(Host.Execute)); }

	public string Prefs() { return Type("prefs"); }

	/// <summary>The line of `show` for the object of that name.</summary>
	public string Shown(string name)
	{
		return Type("show").Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith(name + " ")) ?? "";
	}

	public int Count(string text) { return Type("show").Split('\n').Count(l => l.Contains(text)); }
}
