// The host's menu scene, the game's first scene: a UI root carrying UnityAdsManager (its
// DontDestroyOnLoad keeps all of it through the battles) with CManager on "LevelManager",
// LanguageManager, the stores, the server listener, the menu's screens and buttons, and the battle
// HUD that SpawnPoint finds by name. A button is an object with a ButtonPress for each call it makes;
// a ButtonPress sent to a tween's object plays it, as NGUI's play-tween buttons do. BlankScene is empty.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddMenuScenes()
	{
		builders[""] = MenuScene;
		builders["BlankScene"] = () => { };
	}

	/// <summary>Builds the menu scene; a battle entered from the command line builds it first.</summary>
	public static void MenuScene()
	{
		var root = new GameObject("UI Root");
		UnityAdsManager ads = root.AddComponent<UnityAdsManager>();
		GameObject lm = Part(root, "LevelManager", typeof(CManager));
		GameObject lg = Part(root, "LanguageManager", typeof(LanguageManager));
		CManager manager = lm.GetComponent<CManager>();
		LanguageManager lang = lg.GetComponent<LanguageManager>();
		Part(root, "GooglePlayStoreObject", typeof(GooglePlayStore));
		Part(root, "WP8Store", typeof(WP8Store));
		Part(root, "IOSStore", typeof(iOSStore));
		Part(root, "CharboostListener", typeof(CBListener));
		Part(root, "WP8AdMob", typeof(WP8AdMob));
		Part(root, "AmazonStore", typeof(AmazonStore)); //the Amazon build's store, called by that build's shop buttons
		manager.langManager = lang;
		manager.fbListener = ads.fbListener = Part(root, "GQFFbListener", typeof(GQFbListener)).GetComponent<GQFbListener>();

		//the prefabs: the gunpowder timer and a battle thumbnail
		manager.lifeTimer = Engine.Prefab("LifeTimer");
		manager.lifeTimer.AddComponent<LifeTimerNew>();
		lang.buttonPrefab = Engine.Prefab("LevelButton");
		lang.buttonPrefab.AddComponent<ButtonPress>()._function = "LevelSelected";
		Button(lang.buttonPrefab, null, lm, "SetCurrentScreen", "levelselect");
		lang.buttonPrefab.AddComponent<UITexture>();
		lang.buttonPrefab.AddComponent<UIAnchor>();
		foreach(string label in new[] { "Label", "WaveLabel", "LockedLabel", "LeaderboardLabel" })
			Part(lang.buttonPrefab, label, typeof(UILabel));

		//the battle HUD, hidden in the menu by its tween and shown by the battle
		GameObject hud = manager.gameHUDObject = Part(root, "GameHUD", typeof(TweenPosition));
		foreach(string label in new[] { "GameScoreLabel", "GameCoinsLabel", "GameDiamondsLabel", "mortamountLabel", "healthamountLabel" })
			Part(hud, label, typeof(UILabel));
		Part(hud, "HealthProgressBar", typeof(UISlider));
		Button(hud, "UseMenuButton", null, "PressedButton", "MenuPause");
		foreach(string use in new[] { "UseFireButton firebutton", "UseHealthButton health", "UseMortarButton mortar", "UseScopeButton scope" })
			Part(Button(hud, use.Split(' ')[0], null, "PressedButton", use.Split(' ')[1]), "icon", typeof(UISprite));
		Part(root, "Lighter-bg");
		Part(Part(root, "GameMessage", typeof(TweenPosition)), "ingamemessageLabel", typeof(UILabel));
		Part(root, "NextWavePanel", typeof(TweenPosition));
		GameObject persist = Part(root, "PersistanPanel", typeof(TweenPosition));
		ads.persistPanel = manager.gamemenuScreen = persist.GetComponent<TweenPosition>();
		foreach(string label in new[] { "SoundMuteLabel", "invertYLabel", "controlTypeLabel" })
			Part(persist, label, typeof(UILabel));
		Button(persist, "ContWaveButton", null, "PressedButton", "ContinueWave");
		Button(persist, "NextWaveButton", null, "PressedButton", "NextWave");
		Button(persist, "SoundButton", null, "PressedButton", "mutesound");
		Button(persist, "InvertYButton", null, "PressedButton", "invertyaxis");
		Button(persist, "ControlsButton", null, "PressedButton", "controlswap");
		GameObject restart = Part(root, "RestartScreen", typeof(TweenPosition));
		Button(restart, "RestartLevelButton", null, "", "");
		Button(restart, "ExitLevelButton", null, "", "");

		//the upgrade screen, in the menu and between waves
		GameObject upgrade = Part(root, "CannonUpgradeScreen", typeof(TweenPosition));
		manager.upgradeScreen = upgrade.GetComponent<TweenPosition>();
		lang.upBackGameButton = Button(upgrade, "continueUpBack", null, "PressedButton", "ContinueWave");
		lang.nextWaveGameButton = Button(upgrade, "nextWaveUpBack", null, "PressedButton", "NextWave");

		//the menu: the battle list, the battle info panel and the screens and labels of the fields
		GameObject gui = manager.mainGUIObject = Part(root, "MainGUI");
		Part(gui, "lifeTimerLabel", typeof(UILabel));
		GameObject list = Part(gui, "ChooseABattlePanel", typeof(UIPanel), typeof(TweenPosition));
		Part(list, "Grid", typeof(UIGrid));
		lang.chooseABattlePanel = list.GetComponent<UIPanel>();
		manager.choosebattleScreen = list.GetComponent<TweenPosition>();
		GameObject info = Part(gui, "LevelInfoPanel", typeof(UIPanel), typeof(TweenPosition));
		lang.levelInfoPanel = info.GetComponent<UIPanel>();
		manager.chooseScreen = info.GetComponent<TweenPosition>();
		manager.upBackButton = lang.upBackButton = Button(upgrade, "upBackButton", lm, "SetCurrentScreen", "choosebattle",
			upgrade, "PlayReverse", "", list, "PlayForward", "");
		manager.resupplyButton = Button(gui, "resupplyButton", lm, "ButtonPressed", "fillup");
		ads.earnCoinsButton = Button(gui, "earnCoinsButton", root, "ShowEarnedAd", "");
		//the out-of-gunpowder screen: the nag opens it as vungleScreen and Back closes it as gunpowderScreen
		manager.vungleScreen = manager.gunpowderScreen = Part(gui, "gunpowderScreen", typeof(TweenPosition)).GetComponent<TweenPosition>();
		Fill(manager, gui);
		Fill(lang, gui);
		Fill(ads, gui);
		//closing the earned-coins panel brings back what the ad hid
		Button(ads.earnedResultsPanel.gameObject, "earnedCloseButton", ads.earnedResultsPanel.gameObject, "PlayReverse", "", root, "ShowFlags", "");
		Button(gui, "unityAdButton", root, "ShowUnityAd", "");
		//yes to the in-battle exit question: the battle saves and leaves, the menu loads, the question closes
		Button(manager.sureExitScreenTwo.gameObject, "InGameYes", null, "PressedButton", "exitPressed", lm, "ButtonPressed", "unhidebackbutton",
			manager.sureExitScreenTwo.gameObject, "PlayReverse", "");

		//the buttons of each screen
		GameObject main = manager.mainMenuScreen.gameObject, quit = manager.sureExitScreen.gameObject;
		foreach(string team in new[] { "confed", "union" })
			Button(main, team + "Button", lm, "SetTeam", team, lm, "SetCurrentScreen", "choosebattle", main, "PlayReverse", "", list, "PlayForward", "");
		Button(main, "ShopButton", lm, "SetCurrentScreen", "shopscreen", manager.shopScreen.gameObject, "PlayForward", "");
		Buttons(main, lm, "loadgamecenter");
		Button(quit, "QuitButton", lm, "QuitGame", "");
		Button(quit, "QuitBackButton", quit, "PlayReverse", "", lm, "SetCurrentScreen", "mainmenu");
		Button(list, "UpgradesButton", lm, "SetCurrentScreen", "upgradescreen", list, "PlayReverse", "", upgrade, "PlayForward", "");
		Button(info, "ResetButton", lg, "ResetWaves", "", lg, "ScoreUpdate", "");
		Button(info, "PlayButton", lg, "StartLevel", "");
		foreach(string weapon in new[] { "cannon", "gatling" })
		{
			GameObject screen = weapon == "cannon" ? manager.cannonScreen.gameObject : manager.gatlingScreen.gameObject;
			Button(upgrade, weapon + "Button", lm, "SetCurrentScreen", weapon + "screen", upgrade, "PlayReverse", "", screen, "PlayForward", "");
			foreach(string stat in new[] { "ammo", "def", "dam", weapon == "cannon" ? "rad" : "heat", "rof" })
				Buttons(screen, lm, weapon + stat + "button " + (stat == "ammo" ? "" : weapon + stat + "diamondbutton"));
		}
		foreach(string tab in new[] { "cannondamage", "cannondefense", "cannonradius", "cannonrof" })
			Button(manager.cannonScreen.gameObject, tab, lm, "SwitchUpgrade", tab);
		Buttons(upgrade, lm, "healthbutton mortarbutton scopebutton");
		Buttons(manager.shopScreen.gameObject, lm, "removeadsbutton triplebutton levelsbutton megabutton sackbutton saddlebutton " +
			"chestbutton wagonbutton stagebutton trainbutton sackdiabutton restorepurchbutton");
		//the Amazon build's shop buttons: CManager's amazon branches are empty, so each calls the store itself
		foreach(string item in new[] { "removeads", "triplegains", "extralevels", "megapack", "100", "300", "800", "2000" })
			Button(manager.shopScreen.gameObject, "amazon" + item, GameObject.Find("AmazonStore"), char.IsDigit(item[0]) ? "CDPurchaseC" : "CDPurchaseNC", item);
		//the nag screens' buttons: each buy button makes the shop button's call; Close and Wait close their screen as Back does
		foreach(string buy in new[] { "removeAdNagTween removeNowButton removeadsbutton", "tripleNagTween tripleRewardsNowButton triplebutton",
			"levelsNagTween extraLevelsNowButton levelsbutton", "gunpNagScreen getsomenowButton fillup" })
		{
			string[] words = buy.Split(' ');
			Button(gui.transform.Find(words[0]).gameObject, words[1], lm, "ButtonPressed", words[2]);
		}
		foreach(string close in new[] { "removeAdNagTween removeAdsCloseButton", "tripleNagTween tripleRewardsCloseButton",
			"levelsNagTween extraLevelsCloseButton", "gunpNagScreen waitButtonTwo", "gunpowderScreen waitButton" })
		{
			string[] words = close.Split(' ');
			GameObject screen = gui.transform.Find(words[0]).gameObject;
			Button(screen, words[1], screen, "PlayReverse", "", lm, "SetCurrentScreen", "levelselect");
		}
	}

	static GameObject Part(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// A button (the parent itself if unnamed) with a ButtonPress for each (receiver, method, message) given; a tap makes the calls in turn.
	static GameObject Button(GameObject parent, string name, params object[] calls)
	{
		GameObject go = name == null ? parent : Part(parent, name);
		for(int i = 0; i < calls.Length; i += 3)
		{
			ButtonPress press = go.AddComponent<ButtonPress>();
			press.receiver = (GameObject)calls[i];
			press._function = (string)calls[i + 1];
			press.message = (string)calls[i + 2];
		}
		return go;
	}

	// Buttons named after the CManager.ButtonPressed ids they send.
	static void Buttons(GameObject parent, GameObject manager, string ids)
	{
		foreach(string id in ids.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			Button(parent, id, manager, "ButtonPressed", id);
	}

	// Gives each unset label, texture, slider, tween and object field a child of the parent named after
	// the field; fields of the same name share it.
	static void Fill(MonoBehaviour owner, GameObject parent)
	{
		foreach(FieldInfo f in owner.GetType().GetFields())
		{
			Type t = f.FieldType;
			bool part = t == typeof(GameObject) || t == typeof(UISlider) || typeof(UIWidget).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t);
			if(!part || (UnityEngine.Object)f.GetValue(owner) != null)
				continue;
			Transform found = parent.transform.Find(f.Name);
			GameObject go = found != null ? found.gameObject : Part(parent, f.Name);
			f.SetValue(owner, t == typeof(GameObject) ? (object)go : go.GetComponent(t) ?? go.AddComponent(t));
		}
	}
}
