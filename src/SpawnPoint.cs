/*
 * Runs one wave-based battle level. Awake binds scene objects and UI by name and creates the
 * player, and Start loads or resets the level's enemy stats. Update then drives a string state
 * machine through STARTINGWAVES, WAVES, FINISHINGWAVE and WAITFORNEXTWAVE into the between-wave
 * menu, or into LEVELWON, LEVELLOST or SURRENDER and then END. The spawn methods create enemies
 * from the current Global stats and add each one to killTarget, and other scripts report kills
 * through IncreaseScore or UpKillAmount until killAmount catches up. LateUpdate turns the kills
 * reported in one frame into combo rewards, and PressedButton receives the UI button strings.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Public fields are set in the inspector and supply prefabs, materials, spawn transforms and wave
/// tables. Private fields hold the state of the current run and the UI references found at startup.
/// </summary>
[System.Serializable]
public class SpawnPoint : MonoBehaviour 
{
	/// <summary>
	/// The Grab* methods fill waypoint slots 0 to 5, so these counts must be 6 or more.
	/// </summary>
	public int noOfSquadWayPoints= 6;
	public int noOfCannonWayPoints=6;
	public int noOfBoatWayPoints=6;
	public int noOfBoatGuyWayPoints=6;
	public int noOfShipWayPoints=6;
	/// <summary>
	/// Prefab that SpawnShip instantiates on the harbour level. SpawnShip makes at most one per
	/// wave.
	/// </summary>
	public GameObject ship;
	
	/// <summary>
	/// Awake uses this count to size cavalryWayPoints. GrabCavalryWayPoints writes slots 0 to 5 of
	/// that array.
	/// </summary>
	public int noOfCavWaypoints =6;
	
	/// <summary>
	/// Two shark-ship prefabs, each paired with its own spawn transform. SpawnSharkShip chooses one
	/// pair at random for each spawn.
	/// </summary>
	public GameObject sharkShip;
	public Transform sharkShipSpawnPos;
	public GameObject sharkShip2;
	public Transform sharkShipSpawnPos2;
	
	/// <summary>
	/// Start positions for the four shark boats that Start places on the shark level before the
	/// first wave begins.
	/// </summary>
	public Transform initBoat1;
	public Transform initBoat2;
	public Transform initBoat3;
	public Transform initBoat4;
	
	/// <summary>
	/// Fixed start points for opening squads. A fresh run uses 1 and 2, each new wave uses 1 and 4,
	/// and leaving initSquad1 unassigned turns both off.
	/// </summary>
	public Transform initSquad1;
	public Transform initSquad2;
	public Transform initSquad3;
	public Transform initSquad4;
	
	public Transform flagPos;
	public GameObject confedFlag;
	public GameObject unionFlag;
	
	/// <summary>
	/// Story-mode number of spawn groups per wave, indexed by currentWave. Story mode reads its
	/// last entry for later waves, so it needs at least one entry.
	/// </summary>
	public int[] noInWaves;
	/// <summary>
	/// Story-mode seconds between spawn groups, indexed by currentWave in the same way as
	/// noInWaves.
	/// </summary>
	public int[] waveTimes;
	private int startingAmmo;
	public int ammoFillUP;
	public float playerHealth;
	/// <summary>
	/// Seconds the shared message timer runs. guiTime is reset to this value each time a banner or
	/// pause is armed.
	/// </summary>
	public float guiTimeOut;
	
	/// <summary>
	/// Level key, such as "mine" or "shark". It selects the spawn logic, the stat set and the
	/// waypoint names, and Start copies it into logLevel for save keys.
	/// </summary>
	public string level;
	
	/// <summary>
	/// Position and rotation for the player prefab, which Awake and RestartLevel instantiate.
	/// </summary>
	public Transform playerPos;
	public Quaternion playerRot;
	
	/// <summary>
	/// Bounds for the random distance each squad's soldiers receive through SetOfficer. SpawnSquad
	/// draws it once per squad, so all soldiers in one squad share the value.
	/// </summary>
	public float minRange = 25;
	public float maxRange = 40;
	
	/// <summary>
	/// The win and lose tunes are chosen from enemyTeam. A union enemy means the player is
	/// confederate, so the confederate tunes play.
	/// </summary>
	public AudioClip confederateLooseTune;
	public AudioClip confederateWinTune;
	
	public AudioClip unionLooseTune;
	public AudioClip unionWinTune;
	
	/// <summary>
	/// Played once each time the STARTNEXTWAVE case spends a life and announces a wave.
	/// </summary>
	public AudioClip nextWaveTune;
	
	// PRIVATE VAR's
	
	private int score;
	/// <summary>
	/// Zero-based index of the wave in progress. Messages show it as currentWave+1, and it is saved
	/// as the point to continue from.
	/// </summary>
	private int currentWave;
	/// <summary>
	/// Spawn groups released so far in the current wave. SpawnWave compares it with noInWaves or a
	/// skirmish group number to decide when spawning stops.
	/// </summary>
	private int waveCount;
	/// <summary>
	/// Countdown to the next SpawnWave call during WAVES. It starts at 1 second and is reset to 1
	/// second when a wave finishes.
	/// </summary>
	private float spawnTime;
	/// <summary>
	/// Seconds left on the shared timer that dismisses banners and delays the first wave and the
	/// after-wave menu.
	/// </summary>
	private float guiTime;
	/// <summary>
	/// False after PlayerDead. CheckPlayer reports it to other scripts.
	/// </summary>
	private bool isPlayer;
	private bool isCannon;
	private bool isShip;
	private bool isBoat;
	private bool isBoatGuy;
	/// <summary>
	/// Name of the current Update state. The states are written as string literals, so a misspelt
	/// name matches no case and the level stalls silently.
	/// </summary>
	private string gameState;
	/// <summary>
	/// Kills owed before the current wave can close. Every spawn method adds the number of enemies
	/// it creates.
	/// </summary>
	private int killTarget;
	/// <summary>
	/// Kills reported this wave through IncreaseScore and UpKillAmount. FINISHINGWAVE compares it
	/// with killTarget.
	/// </summary>
	private int killAmount;
	/// <summary>
	/// While true, the shared timer dismisses the incoming-wave banner when it runs out.
	/// </summary>
	private bool startWaveTimeout;
	/// <summary>
	/// While true, the shared timer gates the first-wave banner in STARTINGWAVES and the after-wave
	/// menu in WAITFORNEXTWAVE.
	/// </summary>
	private bool endWaveTimeout;
	
	/// <summary>
	/// Route array shared by squad officers, refilled in place by GrabSquadWaypoints or by the
	/// opening-squad branch of SpawnSquad.
	/// </summary>
	private GameObject[] squadWaypoints; 
	/// <summary>
	/// First waypoint of the last squad route chosen. Non-opening squads spawn at its position.
	/// </summary>
	private GameObject squadWaypointPos;
	private GameObject[] boatWayPoints;
	private GameObject boatWayPointPos;
	private GameObject[] boatguyWayPoints;
	private GameObject boatguyWayPointPos;
	private GameObject[] cannonWayPoints;
	private GameObject cannonWayPointPos;
	
	private GameObject[] cavalryWayPoints;
	private GameObject cavalryWayPointPos;
	
	private GameObject playerCamera;
	
	/// <summary>
	/// Running total of combo-counting reports. LateUpdate compares it with previousComboKillCount
	/// once per frame.
	/// </summary>
	private int comboKillCount;
	private int previousComboKillCount;
	
	/// <summary>
	/// Point where combo and coin pop-ups appear, updated by SetLastImpactPoint.
	/// </summary>
	private Vector3 lastImpactPoint;
	
	/// <summary>
	/// Holds "union" or "confed" and chooses which side's win and lose tunes play.
	/// </summary>
	private string enemyTeam;
	
	/// <summary>
	/// Set by Pause and cleared by UnPause. HandleBackButton ignores Escape while it is set.
	/// </summary>
	private bool isPaused;
	private bool isDisabled;
	/// <summary>
	/// Set on a win, a loss or a surrender. GetState reports it.
	/// </summary>
	private bool isGameOver;
	
	/// <summary>
	/// Combo pop-up prefabs that LateUpdate instantiates at lastImpactPoint and destroys after 3
	/// seconds.
	/// </summary>
	public GameObject doubleKillCombo;
	public GameObject tripleKillCombo;
	public GameObject quadKillCombo;
	public GameObject epicKillCombo;
	public GameObject legKillCombo;
	public GameObject plusAmmo;
	/// <summary>
	/// Coin pop-ups matching the amount just added. With triple gains, the pop-up for three times
	/// the normal amount is used.
	/// </summary>
	public GameObject oneDollar;
	public GameObject twoDollar;
	public GameObject threeDollar;
	public GameObject fourDollar;
	public GameObject fiveDollar;
	public GameObject sixDollar;
	public GameObject tenDollar;
	public GameObject twelveDollar;
	public GameObject fifteenDollar;
	public GameObject thirtyDollar;
	
	/// <summary>
	/// LEVELWON switches to cameraWin and SURRENDER switches to cameraLoose. Awake and RestartLevel
	/// disable both so play starts on mainCamera.
	/// </summary>
	public Camera mainCamera;
	public Camera cameraWin;
	public Camera cameraLoose;
	
	/// <summary>
	/// This is read from the "gamemode" preference in Start. Any value other than 1 means story.
	/// </summary>
	private int gameMode; // 0 is story, 1 is skirmish
	/// <summary>
	/// Skirmish spawn groups per wave on levels other than shark. It grows after each skirmish
	/// wave.
	/// </summary>
	public int skirmishGroupNumber = 10;
	/// <summary>
	/// Skirmish seconds between spawn groups. The shark and non-shark growth rules both write it.
	/// </summary>
	public int skirmishFreqNumber = 7;
	/// <summary>
	/// Skirmish ships per wave on the shark level. SpawnWave ends the wave when waveCount reaches
	/// it.
	/// </summary>
	public int sharkGroupNumber = 2;
	public int sharkFreqNumber = 10;
	
	/// <summary>
	/// One-based skirmish wave number used in banners and in the loss message. It is incremented
	/// when a skirmish wave finishes.
	/// </summary>
	private int skirmishWaveCount = 1;
	
	/// <summary>
	/// Copy of level that Start sets and that is used to build PlayerPrefs keys. SaveCurrentWave
	/// and RestartLevel need Start to have run first.
	/// </summary>
	private string logLevel;
	
	public bool isIOSPaid;
	
	// amount of money player started level with
	
	private int startingMoney;
	
	/// <summary>
	/// Combo totals for this session. LateUpdate increments them, and Awake and RestartLevel reset
	/// them.
	/// </summary>
	private int totalDoubleKills;
	private int totalTripleKills;
	private int totalQuadKills;
	private int totalEpicKills;
	private int totalLegendKills;
	
	/// <summary>
	/// Found in Start. UseLife is called when a fresh run starts and when each later wave starts.
	/// </summary>
	private LifeTimerNew lifeTimer;
	
	/// <summary>
	/// Player prefab. The instance is kept in playerGO and renamed mainPlayer.
	/// </summary>
	public GameObject player;
	private GameObject playerGO;
	/// <summary>
	/// Material asset whose texture Awake sets to the player's team, so every renderer using it
	/// shows that team.
	/// </summary>
	public Material playerMat;
	/// <summary>
	/// Hat prefabs. Awake picks one as officerHat and uses the kepi for infantry.
	/// </summary>
	public GameObject hatStetson;
	public GameObject hatKepi;
	public GameObject hatChapFrench;
	public GameObject hatChapBritish;
	/// <summary>
	/// Officer prefabs that lead squads. SpawnSquad chooses between them at random.
	/// </summary>
	public GameObject officer;
	public GameObject flagOfficer;
	public Material officerMat;
	public Material flagMaterial;
	/// <summary>
	/// Soldier prefab cloned into each squad's formation slots.
	/// </summary>
	public GameObject squadMember;
	public Material squadMemberMat;
	public GameObject enemyCannon; 
	/// <summary>
	/// Cavalry prefabs. The lead takes the route and the riders follow slots on the lead.
	/// </summary>
	public GameObject cavalryLead;
	public GameObject cavalary;
	public Material cavLeadMaterial;
	public Material cavMaterial;
	
	
	/// <summary>
	/// Prefabs that SpawnBoatGuy and SpawnSharkBoatGuy instantiate.
	/// </summary>
	public GameObject boatGuy;
	public GameObject sharkBoatGuy;
	
	/// <summary>
	/// Prefabs that SpawnBoat and SpawnSharkBoat instantiate. The shark boat is also placed four
	/// times by Start.
	/// </summary>
	public GameObject boat;
	public GameObject sharkBoat;
	
	/// <summary>
	/// Hat prefab chosen in Awake and copied onto each infantry officer in SpawnSquad.
	/// </summary>
	private GameObject officerHat;
	private GameObject infantaryHat;
	
	private string enemyTeamName;
	
	/////////////NEW-UI-VARIABLES////////////////
	private TweenPosition persistPanelTween;
	/// <summary>
	/// Slide-in panels. Play() moves them forward and Play(false) moves them back.
	/// </summary>
	private TweenPosition nextWavePanelTween;
	private TweenPosition upgradeScreenTween;
	private TweenPosition restartScreenTween;
	
	/// <summary>
	/// Restart and exit buttons. Awake points them straight at RestartLevel and ExitLevel instead
	/// of PressedButton.
	/// </summary>
	private ButtonPress restartLevelButton;
	private ButtonPress exitLevelButton;
	
	private ButtonPress useMenuButtonPress;
	
	private GameObject menuBG;
	
	/// <summary>
	/// Continue resumes a paused wave and Next Wave starts the following one. The Two fields are a
	/// second pair bound in Start and toggled together with the first pair.
	/// </summary>
	private GameObject continueWaveButton;
	private ButtonPress continueWavePress;
	
	private GameObject nextWaveButton;
	private ButtonPress nextWavePress;
	
	private GameObject continueWaveButtonTwo;
	private ButtonPress continueWavePressTwo;
	
	private GameObject nextWaveButtonTwo;
	private ButtonPress nextWavePressTwo;
	
	/// <summary>
	/// HUD root hidden while menus or the loss screen show.
	/// </summary>
	private GameObject gameHUD;
	
	private ButtonPress mutedButton;
	
	/// <summary>
	/// Tracks the mute toggle. The label shows ON or OFF to match.
	/// </summary>
	private bool isSoundMuted; 
	
	private UILabel soundMuteLabel;
	
	//invert y axis
	private ButtonPress inverseButton;
	private bool invToggle = false; // inverse Y toggle
	private UILabel invertYLabel;
	
	//control types
	private ButtonPress controlTypeButton;
	private UILabel controlTypeLabel;
	
	//game confirm exit
	private ButtonPress gameExitButton;
	
	//healthbar
	private UISlider healthSlider;
	
	//labels
	private UILabel scoreLabel;
	private UILabel coinsLabel;
	private UILabel diamondsLabel;
	
	//ingame Message
	private TweenPosition ingameMessageTween;
	private UILabel ingameMessageLabel;
	
	/// <summary>
	/// The three left-hand control objects that ChangeControls switches between.
	/// </summary>
	private GameObject leftJoyCircle;
	private JoystickCircle leftJoyCircleComp;
	
	private GameObject dpad;
	
	private GameObject leftJoy;
	
	public AudioListener audioList;
	
	/// <summary>
	/// Receives item, coin and diamond updates. Awake assigns it by lookup, which replaces any
	/// value set in the inspector.
	/// </summary>
	public GQFbListener fbListener;
	/// <summary>
	/// Used in WAITFORNEXTWAVE to show an interstitial ad between waves.
	/// </summary>
	private CBListener cbListener;
	private WP8AdMob winAdMob;
	
	/// <summary>
	/// Level manager that tracks the current screen, recomputes XP level and shows wave results.
	/// </summary>
	private CManager manager;
	
	//hud elements
	private UILabel mortarAmountLabel;
	private UILabel healthAmountLabel;
	
	/// <summary>
	/// HUD icons swapped between normal and greyed sprites. They are found in Start, so the icon
	/// refresh in PressedButton needs Start to have run.
	/// </summary>
	private UISprite mortaButton;
	private UISprite healthButton;
	private UISprite zoomButton;
	
	/// <summary>
	/// Kills this wave. It is reset when a wave starts and shown on the results screen.
	/// </summary>
	public int xpWaveGain;
	public int coinsGain;
	
	/// <summary>
	/// Health fraction recomputed in each Update and converted to float for the slider.
	/// </summary>
	public object tmphp;
	
	/// <summary>
	/// True while the Escape delay runs, so LateUpdate ignores a held key.
	/// </summary>
	public bool isPressDelay;
	
	/// <summary>
	/// Shows a message on the sliding banner; the timeouts in Update hide it again.
	/// </summary>
	public virtual void ShowMessage(string msg)
	{
		ingameMessageLabel.text = msg;
		ingameMessageTween.Play();
	}
	
	// Shows the older missions' win or lose screen (GuiScript on "GUI"); the menu's battles have none.
	private void ShowGuiScreen(string screen)
	{
		GameObject gui = GameObject.Find("GUI");
		// Levels without a GUI object skip this. DontRequireReceiver also keeps a missing method
		// from raising an error.
		if(gui != null)
			gui.SendMessage(screen, SendMessageOptions.DontRequireReceiver);
	}
	
	//buttons
	public virtual void PressedButton(string str)
	{
		// The pause menu keeps Continue visible and hides Next Wave. The item counts are synced
		// and the coins and XP are pushed before the menu shows.
		if(str == "MenuPause")
		{
			// Each branch tells the manager which screen is now showing before it changes panels.
			manager.SetCurrentScreen("gamemenu");
			Pause();
			Global.gamePause = true;
			menuBG.SetActive(true);
			
			continueWaveButton.SetActive(true);
			nextWaveButton.SetActive(false);
			
			continueWaveButtonTwo.SetActive(true);
			nextWaveButtonTwo.SetActive(false);
			
			gameHUD.SetActive(false);
			
			fbListener.ReduceCannonAmmo();
			fbListener.ReduceGatlingAmmo();
			fbListener.ReduceHealthPacks();
			fbListener.ReduceMortar();
			
			// UpdateXPLevel runs before UpdateCoins, so the XP and level read from Global
			// afterwards include any change it makes.
			manager.UpdateXPLevel();
			
			fbListener.UpdateCoins(Global.player_cannon_coins, Global.currentXP, Global.currentLevel);
		}
		else if(str == "MenuPauseAferWave")
		{
			// WAITFORNEXTWAVE reaches this branch once per wave end, after the coin payout.
			manager.SetCurrentScreen("upgradescreen");
			Pause();
			Global.gamePause = true;
			menuBG.SetActive(true);
			
			continueWaveButton.SetActive(false);
			nextWaveButton.SetActive(true);
			
			continueWaveButtonTwo.SetActive(false);
			nextWaveButtonTwo.SetActive(true);
			
			gameHUD.SetActive(false);
			
			// Hides the wave banner and slides in the persistent and upgrade panels.
			ingameMessageTween.Play(false);
			persistPanelTween.Play();
			upgradeScreenTween.Play();
			
			// This turns the baseline into the wave's earnings. For example, a baseline of 500 and
			// a total of 620 show 120.
			coinsGain = Global.player_cannon_coins - coinsGain;

			manager.UpdateXPLevel();
			// The results screen receives the coins earned this wave and xpWaveGain, the number of
			// kills this wave.
			manager.ResultsScreen(coinsGain, xpWaveGain);
			
			fbListener.ReduceCannonAmmo();
			fbListener.ReduceGatlingAmmo();
			fbListener.ReduceHealthPacks();
			fbListener.ReduceMortar();
			
			fbListener.UpdateCoins(Global.player_cannon_coins, Global.currentXP, Global.currentLevel);
		}
		else if(str == "ContinueWave")
		{
			// Resuming leaves gameState untouched, so the state machine continues from wherever it
			// was paused.
			manager.SetCurrentScreen("ingame");
			UnPause();
			Global.gamePause = false;
			menuBG.SetActive(false);
			
			gameHUD.SetActive(true);
			
			
			mortarAmountLabel.text = Global.player_mortar_amount.ToString();
			healthAmountLabel.text = Global.player_health_pack_amount.ToString();
			
			// Empty items get greyed icons so the HUD matches the counts after purchases in the
			// menu.
			if(Global.player_mortar_amount <= 0)
			{
				mortaButton.spriteName = "new-mortar-icon-greyed";
			}
			else
			{
				mortaButton.spriteName = "new-mortar-icon";
			}
			
			if(Global.player_health_pack_amount <= 0)
			{
				healthButton.spriteName = "new-Health-icon-greyed";
			}
			else
			{
				healthButton.spriteName = "new-Health-icon";
			}
			
			// The scope icon is greyed unless player_zoom_unlock is positive.
			if(Global.player_zoom_unlock <= 0)
			{
				zoomButton.spriteName = "new-scope-icon-greyed";
			}
			else
			{
				zoomButton.spriteName = "new-scope-icon";
			}
			
		}
		else if(str == "NextWave")
		{
			// Starting another wave needs a life. Without one, the player is sent back to level
			// select.
			if(PlayerPrefs.GetInt("lifeamount") > 0)
			{
				// StartNextWave only sets the state. The STARTNEXTWAVE case on the next Update
				// spends the life and announces the wave.
				StartNextWave();
				
				UnPause();
				Global.gamePause = false;
				menuBG.SetActive(false);
				
				gameHUD.SetActive(true);
				
				manager.SetCurrentScreen("ingame");
				
				mortarAmountLabel.text = Global.player_mortar_amount.ToString();
				healthAmountLabel.text = Global.player_health_pack_amount.ToString();
				
				if(Global.player_mortar_amount <= 0)
				{
					mortaButton.spriteName = "new-mortar-icon-greyed";
				}
				else
				{
					mortaButton.spriteName = "new-mortar-icon";
				}
				
				if(Global.player_health_pack_amount <= 0)
				{
					healthButton.spriteName = "new-Health-icon-greyed";
				}
				else
				{
					healthButton.spriteName = "new-Health-icon";
				}
				
				if(Global.player_zoom_unlock <= 0)
				{
					zoomButton.spriteName = "new-scope-icon-greyed";
				}
				else
				{
					zoomButton.spriteName = "new-scope-icon";
				}
			}
			else
			{
				// go back to level select
				
				PressedButton("exitPressed");
				
				// The same manager call ends every exit path in this class.
				manager.ButtonPressed("unhidebackbutton");
			}
			
		}
		else if(str == "exitPressed")
		{
			ingameMessageTween.Play(false);
			// Marks the game as no longer in play before saving and switching screens.
			Global.isInGame = false;
			
			// Leaving saves wave, stats, ammo and coins so the run can be continued.
			SaveCurrentWave();
			// These keys are the same ones the wave-end payout and the win reward write.
			PlayerPrefs.SetInt("ammoamount", Global.player_ammo_amount);
			PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
			
			manager.SetCurrentScreen("levelselect");
			
			// gamePause is cleared so the next level entry does not start with spawning frozen.
			Global.gamePause = false;
			
			
			// All wave buttons are re-enabled so the next level entry starts from a known state.
			continueWaveButton.SetActive(true);
			nextWaveButton.SetActive(true);
			continueWaveButtonTwo.SetActive(true);
			nextWaveButtonTwo.SetActive(true);
			
		}
		else if(str == "mutesound")
		{
			// Muting pauses the whole audio listener rather than the individual sources.
			if(isSoundMuted)
			{
				// isSoundMuted starts false, so the first press mutes.
				isSoundMuted = false;
				soundMuteLabel.text = Language.Get("ON");
				AudioListener.pause = false;
			}
			else
			{
				soundMuteLabel.text = Language.Get("OFF");
				isSoundMuted = true;
				AudioListener.pause = true;
			}
		}
		else if(str == "invertyaxis")
		{
			// invToggle starts false, so the first press turns inversion on. The object named
			// Camera is looked up on each press and must carry MouseOrbit.
			if(invToggle)
			{
				invertYLabel.text = Language.Get("OFF");
				invToggle = false;
				
				GameObject.Find("Camera").GetComponent<MouseOrbit>().SetInverse(false);
			}
			else
			{
				invertYLabel.text = Language.Get("ON");
				invToggle = true;
				
				GameObject.Find("Camera").GetComponent<MouseOrbit>().SetInverse(true);
			}
		}
		else if(str == "controlswap")
		{
			// This cycles circle, dpad, thumb, then circle again. Any other stored value leaves
			// the preference unchanged.
			if(Global.controltype == "circle") PlayerPrefs.SetString("controltype", "dpad");
			else if(Global.controltype == "dpad") PlayerPrefs.SetString("controltype", "thumb");
			else if(Global.controltype == "thumb") PlayerPrefs.SetString("controltype", "circle");

			// ChangeControls rereads the preference just written, so the new control type applies
			// at once.
			ChangeControls();
		}
	}
	
	/// <summary>
	/// Called from Awake and from the control-swap button. Global.controltype is always refreshed
	/// from PlayerPrefs first, so the two stay in step.
	/// </summary>
	public virtual void ChangeControls()
	{
		// Exactly one left-hand control is active afterwards. An unrecognised type leaves the
		// current objects as they are.
		Global.controltype = PlayerPrefs.GetString("controltype");
				
				if(Global.controltype == "circle")
				{
				
					leftJoyCircle.SetActive(true);
					// The circle stick has its own isActive flag, which is toggled together with
					// its object.
					leftJoyCircleComp.isActive = true;
					dpad.SetActive(false);
					leftJoy.SetActive(false);
					controlTypeLabel.text = Language.Get("DYNAMIC_STICK");
				}
				else if(Global.controltype == "dpad")
				{
					leftJoyCircle.SetActive(false);
					leftJoyCircleComp.isActive = false;
					dpad.SetActive(true);
					leftJoy.SetActive(false);
					controlTypeLabel.text = Language.Get("D_PAD");
				}
				else if(Global.controltype == "thumb")
				{
					leftJoyCircle.SetActive(false);
					leftJoyCircleComp.isActive = false;
					dpad.SetActive(false);
					leftJoy.SetActive(true);
					controlTypeLabel.text = Language.Get("JOYSTICK");
				}
		
	}
	
	/// <summary>
	/// Each dependency is found by object name, and a missing name makes Find return null, so the
	/// chained GetComponent call throws. Start depends on playerGO, healthSlider and the buttons
	/// set here, so Awake must complete first.
	/// </summary>
	public virtual void Awake()
	{
		// GetComponent by type name returns a Component, and the as cast gives null if the type
		// does not match.
		manager = GameObject.Find("LevelManager").GetComponent("CManager") as CManager;
		
		cbListener = GameObject.Find("CharboostListener").GetComponent("CBListener") as CBListener;
		winAdMob = GameObject.Find("WP8AdMob").GetComponent("WP8AdMob") as WP8AdMob;
		
		fbListener = GameObject.Find("GQFFbListener").GetComponent(typeof(GQFbListener)) as GQFbListener;
		
		//pause panel things
		persistPanelTween= GameObject.Find("PersistanPanel").GetComponent(typeof(TweenPosition)) as TweenPosition;
		nextWavePanelTween= GameObject.Find("NextWavePanel").GetComponent(typeof(TweenPosition)) as TweenPosition;
		upgradeScreenTween= GameObject.Find("CannonUpgradeScreen").GetComponent(typeof(TweenPosition)) as TweenPosition;
		restartScreenTween= GameObject.Find("RestartScreen").GetComponent(typeof(TweenPosition)) as TweenPosition;
		
		
		// The banner tween and its label are used by ShowMessage and by every path that hides the
		// banner.
		ingameMessageTween = GameObject.Find("GameMessage").GetComponent(typeof(TweenPosition)) as TweenPosition;
		ingameMessageLabel = GameObject.Find("ingamemessageLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		//healthbar
		healthSlider = GameObject.Find("HealthProgressBar").GetComponent(typeof(UISlider)) as UISlider;
		
		//labels
		scoreLabel = GameObject.Find("GameScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
		coinsLabel = GameObject.Find("GameCoinsLabel").GetComponent(typeof(UILabel)) as UILabel;
		diamondsLabel = GameObject.Find("GameDiamondsLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		//UILabel
		soundMuteLabel = GameObject.Find("SoundMuteLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		//invert Y
		invertYLabel = GameObject.Find("invertYLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		//control type
		controlTypeLabel = GameObject.Find("controlTypeLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		//inGameMenu gameExitButton
		gameExitButton = GameObject.Find("InGameYes").GetComponent("ButtonPress") as ButtonPress;
		// These buttons report back to this object, which receives their PressedButton strings.
		gameExitButton.SetReceiver(gameObject);
		
		controlTypeButton = GameObject.Find("ControlsButton").GetComponent("ButtonPress") as ButtonPress;
		controlTypeButton.SetReceiver(gameObject);
		
		inverseButton = GameObject.Find("InvertYButton").GetComponent("ButtonPress") as ButtonPress;
		inverseButton.SetReceiver(gameObject);
		
		useMenuButtonPress = GameObject.Find("UseMenuButton").GetComponent("ButtonPress") as ButtonPress;
		useMenuButtonPress.SetReceiver(gameObject);
		
		mutedButton = GameObject.Find("SoundButton").GetComponent("ButtonPress") as ButtonPress;
		mutedButton.SetReceiver(gameObject);
		
		// Dim background shown behind the pause and after-wave menus.
		menuBG = GameObject.Find("Lighter-bg");
		
		continueWaveButton = GameObject.Find("ContWaveButton");
		continueWavePress = continueWaveButton.GetComponent("ButtonPress") as ButtonPress;
		continueWavePress.SetReceiver(gameObject);
		
		nextWaveButton = GameObject.Find("NextWaveButton");
		nextWavePress = nextWaveButton.GetComponent("ButtonPress") as ButtonPress;
		nextWavePress.SetReceiver(gameObject);
		
		
		restartLevelButton = GameObject.Find("RestartLevelButton").GetComponent("ButtonPress") as ButtonPress;
		// Restart passes the scene name as its message, and RestartLevel receives it.
		restartLevelButton.receiver = gameObject;
		restartLevelButton._function = "RestartLevel";
		restartLevelButton.message = Application.loadedLevelName;
		
		// Exit carries an empty message. ExitLevel does not read its argument.
		exitLevelButton = GameObject.Find("ExitLevelButton").GetComponent("ButtonPress") as ButtonPress;
		exitLevelButton.receiver = gameObject;
		exitLevelButton._function = "ExitLevel";
		exitLevelButton.message = "";
		
		
		//hud elements
		gameHUD = GameObject.Find("GameHUD");
		
		mortarAmountLabel = GameObject.Find("mortamountLabel").GetComponent("UILabel") as UILabel;
		healthAmountLabel = GameObject.Find("healthamountLabel").GetComponent("UILabel") as UILabel;
		
		// The item labels start from the Global counts held at this point.
		mortarAmountLabel.text = Global.player_mortar_amount.ToString();
		healthAmountLabel.text = Global.player_health_pack_amount.ToString();
		
		//JayStick references
		leftJoyCircle = GameObject.Find("JoystickCircle");
		leftJoyCircleComp = leftJoyCircle.GetComponent(typeof(JoystickCircle)) as JoystickCircle;
		dpad = GameObject.Find("d-pad");
		leftJoy = GameObject.Find("LeftJoystick");
		
		// On first run (or an older save), the controls are set once to the dynamic circle stick.
		if(PlayerPrefs.GetInt("defaultcontrol") != 2)
		{
			PlayerPrefs.SetInt("defaultcontrol", 2);
			PlayerPrefs.SetString("controltype", "circle");
		}
		
		ChangeControls();
		
		// Global.OnAwake runs after the controls are set and before startingMoney copies the coin
		// total.
		Global.OnAwake();
		
		startingMoney = Global.player_cannon_coins;
		
		totalDoubleKills = 0;
		totalTripleKills = 0;
		totalQuadKills = 0;
		totalEpicKills = 0;
		totalLegendKills = 0;
		
		
		
		// Shots-fired counter for the new run, reset again in RestartLevel.
		Global.ballsFired = 0;
		
		// Removes the menu music carried over from the menu scene.
		if(GameObject.Find("MenuMusic(Clone)")) Destroy(GameObject.Find("MenuMusic(Clone)"));
		
		// The waypoint arrays are sized once from the inspector counts, and the same arrays are
		// refilled on each spawn.
		squadWaypoints = new GameObject[noOfSquadWayPoints];
		cannonWayPoints = new GameObject[noOfCannonWayPoints];
		boatWayPoints = new GameObject[noOfBoatWayPoints];
		boatguyWayPoints = new GameObject[noOfBoatGuyWayPoints];
		cavalryWayPoints = new GameObject[noOfCavWaypoints];
		
		// The counters and flags from here down form the run state that RestartLevel resets again,
		// so the two lists must stay in step.
		skirmishWaveCount = 1;
		
		spawnTime = 1.0f;
		
		currentWave = 0;
		
		waveCount = 0;
		killAmount = 0;
		killTarget = 0;
		isPlayer = true;
		isCannon = false;
		isShip = false;
		isBoat = false;
		isBoatGuy = false;
		
		// Both timeouts start armed, so guiTime counts down from the first frame.
		startWaveTimeout = true;
		
		isGameOver = false;
		
		comboKillCount = 0;
		previousComboKillCount = 0;
		
		guiTime = guiTimeOut;
		
		endWaveTimeout = true;
		
		// enemyTeam picks the win and lose tunes, and enemyTeamName builds resource paths such as
		// "confederate_infantry_officer".
		if(PlayerPrefs.GetString("team") == "confederate")
		{
			// All three branches instantiate the same player prefab. Only the texture and the
			// enemy side differ.
			playerGO = Instantiate(player, playerPos.position, playerRot) as GameObject;
			
			playerMat.mainTexture = Resources.Load("confederate_infantry") as Texture;
			
			enemyTeam = "union";
			enemyTeamName = "union";
		}
		else if(PlayerPrefs.GetString("team") == "union")
		{
			playerGO = Instantiate(player, playerPos.position, playerRot) as GameObject;
			
			playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
			
			enemyTeam = "confed";
			
			enemyTeamName = "confederate";
		}
		// else just default the player to union
		else
		{
			playerGO = Instantiate(player, playerPos.position, playerRot) as GameObject;
			playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
			
			enemyTeam = "confed";
			
			enemyTeamName = "confederate";
			
			// A missing or unknown team is stored as union, so later reads of the preference agree
			// with this choice.
			PlayerPrefs.SetString("team", "union");
		}
		
		// The instance gets the fixed name mainPlayer instead of the default clone name.
		playerGO.name = "mainPlayer";
		
		// These enemy materials are shared assets retextured for the opposing side, so every enemy
		// spawned later uses these textures.
		officerMat.mainTexture = Resources.Load((enemyTeamName+"_infantry_officer")) as Texture;
		cavLeadMaterial.mainTexture = Resources.Load((enemyTeamName+"_cavalry_officer")) as Texture;
		cavMaterial.mainTexture = Resources.Load((enemyTeamName+"_cavalry")) as Texture;
		
		flagMaterial.mainTexture = Resources.Load("flags/"+enemyTeamName+"_flag") as Texture;
		
		// Only "union" or "confederate" can be assigned above, so the french and british cases do
		// not run from here.
		switch(enemyTeamName)
		{
			case "union":
				hatStetson.GetComponent<Renderer>().material = officerMat;
				officerHat = hatStetson;
				break;
				
			case "confederate":
				hatStetson.GetComponent<Renderer>().material = officerMat;
				officerHat = hatStetson;
				break;
				
			case "french":
				hatChapFrench.GetComponent<Renderer>().material = officerMat;
				officerHat = hatChapFrench;
				break;
			case "british":
				hatChapBritish.GetComponent<Renderer>().material = officerMat;
				officerHat = hatChapBritish;
				break;
		}
		
		
		squadMemberMat.mainTexture = Resources.Load((enemyTeamName+"_infantry")) as Texture;
		// The kepi receives the infantry material and is the hat that SpawnInfantaryHat gives to
		// every soldier.
		hatKepi.GetComponent<Renderer>().material = squadMemberMat;
		infantaryHat = hatKepi;
		
		
		// The camera is found by its object name.
		playerCamera = GameObject.Find("Camera");
		
		// Only mainCamera renders during play. The end states switch cameras.
		cameraWin.enabled = false;
		cameraLoose.enabled = false;
		
		isDisabled = false;
	}
	
	
	
	/// <summary>
	/// This rebuilds the run in place without reloading the scene. It resumes from the saved wave
	/// and score when lives remain.
	/// </summary>
	public virtual void RestartLevel(string msg)
	{
		if(PlayerPrefs.GetInt("lifeamount") > 0)
		{
			// Removes the dead-cannon object left by the previous run before a new player is
			// built.
			GameObject deadCannon = GameObject.Find("new_dead_cannon(Clone)");
				Destroy(deadCannon);
		
				// Stops any win or lose tune still playing.
				GetComponent<AudioSource>().Stop();
			
			// From here to the camera setup, the steps repeat Awake's reset and team setup, so a
			// change to one must be made in the other as well.
			startingMoney = Global.player_cannon_coins;
		
		totalDoubleKills = 0;
		totalTripleKills = 0;
		totalQuadKills = 0;
		totalEpicKills = 0;
		totalLegendKills = 0;
		
		
		
		Global.ballsFired = 0;
		
			skirmishWaveCount = 1;
			
			spawnTime = 1.0f;
			
			currentWave = 0;
			
			waveCount = 0;
			killAmount = 0;
			killTarget = 0;
			isPlayer = true;
			isCannon = false;
			isShip = false;
			isBoat = false;
			isBoatGuy = false;
			
			startWaveTimeout = true;
			
			isGameOver = false;
			
			comboKillCount = 0;
			previousComboKillCount = 0;
			
			guiTime = guiTimeOut;
			
			endWaveTimeout = true;
		
		if(PlayerPrefs.GetString("team") == "confederate")
		{
			// playerGO now points at a freshly instantiated player, and the camera and button
			// scripts re-bind to it below.
			playerGO = Instantiate(player, playerPos.position, playerRot) as GameObject;
			
			playerMat.mainTexture = Resources.Load("confederate_infantry") as Texture;
			
			enemyTeam = "union";
			
			enemyTeamName = "union";
		}
		else if(PlayerPrefs.GetString("team") == "union")
		{
			playerGO = Instantiate(player, playerPos.position, playerRot) as GameObject;
			
			playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
			
			enemyTeam = "confed";
			
			enemyTeamName = "confederate";
		}
		// else just default the player to union
		else
		{
			playerGO = Instantiate(player, playerPos.position, playerRot) as GameObject;
			playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
			
			enemyTeam = "confed";
			
			enemyTeamName = "confederate";
			
			PlayerPrefs.SetString("team", "union");
		}
		
		playerGO.name = "mainPlayer";
		
		officerMat.mainTexture = Resources.Load((enemyTeamName+"_infantry_officer")) as Texture;
		cavLeadMaterial.mainTexture = Resources.Load((enemyTeamName+"_cavalry_officer")) as Texture;
		cavMaterial.mainTexture = Resources.Load((enemyTeamName+"_cavalry")) as Texture;
		
		flagMaterial.mainTexture = Resources.Load("flags/"+enemyTeamName+"_flag") as Texture;
		
		switch(enemyTeamName)
		{
			case "union":
				hatStetson.GetComponent<Renderer>().material = officerMat;
				officerHat = hatStetson;
				break;
				
			case "confederate":
				hatStetson.GetComponent<Renderer>().material = officerMat;
				officerHat = hatStetson;
				break;
				
			case "french":
				hatChapFrench.GetComponent<Renderer>().material = officerMat;
				officerHat = hatChapFrench;
				break;
			case "british":
				hatChapBritish.GetComponent<Renderer>().material = officerMat;
				officerHat = hatChapBritish;
				break;
		}
		
		
		squadMemberMat.mainTexture = Resources.Load((enemyTeamName+"_infantry")) as Texture;
		hatKepi.GetComponent<Renderer>().material = squadMemberMat;
		infantaryHat = hatKepi;
		
		
		playerCamera = GameObject.Find("Camera");
		
		cameraWin.enabled = false;
		cameraLoose.enabled = false;
		
		isDisabled = false;
			
			// The health bar is set straight to full instead of easing there through the Update
			// lerp.
			healthSlider.value = 1;
			
			
			// Global.StartGame runs again, as it does in Start.
			Global.StartGame();
			
			// A restart goes straight to STARTNEXTWAVE, which spends a life and starts a wave, and
			// skips the STARTINGWAVES countdown.
			gameState = "STARTNEXTWAVE";
			
			// The restart resumes at the last saved wave, not wave one.
			currentWave = PlayerPrefs.GetInt("cont"+logLevel);
			
			// The score comes back from the value saved at the last wave end.
			score = PlayerPrefs.GetInt(logLevel+"currentscore");
			
				// The camera, orbit and button controllers must re-bind to the newly instantiated
				// player.
				CannonPivot cannonPivotRef = mainCamera.GetComponent("CannonPivot") as CannonPivot;
				
				// Restarted is called on each controller so it can drop references to the old
				// player.
				cannonPivotRef.Restarted();
				
				MouseOrbit orbitRef = mainCamera.GetComponent("MouseOrbit") as MouseOrbit;
				
				orbitRef.Restarted();
		
				GameButtonControl gamebuttonControl = GameObject.Find("GameButtonControl").GetComponent("GameButtonControl") as GameButtonControl;
				
				// The button controller looks up the new player.
				gamebuttonControl.ReGetPlayer();
				
				
				// Slides away the restart screen that LEVELLOST showed and brings back the HUD
				// that LEVELLOST hid.
				restartScreenTween.Play(false);
				gameHUD.SetActive(true);
		}
		else
		{
			// go back to level select
				ingameMessageTween.Play(false);
				persistPanelTween.Play();
				
				// Exiting reuses the pause path first so the menu state and ammo sync happen
				// before leaving.
				PressedButton("MenuPause");
				
				PressedButton("exitPressed");
				
				manager.ButtonPressed("unhidebackbutton");
		}
	}
	
	/// <summary>
	/// ExitLevelButton calls this method. It hides the HUD, shows the menu background and then runs
	/// the exitPressed save-and-leave path.
	/// </summary>
	public virtual void ExitLevel(string msg)
	{
		gameHUD.SetActive(false);
		menuBG.SetActive(true);
		ingameMessageTween.Play(false);
		persistPanelTween.Play();
		PressedButton("exitPressed");
		manager.ButtonPressed("unhidebackbutton");
	}
	
	// Use this for initialization
	public virtual void Start()
	{
		// The life counter is found here, so UseLife cannot be called before Start.
		lifeTimer = GameObject.Find("LifeTimer").GetComponent("LifeTimerNew") as LifeTimerNew;
		
		healthSlider.value = 1;
		
		
		
		// Triple gains multiply every coin payout by three, in LateUpdate, ShipMoney and
		// BoatMoney.
		if(PlayerPrefs.GetInt("triplegains") == 1)
		{
			Global.triplegains = true;
		
		}
		else
		{
			Global.triplegains = false;
		}
		
		// Global.StartGame runs before the stats below are assigned.
		Global.StartGame();
		
		if(PlayerPrefs.GetInt("gamemode") == 1) gameMode = 1;
		else gameMode = 0;
		
		// The player's gun receives the mode, 0 for story or 1 for skirmish.
		playerGO.GetComponent<PlayerGun>().SetMode(gameMode);
		
		// logLevel is set from level before any save key is built.
		logLevel = level;
		
		switch(level)
		{
			
			case "shark":
			Instantiate(sharkBoat, initBoat1.position, Quaternion.identity);
			Instantiate(sharkBoat, initBoat2.position, Quaternion.identity);
			
			Instantiate(sharkBoat, initBoat3.position, Quaternion.identity);
			Instantiate(sharkBoat, initBoat4.position, Quaternion.identity);
			
			// Shark levels start with four boats already out, and these count toward the first
			// wave's kill target.
			killTarget = killTarget +4;
			break;
		}
		
		// The state is also set in each branch below, and the continue branch replaces it.
		gameState = "STARTINGWAVES";
		
		// A saved wave above 0 means a run to continue. Stats are read from keys suffixed with the
		// level name, for example "soldier_current_healthmine".
		if(PlayerPrefs.GetInt("cont"+logLevel) > 0)
		{
			// Score resumes from the value saved at the last wave end.
			score = PlayerPrefs.GetInt(logLevel+"currentscore");
			
			// Each case reads only the stats of the enemy kinds its level uses. Shark has no
			// officers, cannons or cavalry, and harbour and shark add ships and boats.
			// PlayerPrefs.GetFloat returns 0 for a key that was never written.
			switch(logLevel)
			{
				case "mine":
					Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
					Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
					Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
					
					Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
					
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
					
					Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
					Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
					Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
					
					Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
					
					Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
					Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
					Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
					
				break;
				
				case "valley":
					Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
					Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
					Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
					
					Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
					
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
					
					Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
					Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
					Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
					
					Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
					
					Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
					Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
					Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
					
				break;
				
				case "china":
					Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
					Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
					Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
					
					Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
					
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
					
					Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
					Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
					Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
					
					Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
					
					Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
					Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
					Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
					
				break;
				
				case "harbour":
					Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
					Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
					Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
					
					Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
					
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);		
					
					Global.ship_current_health = PlayerPrefs.GetFloat("ship_current_health"+logLevel);
					Global.ship_current_damage = PlayerPrefs.GetFloat("ship_current_damage"+logLevel);
					Global.ship_current_walkspeed = PlayerPrefs.GetFloat("ship_current_walkspeed"+logLevel);
					
					Global.ship_current_ROF = PlayerPrefs.GetFloat("ship_current_ROF"+logLevel);
					
					Global.ship_current_droprate = PlayerPrefs.GetFloat("ship_current_droprate"+logLevel);
					
					Global.boat_current_health = PlayerPrefs.GetFloat("boat_current_health"+logLevel);
					Global.boat_current_walkspeed = PlayerPrefs.GetFloat("boat_current_walkspeed"+logLevel);
					
				break;
				
				case "shark":
										
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);		
					
					Global.ship_current_health = PlayerPrefs.GetFloat("ship_current_health"+logLevel);
					Global.ship_current_damage = PlayerPrefs.GetFloat("ship_current_damage"+logLevel);
					Global.ship_current_walkspeed = PlayerPrefs.GetFloat("ship_current_walkspeed"+logLevel);
					
					Global.ship_current_ROF = PlayerPrefs.GetFloat("ship_current_ROF"+logLevel);
					
					Global.ship_current_droprate = PlayerPrefs.GetFloat("ship_current_droprate"+logLevel);
					
					Global.boat_current_health = PlayerPrefs.GetFloat("boat_current_health"+logLevel);
					Global.boat_current_walkspeed = PlayerPrefs.GetFloat("boat_current_walkspeed"+logLevel);
					
				break;
				
				
				case "hill":
					Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
					Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
					Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
					
					Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
					
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
					
					Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
					Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
					Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
					
					Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
					
					Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
					Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
					Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
					
				break;
				
				case "charge":
					Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health"+logLevel);
					Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage"+logLevel);
					Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed"+logLevel);
					
					Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF"+logLevel);
					
					Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health"+logLevel);
					Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage"+logLevel);
					Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed"+logLevel);
					Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed"+logLevel);
					Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF"+logLevel);
					
					Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health"+logLevel);
					Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage"+logLevel);
					Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed"+logLevel);
					
					Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF"+logLevel);
					
					Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health"+logLevel);
					Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage"+logLevel);
					Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed"+logLevel);
					
				break;
				
			}
			
			gameState = "STARTNEXTWAVE";
			
			// The same key tested above is read again as the wave to resume.
			currentWave = PlayerPrefs.GetInt("cont"+logLevel);
		}
		else
		{
			gameState = "STARTINGWAVES";
			// Only a fresh start uses a life here. A continued run pays when its next wave starts.
			lifeTimer.UseLife();
			
			score = 0;
			
			// A fresh run copies the level's starting stats from Global. The china case uses the
			// cross_* set.
			switch(logLevel)
			{
				case "mine":
					Global.officer_current_health = Global.mine_officer_starting_health;
					Global.officer_current_damage = Global.mine_officer_starting_damage;
					Global.officer_current_walkspeed = Global.mine_officer_starting_walkspeed;
					
					Global.officer_current_ROF = Global.mine_officer_starting_ROF;
					
					Global.soldier_current_health = Global.mine_soldier_starting_health;
					Global.soldier_current_damage = Global.mine_soldier_starting_damage;
					Global.soldier_current_walkspeed = Global.mine_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.mine_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.mine_soldier_starting_runspeed;
					
					Global.cannon_current_health = Global.mine_cannon_starting_health;
					Global.cannon_current_damage = Global.mine_cannon_starting_damage;
					Global.cannon_current_walkspeed = Global.mine_cannon_starting_walkspeed;
					
					Global.cannon_current_ROF = Global.mine_cannon_starting_ROF;
					
					Global.cavalry_current_health = Global.mine_cavalry_starting_health;
					Global.cavalry_current_damage = Global.mine_cavalry_starting_damage;
					Global.cavalry_current_walkspeed = Global.mine_cavalry_starting_walkspeed;
					
					Global.cavalry_current_ROF = Global.mine_cavalry_starting_ROF;
				break;
				
				case "valley":
					Global.officer_current_health = Global.valley_officer_starting_health;
					Global.officer_current_damage = Global.valley_officer_starting_damage;
					Global.officer_current_walkspeed = Global.valley_officer_starting_walkspeed;
					
					Global.officer_current_ROF = Global.valley_officer_starting_ROF;
					
					Global.soldier_current_health = Global.valley_soldier_starting_health;
					Global.soldier_current_damage = Global.valley_soldier_starting_damage;
					Global.soldier_current_walkspeed = Global.valley_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.valley_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.valley_soldier_starting_runspeed;
					
					Global.cannon_current_health = Global.valley_cannon_starting_health;
					Global.cannon_current_damage = Global.valley_cannon_starting_damage;
					Global.cannon_current_walkspeed = Global.valley_cannon_starting_walkspeed;
					
					Global.cannon_current_ROF = Global.valley_cannon_starting_ROF;
					
					Global.cavalry_current_health = Global.valley_cavalry_starting_health;
					Global.cavalry_current_damage = Global.valley_cavalry_starting_damage;
					Global.cavalry_current_walkspeed = Global.valley_cavalry_starting_walkspeed;
					
					Global.cavalry_current_ROF = Global.valley_cavalry_starting_ROF;
				break;
				
				case "china":
					Global.officer_current_health = Global.cross_officer_starting_health;
					Global.officer_current_damage = Global.cross_officer_starting_damage;
					Global.officer_current_walkspeed = Global.cross_officer_starting_walkspeed;
					
					Global.officer_current_ROF = Global.cross_officer_starting_ROF;
					
					Global.soldier_current_health = Global.cross_soldier_starting_health;
					Global.soldier_current_damage = Global.cross_soldier_starting_damage;
					Global.soldier_current_walkspeed = Global.cross_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.cross_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.cross_soldier_starting_runspeed;
					
					Global.cannon_current_health = Global.cross_cannon_starting_health;
					Global.cannon_current_damage = Global.cross_cannon_starting_damage;
					Global.cannon_current_walkspeed = Global.cross_cannon_starting_walkspeed;
					
					Global.cannon_current_ROF = Global.cross_cannon_starting_ROF;
					
					Global.cavalry_current_health = Global.cross_cavalry_starting_health;
					Global.cavalry_current_damage = Global.cross_cavalry_starting_damage;
					Global.cavalry_current_walkspeed = Global.cross_cavalry_starting_walkspeed;
				break;
				
				case "harbour":
					Global.officer_current_health = Global.harb_officer_starting_health;
					Global.officer_current_damage = Global.harb_officer_starting_damage;
					Global.officer_current_walkspeed = Global.harb_officer_starting_walkspeed;
					
					Global.officer_current_ROF = Global.harb_officer_starting_ROF;
					
					Global.soldier_current_health = Global.harb_soldier_starting_health;
					Global.soldier_current_damage = Global.harb_soldier_starting_damage;
					Global.soldier_current_walkspeed = Global.harb_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.harb_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.harb_soldier_starting_runspeed;
					
					Global.ship_current_health = Global.harb_ship_starting_health;
					Global.ship_current_damage = Global.harb_ship_starting_damage;
					
					Global.ship_current_walkspeed = Global.harb_ship_starting_walkspeed;
					
					Global.ship_current_ROF = Global.harb_ship_starting_ROF;
					
					Global.ship_current_droprate = Global.harb_ship_starting_droprate;
					
					Global.boat_current_health = Global.harb_boat_starting_health;
					Global.boat_current_walkspeed = Global.harb_boat_starting_walkspeed;
					
				break;
				
				case "shark":
					
					Global.soldier_current_health = Global.shark_soldier_starting_health;
					Global.soldier_current_damage = Global.shark_soldier_starting_damage;
					
					Global.soldier_current_walkspeed = Global.shark_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.shark_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.shark_soldier_starting_runspeed;
					
					Global.ship_current_health = Global.shark_ship_starting_health;
					Global.ship_current_damage = Global.shark_ship_starting_damage;
					Global.ship_current_walkspeed = Global.shark_ship_starting_walkspeed;
					
					Debug.Log(" ship+speed: "+Global.ship_current_walkspeed);
					
					Global.ship_current_ROF = Global.shark_ship_starting_ROF;
					
					Global.ship_current_droprate = Global.shark_ship_starting_droprate;
					
					Global.boat_current_health = Global.shark_boat_starting_health;
					Global.boat_current_walkspeed = Global.shark_boat_starting_walkspeed;
					
				break;
				
				case "hill":
					Global.officer_current_health = Global.hill_officer_starting_health;
					Global.officer_current_damage = Global.hill_officer_starting_damage;
					Global.officer_current_walkspeed = Global.hill_officer_starting_walkspeed;
					
					Global.officer_current_ROF = Global.hill_officer_starting_ROF;
					
					Global.soldier_current_health = Global.hill_soldier_starting_health;
					Global.soldier_current_damage = Global.hill_soldier_starting_damage;
					Global.soldier_current_walkspeed = Global.hill_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.hill_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.hill_soldier_starting_runspeed;
					
					Global.cannon_current_health = Global.hill_cannon_starting_health;
					Global.cannon_current_damage = Global.hill_cannon_starting_damage;
					Global.cannon_current_walkspeed = Global.hill_cannon_starting_walkspeed;
					
					Global.cannon_current_ROF = Global.hill_cannon_starting_ROF;
					
					Global.cavalry_current_health = Global.hill_cavalry_starting_health;
					Global.cavalry_current_damage = Global.hill_cavalry_starting_damage;
					Global.cavalry_current_walkspeed = Global.hill_cavalry_starting_walkspeed;
				break;
			
			case "charge":
					Global.officer_current_health = Global.charge_officer_starting_health;
					Global.officer_current_damage = Global.charge_officer_starting_damage;
					Global.officer_current_walkspeed = Global.charge_officer_starting_walkspeed;
					
					Global.officer_current_ROF = Global.charge_officer_starting_ROF;
					
					Global.soldier_current_health = Global.charge_soldier_starting_health;
					Global.soldier_current_damage = Global.charge_soldier_starting_damage;
					Global.soldier_current_walkspeed = Global.charge_soldier_starting_walkspeed;
					
					Global.soldier_current_ROF = Global.charge_soldier_starting_ROF;
					
					Global.soldier_current_runspeed = Global.charge_soldier_starting_runspeed;
					
					Global.cannon_current_health = Global.charge_cannon_starting_health;
					Global.cannon_current_damage = Global.charge_cannon_starting_damage;
					Global.cannon_current_walkspeed = Global.charge_cannon_starting_walkspeed;
					
					Global.cannon_current_ROF = Global.charge_cannon_starting_ROF;
					
					Global.cavalry_current_health = Global.charge_cavalry_starting_health;
					Global.cavalry_current_damage = Global.charge_cavalry_starting_damage;
					Global.cavalry_current_walkspeed = Global.charge_cavalry_starting_walkspeed;
				break;
			}
			
			// Two squads open a fresh run, but only on levels that assign start points.
			if(initSquad1)
			{
				SpawnSquad(true, initSquad1);
				SpawnSquad(true, initSquad2);
			}
			
		}
		
		// The HUD labels refresh once a second rather than every frame.
		InvokeRepeating("UpdateText", 0.1f, 1);
		
		// The touch-area hint shows until "newuser" is set to "no".
		if(PlayerPrefs.GetString("newuser") != "no") Global.showTouchArea = true;
		
		// These HUD sprites are children of the named button objects and are bound here, after
		// Awake.
		GameObject mortarGO = GameObject.Find("UseMortarButton");
		mortaButton = mortarGO.GetComponentInChildren(typeof(UISprite)) as UISprite;

		GameObject healthGO = GameObject.Find("UseHealthButton");
		healthButton = healthGO.GetComponentInChildren(typeof(UISprite)) as UISprite;

		GameObject zoomGO = GameObject.Find("UseScopeButton");
		zoomButton = zoomGO.GetComponentInChildren(typeof(UISprite)) as UISprite;

		
		// Items the player has none of get greyed icons from the start.
		if(Global.player_mortar_amount <= 0)
		{
			mortaButton.spriteName = "new-mortar-icon-greyed";
		}
		else
		{
			mortaButton.spriteName = "new-mortar-icon";
		}
		
		if(Global.player_health_pack_amount <= 0)
		{
			healthButton.spriteName = "new-Health-icon-greyed";
		}
		else
		{
			healthButton.spriteName = "new-Health-icon";
		}
		
		if(Global.player_zoom_unlock <= 0)
		{
			zoomButton.spriteName = "new-scope-icon-greyed";
		}
		else
		{
			zoomButton.spriteName = "new-scope-icon";
		}
		
		// The second Continue and Next Wave pair is bound here, after Awake, with the same
		// receiver.
		continueWaveButtonTwo = GameObject.Find("continueUpBack");
		continueWavePressTwo = continueWaveButtonTwo.GetComponent("ButtonPress") as ButtonPress;
		continueWavePressTwo.SetReceiver(gameObject);
		
		nextWaveButtonTwo = GameObject.Find("nextWaveUpBack");
		nextWavePressTwo = nextWaveButtonTwo.GetComponent("ButtonPress") as ButtonPress;
		nextWavePressTwo.SetReceiver(gameObject);
		
	}
	
	
	/// <summary>
	/// 0 for story and 1 for skirmish, fixed in Start from the gamemode preference.
	/// </summary>
	public virtual int GetMode()
	{
		return gameMode; 
	}
	
	/// <summary>
	/// Only this controller's flag changes here. Spawning checks Global.gamePause, which is set
	/// separately.
	/// </summary>
	public virtual void Pause()
	{
		isPaused = true;
	}
	
	/// <summary>
	/// Clears only this object's flag. ContinueWave and NextWave clear Global.gamePause separately.
	/// </summary>
	public virtual void UnPause()
	{
		isPaused = false;
	}
	
	/// <summary>
	/// Reports the flag that HandleBackButton checks.
	/// </summary>
	public virtual bool GetPause()
	{
		return isPaused;
	}
	
	/// <summary>
	/// Returns the latest player instance, which after RestartLevel is the new one.
	/// </summary>
	public virtual GameObject GetPlayerObject()
	{
		return playerGO;  
	}
	
	public virtual bool CheckState()
	{
		return isDisabled;
	}
	
	/// <summary>
	/// Takes effect on the next Update, which shows the loss, detonates the player and ends in END.
	/// </summary>
	public virtual void Surrender()
	{
		gameState = "SURRENDER";
	}
	
	/// <summary>
	/// True once the level is won, lost or surrendered.
	/// </summary>
	public virtual bool GetState()
	{
		return isGameOver;
	}
	
	/// <summary>
	/// Only sets the state. Update's STARTNEXTWAVE case does the work, including the life check.
	/// </summary>
	public virtual void StartNextWave()
	{
		gameState = "STARTNEXTWAVE";
	}
	
	public virtual void SaveCurrentWave()
	{
		// The save keys must match those read in Start: the stat name followed by the level name.
		PlayerPrefs.SetInt("cont"+logLevel, currentWave);
		
		// Only the stats of the enemy kinds used by each level are written. An unknown level saves
		// just the wave index.
		switch(logLevel)
		{
			case "mine":
					PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
					PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
					PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
					
					PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
					PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
					PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
					
					PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
					
					PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
					PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
					PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
					
			break;
			
			case "valley":
					PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
					PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
					PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
					
					PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
					PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
					PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
					
					PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
					
					PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
					PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
					PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
				
			break;
			
			case "china":
					PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
					PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
					PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
					
					PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
					PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
					PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
					
					PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
					
					PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
					PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
					PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
				
			break;
			
			case "harbour":
					PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
					PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
					PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
					
					PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("ship_current_health"+logLevel, Global.ship_current_health);
					PlayerPrefs.SetFloat("ship_current_damage"+logLevel, Global.ship_current_damage);
					PlayerPrefs.SetFloat("ship_current_walkspeed"+logLevel, Global.ship_current_walkspeed);
					
					PlayerPrefs.SetFloat("ship_current_ROF"+logLevel, Global.ship_current_ROF);
					
					PlayerPrefs.SetFloat("ship_current_droprate"+logLevel, Global.ship_current_droprate);
					
					PlayerPrefs.SetFloat("boat_current_health"+logLevel, Global.boat_current_health);
					PlayerPrefs.SetFloat("boat_current_walkspeed"+logLevel, Global.boat_current_walkspeed);
					
			break;
			
			case "shark":
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("ship_current_health"+logLevel, Global.ship_current_health);
					PlayerPrefs.SetFloat("ship_current_damage"+logLevel, Global.ship_current_damage);
					PlayerPrefs.SetFloat("ship_current_walkspeed"+logLevel, Global.ship_current_walkspeed);
					
					PlayerPrefs.SetFloat("ship_current_ROF"+logLevel, Global.ship_current_ROF);
					
					PlayerPrefs.SetFloat("ship_current_droprate"+logLevel, Global.ship_current_droprate);
					
					PlayerPrefs.SetFloat("boat_current_health"+logLevel, Global.boat_current_health);
					PlayerPrefs.SetFloat("boat_current_walkspeed"+logLevel, Global.boat_current_walkspeed);
					
			break;
			
			case "hill":
					PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
					PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
					PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
					
					PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
					PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
					PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
					
					PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
					
					PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
					PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
					PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
					
			break;
			
			case "charge":
					PlayerPrefs.SetFloat("officer_current_health"+logLevel, Global.officer_current_health);
					PlayerPrefs.SetFloat("officer_current_damage"+logLevel, Global.officer_current_damage);
					PlayerPrefs.SetFloat("officer_current_walkspeed"+logLevel, Global.officer_current_walkspeed);
					
					PlayerPrefs.SetFloat("officer_current_ROF"+logLevel, Global.officer_current_ROF);
					
					PlayerPrefs.SetFloat("soldier_current_health"+logLevel, Global.soldier_current_health);
					PlayerPrefs.SetFloat("soldier_current_damage"+logLevel, Global.soldier_current_damage);
					PlayerPrefs.SetFloat("soldier_current_walkspeed"+logLevel, Global.soldier_current_walkspeed);
					PlayerPrefs.SetFloat("soldier_current_runspeed"+logLevel, Global.soldier_current_runspeed);
					PlayerPrefs.SetFloat("soldier_current_ROF"+logLevel, Global.soldier_current_ROF);
					
					PlayerPrefs.SetFloat("cannon_current_health"+logLevel, Global.cannon_current_health);
					PlayerPrefs.SetFloat("cannon_current_damage"+logLevel, Global.cannon_current_damage);
					PlayerPrefs.SetFloat("cannon_current_walkspeed"+logLevel, Global.cannon_current_walkspeed);
					
					PlayerPrefs.SetFloat("cannon_current_ROF"+logLevel, Global.cannon_current_ROF);
					
					PlayerPrefs.SetFloat("cavalry_current_health"+logLevel, Global.cavalry_current_health);
					PlayerPrefs.SetFloat("cavalry_current_damage"+logLevel, Global.cavalry_current_damage);
					PlayerPrefs.SetFloat("cavalry_current_walkspeed"+logLevel, Global.cavalry_current_walkspeed);
				
			break;
			
		}
	}
	
	/// <summary>
	/// Coins and diamonds come from Global, and the score is this object's running total shown
	/// after the localized SCORE label.
	/// </summary>
	public virtual void UpdateText()
	{
		coinsLabel.text = Global.player_cannon_coins.ToString();
		scoreLabel.text = Language.Get("SCORE") + ": " + score;
		diamondsLabel.text = Global.player_diamonds.ToString();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// tmphp is the health fraction, where 1 means full. Global.player_total_health_default
		// must be nonzero.
		tmphp = Global.player_total_health_current / Global.player_total_health_default;
		// The health bar moves toward the real value a little each frame rather than jumping to
		// it.
		healthSlider.value = Mathf.Lerp(healthSlider.value, System.Convert.ToSingle(tmphp), Time.deltaTime);
		
		// guiTime counts down while either message timeout is armed, and both timeouts share this
		// one timer.
		if(startWaveTimeout || endWaveTimeout)
		{
			// The timer keeps running below zero until a case resets it to guiTimeOut.
			guiTime -= Time.deltaTime;
		}
		
		if(startWaveTimeout)
		{
			if(guiTime < 0)
			{
				// During STARTINGWAVES the timer is the pre-wave countdown, so the start message
				// is not dismissed until the waves have begun.
				if(gameState != "STARTINGWAVES")
				{
					ingameMessageTween.Play(false);
					startWaveTimeout = false;
					guiTime = guiTimeOut;
				}
			}
		}
		
		// END and any unknown state match no case, so Update then only eases the health bar and
		// runs the timer.
		switch(gameState)
		{
			
			case "STARTINGWAVES":
				// This holds the coin total as a baseline. The after-wave menu subtracts it to
				// show the coins earned in this wave.
				coinsGain = Global.player_cannon_coins;
				if(endWaveTimeout)
				{
					if(guiTime < 0)
					{
						// When the pre-wave countdown ends, the first-wave banner shows and the
						// state moves to WAVES. The start timeout is re-armed so the banner is
						// dismissed guiTimeOut seconds later.
						switch(gameMode)
						{
							case 0:
							if(level == "shark")
							{
								// Waves beyond the end of noInWaves reuse its last entry, so the
								// array only needs to list the early waves.
								if(currentWave > noInWaves.Length - 1 )
								{
									ShowMessage(Language.Get("WAVE_ONE_INC") + " "+Language.Get("DEFEAT")+ " "+noInWaves[noInWaves.Length - 1]+ " "+Language.Get("SHIPS"));
								}
								else
								{
									ShowMessage(Language.Get("WAVE_ONE_INC") + " "+Language.Get("DEFEAT")+ " "+noInWaves[currentWave]+ " "+Language.Get("SHIPS"));
								}
							}
							else
							{
								if(currentWave > noInWaves.Length - 1 )
								{
									ShowMessage(Language.Get("WAVE_ONE_INC") + " "+Language.Get("DEFEAT")+ " "+noInWaves[noInWaves.Length - 1]+ " "+Language.Get("GROUPS"));
								}
								else
								{
									ShowMessage(Language.Get("WAVE_ONE_INC") + " "+Language.Get("DEFEAT")+ " "+noInWaves[currentWave]+ " "+Language.Get("GROUPS"));
								}
							}
							break;
							
							case 1:
							if(level == "shark")
							{
								ShowMessage(Language.Get("WAVE_ONE_INC") + " "+Language.Get("DEFEAT")+ " "+sharkGroupNumber+ " "+Language.Get("SHIPS"));
							}
							else
							{
								ShowMessage(Language.Get("WAVE_ONE_INC") + " "+Language.Get("DEFEAT")+ " "+skirmishGroupNumber+ " "+Language.Get("GROUPS"));
							}
							break;
							
						}
						
						// Disarming the end timeout keeps STARTINGWAVES from repeating the banner
						// if the state were entered again.
						endWaveTimeout = false;
					
						gameState = "WAVES";
						
						guiTime = guiTimeOut;
						
						startWaveTimeout = true;
					}
				}
				
			break;
			
			case "WAVES":
				
				// Spawning stops while Global.gamePause is set by the menus.
				if(!Global.gamePause)
				{
					// For example, with waveTimes[0] = 5 the first group spawns after the initial
					// 1 second and later groups follow every 5 seconds.
					spawnTime -= Time.deltaTime;
					if( spawnTime < 0 )
					{
						switch(gameMode)
						{
							case 0:
							
								// Past the end of noInWaves the last spawn interval is reused.
								// This assumes waveTimes is at least as long as noInWaves.
								if(currentWave > noInWaves.Length - 1 )
								{
									spawnTime = waveTimes[waveTimes.Length - 1];
								}
								else
								{
									spawnTime = waveTimes[currentWave];
								}
							
							break;
							case 1:
							
								// In skirmish, the spawn interval comes from the skirmish
								// frequency, which the wave-end logic tightens.
								spawnTime = skirmishFreqNumber;
							
							break;
						}
						
						
						// SpawnWave may switch the state to FINISHINGWAVE once the wave's group
						// count is reached. The wave then waits for the remaining kills.
						SpawnWave();
					}
				}
				
			break;
			
			case "FINISHINGWAVE":
				
				// A wave closes only once every spawned enemy is counted dead. killTarget grows
				// with each spawn call, and killAmount grows with each IncreaseScore or
				// UpKillAmount call.
				if(killAmount >= killTarget)
				{
					switch(gameMode)
						{
							case 0:
								// The story banner shows currentWave+1 because currentWave is
								// zero-based and is incremented only below.
								ShowMessage(Language.Get("WAVE")+ " "+(currentWave+1)+"\n"+ Language.Get("COMPLETE"));
							break;
							
							case 1:
								ShowMessage(Language.Get("WAVE")+ " "+skirmishWaveCount+"\n"+ Language.Get("COMPLETE"));
							break;
						}
					// The wave number is incremented before saving, so a continued run resumes at
					// the next wave, not the finished one.
					currentWave++;
					
					SaveCurrentWave();
					
					
					// This test runs after the increment, so a diamond is awarded after waves 3,
					// 6, 9 and so on.
					if(currentWave%3 == 0)
					{
						// The new diamond total is stored in Global and sent to fbListener.
						Global.player_diamonds = Global.player_diamonds + 1;
						fbListener.UpdateDiamonds(Global.player_diamonds);
					}
					
					// Arms the end timeout so that WAITFORNEXTWAVE opens the menu guiTimeOut
					// seconds later.
					endWaveTimeout = true;
					spawnTime = 1.0f;
					
					guiTime = guiTimeOut;
					
					// The counters are cleared here so the next wave's spawns and kills start from
					// zero.
					waveCount = 0;
					killTarget = 0;
					killAmount = 0;
					
					switch(gameMode)
					{
						case 0:
						
							// In story mode the level is won once the completed-wave count passes
							// Global.totalWaves - 1. For example, with 20 total waves the level is
							// won after the 20th wave.
							if(currentWave > ( Global.totalWaves - 1 ) ) 
							{
								gameState = "LEVELWON";
							}
							else
							{
								gameState = "WAITFORNEXTWAVE";
								
								// Stats grow only in story mode. Skirmish leaves them unchanged
								// and grows the group size instead.
								switch(logLevel)
								{
									case "mine":
									
										// Each stat grows by its level's fraction per wave and
										// compounds. With health 100 and an increase of 0.1, the
										// values run 110, then 121, and so on.
										Global.officer_current_health = Global.officer_current_health + (Global.officer_current_health * Global.mine_officer_health_increase) ;
										Global.officer_current_damage = Global.officer_current_damage + (Global.officer_current_damage * Global.mine_officer_damage_increase) ;
										Global.officer_current_walkspeed = Global.officer_current_walkspeed + (Global.officer_current_walkspeed * Global.mine_officer_walkspeed_increase) ;
										
										// Officer and soldier rate-of-fire values also shrink by
										// their fraction each wave.
										Global.officer_current_ROF = Global.officer_current_ROF - (Global.officer_current_ROF * Global.mine_officer_ROF_increase) ;
										
										
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health * Global.mine_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage  + (Global.soldier_current_damage  * Global.mine_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.mine_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed * Global.mine_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.mine_soldier_ROF_increase) ;
										
										
										Global.cannon_current_health = Global.cannon_current_health + (Global.cannon_current_health * Global.mine_cannon_health_increase) ;
										Global.cannon_current_damage = Global.cannon_current_damage + (Global.cannon_current_damage * Global.mine_cannon_damage_increase) ;
										Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + (Global.cannon_current_walkspeed * Global.mine_cannon_walkspeed_increase) ;
										
										// Cannon rate of fire is reduced by the fraction each
										// wave. For example, 4 with 0.1 becomes 3.6.
										Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.mine_cannon_ROF_increase) ;
										
										
										Global.cavalry_current_health = Global.cavalry_current_health + (Global.cavalry_current_health * Global.mine_cavalry_health_increase) ;
										Global.cavalry_current_damage = Global.cavalry_current_damage + (Global.cavalry_current_damage * Global.mine_cavalry_damage_increase) ;
										Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + (Global.cavalry_current_walkspeed * Global.mine_cavalry_walkspeed_increase) ;
										
										
									break;
									
									case "valley":
									
										Global.officer_current_health = Global.officer_current_health + (Global.officer_current_health * Global.valley_officer_health_increase) ;
										Global.officer_current_damage = Global.officer_current_damage + (Global.officer_current_damage * Global.valley_officer_damage_increase) ;
										Global.officer_current_walkspeed = Global.officer_current_walkspeed + (Global.officer_current_walkspeed * Global.valley_officer_walkspeed_increase) ;
										
										Global.officer_current_ROF = Global.officer_current_ROF - (Global.officer_current_ROF * Global.valley_officer_ROF_increase) ;
										
										
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health * Global.valley_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage  + (Global.soldier_current_damage  * Global.valley_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.valley_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed * Global.valley_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.valley_soldier_ROF_increase) ;
										
										
										Global.cannon_current_health = Global.cannon_current_health + (Global.cannon_current_health * Global.valley_cannon_health_increase) ;
										Global.cannon_current_damage = Global.cannon_current_damage + (Global.cannon_current_damage * Global.valley_cannon_damage_increase) ;
										Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + (Global.cannon_current_walkspeed * Global.valley_cannon_walkspeed_increase) ;
										
										Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.valley_cannon_ROF_increase) ;
										
										
										Global.cavalry_current_health = Global.cavalry_current_health + (Global.cavalry_current_health * Global.valley_cavalry_health_increase) ;
										Global.cavalry_current_damage = Global.cavalry_current_damage + (Global.cavalry_current_damage * Global.valley_cavalry_damage_increase) ;
										Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + (Global.cavalry_current_walkspeed * Global.valley_cavalry_walkspeed_increase) ;
									break;
									
									case "china":
									
										Global.officer_current_health = Global.officer_current_health + (Global.officer_current_health * Global.cross_officer_health_increase) ;
										Global.officer_current_damage = Global.officer_current_damage + (Global.officer_current_damage * Global.cross_officer_damage_increase) ;
										Global.officer_current_walkspeed = Global.officer_current_walkspeed + (Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase) ;
										
										Global.officer_current_ROF = Global.officer_current_ROF - (Global.officer_current_ROF * Global.cross_officer_ROF_increase) ;
										
										
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health 			* Global.cross_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage  + (Global.soldier_current_damage  *  Global.cross_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed  * Global.cross_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.cross_soldier_ROF_increase) ;
										
										
										Global.cannon_current_health = Global.cannon_current_health + (Global.cannon_current_health * Global.cross_cannon_health_increase) ;
										Global.cannon_current_damage = Global.cannon_current_damage + (Global.cannon_current_damage * Global.cross_cannon_damage_increase) ;
										Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + (Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase) ;
										
										Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.cross_cannon_ROF_increase) ;
										
										
										Global.cavalry_current_health = Global.cavalry_current_health + (Global.cavalry_current_health * Global.cross_cavalry_health_increase) ;
										Global.cavalry_current_damage = Global.cavalry_current_damage + (Global.cavalry_current_damage * Global.cross_cavalry_damage_increase) ;
										Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + (Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase) ;
									break;
									
									case "harbour":
									
										Global.officer_current_health = Global.officer_current_health + (Global.officer_current_health * Global.harb_officer_health_increase) ;
										Global.officer_current_damage = Global.officer_current_damage + (Global.officer_current_damage * Global.harb_officer_damage_increase) ;
										Global.officer_current_walkspeed = Global.officer_current_walkspeed + (Global.officer_current_walkspeed * Global.harb_officer_walkspeed_increase) ;
										
										Global.officer_current_ROF = Global.officer_current_ROF - (Global.officer_current_ROF * Global.harb_officer_ROF_increase) ;
										
										
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health * Global.harb_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage  + (Global.soldier_current_damage  * Global.harb_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.harb_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed * Global.harb_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.harb_soldier_ROF_increase) ;
										
										Global.ship_current_health = Global.ship_current_health + (Global.ship_current_health * Global.harb_ship_health_increase) ;
										Global.ship_current_damage = Global.ship_current_damage + (Global.ship_current_damage * Global.harb_ship_damage_increase) ;
										Global.ship_current_walkspeed = Global.ship_current_walkspeed + (Global.ship_current_walkspeed * Global.harb_ship_walkspeed_increase) ;
										
										// Ship rate of fire grows by its fraction here, whereas
										// the officer, soldier and cannon values shrink.
										Global.ship_current_ROF = Global.ship_current_ROF + (Global.ship_current_ROF * Global.harb_ship_ROF_increase) ;
										
										// The drop rate shrinks by the fraction each wave. It
										// feeds SetInterval when shark ships spawn.
										Global.ship_current_droprate = Global.ship_current_droprate - (Global.ship_current_droprate * Global.harb_ship_droprate_increase) ;
										
										
										Global.boat_current_health = Global.boat_current_health + (Global.boat_current_health * Global.harb_boat_health_increase) ;
										Global.boat_current_walkspeed = Global.boat_current_walkspeed + (Global.boat_current_walkspeed * Global.harb_boat_walkspeed_increase) ;
										

									break;
									
									case "shark":
									
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health * Global.shark_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage + (Global.soldier_current_damage * Global.shark_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.shark_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed * Global.shark_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.shark_soldier_ROF_increase) ;
										
										
										Global.ship_current_health = Global.ship_current_health + (Global.ship_current_health * Global.shark_ship_health_increase) ;
										Global.ship_current_damage = Global.ship_current_damage + (Global.ship_current_damage * Global.shark_ship_damage_increase) ;
										Global.ship_current_walkspeed = Global.ship_current_walkspeed + (Global.ship_current_walkspeed * Global.shark_ship_walkspeed_increase) ;
										
										Global.ship_current_ROF = Global.ship_current_ROF + (Global.ship_current_ROF * Global.shark_ship_ROF_increase) ;
										
										Global.ship_current_droprate = Global.ship_current_droprate - (Global.ship_current_droprate * Global.shark_ship_droprate_increase) ;
										
										
										Global.boat_current_health = Global.boat_current_health + (Global.boat_current_health * Global.shark_boat_health_increase) ;
										Global.boat_current_walkspeed = Global.boat_current_walkspeed + (Global.boat_current_walkspeed * Global.shark_boat_walkspeed_increase) ;
										
									break;
									
									case "hill":
									
										// These levels scale with the cross_* rates, the same
										// rates used for china.
										Global.officer_current_health = Global.officer_current_health + (Global.officer_current_health * Global.cross_officer_health_increase) ;
										Global.officer_current_damage = Global.officer_current_damage + (Global.officer_current_damage * Global.cross_officer_damage_increase) ;
										Global.officer_current_walkspeed = Global.officer_current_walkspeed + (Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase) ;
										
										Global.officer_current_ROF = Global.officer_current_ROF - (Global.officer_current_ROF * Global.cross_officer_ROF_increase) ;
										
										
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health 			* Global.cross_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage  + (Global.soldier_current_damage  *  Global.cross_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed  * Global.cross_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.cross_soldier_ROF_increase) ;
										
										
										Global.cannon_current_health = Global.cannon_current_health + (Global.cannon_current_health * Global.cross_cannon_health_increase) ;
										Global.cannon_current_damage = Global.cannon_current_damage + (Global.cannon_current_damage * Global.cross_cannon_damage_increase) ;
										Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + (Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase) ;
										
										Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.cross_cannon_ROF_increase) ;
										
										
										Global.cavalry_current_health = Global.cavalry_current_health + (Global.cavalry_current_health * Global.cross_cavalry_health_increase) ;
										Global.cavalry_current_damage = Global.cavalry_current_damage + (Global.cavalry_current_damage * Global.cross_cavalry_damage_increase) ;
										Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + (Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase) ;
									break;
									
									case "charge":
									
										Global.officer_current_health = Global.officer_current_health + (Global.officer_current_health * Global.cross_officer_health_increase) ;
										Global.officer_current_damage = Global.officer_current_damage + (Global.officer_current_damage * Global.cross_officer_damage_increase) ;
										Global.officer_current_walkspeed = Global.officer_current_walkspeed + (Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase) ;
										
										Global.officer_current_ROF = Global.officer_current_ROF - (Global.officer_current_ROF * Global.cross_officer_ROF_increase) ;
										
										
										Global.soldier_current_health = Global.soldier_current_health + (Global.soldier_current_health 			* Global.cross_soldier_health_increase) ;
										Global.soldier_current_damage = Global.soldier_current_damage  + (Global.soldier_current_damage  *  Global.cross_soldier_damage_increase) ;
										Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + (Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase) ;
										Global.soldier_current_runspeed = Global.soldier_current_runspeed + (Global.soldier_current_runspeed  * Global.cross_soldier_runspeed_increase) ;
										
										Global.soldier_current_ROF = Global.soldier_current_ROF - (Global.soldier_current_ROF * Global.cross_soldier_ROF_increase) ;
										
										
										Global.cannon_current_health = Global.cannon_current_health + (Global.cannon_current_health * Global.cross_cannon_health_increase) ;
										Global.cannon_current_damage = Global.cannon_current_damage + (Global.cannon_current_damage * Global.cross_cannon_damage_increase) ;
										Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + (Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase) ;
										
										Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.cross_cannon_ROF_increase) ;
										
										
										Global.cavalry_current_health = Global.cavalry_current_health + (Global.cavalry_current_health * Global.cross_cavalry_health_increase) ;
										Global.cavalry_current_damage = Global.cavalry_current_damage + (Global.cavalry_current_damage * Global.cross_cavalry_damage_increase) ;
										Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + (Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase) ;
									break;
									
									
								}
							}
						break;
						
						case 1:
						
							gameState = "WAITFORNEXTWAVE";
							// The wave number shown in skirmish banners is advanced before the
							// next wave is announced.
							skirmishWaveCount++;
							
							if(level == "shark")
							{
								// In skirmish the wave size grows until it reaches a fixed cap.
								// For shark levels, sharkGroupNumber runs 2, 4, 6, then 9
								// (interval 15), then 12, then stays at 10 (interval 10).
								if((sharkGroupNumber >= 5) && (sharkGroupNumber < 10))
								{
									skirmishFreqNumber = 15;
									sharkGroupNumber = sharkGroupNumber + 3;
								}
								else if((sharkGroupNumber >= 10) && (sharkGroupNumber < 20))
								{
									skirmishFreqNumber = 10;
									sharkGroupNumber = 10;
								}
								else 
								{
									sharkGroupNumber = sharkGroupNumber + 2;
								}
							}
							else
							{
								// Starting from 10, the group count runs 12, 14, 16, then 20
								// (interval 5), then 22, then stays at 25 (interval 3).
								if((skirmishGroupNumber >= 6) && (skirmishGroupNumber < 10))
								{
									skirmishFreqNumber = 7;
									skirmishGroupNumber = skirmishGroupNumber + 3;
								}

								else if((skirmishGroupNumber >= 15) && (skirmishGroupNumber < 20))
								{
									skirmishFreqNumber = 5;
									skirmishGroupNumber = 20;
								}
								else if(skirmishGroupNumber > 20)
								{
									skirmishFreqNumber = 3;
									skirmishGroupNumber = 25;
								}
								else
								{
									skirmishGroupNumber = skirmishGroupNumber + 2;
								}
							}
						break;
					}
				}
			break;
			
			case "SHOWINGUPGRADESCREEN":
				// Nothing in the state machine runs while this state holds; only button handlers
				// move the game on.
				return;
			
			case "STARTNEXTWAVE":
				
				// Resets the wave's XP count and records the coin baseline that MenuPauseAferWave
				// subtracts.
				xpWaveGain = 0;
				coinsGain = Global.player_cannon_coins;
				
				// Starting each wave costs one life. With no lives left, the game moves to the
				// upgrade screen state, where Update returns early.
				if(PlayerPrefs.GetInt("lifeamount") > 0)
				{
					lifeTimer.UseLife();
					
					// The wave tune plays only when a life is actually spent.
					GetComponent<AudioSource>().PlayOneShot(nextWaveTune);
					
					switch(gameMode)
					{
						case 0:
						if(level == "shark")
						{
							// The story banner shows the one-based wave number and the group count
							// from noInWaves, or its last entry for later waves.
							if(currentWave > noInWaves.Length - 1 )
							{
								ShowMessage(Language.Get("WAVE")+ " "+(currentWave+1)+ " "+Language.Get("INCOMING")+"\n"+ " "+Language.Get("DEFEAT")+ " "+noInWaves[noInWaves.Length - 1]+ " "+Language.Get("SHIPS"));
							}
							else
							{
								ShowMessage(Language.Get("WAVE")+ " "+(currentWave+1)+ " "+Language.Get("INCOMING")+"\n"+ " "+Language.Get("DEFEAT")+ " "+noInWaves[currentWave]+ " "+Language.Get("SHIPS"));
							}
						}
						else
						{
							if(currentWave > noInWaves.Length - 1 )
							{
								ShowMessage(Language.Get("WAVE")+ " "+(currentWave+1)+ " "+Language.Get("INCOMING")+"\n"+ " "+Language.Get("DEFEAT")+ " "+noInWaves[noInWaves.Length - 1]+ " "+Language.Get("GROUPS"));
							}
							else
							{
								ShowMessage(Language.Get("WAVE")+ " "+(currentWave+1)+ " "+Language.Get("INCOMING")+"\n"+ " "+Language.Get("DEFEAT")+ " "+noInWaves[currentWave]+ " "+Language.Get("GROUPS"));
							}
						}
						break;
						
						case 1:
						if(level == "shark")
						{
							ShowMessage(Language.Get("WAVE")+ " "+skirmishWaveCount+ " "+Language.Get("INCOMING")+"\n"+ " "+Language.Get("DEFEAT")+ " "+sharkGroupNumber+ " "+Language.Get("SHIPS"));
						}
						else
						{
							ShowMessage(Language.Get("WAVE")+ " "+skirmishWaveCount+ " "+Language.Get("INCOMING")+"\n"+ " "+Language.Get("DEFEAT")+ " "+skirmishGroupNumber+ " "+Language.Get("GROUPS"));
						}
						break;
					}
					
					// Each new wave also sends two squads from fixed start points. This happens
					// only when the scene assigns initSquad1.
					if(initSquad1)
					{
						SpawnSquad(true, initSquad1);
						SpawnSquad(true, initSquad4);
					}
					
					// The end timeout is cleared and the start timeout armed, so the banner is
					// dismissed after guiTimeOut. Spawning starts almost at once because spawnTime
					// was reset to 1 second at the previous wave end.
					endWaveTimeout = false;
					startWaveTimeout = true;
					
					gameState = "WAVES";
					
					guiTime = guiTimeOut;
				}
				else
				{
					gameState = "SHOWINGUPGRADESCREEN";
					Debug.Log("show gunp pop up");
				}
				
			break;
			
			case "WAITFORNEXTWAVE":
				
				// Runs once the end timeout expires. Until then the wave-complete banner stays on
				// screen.
				if(endWaveTimeout)
				{
					if(guiTime < 0)
					{
						// The state changes before the menu opens, so this block runs once per
						// wave end.
						gameState = "SHOWINGUPGRADESCREEN";
						
						// An interstitial ad is shown here unless the player has set removeads.
						if(PlayerPrefs.GetInt("removeads") != 1)
						{
							// ShowCBAd is called before coins and score are saved.
							cbListener.ShowCBAd();
						}
						
						// The wave-end payout is 25 coins per completed wave. For example,
						// finishing wave 4 pays 100.
						Global.player_cannon_coins = Global.player_cannon_coins + (currentWave*25);
						
						// Coins are written to PlayerPrefs at once, so the payout survives if the
						// game closes in the menu.
						PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
						
						Debug.Log("saving score: "+score);
						
						// Saved under the level-prefixed key that Start and RestartLevel read
						// back.
						PlayerPrefs.SetInt(logLevel+"currentscore", score);
						
						// Records that at least one wave has been completed.
						if(PlayerPrefs.GetInt("firstwave") != 1)
						{
							PlayerPrefs.SetInt("firstwave", 1);
						}
						
						// The best wave count is stored only when beaten, so the 10-wave
						// achievements are checked only on a new best.
						if(currentWave > PlayerPrefs.GetInt(logLevel+"wavecount") )
						{
							
							PlayerPrefs.SetInt(logLevel+"wavecount", currentWave);
							
							// The 10-wave flags use per-level keys. For shark the key uses fort.
							if(currentWave >= 10)
							{
								switch(logLevel)
								{
									case "mine":
										if(PlayerPrefs.GetInt("10minewavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10minewavescomplete", 1);
										}
									break;
									
									case "china":
										if(PlayerPrefs.GetInt("10chinawavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10chinawavescomplete", 1);
										}
									break;
									
									case "harbour":
										if(PlayerPrefs.GetInt("10harbourwavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10harbourwavescomplete", 1);
										}
									break;
									
									case "valley":
										if(PlayerPrefs.GetInt("10valleywavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10valleywavescomplete", 1);
										}
									break;
									
									case "shark":
										if(PlayerPrefs.GetInt("10fortwavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10fortwavescomplete", 1);
										}
									break;
									
									case "hill":
										if(PlayerPrefs.GetInt("10hillwavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10hillwavescomplete", 1);
										}
									break;
									
									case "charge":
										if(PlayerPrefs.GetInt("10chargewavescomplete") != 1)
										{
											PlayerPrefs.SetInt("10chargewavescomplete", 1);
										}
									break;
								}
							}
						}
						
						// Opens the after-wave menu. From there, NextWave or exit moves the game
						// on, since SHOWINGUPGRADESCREEN does nothing.
						PressedButton("MenuPauseAferWave");
						
						
					}
				}
				
				
			break;
			
			// Runs once and then sets END. Five levels set a 20-wave flag here, and hill and
			// charge set none.
			case "LEVELWON":
				
				switch(logLevel)
				{
					
					case "mine":
								
						if(PlayerPrefs.GetInt("20minewavescomplete") != 1)
						{
							PlayerPrefs.SetInt("20minewavescomplete", 1);
						}
						
					break;
					
					case "china":
								
						if(PlayerPrefs.GetInt("20crosswavescomplete") != 1)
						{
							PlayerPrefs.SetInt("20crosswavescomplete", 1);
						}
						
					break;
					
					case "harbour":
								
						if(PlayerPrefs.GetInt("20harbourwavescomplete") != 1)
						{
							PlayerPrefs.SetInt("20harbourwavescomplete", 1);
						}
						
					break;
					
					case "valley":
								
						if(PlayerPrefs.GetInt("20valleywavescomplete") != 1)
						{
							PlayerPrefs.SetInt("20valleywavescomplete", 1);
						}
						
					break;
					
					case "shark":
								
						if(PlayerPrefs.GetInt("20fortwavescomplete") != 1)
						{
							PlayerPrefs.SetInt("20fortwavescomplete", 1);
						}
						
					break;
				}
				
				isGameOver = true;
				
				// A union enemy means the player is confederate.
				if(enemyTeam == "union")  GetComponent<AudioSource>().PlayOneShot(confederateWinTune);
				else GetComponent<AudioSource>().PlayOneShot(unionWinTune);
				
				mainCamera.enabled = false;
				cameraWin.enabled = true;
				cameraLoose.enabled = false;
				
				// Victory pays 1000 coins and switches to the win camera.
				ShowMessage("victory!\nYou beat all waves");
				ShowGuiScreen("ShowWinScreen");
				
				Global.player_cannon_coins = Global.player_cannon_coins + 1000;
				PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
                // The continue slot is reset to 0 so the next entry starts a fresh run.
                PlayerPrefs.SetInt("cont"+logLevel, 0);
                currentWave = 0;
				
				Cursor.visible = true;
				Screen.lockCursor = false;
				
                // isDisabled is true only after a win; CheckState reports it.
                isDisabled = true;

				
				// Winning some levels marks them done and unlocks the next ones. Valley unlocks
				// harbour, and mine unlocks china.
				switch(level)
				{
					case "mine":
						PlayerPrefs.SetInt("dipdone", 1);
						PlayerPrefs.SetInt("chinalock", 1);
					break;
					
					case "valley":
						PlayerPrefs.SetInt("valdone", 1);
						PlayerPrefs.SetInt("harblock", 1);
					break;
					
					case "harbour":
						PlayerPrefs.SetInt("harbdone", 1);
						// The shark level unlocks only once both harbour and china are done,
						// whichever is finished last.
						if(PlayerPrefs.GetInt("chinadone") == 1) PlayerPrefs.SetInt("sharklock", 1);
					break;
					
					case "china":
						PlayerPrefs.SetInt("chinadone", 1);
						if(PlayerPrefs.GetInt("harbdone") == 1) PlayerPrefs.SetInt("sharklock", 1);
						
					break;
				}
                // END is a state with no case in the switch, so the level stays idle until the
                // menus act.
                gameState = "END";
				
			break;
			
			
			// Entered through PlayerDead. It runs once and then sets END.
			case "LEVELLOST":
				
				Debug.Log("Player Died");
				
				// The HUD is hidden. RestartLevel shows it again.
				gameHUD.SetActive(false);
				
				isGameOver = true;
				ShowGuiScreen("ShowLooseScreen");
			
				if(enemyTeam == "union")  GetComponent<AudioSource>().PlayOneShot(confederateLooseTune);
				else GetComponent<AudioSource>().PlayOneShot(unionLooseTune);
				
				Cursor.visible = true;
				Screen.lockCursor = false;
			
			switch(gameMode)
				{
					case 0:
						// currentWave is the zero-based index of the wave in progress, which
						// equals the number of waves completed.
						ShowMessage(Language.Get("DEFEAT")+". "+Language.Get("YOU_REACHED")+" "+currentWave+" "+Language.Get("WAVES"));
					break;
					
					case 1:
						ShowMessage("you survived "+skirmishWaveCount+" waves");
					break;
				}
				
				isDisabled = false;
				
				// Out of lives, the player is returned to level select instead of being offered a
				// restart.
				if(PlayerPrefs.GetInt("lifeamount") > 0)
				{
					// The restart screen's button calls RestartLevel with the scene name.
					restartScreenTween.Play(true);
				}
				else
				{
					// go back to level select
					
					ingameMessageTween.Play(false);
					persistPanelTween.Play();
					// Same exit sequence as in RestartLevel when no lives remain.
					PressedButton("MenuPause");
					
					PressedButton("exitPressed");
					
					manager.ButtonPressed("unhidebackbutton");
				}
				
				gameState = "END";

			break;
			
			// Set by Surrender. In story mode the message reports running out of ammo.
			case "SURRENDER":
				
				isGameOver = true;
				ShowGuiScreen("ShowLooseScreen");
				
				if(enemyTeam == "union")  GetComponent<AudioSource>().PlayOneShot(confederateLooseTune);
				else GetComponent<AudioSource>().PlayOneShot(unionLooseTune);
				
				mainCamera.enabled = false;
				cameraWin.enabled = false;
				cameraLoose.enabled = true;
				
				Cursor.visible = true;
				Screen.lockCursor = false;
				
				switch(gameMode)
				{
					case 0:
						ShowMessage("0 Ammo");
					break;
					
					case 1:
					break;
				}
				
				isDisabled = false;
				
				// Destroys the player through its damage receiver after the loss screen and camera
				// switch.
				playerGO.GetComponent<PlayerDamageReceiver>().Detonate();
				
				gameState = "END";
				
			break;
			
		}
		
	} // end update
	
	
	/// <summary>
	/// Opens the pause menu from Escape and slides in both menu panels.
	/// </summary>
	public virtual void HandleBackButton()
	{
		Debug.Log("in game back button");
	
		// Back presses are ignored while already paused.
		if(isPaused) return;
		
		PressedButton("MenuPause");
		persistPanelTween.Play();
		nextWavePanelTween.Play();
	}
	
	
	/// <summary>
	/// Clears the delay set when Escape is handled.
	/// </summary>
	public virtual IEnumerator escapeDelay()
	{
		yield return new WaitForSeconds(0.1f);
		isPressDelay = false;
	}
	
	/// <summary>
	/// LateUpdate runs after every Update this frame, so the kills reported during those Updates
	/// are counted together before the combo is judged.
	/// </summary>
	public virtual void LateUpdate()
	{
		
		// Escape is held down for several frames, so a 0.1 second delay keeps one press from
		// firing repeatedly.
		if(Input.GetKey(KeyCode.Escape) && !isPressDelay)
		{
			HandleBackButton();
			isPressDelay = true;
			// The coroutine is started by name and clears isPressDelay after 0.1 seconds.
			StartCoroutine("escapeDelay");
		}
		
		// Kills added since the previous LateUpdate form one combo, so kills that land in the same
		// frame count together. For example, three IncreaseScore calls in one frame give newKills = 3:
		// a triple kill, +300 score and +2 coins (+6 with triple gains). A value of 0 or 1 awards
		// nothing.
		int newKills = comboKillCount - previousComboKillCount;
		Object tmp = null;
		
		// Each combo size gives fixed score and coins, a session total, a first-time flag and a
		// lifetime counter toward its achievement.
		switch(newKills)
		{
			case 0:
			case 1:
			break;
			
			
			case 2:
				
			GameObject killG = Instantiate( doubleKillCombo , lastImpactPoint , Quaternion.identity) as GameObject;
			
			Destroy(killG, 3);
			
			// A double kill adds 200 score on top of the score each kill already gave.
			score = score + 200;
			
			
			
			// With triple gains a double kill pays 3 coins instead of 1.
			if(Global.triplegains)
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 3;
				
				tmp = Instantiate(threeDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			else
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 1;
				
				tmp = Instantiate(oneDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			
			
				// Session total, reset in Awake and RestartLevel.
				totalDoubleKills++;
				
				// Marks the first double kill ever, once.
				if(PlayerPrefs.GetInt("firstdouble") != 1)
				{
					PlayerPrefs.SetInt("firstdouble", 1);
				}
				
				// The lifetime counter only advances while the achievement is unset. The flag is
				// set only when the count reaches exactly 50, and counting stops after that.
				if(PlayerPrefs.GetInt("fiftydoubles") != 1)
				{
					var fiftydoublescount = PlayerPrefs.GetInt("fiftydoublescount");
					
					fiftydoublescount++;
					
					if(fiftydoublescount >= 50)
					{
						if(fiftydoublescount == 50)
						{
							PlayerPrefs.SetInt("fiftydoubles", 1);
						}
					}
					
					PlayerPrefs.SetInt("fiftydoublescount", fiftydoublescount);
				}
				
			break;
			
			
			
			
			
			case 3:
			
			GameObject killT = Instantiate( tripleKillCombo , lastImpactPoint , Quaternion.identity) as GameObject; // pos and rotation
			
			Destroy(killT, 3);
			
			// A triple kill adds 300 score and pays 2 coins, or 6 with triple gains.
			score = score + 300;
			
			if(Global.triplegains)
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 6;
				
				tmp = Instantiate(sixDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			else
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 2;
				
				tmp = Instantiate(twoDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			
				totalTripleKills++;
				
				if(PlayerPrefs.GetInt("firsttriple") != 1)
				{
					PlayerPrefs.SetInt("firsttriple", 1);
				}
				
				// Same pattern as the doubles counter: the counter advances until exactly 40, then
				// the flag stops further counting.
				if(PlayerPrefs.GetInt("fortytriples") != 1)
				{
					// The count is stored under the key "fortytriplesscount", and renaming it
					// would reset progress for existing saves.
					var fortytriplescount = PlayerPrefs.GetInt("fortytriplesscount");
					
					fortytriplescount++;
					
					if(fortytriplescount >= 40)
					{
						if(fortytriplescount == 40)
						{
							PlayerPrefs.SetInt("fortytriples", 1);
						}
					}
					
					PlayerPrefs.SetInt("fortytriplesscount", fortytriplescount);
				}
			break;
			
			
			
			
			
			case 4:
			
			GameObject killQ = Instantiate( quadKillCombo , lastImpactPoint , Quaternion.identity) as GameObject;
			
			Destroy(killQ, 3);
			
			// A quad kill adds 400 score and pays 4 coins, or 12 with triple gains.
			score = score + 400;
			
			if(Global.triplegains)
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 12;
				
				tmp = Instantiate(twelveDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			else
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 4;
				
				tmp = Instantiate(fourDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			
				totalQuadKills++;
				
				if(PlayerPrefs.GetInt("firstquad") != 1)
				{
					PlayerPrefs.SetInt("firstquad", 1);
				}
				
				// Quad counter: the flag is set at exactly 25 and counting stops after that.
				if(PlayerPrefs.GetInt("25quads") != 1)
				{
					var twentyfivequadscount = PlayerPrefs.GetInt("25quadscount");
					
					twentyfivequadscount++;
					
					if(twentyfivequadscount >= 25)
					{
						if(twentyfivequadscount == 25)
						{
							PlayerPrefs.SetInt("25quads", 1);
						}
					}
					
					PlayerPrefs.SetInt("25quadscount", twentyfivequadscount);
				}
			break;
			
			// Any combo from 5 to 8 kills counts as one epic kill with the same reward.
			case 5:
			case 6:
			case 7:
			case 8:
			
			GameObject killE = Instantiate( epicKillCombo , lastImpactPoint , Quaternion.identity) as GameObject;
			
			Destroy(killE, 3);
			
			// An epic kill adds 500 score and pays 5 coins, or 15 with triple gains.
			score = score + 500;
			
			if(Global.triplegains)
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 15;
				
				tmp = Instantiate(fifteenDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			else
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 5;
				
				tmp = Instantiate(fiveDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			
				totalEpicKills++;
				
				if(PlayerPrefs.GetInt("firstepic") != 1)
				{
					PlayerPrefs.SetInt("firstepic", 1);
				}
				
				// Epic counter: the flag is set at exactly 10.
				if(PlayerPrefs.GetInt("10epics") != 1)
				{
					var tenepicscount = PlayerPrefs.GetInt("10epicscount");
					
					tenepicscount++;
					
					if(tenepicscount >= 10)
					{
						if(tenepicscount == 10)
						{
							PlayerPrefs.SetInt("10epics", 1);
						}
					}
					
					PlayerPrefs.SetInt("10epicscount", tenepicscount);
				}
	
			break;
			
		}
			
		// Nine or more kills in one frame fall through the switch above and are handled here as a
		// legendary combo.
		if(newKills >= 9 )
		{
			GameObject killL = Instantiate( legKillCombo , lastImpactPoint , Quaternion.identity) as GameObject;
			
			Destroy(killL, 3);
			
			// A legendary kill adds 1000 score and pays 10 coins, or 30 with triple gains.
			score = score + 1000;
			
			if(Global.triplegains)
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 30;
				
				tmp = Instantiate(thirtyDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			else
			{
				Global.player_cannon_coins = Global.player_cannon_coins + 10;
				
				tmp = Instantiate(tenDollar, lastImpactPoint, Quaternion.identity);
				Destroy(tmp, 3);
			}
			
				totalLegendKills++;
			
				if(PlayerPrefs.GetInt("firstlegend") != 1)
				{
					PlayerPrefs.SetInt("firstlegend", 1);
				}
				
				// Legendary counter: the flag is set at exactly 5.
				if(PlayerPrefs.GetInt("5legends") != 1)
				{
					var legscount = PlayerPrefs.GetInt("5legendscount");
					
					legscount++;
					
					if(legscount >= 5)
					{
						if(legscount == 5)
						{
							PlayerPrefs.SetInt("5legends", 1);
						}
					}
					
					PlayerPrefs.SetInt("5legendscount", legscount);
				}
		}
	
	
		// This must run after the awards so the next frame measures only new kills. Moving it
		// earlier would make every frame read as zero kills.
		previousComboKillCount = comboKillCount;
		
		
	}
	
	
	/// <summary>
	/// A ship kill pays 10 coins, or 30 with triple gains, shown at the last impact point.
	/// </summary>
	public virtual void ShipMoney()
	{
		Object tmp = null;
	
		// Only coins change here. Score and kill counts come from IncreaseScore or UpKillAmount.
		if(Global.triplegains)
		{
			Global.player_cannon_coins = Global.player_cannon_coins + 30;
		
			tmp = Instantiate(thirtyDollar, lastImpactPoint, Quaternion.identity);
			Destroy(tmp, 3);
		}
		else
		{
			Global.player_cannon_coins = Global.player_cannon_coins + 10;
		
			tmp = Instantiate(tenDollar, lastImpactPoint, Quaternion.identity);
			Destroy(tmp, 3);
		}
	}
	
	/// <summary>
	/// A boat kill pays 4 coins, or 12 with triple gains.
	/// </summary>
	public virtual void BoatMoney()
	{
		Object tmp = null;
	
		// Same pattern as ShipMoney with a smaller payout.
		if(Global.triplegains)
		{
			Global.player_cannon_coins = Global.player_cannon_coins + 12;
		
			tmp = Instantiate(twelveDollar, lastImpactPoint, Quaternion.identity);
			Destroy(tmp, 3);
		}
		else
		{
			Global.player_cannon_coins = Global.player_cannon_coins + 4;
		
			tmp = Instantiate(fourDollar, lastImpactPoint, Quaternion.identity);
			Destroy(tmp, 3);
		}
	}
	
	/// <summary>
	/// Called from WAVES each time spawnTime runs out. One call releases one spawn group.
	/// </summary>
	public virtual void SpawnWave()
	{
		
		// An unrecognised level matches no case, so nothing spawns and waveCount never grows.
		switch(level)
		{
			case "mine":
			case "china":
			case "hill":
			case "charge":
			
				// waveCount is incremented before the limit check. For example, with
				// noInWaves[currentWave] = 3, the third call spawns and then ends the wave.
				waveCount++;
					
				//spawn: cannon: 2 spawnpoints
				SpawnCannon();
				
				//spawn squad - soldiers, cavalry officer or flag officer
				SpawnSquad(false, null);
				
				// Cavalry appears only on waves 0, 3, 6 and so on, and there only on every third
				// spawn of that wave.
				if ( (currentWave%3 == 0) && (waveCount%3 == 0)  )
				{
					SpawnCavalry();
				}
				
				switch(gameMode)
				{
					case 0:
					
						// For example, with noInWaves = {3, 5} and currentWave 4, the limit is 5.
						if(currentWave > noInWaves.Length - 1)
						{
							if( waveCount >= noInWaves[noInWaves.Length - 1] )
							{
								gameState = "FINISHINGWAVE";
								// Clearing the flag lets the next wave place a new cannon. Within
								// a wave, SpawnCannon makes at most one.
								isCannon = false;
							}
						}
						else
						{
							if( waveCount >= noInWaves[currentWave] )
							{
								gameState = "FINISHINGWAVE";
								isCannon = false;
							}
						}
					break;
					
					case 1:
					
						if(waveCount >= skirmishGroupNumber)
						{
							gameState = "FINISHINGWAVE";
							isCannon = false;
						}
						
					break;
					
				}
				
			break;
			
			case "valley":
			
				waveCount++;
				SpawnCannon();
				SpawnSquad(false, null);
				// Valley clears the flag on every spawn, so each spawn here adds a cannon.
				isCannon = false;
				
				switch(gameMode)
				{
					case 0:
						if(currentWave > noInWaves.Length - 1 )
						{
							if( waveCount >= noInWaves[noInWaves.Length - 1] ) gameState = "FINISHINGWAVE";
						}
						else
						{
							if( waveCount >= noInWaves[currentWave] ) gameState = "FINISHINGWAVE";
						}
					break;
					
					case 1:
					
						if(waveCount >= skirmishGroupNumber) gameState = "FINISHINGWAVE";
						
					break;
					
				}
				
			break;
			
			// Harbour adds a ship to each group, and SpawnShip limits it to one per wave, plus a
			// squad.
			case "harbour":
				waveCount++;
			
				
				
				SpawnShip();
				
				SpawnSquad(false, null);
				
				switch(gameMode)
				{
					case 0:
					
						if(currentWave > noInWaves.Length - 1)
						{
							if( waveCount >= noInWaves[noInWaves.Length - 1] )
							{
								gameState = "FINISHINGWAVE";
								// Only one ship per wave is allowed; clearing the flag allows a
								// new one next wave.
								isShip = false;
							}
						}
						else
						{
							if( waveCount >= noInWaves[currentWave] )
							{
								gameState = "FINISHINGWAVE";
								isShip = false;
							}
						}
					break;
					
					case 1:
					
						if(waveCount >= skirmishGroupNumber)
						{
							gameState = "FINISHINGWAVE";
							isShip = false;
						}
						
					break;
					
				}
			break;
			
			
			// Shark groups are a single ship each, with no squads.
			case "shark":
				waveCount++;
			
				
				
				SpawnSharkShip();
				
				switch(gameMode)
				{
					case 0:
					
						if(currentWave > noInWaves.Length - 1)
						{
							if( waveCount >= noInWaves[noInWaves.Length - 1] )
							{
								gameState = "FINISHINGWAVE";
							}
						}
						else
						{
							if( waveCount >= noInWaves[currentWave] )
							{
								gameState = "FINISHINGWAVE";
							}
						}
					break;
					
					case 1:
					
						if(waveCount >= sharkGroupNumber) gameState = "FINISHINGWAVE";
						
					break;
					
				}
			break;
			
	}
		
	}
	
	
	public virtual void SpawnCavalry()
	{
		// Fills cavalryWayPoints and sets cavalryWayPointPos before the lead is placed there.
		GrabCavalryWayPoints();
		
		GameObject cavLead = null;
		GameObject clone = null;
		
		cavLead = Instantiate(cavalryLead, cavalryWayPointPos.transform.position, Quaternion.identity) as GameObject;
		
		// The lead takes the route, and its speed and hit points come from the current cavalry
		// stats.
		cavLead.GetComponent<SeekerLoopingCavLead>().SetWaypoint(cavalryWayPoints);
		cavLead.GetComponent<SeekerLoopingCavLead>().SetSpeed(Global.cavalry_current_walkspeed);
		cavLead.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);
		
		
		clone = Instantiate(cavalary, cavLead.transform.Find("cloneSpaceMid").position, Quaternion.identity) as GameObject;
		clone.GetComponent<SeekerLoopingCav>().SetWaypointClone(cavLead.transform.Find("cloneSpaceMid"));
		// Each rider follows a named slot on the lead with an offset distance of 0.
		clone.GetComponent<SeekerLoopingCav>().SetOfficer(cavLead, 0.0f);
		clone.GetComponent<SeekerLoopingCav>().SetSpeed(Global.cavalry_current_walkspeed);
		clone.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);
		
		clone = Instantiate(cavalary, cavLead.transform.Find("cloneSpaceLeft_03").position, Quaternion.identity) as GameObject;
		clone.GetComponent<SeekerLoopingCav>().SetWaypointClone(cavLead.transform.Find("cloneSpaceLeft_03"));
		clone.GetComponent<SeekerLoopingCav>().SetOfficer(cavLead, 0.0f);
		clone.GetComponent<SeekerLoopingCav>().SetSpeed(Global.cavalry_current_walkspeed);
		clone.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);
		
		
		clone = Instantiate(cavalary, cavLead.transform.Find("cloneSpaceRight_02").position, Quaternion.identity) as GameObject;
		clone.GetComponent<SeekerLoopingCav>().SetWaypointClone(cavLead.transform.Find("cloneSpaceRight_02"));
		clone.GetComponent<SeekerLoopingCav>().SetOfficer(cavLead, 0.0f);
		clone.GetComponent<SeekerLoopingCav>().SetSpeed(Global.cavalry_current_walkspeed);
		clone.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);
		
		// The lead plus three riders makes 4 kills owed.
		killTarget = killTarget + 4;
	}
	
	
	/// <summary>
	/// The hat path must exist in the soldier prefab. Otherwise Find returns null and the parent
	/// assignment throws.
	/// </summary>
	public virtual void SpawnInfantaryHat(GameObject obj)
	{
		GameObject hatGO = Instantiate(infantaryHat) as GameObject;
				
				hatGO.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
				
				hatGO.transform.localPosition = Vector3.zero;
	}
	
	public virtual void SpawnCannonHats(GameObject obj)
	{
		// Artillery models carry two crew heads, each with its own bone path, and each gets an
		// infantry hat.
		GameObject hatGO = Instantiate(infantaryHat) as GameObject;
				
		hatGO.transform.parent = obj.transform.Find("artillery_left_root/waist/chest/neck/head/hat").transform;
				
		hatGO.transform.localPosition = Vector3.zero;
		
		hatGO = Instantiate(infantaryHat) as GameObject;

		hatGO.transform.parent = obj.transform.Find("artillery_right__root/waist 1/chest 1/neck 1/head 1/hat 1").transform;
				
		hatGO.transform.localPosition = Vector3.zero;
	}
	
	
	//This function is to Spawn the squad:soldiers, sergervants, flags, ect.
	public virtual void SpawnSquad(bool init, Transform pos)
	{
		// For opening squads the officer spawns at pos and its route runs through the player.
		// Otherwise pos is ignored and a random route's first waypoint is used.
		if(init)
		{
			// Starting squads route through the player five times, then waypoint14. The array must
			// hold at least 6 slots.
			squadWaypoints[0] = playerGO;
			squadWaypoints[1] = playerGO;
			squadWaypoints[2] = playerGO;
			squadWaypoints[3] = playerGO;
			squadWaypoints[4] = playerGO;
			squadWaypoints[5] = GameObject.Find("waypoint14");
		}
		else
		{
			GrabSquadWaypoints();
		}
		
		
		GameObject squadOfficer = null;
		GameObject squadClone = null;
		// Rounding a 0 to 2 range gives 1 about half the time and 0 or 2 a quarter each. This
		// makes a flag officer (0) about 25% likely.
		float tmp = Mathf.Round(Random.Range(0f, 2f));
		// Reseeding from the whole-second game time means draws that follow within the same second
		// start from the same seed.
		Random.seed = (int)Time.time;
		
		switch((int)tmp)
		{
			//flag officers
			case 0:
			// Flag officers get no damage, rate-of-fire or hat setup. Speed and hit points are set
			// below for both kinds.
			if(init) squadOfficer = Instantiate(flagOfficer, pos.position, Quaternion.identity) as GameObject;
			else squadOfficer = Instantiate(flagOfficer, squadWaypointPos.transform.position, Quaternion.identity) as GameObject;
			break;
			
			//infantry officers
			case 1:
			case 2:
			if(init) 
			{
				squadOfficer = Instantiate(officer, pos.position, Quaternion.identity) as GameObject;
				
				// Officer damage and rate of fire come from the current officer stats, which grow
				// each story wave.
				squadOfficer.GetComponent<MachineGun>().IncreaseDamage(Global.officer_current_damage);
				squadOfficer.GetComponent<MachineGun>().SetROF(Global.officer_current_ROF);
			}
			else 
			{
				squadOfficer = Instantiate(officer, squadWaypointPos.transform.position, Quaternion.identity) as GameObject;
				
				squadOfficer.GetComponent<MachineGun>().IncreaseDamage(Global.officer_current_damage);
				squadOfficer.GetComponent<MachineGun>().SetROF(Global.officer_current_ROF);
			}
			
				
			// Only infantry officers get the officerHat copy, parented to the head bone.
			GameObject hatGO = Instantiate(officerHat) as GameObject;
				
				hatGO.transform.parent = squadOfficer.transform.Find("root/waist/chest/neck/head/hat").transform;
				
				hatGO.transform.localPosition = Vector3.zero;
			break;
		}
		
		// Every officer is given the same shared array. A later GrabSquadWaypoints call overwrites
		// its contents in place.
		squadOfficer.GetComponent<SeekerLoopingOfficer>().SetWaypoint(squadWaypoints);
		
		
		// Officer speed and hit points are applied after the switch, so both officer kinds receive
		// them.
		squadOfficer.GetComponent<SeekerLoopingOfficer>().SetSpeed(Global.officer_current_walkspeed);
		
		// The officer is turned 180 degrees about the vertical axis after spawning.
		squadOfficer.transform.Rotate(0, 180, 0);
		
		squadOfficer.GetComponent<OfficerDamageReceiver>().SetHitPoints(Global.officer_current_health);
		
		// One distance is drawn and shared by every soldier in the squad, then the generator is
		// reseeded.
		var assDist =  Random.Range(minRange, maxRange);
		Random.seed = (int)Time.time;
		
		// Screens 480 pixels wide or narrower get 2 soldiers per squad, and the kill target adds
		// officer plus 2.
		if( Screen.width <= 480)
		{
			// Each soldier spawns at a named slot on the officer, follows that slot, and takes the
			// current soldier stats.
			squadClone = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceLeft_01").position, Quaternion.identity) as GameObject;
			squadClone.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_01"));
			squadClone.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer, assDist);
			squadClone.GetComponent<SeekerLoopingClone>().SetSpeed(Global.soldier_current_walkspeed);
			squadClone.GetComponent<SeekerLoopingClone>().SetRunSpeed(Global.soldier_current_runspeed);
			squadClone.GetComponent<DamageReceiver>().SetHitPoints(Global.soldier_current_health);
			squadClone.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
			squadClone.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
			
			SpawnInfantaryHat(squadClone);
			
			squadClone = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceRight_01").position, Quaternion.identity) as GameObject;
			squadClone.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceRight_01"));
			squadClone.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer, assDist);
			squadClone.GetComponent<SeekerLoopingClone>().SetSpeed(Global.soldier_current_walkspeed);
			squadClone.GetComponent<SeekerLoopingClone>().SetRunSpeed(Global.soldier_current_runspeed);
			squadClone.GetComponent<DamageReceiver>().SetHitPoints(Global.soldier_current_health);
			squadClone.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
			squadClone.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
			
			SpawnInfantaryHat(squadClone);
			
			killTarget = killTarget + 3;
		}
		else
		{
			squadClone = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceMid").position, Quaternion.identity) as GameObject;
			squadClone.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceMid"));
			squadClone.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer, assDist);
			squadClone.GetComponent<SeekerLoopingClone>().SetSpeed(Global.soldier_current_walkspeed);
			squadClone.GetComponent<SeekerLoopingClone>().SetRunSpeed(Global.soldier_current_runspeed);
			squadClone.GetComponent<DamageReceiver>().SetHitPoints(Global.soldier_current_health);
			squadClone.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
			squadClone.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
			
			SpawnInfantaryHat(squadClone);
			
			squadClone = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceRight_01").position, Quaternion.identity) as GameObject;
			squadClone.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceRight_01"));
			squadClone.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer, assDist);
			squadClone.GetComponent<SeekerLoopingClone>().SetSpeed(Global.soldier_current_walkspeed);
			squadClone.GetComponent<SeekerLoopingClone>().SetRunSpeed(Global.soldier_current_runspeed);
			squadClone.GetComponent<DamageReceiver>().SetHitPoints(Global.soldier_current_health);
			squadClone.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
			squadClone.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
			
			SpawnInfantaryHat(squadClone);
			
			squadClone = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceLeft_01").position, Quaternion.identity) as GameObject;
			squadClone.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_01"));
			squadClone.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer, assDist);
			squadClone.GetComponent<SeekerLoopingClone>().SetSpeed(Global.soldier_current_walkspeed);
			squadClone.GetComponent<SeekerLoopingClone>().SetRunSpeed(Global.soldier_current_runspeed);
			squadClone.GetComponent<DamageReceiver>().SetHitPoints(Global.soldier_current_health);
			squadClone.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
			squadClone.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
			
			SpawnInfantaryHat(squadClone);
			
			squadClone = Instantiate(squadMember, squadOfficer.transform.Find("cloneSpaceLeft_02").position, Quaternion.identity) as GameObject;
			squadClone.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_02"));
			squadClone.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer, assDist);
			squadClone.GetComponent<SeekerLoopingClone>().SetSpeed(Global.soldier_current_walkspeed);
			squadClone.GetComponent<SeekerLoopingClone>().SetRunSpeed(Global.soldier_current_runspeed);
			squadClone.GetComponent<DamageReceiver>().SetHitPoints(Global.soldier_current_health);
			squadClone.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
			squadClone.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
			
			SpawnInfantaryHat(squadClone);
			
			// Officer plus 4 soldiers.
			killTarget = killTarget + 5;
		}
		
	}

	public virtual void SpawnCannon()
	{
		// isCannon limits the wave to one cannon, and nothing spawns if no cannon prefab is set.
		if(!isCannon)
		{
			if(enemyCannon)
			{
				// Fills cannonWayPoints and cannonWayPointPos before the cannon is placed at the
				// route's start.
				GrabCannonWayPoints();
				
				GameObject cannonGO = null;
				
				cannonGO = Instantiate(enemyCannon, cannonWayPointPos.transform.position, Quaternion.identity) as GameObject;
				
				cannonGO.GetComponent<SeekerLoopingCannon>().SetWaypoint(cannonWayPoints);
				
				cannonGO.GetComponent<SeekerLoopingCannon>().SetSpeed(Global.cannon_current_walkspeed);
				
				cannonGO.GetComponent<SeekerLoopingCannon>().SetROF(Global.cannon_current_ROF);
				
				cannonGO.GetComponent<CannonDamageReceiver>().SetHitPoints(Global.cannon_current_health);
				cannonGO.GetComponent<EnemyCannonLauncher>().SetDamage(Global.cannon_current_damage);
				
				SpawnCannonHats(cannonGO);
				
				// The flag is set only after a cannon is created, so a missing prefab never blocks
				// a later call.
				isCannon = true;
				killTarget = killTarget + 1;
			
			}
		}
	}
	
	public virtual void SpawnShip()
	{
		// isShip limits the wave to one ship. The route is fixed: shipwaypoint1 and then 11 to 14.
		if(!isShip)
		{
			// A new array is built for each ship, so it is not shared with other spawns.
			GameObject[] swp = new GameObject[5];
			
		
			GameObject tmp = GameObject.Find("shipwaypoint1");
		
			swp[0] = tmp;
			swp[1] = GameObject.Find("shipwaypoint11");
			swp[2] = GameObject.Find("shipwaypoint12");
			swp[3] = GameObject.Find("shipwaypoint13");
			swp[4] = GameObject.Find("shipwaypoint14");
			
			GameObject shipGO = Instantiate(ship, tmp.transform.position, Quaternion.identity) as GameObject;
			
			shipGO.GetComponent<SeekerLoopingShip>().SetWaypoint(swp);
			
			shipGO.GetComponent<EnemyShipLauncher>().SetDamage(Global.ship_current_damage);
			
			shipGO.GetComponent<SeekerLoopingShip>().SetSpeed(Global.ship_current_walkspeed);
			
			shipGO.GetComponent<ShipDamageReceiver>().SetHitPoints(Global.ship_current_health);
			
			killTarget = killTarget + 1;
			
			isShip = true;
		}
	}
	
	public virtual void SpawnSharkShip()
	{
		// The result is 0 or 1, each about half the time, and chooses which shark ship and spawn
		// point are used.
		var shipChoice = Mathf.Round(Random.Range(0f, 1f));
		
		// Both cases apply the same ship stats. Only the prefab and spawn point differ.
		switch((int)shipChoice)
		{
			case 0:
			
				GameObject shipGO = Instantiate(sharkShip, sharkShipSpawnPos.position, Quaternion.identity) as GameObject;
				
				shipGO.GetComponent<EnemyShipLauncher>().SetDamage(Global.ship_current_damage);
				
				shipGO.GetComponent<SharkShip>().SetSpeed(Global.ship_current_walkspeed);
				
				// The current drop rate is passed to the ship as its interval.
				shipGO.GetComponent<SharkShip>().SetInterval(Global.ship_current_droprate);
				
				shipGO.GetComponent<ShipDamageReceiver>().SetHitPoints(Global.ship_current_health);
			break;
			
			case 1:
			
				GameObject shipGO2 = Instantiate(sharkShip2, sharkShipSpawnPos2.position, Quaternion.identity) as GameObject;
				
				shipGO2.GetComponent<EnemyShipLauncher>().SetDamage(Global.ship_current_damage);
				
				shipGO2.GetComponent<SharkShip>().SetSpeed(Global.ship_current_walkspeed);
				
				shipGO2.GetComponent<SharkShip>().SetInterval(Global.ship_current_droprate);
				
				shipGO2.GetComponent<ShipDamageReceiver>().SetHitPoints(Global.ship_current_health);
			break;
		}
		
		// This counts even though the ship's own spawn point differs by case.
		killTarget = killTarget + 1;
	}
	
	/// <summary>
	/// Boat and boat-guy routes are picked together so they share a matching path set.
	/// </summary>
	public virtual void SpawnBoat()
	{
		GrabBoatWaypoints();
		
		GameObject boatGO = null;
		boatGO = Instantiate(boat, boatWayPointPos.transform.position, Quaternion.identity) as GameObject;
		
		// The boat receives both the boat route and the boat-guy route from the same draw.
		boatGO.GetComponent<SeekerLoopingBoat>().SetWaypoint(boatWayPoints, boatguyWayPoints);
		
		boatGO.GetComponent<SeekerLoopingBoat>().SetSpeed(Global.boat_current_walkspeed);
		
		boatGO.GetComponent<BoatDamageReceiver>().SetHitPoints(Global.boat_current_health);
		
		killTarget = killTarget + 1;
	}
	
	/// <summary>
	/// Spawns a shark boat at the given point with the current boat speed and health.
	/// </summary>
	public virtual void SpawnSharkBoat(Transform sharkPoint)
	{
		GameObject boatGO = null;
		boatGO = Instantiate(sharkBoat, sharkPoint.position, Quaternion.identity) as GameObject;
		// The kill target grows as soon as the boat exists, before its stats are set.
		killTarget = killTarget + 1;
		
		boatGO.GetComponent<SharkBoat>().SetSpeed(Global.boat_current_walkspeed);
		
		boatGO.GetComponent<SharkBoatDamageReceiver>().SetHitPoints(Global.boat_current_health);
	}
	
	/// <summary>
	/// The first point in the list is the spawn position, so it must not be empty.
	/// </summary>
	public virtual void SpawnBoatGuy(Transform[] points)
	{
		GameObject boatGuyGO = null;
		
		boatGuyGO = Instantiate(boatGuy, points[0].transform.position, Quaternion.identity) as GameObject;
		
		boatGuyGO.GetComponent<SeekerLoopingBoatGuy>().SetWaypoint(points);
		
		// Boat guys use the soldier stats for speed, health, damage and rate of fire.
		boatGuyGO.GetComponent<SeekerLoopingBoatGuy>().SetSpeed(Global.soldier_current_walkspeed);
		
		boatGuyGO.GetComponent<DamageReceiverBoatGuy>().SetHitPoints(Global.soldier_current_health);
		boatGuyGO.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
		boatGuyGO.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
		
		killTarget = killTarget + 1;
	}
	
	/// <summary>
	/// This counts toward the wave's kill target like any other spawn.
	/// </summary>
	public virtual void SpawnSharkBoatGuy(Vector3 pos)
	{
		GameObject boatGuyGO = null;
		
		// Spawns at the given position. Like SpawnBoatGuy, it uses the soldier stats.
		boatGuyGO = Instantiate(sharkBoatGuy, pos, Quaternion.identity) as GameObject;
		
		boatGuyGO.GetComponent<SharkBoatGuy>().SetSpeed(Global.soldier_current_walkspeed);
		
		boatGuyGO.GetComponent<DamageReceiverBoatGuy>().SetHitPoints(Global.soldier_current_health);
		boatGuyGO.GetComponent<MachineGun>().IncreaseDamage(Global.soldier_current_damage);
		boatGuyGO.GetComponent<MachineGun>().SetROF(Global.soldier_current_ROF);
		
		killTarget = killTarget + 1;
	}
	
	public virtual void GrabCavalryWayPoints()
	{
		// Cavalry has a single fixed route, so there is no random choice here.
		cavalryWayPointPos = GameObject.Find("horseWaypoint1");
		// The first two slots both point at the spawn point, so movement starts from it. The array
		// needs at least 6 slots.
		cavalryWayPoints[0] = cavalryWayPointPos;
		cavalryWayPoints[1] = cavalryWayPointPos;
		cavalryWayPoints[2] = GameObject.Find("horseWaypoint11");
		cavalryWayPoints[3] = GameObject.Find("horseWaypoint12");
		cavalryWayPoints[4] = GameObject.Find("horseWaypoint13");
		cavalryWayPoints[5] = GameObject.Find("horseWaypoint14");
	}
	
	public virtual void GrabCannonWayPoints()
	{
		float tmp;
		if(level == "valley")
		{
			// Valley has six cannon routes. Rounding makes routes 1 and 6 half as likely as the
			// others.
			tmp = Mathf.Round(Random.Range(0f, 5f));
			// The generator is reseeded from whole-second time after each draw. For example, the
			// valley draw gives route 1 or 6 about 10% of the time each and routes 2 to 5 about
			// 20% each.
			Random.seed = (int)Time.time;
			
			switch((int)tmp)
			{
				case 0:
					cannonWayPointPos = GameObject.Find("cannonWaypoint1");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint11");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint12");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint13");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint14");
				break;
				
				case 1:
					cannonWayPointPos = GameObject.Find("cannonWaypoint2");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint21");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint22");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint23");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint24");
				break;
				
				case 2:
					cannonWayPointPos = GameObject.Find("cannonWaypoint3");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint31");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint32");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint33");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint34");
				break;
				
				case 3:
					cannonWayPointPos = GameObject.Find("cannonWaypoint4");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint41");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint42");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint43");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint44");
				break;
				
				case 4:
					cannonWayPointPos = GameObject.Find("cannonWaypoint5");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint51");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint52");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint53");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint54");
				break;
				
				case 5:
					cannonWayPointPos = GameObject.Find("cannonWaypoint6");
					cannonWayPoints[0] = cannonWayPointPos;
					cannonWayPoints[1] = cannonWayPointPos;
					cannonWayPoints[2] = GameObject.Find("cannonWaypoint61");
					cannonWayPoints[3] = GameObject.Find("cannonWaypoint62");
					cannonWayPoints[4] = GameObject.Find("cannonWaypoint63");
					cannonWayPoints[5] = GameObject.Find("cannonWaypoint64");
				break;
			}
		}
		else
		{
			// Other levels use three cannon routes. The middle route is picked about half the
			// time.
			tmp = Mathf.Round(Random.Range(0f, 2f));
			// Each route writes the same six slots, with the start point repeated in slots 0 and
			// 1.
			Random.seed = (int)Time.time;
			
			switch((int)tmp)
				{
					case 0:
					
						
						cannonWayPointPos = GameObject.Find("cannonWaypoint1");
						cannonWayPoints[0] = cannonWayPointPos;
						cannonWayPoints[1] = cannonWayPointPos;
						cannonWayPoints[2] = GameObject.Find("cannonWaypoint11");
						cannonWayPoints[3] = GameObject.Find("cannonWaypoint12");
						cannonWayPoints[4] = GameObject.Find("cannonWaypoint13");
						cannonWayPoints[5] = GameObject.Find("cannonWaypoint14");
						
						
					break;
				
					case 1:
						cannonWayPointPos = GameObject.Find("cannonWaypoint2");
						cannonWayPoints[0] = cannonWayPointPos;
						cannonWayPoints[1] = cannonWayPointPos;
						cannonWayPoints[2] = GameObject.Find("cannonWaypoint21");
						cannonWayPoints[3] = GameObject.Find("cannonWaypoint22");
						cannonWayPoints[4] = GameObject.Find("cannonWaypoint23");
						cannonWayPoints[5] = GameObject.Find("cannonWaypoint24");
						
					break;
				
					case 2:
						cannonWayPointPos = GameObject.Find("cannonWaypoint3");
						cannonWayPoints[0] = cannonWayPointPos;
						cannonWayPoints[1] = cannonWayPointPos;
						cannonWayPoints[2] = GameObject.Find("cannonWaypoint31");
						cannonWayPoints[3] = GameObject.Find("cannonWaypoint32");
						cannonWayPoints[4] = GameObject.Find("cannonWaypoint33");
						cannonWayPoints[5] = GameObject.Find("cannonWaypoint34");
					break;
			}
		}
	}
	
	public virtual void GrabBoatWaypoints()
	{
		//Waypoint 1
		float tmp = Mathf.Round(Random.Range(0f, 2f));
		Random.seed = (int)Time.time;
		//1 random location path for boat waypoints
		//5 diff possible location paths for boat guy waypoints
			//but only one possible
			
		switch((int)tmp)
			{
				case 0:
				
					
					boatWayPointPos = GameObject.Find("boatwaypoint1");
					boatWayPoints[0] = boatWayPointPos;
					boatWayPoints[1] = boatWayPointPos;
					boatWayPoints[2] = GameObject.Find("boatwaypoint11");
					boatWayPoints[3] = GameObject.Find("boatwaypoint12");
					boatWayPoints[4] = GameObject.Find("boatwaypoint13");
					boatWayPoints[5] = GameObject.Find("boatwaypoint14");
					
					boatguyWayPointPos = GameObject.Find("boatguywaypoint1");
					boatguyWayPoints[0] = boatguyWayPointPos;
					boatguyWayPoints[1] = boatguyWayPointPos;
					boatguyWayPoints[2] = GameObject.Find("boatguywaypoint11");
					boatguyWayPoints[3] = GameObject.Find("boatguywaypoint12");
					boatguyWayPoints[4] = GameObject.Find("boatguywaypoint13");
					boatguyWayPoints[5] = GameObject.Find("boatguywaypoint14");
					
				break;
			
				case 1:
					boatWayPointPos = GameObject.Find("boatwaypoint2");
					boatWayPoints[0] = boatWayPointPos;
					boatWayPoints[1] = boatWayPointPos;
					boatWayPoints[2] = GameObject.Find("boatwaypoint21");
					boatWayPoints[3] = GameObject.Find("boatwaypoint22");
					boatWayPoints[4] = GameObject.Find("boatwaypoint23");
					boatWayPoints[5] = GameObject.Find("boatwaypoint24");
				
					boatguyWayPointPos = GameObject.Find("boatguywaypoint2");
					boatguyWayPoints[0] = boatguyWayPointPos;
					boatguyWayPoints[1] = boatguyWayPointPos;
					boatguyWayPoints[2] = GameObject.Find("boatguywaypoint21");
					boatguyWayPoints[3] = GameObject.Find("boatguywaypoint22");
					boatguyWayPoints[4] = GameObject.Find("boatguywaypoint23");
					boatguyWayPoints[5] = GameObject.Find("boatguywaypoint24");
				break;
			
				case 2:
					boatWayPointPos = GameObject.Find("boatwaypoint3");
					boatWayPoints[0] = boatWayPointPos;
					boatWayPoints[1] = boatWayPointPos;
					boatWayPoints[2] = GameObject.Find("boatwaypoint31");
					boatWayPoints[3] = GameObject.Find("boatwaypoint32");
					boatWayPoints[4] = GameObject.Find("boatwaypoint33");
					boatWayPoints[5] = GameObject.Find("boatwaypoint34");
					
					boatguyWayPointPos = GameObject.Find("boatguywaypoint3");
					boatguyWayPoints[0] = boatguyWayPointPos;
					boatguyWayPoints[1] = boatguyWayPointPos;
					boatguyWayPoints[2] = GameObject.Find("boatguywaypoint31");
					boatguyWayPoints[3] = GameObject.Find("boatguywaypoint32");
					boatguyWayPoints[4] = GameObject.Find("boatguywaypoint33");
					boatguyWayPoints[5] = GameObject.Find("boatguywaypoint34");
				break;
			}
	}
	
	public virtual void GrabSquadWaypoints()
	{
		//Waypoint 1
		float tmp = Mathf.Round(Random.Range(0f, 3f));
		Random.seed = (int)Time.time;
		
			switch((int)tmp)
			{
				case 0:
				
					
					squadWaypointPos = GameObject.Find("waypoint1");
					squadWaypoints[0] = squadWaypointPos;
					squadWaypoints[1] = squadWaypointPos;
					squadWaypoints[2] = GameObject.Find("waypoint11");
					squadWaypoints[3] = GameObject.Find("waypoint12");
					squadWaypoints[4] = GameObject.Find("waypoint13");
					squadWaypoints[5] = GameObject.Find("waypoint14");
					
				break;
			
				case 1:
					squadWaypointPos = GameObject.Find("waypoint2");
					squadWaypoints[0] = squadWaypointPos;
					squadWaypoints[1] = squadWaypointPos;
					squadWaypoints[2] = GameObject.Find("waypoint21");
					squadWaypoints[3] = GameObject.Find("waypoint22");
					squadWaypoints[4] = GameObject.Find("waypoint23");
					squadWaypoints[5] = GameObject.Find("waypoint24");
				break;
			
				case 2:
					squadWaypointPos = GameObject.Find("waypoint3");
					squadWaypoints[0] = squadWaypointPos;
					squadWaypoints[1] = squadWaypointPos;
					squadWaypoints[2] = GameObject.Find("waypoint31");
					squadWaypoints[3] = GameObject.Find("waypoint32");
					squadWaypoints[4] = GameObject.Find("waypoint33");
					squadWaypoints[5] = GameObject.Find("waypoint34");
				break;
				
				case 3:
					squadWaypointPos = GameObject.Find("waypoint4");
					squadWaypoints[0] = squadWaypointPos;
					squadWaypoints[1] = squadWaypointPos;
					squadWaypoints[2] = GameObject.Find("waypoint41");
					squadWaypoints[3] = GameObject.Find("waypoint42");
					squadWaypoints[4] = GameObject.Find("waypoint43");
					squadWaypoints[5] = GameObject.Find("waypoint44");
				break;
				
			default:
					squadWaypointPos = GameObject.Find("waypoint1");
					squadWaypoints[0] = squadWaypointPos;
					squadWaypoints[1] = squadWaypointPos;
					squadWaypoints[2] = GameObject.Find("waypoint11");
					squadWaypoints[3] = GameObject.Find("waypoint12");
					squadWaypoints[4] = GameObject.Find("waypoint13");
					squadWaypoints[5] = GameObject.Find("waypoint14");
			break;
			}
	}
	
	/// <summary>
	/// Other scripts call this when the player dies. CheckPlayer reports false from then on.
	/// </summary>
	public virtual void PlayerDead()
	{
		isPlayer = false;
		// A death after the level has already ended does not replace the win or lose result.
		if(gameState != "END") gameState = "LEVELLOST";
	}
	
	public virtual bool CheckPlayer()
	{
		return isPlayer;
	}
	
	
	/// <summary>
	/// Counts one kill toward the wave target, the combo and XP.
	/// </summary>
	public virtual void IncreaseScore(int amount)
	{
		// For example, three calls in one frame with amount 100 add 300 score and 3 kills, and
		// LateUpdate then adds 300 more for a triple.
		score = score + amount;
		
		killAmount = killAmount+1;
		comboKillCount = comboKillCount+1;
		
		// Each kill adds one XP both to Global and to the per-wave count shown on the results
		// screen.
		Global.currentXP++;
		xpWaveGain++;
		
		
		
		if(PlayerPrefs.GetInt("firstkill") != 1)
		{
			PlayerPrefs.SetInt("firstkill", 1);
		}
	}
	
	/// <summary>
	/// Adds score and combo but no kill toward the wave target.
	/// </summary>
	public virtual void JustScore(int amount)
	{
		// killAmount is untouched, so a JustScore report can build a combo but cannot close a
		// wave.
		score = score + amount;
		comboKillCount = comboKillCount+1;
	}
	
	/// <summary>
	/// Counts a kill toward the wave target without score or combo.
	/// </summary>
	public virtual void UpKillAmount()
	{
		// Lets an enemy count toward closing the wave without adding score or combo.
		killAmount = killAmount+1;
	}
	
	public virtual int GetScore()
	{
		// Returns the running score, which includes the combo bonuses.
		return score;
	}
	
	/// <summary>
	/// Combo and coin popups appear at this point.
	/// </summary>
	public virtual void SetLastImpactPoint(Vector3 point)
	{
		// LateUpdate, ShipMoney and BoatMoney read this point on later frames until the next call
		// replaces it.
		lastImpactPoint = point;
	}
}
