// Starts the game and reads the host's typed commands from standard input until it ends.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host(args);
		string line;
		while (!host.ended && (line = Console.ReadLine()) != null) {
			host.Command(line.Trim());
		}
		host.End();
	}
}
