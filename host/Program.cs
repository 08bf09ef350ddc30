// dotnet run --project host [-- --data DIR] [-- --screen WxH]: starts the game in scene 0 and
// reads typed commands, one a line, from standard input.
using System;
using System.Globalization;
using System.IO;

public static class Program {
	public static void Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string data = "playerdata";
		int width = 1280, height = 720;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--data") data = args[i + 1];
			if (args[i] == "--screen") {
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
		}
		Game game = new Game(Path.GetFullPath(data), width, height);
		Console.Write(game.Print());
		string line;
		while (!game.Ended && (line = Console.ReadLine()) != null)
			Console.Write(game.Do(line));
	}
}
