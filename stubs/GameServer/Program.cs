// Stand-in for the game's server: its start as a console program, "dotnet run --project stubs/GameServer -- PORT".
using System;
using System.Threading;

/// <summary>
/// Serves on 127.0.0.1:PORT (8787 when no port is given) until standard input ends or Ctrl+C.
/// </summary>
static class GameServerProgram
{
	static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8787;
		using(var server = new GameServer(port))
		{
			var stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop.Set();
			};
			var input = new Thread(() =>
			{
				while(Console.In.ReadLine() != null)
				{
				}
				stop.Set();
			});
			input.IsBackground = true;
			input.Start();
			Console.WriteLine("Game server on " + server.Url + "; end of input or Ctrl+C stops it.");
			stop.Wait();
		}
		return 0;
	}
}
