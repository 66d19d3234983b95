using System;

/// <summary>Starts the game and runs the host's commands, one a line, from standard input.</summary>
public static class Program
{
	public static void Main()
	{
		var host = new Host();
		Console.Write(host.Launch());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(host.Execute(line));
	}
}
