// The example's start: dotnet run --project example -- [options] SCENE, then one command a line.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try { Console.Write(Host.Execute(line)); }
			catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
		}
	}
}
