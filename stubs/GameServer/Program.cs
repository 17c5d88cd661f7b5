// Runs the game-server stand-in on its own: dotnet run --project stubs/GameServer -- [port] [responsesDir]
// (defaults: 8765 and the responses folder beside the program). Prints each request until Enter or Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServerStandIn
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
			string dir = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "responses");
			GameServer server = new GameServer(port, dir) { log = Console.Out };
			server.Start();
			Console.WriteLine("[server] listening on http://127.0.0.1:" + port + "/ (responses: " + dir + ")");
			if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
			Console.ReadLine();
			server.Stop();
		}
	}
}
