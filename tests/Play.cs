using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A player at the host, with a save folder of its own: each test types its lines.</summary>
public class Play
{
	public readonly Host Host = new Host();
	readonly string saveFolder = Path.Combine(Path.GetTempPath(), "village-test-" + Guid.NewGuid().ToString("N"));

	/// <summary>The game server stand-in behind the proxy; a PvP test starts with a new one.</summary>
	public static GameServer Server = new GameServer();

	static Play()
	{
		WebApplication app = GameServer.Build(new[] { "--urls", "http://127.0.0.1:0" }, () => Server);
		app.StartAsync().Wait();
		Environment.SetEnvironmentVariable("http_proxy", app.Urls.First());
	}

	/// <summary>A player signed in as that id.</summary>
	public static Play As(string playerId, params string[] save)
	{
		Environment.SetEnvironmentVariable("PLAYER_ID", playerId);
		return new Play(save);
	}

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
