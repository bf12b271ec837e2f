// The program's start: the Unity player's part. Loads the first scene (or the one named as the
// argument), then takes one action a line from standard input (see README) and prints the scene
// changes, Debug.Log lines and changed texts.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		var host = new Host(Console.Out);
		host.Start(args.Length > 0 ? args[0] : "Name");
		string line;
		while ((line = Console.ReadLine()) != null) host.Do(line);
		host.Quit();
	}
}
