// The start: builds the scene named on the command line (default: the splash) and runs the
// commands read from standard input until its end, or until the game quits.
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "splash");
		string line;
		while(!Engine.quit && (line = System.Console.ReadLine()) != null) Host.Do(line);
	}
}
