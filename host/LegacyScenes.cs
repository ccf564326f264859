// The host's older IMGUI screens, by legacy index: 0 start menu, 1 mission select, 2 to 6 the previews,
// 12 credits, 13 controls, 14 score board; the missions 7 to 11 add GuiScript to the battle. Each builds
// the HUD object with the skin and textures the inspector would set.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddLegacyScenes()
	{
		builders["StartMenu"] = StartMenu;
		builders["LevelMenu"] = () => Hud<LevelMenueHud>().Background = Tex("Background");
		builders["PreviewDip"] = () => Preview(Hud<LevelPreviewDipHud>(), "dip");
		builders["PreviewBridge"] = () => Preview(Hud<LevelPreviewBridge>(), "bridge");
		builders["PreviewChina"] = () => Preview(Hud<LevelPreviewChina>(), "china");
		builders["PreviewHarbour"] = () => Preview(Hud<LevelPreviewHarbour>(), "harbour");
		builders["PreviewIsland"] = () => Preview(Hud<LevelPreviewIsland>(), "island");
		builders["Credits"] = () => Hud<GameEndScreen>().SkirmishBackground = Tex("SkirmishBackground");
		builders["Controls"] = Controls;
		builders["ScoreBoard"] = ScoreBoard;
	}

	// The skin of the older screens, with the styles they look up.
	static GUISkin LegacySkin()
	{
		var skin = new GUISkin { name = "customGuiSkin" };
		skin.customStyles = Array.ConvertAll(new[] { "MenuSkin", "Hud", "Toggle", "textfield", "littleX" }, s => new GUIStyle { name = s });
		return skin;
	}

	// GuiScript, the older missions' HUD, beside the battle's own: its skin and the textures it draws.
	static void MissionHud()
	{
		var gui = new GameObject("GUI").AddComponent<GuiScript>();
		gui.guiSkin = LegacySkin();
		foreach(string field in new[] { "Crest", "Swirl", "SmallSwirl", "Line", "RedLine", "Soldier", "ammoBox", "highScoreText" })
			typeof(GuiScript).GetField(field).SetValue(gui, Tex(field));
		// GuiScript leaves a mission without the menu's exit, which shows the battle's menu objects again: show them.
		foreach(Transform t in GameObject.Find("UI Root").GetComponentsInChildren<Transform>(true))
			if(Array.IndexOf(new[] { "GameHUD", "Lighter-bg", "ContWaveButton", "NextWaveButton", "continueUpBack", "nextWaveUpBack" }, t.name) >= 0)
				t.gameObject.SetActive(true);
	}

	static Texture Tex(string name)
	{
		return new Texture2D { name = name };
	}

	// The HUD object of a screen, with its customGuiSkin set.
	static T Hud<T>() where T : MonoBehaviour
	{
		T hud = new GameObject(typeof(T).Name).AddComponent<T>();
		typeof(T).GetField("customGuiSkin").SetValue(hud, LegacySkin());
		return hud;
	}

	static void Preview(MonoBehaviour hud, string level)
	{
		hud.GetType().GetField("SkirmishBackground").SetValue(hud, Tex("SkirmishBackground"));
		hud.GetType().GetField("preview").SetValue(hud, Tex(level + "preview"));
	}

	static void StartMenu()
	{
		var hud = Hud<StartMenueHud>();
		hud.SkirmishBackground = Tex("SkirmishBackground");
		hud.Flags = Tex("Flags");
		hud.google = Tex("google");
		hud.appstore = Tex("appstore");
		hud.macstore = Tex("macstore");
		GameObject music = Engine.Prefab("MenuMusic");
		music.AddComponent<AudioSource>().loop = true;
		hud.music = music;
	}

	static void Controls()
	{
		var hud = Hud<MenueControllsHud>();
		hud.mouseControllScreen = Tex("mouseControllScreen");
		hud.mouseControllScreen2 = Tex("mouseControllScreen2");
		hud.fireControllScreen = Tex("fireControllScreen");
		hud.gameControllScreen = Tex("gameControllScreen");
		hud.calnotixLogo = Tex("calnotixLogo");
		hud.tinyLogo = Tex("tinyLogo");
	}

	// The IMGUI board and the 3-D boards of ScoreBoardScript, a TextMesh for each level.
	static void ScoreBoard()
	{
		Hud<ScoreBoard>().Background = Tex("Background");
		var boards = new GameObject("ScoreBoardScript").AddComponent<ScoreBoardScript>();
		foreach(string field in new[] { "mineScore", "valScore", "crossScore", "harbScore", "sharkScore", "hillScore", "chargeScore" })
		{
			var board = new GameObject(field);
			board.transform.parent = boards.transform;
			typeof(ScoreBoardScript).GetField(field).SetValue(boards, board.AddComponent<TextMesh>());
		}
	}
}
