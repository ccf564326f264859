// The host's scenes: each builds the objects the scripts find by name, with the fields the inspector
// would set. No Unity scene files are written.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

	/// <summary>Hands the scene loader to the engine; Application.LoadLevel comes here.</summary>
	public static void Install()
	{
		Engine.sceneLoader = Load;
		Engine.levelNames = new[] { "StartMenu", "LevelMenu", "PreviewDip", "PreviewBridge", "PreviewChina", "PreviewHarbour",
			"PreviewIsland", "mission_mine", "mission_valley", "mission_china", "mission_harbour", "mission_shark", "Credits",
			"Controls", "ScoreBoard" };
		builders.Clear();
		AddLegacyScenes();
		AddMenuScenes();
		AddBattleScenes();
	}

	// Each part of the host adds its builders by scene name in its own file.
	static partial void AddLegacyScenes();
	static partial void AddMenuScenes();
	static partial void AddBattleScenes();

	static void Load(string name)
	{
		if(builders.TryGetValue(name, out Action build))
			build();
		else
			Debug.Log("Host: no scene " + name);
	}

	/// <summary>Opens the scene from the command line: a name or a legacy index; empty is the menu.</summary>
	public static void Open(string scene)
	{
		if(int.TryParse(scene, out int index) && index >= 0 && index < Engine.levelNames.Length)
			scene = Engine.levelNames[index];
		Engine.LoadScene(scene);
		Engine.RunFrame();
	}
}
