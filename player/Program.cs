// The player: `dotnet run --project player -- <scene>`, then one command a line on standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerHost host = new PlayerHost(args.Length > 0 ? args[0] : "Main");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string result = host.Run(line);
			if (result.StartsWith("error: "))
				Console.Error.WriteLine(result);
			else if (result != "")
				Console.Write(result);
		}
	}
}
