// The start: launches the game at its splash scene and runs the commands read from stdin or a file.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Options are read in order: --reminder, --data and --seed take the next word, and any other
	/// word names the command file, the last one winning. Without a file, commands come from
	/// standard input.
	/// </summary>
	public static int Main(string[] args)
	{
		string reminder = null, data = null, file = null;
		bool offline = false;
		int seed = 1;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--reminder": reminder = args[++i]; break;
				case "--offline": offline = true; break;
				case "--data": data = args[++i]; break;
				case "--seed": seed = int.Parse(args[++i]); break;
				default: file = args[i]; break;
			}
		}
		Launcher.Start(reminder, offline, data ?? Path.Combine(Path.GetTempPath(), "game-example"), seed);
		using (var input = file != null ? new StreamReader(file) : Console.In)
		{
			string line;
			while ((line = input.ReadLine()) != null)
			{
				Commands.Execute(line, Console.Out);
				// Checked after every command, so lines after a quit request are never run.
				if (EngineHost.QuitRequested)
				{
					Console.WriteLine("quit (" + AnalyticsService.Events.Count + " analytics records sent)");
					break;
				}
			}
		}
		return 0;
	}
}
