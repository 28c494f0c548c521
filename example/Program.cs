// The start: builds the level asked for, runs one command per line of standard input and prints
// what the screen and speakers give.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? args[0] : "menu", Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			host.Run(line);
	}
}
