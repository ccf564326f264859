// The start: Unity's part for this project. Builds the scene asked for, then runs frames and turns typed
// lines into input. PlayerPrefs are kept in PlayerPrefs.json beside the program, as Unity keeps them on disk.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		PlayerPrefs.Load(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
		Scenes.Install();
		Scenes.Open(args.Length > 0 ? args[0] : "");
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if(!Commands.Execute(line))
				break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
