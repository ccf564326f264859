// The start: Unity's part for this project. Builds the scene asked for, then runs frames and turns typed
// lines into input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Install();
		Scenes.Open(args.Length > 0 ? args[0] : "");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			if(!Commands.Execute(line))
				break;
		}
		return 0;
	}
}
