// The host's part: starts the game at scene 0 and plays the device from typed commands.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		var host = new Host(args.Length > 0 ? args[0] : "FR");
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && host.Execute(line))
		{
		}
	}
}
