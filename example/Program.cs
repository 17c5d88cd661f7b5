// The host's part (Unity is not rebuilt): starts the game-server stand-in and the game's first scene, then reads
// typed commands, runs frames, passes taps and clicks, and prints what the screen shows.
using System;
using System.IO;
using System.Linq;
using ObveZa.MonoBehaviour.WWW;
using UnityEngine;

public static class Program
{
	const string Help = "commands: load <scene> | stage <n> [<category> <itemId> <num>] | frames <n> | tap <x> <y> | drag <x1> <y1> <x2> <y2> | pinch <x> <y> <spread1> <spread2> | click <object> | send <object> <method> [arg] | set <Class.member[.member]> <value> | screen | quit";

	public static int Main(string[] args)
	{
		string url = Environment.GetEnvironmentVariable(ServerSetting.EnvironmentVariable);
		// When the variable is unset, the default is written back so later readers of the same
		// variable see the same URL.
		if (string.IsNullOrEmpty(url)) Environment.SetEnvironmentVariable(ServerSetting.EnvironmentVariable, url = ServerSetting.DefaultUrl);
		// The server listens on the URL's port and reads from the responses folder beside the
		// executable.
		var server = new GameServerStandIn.GameServer(new Uri(url).Port, Path.Combine(AppContext.BaseDirectory, "responses"));
		server.log = Console.Out;
		server.Start();
		// This line is outside any try, so a non-numeric seed ends the program. With no argument
		// the seed is 1, so runs repeat.
		UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 1);
		Scenes.Start();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without echo.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (w[0] == "quit") break;
			// A failing command, such as one missing an argument, prints its message and reading
			// continues.
			try { Run(w); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
		// Outstanding requests get time to finish before the server stops.
		ObveZa.MonoBehaviour.WWW.Json.JsonManager.WaitAll(3000);
		server.Stop();
		return 0;
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "load": Application.LoadLevel(w[1]); break;
			case "stage":
				WorldManager.SetStageNumber(int.Parse(w[1]));
				// the map sets the stage's treasure with the stage, or none
				StageModeManager.stageTreasureItem = w.Length < 3 ? null : new StageModeManager.StageTreasureItem(Enum.Parse<BuyDiamondWindow.Category>(w[2]), int.Parse(w[3]), int.Parse(w[4]));
				break;
			// A count of zero or less runs no frame.
			case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Scenes.Frame(); break;
			case "tap": Scenes.Tap(new Vector3(float.Parse(w[1]), float.Parse(w[2]))); break;
			case "drag": Scenes.Drag(new Vector3(float.Parse(w[1]), float.Parse(w[2])), new Vector3(float.Parse(w[3]), float.Parse(w[4]))); break;
			case "pinch": Scenes.Pinch(new Vector3(float.Parse(w[1]), float.Parse(w[2])), float.Parse(w[3]), float.Parse(w[4])); break;
			case "click": Scenes.Click(w[1]); break;
			// Words after the method are joined by single spaces into one argument ("a b" for
			// "send X M a b"), or null when there are none. One frame then lets the effect run.
			case "send": Scenes.Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, SendMessageOptions.RequireReceiver); Scenes.Frame(); break;
			case "set": Scenes.Set(w[1], w[2]); break;
			case "screen": Console.Write(Scenes.Screen()); break;
			default: Console.WriteLine(Help); break;
		}
	}
}
