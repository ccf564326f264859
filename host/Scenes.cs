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

	/// <summary>Opens the scene from the command line: a name or a legacy index; empty is the menu. A battle of
	/// the menu is entered as a player enters it, its lock included: the menu opens, the battle's thumbnail
	/// is pressed, then Play if the thumbnail brought in the info panel.</summary>
	public static void Open(string scene)
	{
		if(int.TryParse(scene, out int index) && index >= 0 && index < Engine.levelNames.Length)
			scene = Engine.levelNames[index];
		int battle = Array.IndexOf(battles, scene);
		bool menu = battle % 2 == 0 && !scene.StartsWith("mission_");
		Engine.LoadScene(menu ? "" : scene);
		Engine.RunFrame();
		if(!menu)
			return;
		//the thumbnail is named after its map's waveid, "cont" and the level
		foreach(Transform thumb in GameObject.Find("Grid").transform)
			if(thumb.name.EndsWith("cont" + battles[battle + 1]))
				Commands.Press(thumb.name);
		if(GameObject.Find("LevelInfoPanel").GetComponent<TweenPosition>().tweenFactor > 0f)
			Commands.Press("PlayButton");
	}
}
