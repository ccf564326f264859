/*
 * Drives the game's menu layer: screen transitions, the upgrade and XP panels, store buttons and
 * the server calls that buy upgrades or extras. Awake caches stores, the life timer and URL suffix
 * data, Start assigns the player's test group and starts loading the group's setup script, and
 * button ids arriving through ButtonPressed either start a store purchase or go through
 * BuyExtraUpgrade. Each BuyExtraUpgrade request is answered in BuyExtraRoutine, which refreshes
 * records, shows a toast or starts a cannon wait timer. Update counts those timers down and sends
 * an UpgradeCheck request when one expires. Global carries the shared state: the current screen,
 * currencies, upgrade levels and the secret sent with every request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class CManager : MonoBehaviour {

	/// <summary>
	/// When true, every request URL is logged after HideSecret masks the secret in it.
	/// </summary>
	public bool isDebugString = true;
	public const string server = "http://games.cannondefense.example/cannon/1000";
	/// <summary>
	/// Every request built in this class starts from sslserver, followed by a path under /users.
	/// </summary>
	public const string sslserver = "https://games.cannondefense.example/cannon/1000";
	/// <summary>
	/// Escaped version and platform query parameters, built once in Awake and appended as the last
	/// part of every request URL.
	/// </summary>
	private string extraURLInfo;
	
	public string versNum = "3-1";
	
	//Camera used to get the gui's raydirection
	public Camera guiCamera;
	
	/// <summary>
	/// Set in the inspector; when true, Awake marks the game as paid and writes the purchase flags
	/// that the nag screens check.
	/// </summary>
	public bool paid = false;
	/// <summary>
	/// When true, every store button in ButtonPressed skips googlePlayStore.
	/// </summary>
	public bool amazon = false;
	
	public LanguageManager langManager;
	
	public GameObject lifeTimer;
	private string currentSelectedLevel = string.Empty;
	public UILabel livesTextLabel;
	public GameObject resupplyButton;
	
	public UILabel coinTextLabel;
	public UILabel diamondsTextLabel;
	
	
	public GameObject upBackButton;
	public GameObject contUPButton;
	public TweenPosition loadingPanelTween;
	
	//shop notification toast stuff
	public TweenPosition shopToastTween;
	public UILabel shopToastLabel;
	/// <summary>
	/// Seconds left before the shop toast slides back; ShowShopToast resets it to 8, so a new toast
	/// always gets the full 8 seconds.
	/// </summary>
	private float shopToastTimer = 8.0f;
	
	public GameObject mainGUIObject;
	public GameObject gameHUDObject;
	/// <summary>
	/// Looked up by name in Awake rather than assigned in the inspector; WaitASecToLoad plays it to
	/// bring the HUD in.
	/// </summary>
	private TweenPosition gameHUDTween;
	
	public GQFbListener fbListener;
	
	private GooglePlayStore googlePlayStore;
	private WP8Store wpStore;
	private iOSStore iosStore;
	private LifeTimerNew lifeTimerReFind;
	
	/// <summary>
	/// Turned on by ShowShopToast and off by Update once shopToastTimer reaches zero; the timer
	/// only counts down while this is true.
	/// </summary>
	private bool isShopToastTimer = false;
	
	//Canndon Wait timeing out
	private bool isWaitingForCanDef = false;
    /// <summary>
    /// Target times are DateTime.Now tick values: the moment the server said the upgrade would be
    /// ready. Each flag and target pair is set in BuyExtraRoutine and cleared in Update once the
    /// target passes.
    /// </summary>
    private long cannonDefWaitTargetTime;
	public UILabel canDefWaitLabel;
	
	private bool isWaitingForCanRof = false;
	private long cannonRofWaitTargetTime;
	public UILabel canRofWaitLabel;
	
	private bool isWaitingForCanDam = false;
	private long cannonDamWaitTargetTime;
	public UILabel canDamWaitLabel;
	
	private bool isWaitingForCanRad = false;
	private long cannonRadWaitTargetTime;
	public UILabel canRadWaitLabel;
	
	public TweenPosition vungleScreen;
	public VungleListener vungleList;
	
	/// <summary>
	/// The slide currently shown on the upgrade panel; Awake starts it at cannonDamageSlide so
	/// SwitchUpgrade always has one to reverse.
	/// </summary>
	private TweenPosition currentSelectedUpgradeTween;
	private string currentSelectedUpgrade = "cannondamage";
	
	//Nag screens
	private long nagTime;
	/// <summary>
	/// One of these is picked at random by WaitASecToLoad once more than 4 minutes have passed
	/// since nagTime; the back button closes them and returns to level select.
	/// </summary>
	public TweenPosition removeAdNagTween;
	public TweenPosition tripleNagTween;
	public TweenPosition levelsNagTween;
	public TweenPosition gunpNagScreen;
	
	//Screens
	public TweenPosition logScreen;
	public TweenPosition chooseScreen;
	public TweenPosition mainMenuScreen;
	public TweenPosition upgradeScreen;
	public TweenPosition cannonScreen;
	public TweenPosition gatlingScreen;
	public TweenPosition choosebattleScreen;
	public TweenPosition shopScreen;
	public TweenPosition sureExitScreen;
	public TweenPosition sureExitScreenTwo;
	public TweenAlpha inboxScreen;
	public TweenAlpha messageScreen;
	public TweenPosition profileScreen;
	public TweenPosition gunpowderScreen;
	public TweenPosition gamemenuScreen;
	
	/// <summary>
	/// A two-deep screen history filled by SetCurrentScreen; HandleBackButton reads it for screens
	/// that can be reached from several places.
	/// </summary>
	private string prevScreen;
	private string prevprevScreen;
	
	//Tween Sliders
	public TweenPosition cannonDamageSlide;
	public TweenPosition cannonDefenseSlide;
	public TweenPosition cannonRadiusSlide;
	public TweenPosition cannonRofSlide;
	
	public UILabel damAmountLabel;
	public UILabel defAmountLabel;
	public UILabel radAmountLabel;
	public UILabel rofAmountLabel;
	
	public UILabel damIncLabel;
	public UILabel defIncLabel;
	public UILabel radIncLabel;
	public UILabel rofIncLabel;
	
	//Popup XP screen vars
	public UILabel levelNumLabel;
	public UISlider xpSlider;
	public UILabel coinsEarnedLabel;
	public UILabel xpEarnedLabel;
	public TweenPosition resultsPanelTween;
	public GameObject earnedDiamondObj;
	
	public GameObject tutorialGO;
	
	/// <summary>
	/// Set by UpdateXPLevel when a level is gained and cleared by ResultsScreen after it shows the
	/// diamond, so UpdateXPLevel must run before ResultsScreen for the diamond to show.
	/// </summary>
	private bool levelup = false;
	
	/// <summary>
	/// Blocks HandleBackButton while escapeDelay is running.
	/// </summary>
	private bool isPressDelay = false;
	
	/// <summary>
	/// Replaces any toast already showing and restarts the 8 second countdown that Update uses to
	/// hide it.
	/// </summary>
	public void ShowShopToast(string message)
	{
		shopToastLabel.text = message;
		shopToastTween.Play();
		shopToastTimer = 8.0f;
		isShopToastTimer = true;
	}
	
	//Keeps the secret key out of the log
	private static string HideSecret(string url)
	{
		// Concatenation turns the secret into a string; when the URL or that string is null or
		// empty the URL is returned unchanged, since String.Replace throws on an empty search
		// string.
		string secret = "" + Global.secretKey;
		if(string.IsNullOrEmpty(url) || string.IsNullOrEmpty(secret))
			return url;
		return url.Replace(secret, "***");
	}
	
	//Do results of level
	public void ResultsScreen(int coins, int xp)
	{
		// The diamond icon appears only once per level gained, because levelup is cleared here
		// after it is shown.
		if(levelup)
		{
			earnedDiamondObj.SetActive(true);
			levelup = false;
		}
		else
		{
			earnedDiamondObj.SetActive(false);
		}
		resultsPanelTween.PlayForward();
		coinsEarnedLabel.text = coins.ToString();
		xpEarnedLabel.text = xp.ToString();
	}
	
	//Does the math on updating the things before the results screen for the player
	public void UpdateXPLevel()
	{
		//they have more levels
		if(Global.currentLevel < Global.xpLevels.Length)
		{
			//This is needed when they get 0 and above x2 xp0
			if(Global.currentXP >= Global.xpLevels[Global.currentLevel])
			{
				// Only one level is gained per call; the XP left over carries into the new level.
				// Example: xpLevels[2] = 100 and currentXP = 130 give level 3 with 30 XP and one
				// extra diamond.
				Global.currentXP -= Global.xpLevels[Global.currentLevel];
				Global.currentLevel++;
				levelup = true;
				
				//FREE DIAMOND GIFT!!!!!!!!!!!!!!
				Global.player_diamonds++;
				
				//should only add diamond if it went up by a level, level up!
				fbListener.UpdateDiamonds(Global.player_diamonds);
			}
		}
		//they are done with levels so just set it to they maxed
		else
		{
			levelup = false;
		}
		levelNumLabel.text = Global.currentLevel.ToString();
		
		//do the slider
		if(Global.currentLevel < Global.xpLevels.Length)
		{
			// Fill fraction is XP divided by the XP needed for the current level, e.g. 50 of 200
			// gives 0.25. Levels past the end of xpLevels show a full bar.
			float xpAmount = (float)(1.0/Global.xpLevels[Global.currentLevel] * Global.currentXP);
			xpSlider.value = xpAmount;
		}
		else
		{
			xpSlider.value = 1.0f;
		}
		Debug.Log("xp info: "+Global.currentXP+"   "+Global.currentLevel);
	}
	
	/// <summary>
	/// Switches the upgrade panel's tab: the old slide plays back, the chosen one plays forward,
	/// and the labels are redrawn for the new tab.
	/// </summary>
	public void SwitchUpgrade(string selection)
	{
		// Plays even for an unknown selection, in which case no new slide is started and
		// currentSelectedUpgradeTween keeps pointing at the slide just reversed.
		currentSelectedUpgradeTween.PlayReverse();
		
		switch(selection)
		{
		case "cannondamage":
			cannonDamageSlide.PlayForward();
			currentSelectedUpgradeTween = cannonDamageSlide;
				break;
		case "cannondefense":
			cannonDefenseSlide.PlayForward();
			currentSelectedUpgradeTween = cannonDefenseSlide;
				break;
		case "cannonradius":
			cannonRadiusSlide.PlayForward();
			currentSelectedUpgradeTween = cannonRadiusSlide;
				break;
		case "cannonrof":
			cannonRofSlide.PlayForward();
			currentSelectedUpgradeTween = cannonRofSlide;
				break;
		default:
				break;
		}
		
		// The assignment stores the tab so ShowCannonStats can redraw the same tab later; an
		// unknown selection is stored too and leaves every increase label blank.
		UpdateCannonStats(currentSelectedUpgrade = selection);
	}
	
	//Shows the stats of the open tab again, once the player's record has set the levels
	private void ShowCannonStats()
	{
		UpdateCannonStats(currentSelectedUpgrade);
	}
	
	//Updates the actual label values
	private void UpdateCannonStats(string selection)
	{
		//update the cannon stats
		damAmountLabel.text = Global.player_explosion_damage_current.ToString();
		// Defence is held as a fraction and shown as a percent, e.g. 0.15 shows as "15%".
		defAmountLabel.text = (Global.player_defence_current*100).ToString()+"%";
		radAmountLabel.text = Global.player_explosion_radius_current.ToString();
		rofAmountLabel.text = Global.player_ROF_current.ToString()+"s";
		
		// All four increase labels are cleared first so only the selected tab shows an increase.
		damIncLabel.text = "";
		defIncLabel.text = "";
		radIncLabel.text = "";
		rofIncLabel.text = "";
		
		//update the inc amounts
		switch(selection)
		{
		// Upgrade levels 0 to 3 show the increase the next level would give and level 4 shows MAX;
		// any other level leaves the label blank.
		case "cannondamage":
				//if they are at a certain level switch the text
				switch(Global.player_cannon_damage_level)
				{
					case 0:
						damIncLabel.text = Global.player_explosion_damage_inc_one.ToString();
						break;
					case 1:
						damIncLabel.text = Global.player_explosion_damage_inc_two.ToString();
						break;
					case 2:
						damIncLabel.text = Global.player_explosion_damage_inc_three.ToString();
						break;
					case 3:
						damIncLabel.text = Global.player_explosion_damage_inc_four.ToString();
						break;
					case 4:
						damIncLabel.text = "MAX";
						break;
					default:
						break;
				}
				break;
		case "cannondefense":
				//if they are at a certain level switch the text
				switch(Global.player_defence_reduction_level)
				{
					case 0:
						defIncLabel.text = (Global.player_defence_inc_one*100).ToString()+"%";
						break;
					case 1:
						defIncLabel.text = (Global.player_defence_inc_two*100).ToString()+"%";
						break;
					case 2:
						defIncLabel.text = (Global.player_defence_inc_three*100).ToString()+"%";
						break;
					case 3:
						defIncLabel.text = (Global.player_defence_inc_four*100).ToString()+"%";
						break;
					case 4:
						defIncLabel.text = "MAX";
						break;
					default:
						break;
				}
				break;
		case "cannonradius":
				//if they are at a certain level switch the text
				switch(Global.player_explosion_radius_level)
				{
					case 0:
						radIncLabel.text = Global.player_explosion_radius_inc_one.ToString();
						break;
					case 1:
						radIncLabel.text = Global.player_explosion_radius_inc_two.ToString();
						break;
					case 2:
						radIncLabel.text = Global.player_explosion_radius_inc_three.ToString();
						break;
					case 3:
						radIncLabel.text = Global.player_explosion_radius_inc_four.ToString();
						break;
					case 4:
						radIncLabel.text = "MAX";
						break;
					default:
						break;
				}
				break;
		case "cannonrof":
				//if they are at a certain level switch the text
				switch(Global.player_rof_level)
				{
					case 0:
						rofIncLabel.text = Global.player_ROF_inc_one.ToString()+"s";
						break;
					case 1:
						rofIncLabel.text = Global.player_ROF_inc_two.ToString()+"s";
						break;
					case 2:
						rofIncLabel.text = Global.player_ROF_inc_three.ToString()+"s";
						break;
					case 3:
						rofIncLabel.text = Global.player_ROF_inc_four.ToString()+"s";
						break;
					case 4:
						rofIncLabel.text = "MAX";
						break;
					default:
						break;
				}
				break;
		default:
				break;
		}
	}
	
	/// <summary>
	/// Downloads the setup text for the player's test group and passes it to Global.SetVars; an
	/// empty response leaves the current values untouched.
	/// </summary>
	IEnumerator LoadScript() 
	{
		WWW www = null;
		if(Global.userGroup == 1)
		{
			www = new WWW("http://distribution.cannondefense.example/cannondefense/asetup.txt");
			Debug.Log("Group A");
		}
		else if(Global.userGroup == 2)
		{
		www = new WWW("http://distribution.cannondefense.example/cannondefense/bsetup.txt");
	        Debug.Log("Group B");
		}
       	yield return www;
	       // Runs after the download completes; the response is not checked for an error before
	       // its text is read.
	       if (www.text.Length > 0) {
	          Global.SetVars(www.text);
	       }
	   }
	
	/// <summary>
	/// Runs before Start. It caches references found by object name, so the objects "GameHUD",
	/// "GooglePlayStoreObject", "WP8Store" and "IOSStore" must exist in the scene.
	/// </summary>
	private void Awake()
	{
		//Save for later
		string version = WWW.EscapeURL(versNum);
		string platform = WWW.EscapeURL(Application.platform.ToString());
		// Example: versNum "3-1" on Android gives "&vers=3-1&plat=Android".
		extraURLInfo = "&vers="+version+"&plat="+platform;
		
		nagTime = System.DateTime.Now.Ticks;
		
		// nagTime holds the load time, so the first timed nag in WaitASecToLoad comes only after 4
		// minutes.
		gameHUDTween = GameObject.Find("GameHUD").GetComponent<TweenPosition>();
		
		// Global.OnAwake runs before anything below reads Global values.
		Global.OnAwake();
		
		googlePlayStore = GameObject.Find("GooglePlayStoreObject").GetComponent<GooglePlayStore>();
		wpStore = GameObject.Find("WP8Store").GetComponent<WP8Store>();
		iosStore = GameObject.Find("IOSStore").GetComponent<iOSStore>();
		
		
		//check to see if there is a lifetimer, if not load it because
		//we don't want it destoryed when loading new scenes
		if(!GameObject.Find("LifeTimer"))
		{
			// The new timer is named "LifeTimer" so the Find above sees it the next time this
			// runs, and it is parented under this object.
			GameObject tempObj = (GameObject)Instantiate(lifeTimer);
			tempObj.transform.parent = this.gameObject.transform;
			tempObj.name = "LifeTimer";
		}
		else
		{
			// When a timer already exists, ReFindText is called on it; lifeTimerReFind is only
			// assigned on this path.
			lifeTimerReFind = GameObject.Find("LifeTimer").GetComponent("LifeTimerNew") as LifeTimerNew;
			lifeTimerReFind.ReFindText();
		}
		
		// Must be set before SwitchUpgrade is first called, since SwitchUpgrade reverses this
		// tween first.
		currentSelectedUpgradeTween = cannonDamageSlide;
		UpdateCannonStats("cannondamage");
		
		//hax for paid version
		if(paid)
		{
			// Writing 1 to "removeads" and "extralevels" makes WaitASecToLoad skip those two nag
			// screens.
			Global.isPaid = true;
			PlayerPrefs.SetInt("removeads",1);
			PlayerPrefs.SetInt("extralevels",1);
			Global.bundlePrefix = Global.paidBundlePrefix;
		}
	}
	
	/// <summary>
	/// Any value other than "confed" or "union" leaves the stored team unchanged.
	/// </summary>
	public void SetTeam(string team)
	{
		if(team == "confed")
		{
			PlayerPrefs.SetString("team", "confederate");
		}
		else if(team == "union")
		{
			PlayerPrefs.SetString("team", "union");
		}
	}
	
	private void Start () 
    {
		Prime31.Chartboost.init( "YOUR_IOS_APP_ID", "YOUR_IOS_APP_SIGNATURE", "YOUR_ANDROID_APP_ID", "YOUR_ANDROID_APP_SIGNATURE", true );
	
		Prime31.Chartboost.cacheInterstitial("default");
				
		//Setup the UserGroup
		if(PlayerPrefs.GetInt("NewUserTest") != 666)
		{
			//this is a new user
			Debug.Log ("new user");
			
			// The marker is stored first so the next launch takes the returning-user branch and
			// keeps the group rolled now.
			PlayerPrefs.SetInt("NewUserTest",666);
			
			// The int overload excludes the upper bound, so the roll is 0 to 999 and below 500
			// gives an even split.
			int groupRoll = Random.Range(0,1000);
	
			//Group A
			if(groupRoll < 500)
			{
				//show ad
				PlayerPrefs.SetInt("UserGroup", 1);
				Global.userGroup = 1;
				Debug.Log("user A");
			}
			//Group B
			else
			{
				//no ad
				PlayerPrefs.SetInt("UserGroup", 2);
				Global.userGroup = 2;				
				Debug.Log("user B");
			}
		}
		else
		{
			Debug.Log("old user");
			
			// A returning user whose stored group is neither 1 nor 2 keeps whatever
			// Global.userGroup already holds.
			if(PlayerPrefs.GetInt("UserGroup") == 1)
			{
				//belongs to group A, load that script
				Global.userGroup = 1;
			}
			else if(PlayerPrefs.GetInt("UserGroup") == 2)
			{
				//belongs to group B, load that script
				Global.userGroup = 2;
			}
		}
		
		// The setup-script download started next completes later, through the LoadScript
		// coroutine.
		fbListener.GetUpgradeCosts();
		
		//load variables 
		StartCoroutine(LoadScript());
		
		langManager.ScoreUpdate();
	}
	
	/// <summary>
	/// Started by the "unhidebackbutton" button. After a short delay it loads BlankScene, brings
	/// the HUD in, and then shows at most one of: the gunpowder screen, the login screen, or a
	/// timed nag.
	/// </summary>
	private IEnumerator WaitASecToLoad()
	{
		//I wanna see the GUI man!
		yield return new WaitForSeconds(0.5f);
		
		Debug.Log ("load blankscene");
		// The rest of this method runs in the same frame as this call.
		Application.LoadLevel("BlankScene");
		
		gameHUDObject.SetActive(true);
		gameHUDTween.Play(false);
		
		langManager.ScoreUpdate();
		
		//A check just cause sometimes it does not unload and freezes the next level....
		//for motorola
		Resources.UnloadUnusedAssets();
		
		// The empty gunpowder case always takes priority over the login and timed nags.
		if(PlayerPrefs.GetInt("lifeamount") < 1)
		{
			//show the vungle video thing
			vungleScreen.Play(true);
			SetCurrentScreen("gunpowdernagscreen");
		}
		else if(PlayerPrefs.GetString("loggedin") != "yes" && PlayerPrefs.GetInt("loggedinnagcount") < 4)
		{
			// The login screen comes up only while the player is not logged in and has seen it
			// fewer than 4 times; the counter below is what caps it.
			logScreen.Play(true);
			SetCurrentScreen("loginscreen");
			chooseScreen.Play(false);
			
			int lgcnt = PlayerPrefs.GetInt("loggedinnagcount");
			lgcnt += 1;
			PlayerPrefs.SetInt("loggedinnagcount",lgcnt);
		}
		else
		{
			// Elapsed time since nagTime, the later of the load time and the last timed nag.
			System.TimeSpan elaspedTime = new System.TimeSpan(System.DateTime.Now.Ticks - nagTime);
			Debug.Log(" time elapsed was : " + elaspedTime.TotalMinutes);
			
			// Example: after 5 minutes one nag is chosen; after 3 minutes nothing is shown and
			// nagTime is kept.
			if(elaspedTime.TotalMinutes > 4)
			{
				// The int overload gives 1 to 99, so rand % 3 picks each of the three nags 33
				// times out of 99.
				int rand = Random.Range(1, 100);
				Debug.Log("random nag: "+rand);
				switch(rand % 3)
				{
					case 0:
						if(PlayerPrefs.GetInt("removeads") != 1)
						{
							removeAdNagTween.Play(true);
							SetCurrentScreen("adsnagscreen");
						}
						break;
					case 1:
						if(PlayerPrefs.GetInt("triplegains") != 1)
						{
							tripleNagTween.Play(true);
							SetCurrentScreen("triplenagscreen");
						}
						break;
					case 2:
						if(PlayerPrefs.GetInt("extralevels") != 1)
						{
							levelsNagTween.Play(true);
							SetCurrentScreen("extralevelsnagscreen");
						}
						break;
				}
				// Reset even when the chosen nag was skipped because its purchase flag is already
				// 1, so the next nag is another 4 minutes away.
				nagTime = System.DateTime.Now.Ticks;
			}
		}
	}
	
	/// <summary>
	/// Builds the upgrade request for one extra or upgrade id and starts BuyExtraRoutine to handle
	/// the reply; an id matching no branch sends nothing.
	/// </summary>
	private void BuyExtraUpgrade(string extra)
	{
		if(extra == "healthpack")
		{
			// Extras send extraName with an amount of 1. The random junk value makes each URL
			// differ from one call to the next, and extraURLInfo is always appended last.
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&amount="+1+
				             "&extraName="+
				             extra+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "mortar")
	    {
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&amount="+1+
				             "&extraName="+
				             extra+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
	    else if(extra == "zoom")
        {
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&amount="+1+
				             "&extraName="+
				             extra+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannonammo")
		{
			// Ammo purchases send a fixed amount of 500 for the named weapon.
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "ammo"+"&amount="+
				             500+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannondef")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "def"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannondefdiamond")
		{
			// The diamond variants differ from the coin ones only by the bare "&diamonds"
			// parameter; BuyExtraRoutine also uses the "diamond" in the id to choose the
			// not-enough toast.
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "def"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannonrof")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "rof"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannonrofdiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "rof"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannondam")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "cannon"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannondamdiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "cannon"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannonrad")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "exprad"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "cannonraddiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "exprad"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));
			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingammo")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "ammo"+"&amount="+
				             500+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingdef")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "def"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingdefdiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "def"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingrof")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "rof"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingrofdiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "rof"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingdam")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "cannon"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingdamdiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "cannon"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingheat")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "exprad"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
		else if(extra == "gatlingheatdiamond")
		{
			string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
				             "&weaponName=gatling&uniqueID="+PlayerPrefs.GetString("uniqueID")+
				             "&upgradeName="+
				             "exprad"+"&diamonds"+"&junk="+
				             Random.Range(3,99999999)+extraURLInfo;
			if(isDebugString)
				Debug.Log(HideSecret(url));

			WWW buyExtraWWW = new WWW(url);
			StartCoroutine(BuyExtraRoutine(buyExtraWWW, extra));
		}
	}
	
	/// <summary>
	/// Waits for the request, then reads the JSON reply: state "true" refreshes the player records,
	/// and state "false" picks a toast from the error text or starts a wait timer.
	/// </summary>
	private IEnumerator BuyExtraRoutine(WWW www, string extra)
	{
		yield return www;
		// A transport error skips parsing and shows the server error toast.
		if (www.error == null) 
        {
			// The reply must be a JSON object holding "state", and "error" when state is "false",
			// or the lookups below throw.
			Dictionary<string, object> beTable = Json.Deserialize(www.text) as Dictionary<string, object>;
			//well I actually want to buy something
			//did we buy it?
			if(beTable["state"].ToString() == "true")
			{
				// Currencies and levels are not changed locally; they come back through
				// fbListener.UpdateUserRecords.
				fbListener.UpdateUserRecords();
				
			} 
			else if(beTable["state"].ToString() == "false")
			{
				// Error texts are matched exactly, so any other text from the server shows no
				// toast.
				if(beTable["error"].ToString() == "Not enought Coins")
				{
					//create the toast for not enough coins
					switch(extra)
					{
						case "healthpack":
							{
								ShowShopToast(Language.Get("NO_COINS_FOR_HEALTH"));
							}
							break;
						case "mortar":
							{
								ShowShopToast(Language.Get("NO_COINS_FOR_MORTARS"));
							}
							break;
						case "zoom":
							{
								ShowShopToast(Language.Get("NO_COINS_FOR_SCOPE"));
							}
							break;
						case "cannonammo":
							{
								ShowShopToast(Language.Get("NO_COINS_FOR_AMMO"));
							}
							break;
						default:
							{
								Debug.Log (extra);
							
								// Upgrade ids ending in "diamond" get the not-enough-diamonds
								// toast; every other id gets the coins toast.
								if(extra.Contains("diamond"))
								{
									ShowShopToast(Language.Get("NOT_ENOUGH_DIA"));
								}
								else
								{
									ShowShopToast(Language.Get("NOT_ENOUGH_COINS"));
								}
							}
							break;
					}
				}
				else if(beTable["error"].ToString() == "Currency is not supported for this upgrade (cost= -1)")
				{
					ShowShopToast(Language.Get("NOT_SUPPORTED"));
				}
				else if(beTable["error"].ToString() == "maximum")
				{
					Debug.Log("maxed out upgrade");
					ShowShopToast(Language.Get("MAX_LEVEL_REACHED"));
				}
				else if(beTable["error"].ToString() == "timetillupgrade")
				{
					Debug.Log("Gotta wait for this!");
					// The payload is a whole number of minutes; int.Parse throws if it is anything
					// else.
					string timetill = beTable["payload"].ToString();
					Debug.Log("time till avail: "+timetill);
					ShowShopToast(Language.Get("UPGRADE_READY_IN")+" "+timetill+" "+Language.Get("MINUTES"));
					fbListener.UpdateUserRecords();
					
					// Example: a payload of "15" gives a 15 minute span, so the target becomes now
					// plus 9,000,000,000 ticks.
					System.TimeSpan targetSpan = new System.TimeSpan(0, int.Parse(timetill), 0);
					switch(extra)
					{
					case "cannondef":
					case "cannondefdiamond":
						{
							canDefWaitLabel.text = timetill+" "+Language.Get("LEFT");
							isWaitingForCanDef = true;
							// The target is also saved under the "isWaitingFor" key as a tick
							// string; Update writes "0" there once the wait ends.
							cannonDefWaitTargetTime = System.DateTime.Now.Ticks + targetSpan.Ticks;
							PlayerPrefs.SetString("isWaitingForCanDef",cannonDefWaitTargetTime.ToString());
							
						}
						break;
					case "cannonrof":
					case "cannonrofdiamond":
						{
							canRofWaitLabel.text = timetill+" "+Language.Get("LEFT");
							isWaitingForCanRof = true;
							cannonRofWaitTargetTime = System.DateTime.Now.Ticks + targetSpan.Ticks; 
							PlayerPrefs.SetString("isWaitingForCanRof",cannonRofWaitTargetTime.ToString());
						}
						break;
					case "cannondam":
					case "cannondamdiamond":
						{
							canDamWaitLabel.text = timetill+" "+Language.Get("LEFT");
							isWaitingForCanDam = true;
							cannonDamWaitTargetTime = System.DateTime.Now.Ticks + targetSpan.Ticks;
							PlayerPrefs.SetString("isWaitingForCanDam",cannonDamWaitTargetTime.ToString());
						}
						break;
					case "cannonrad":
					case "cannonraddiamond":
						{
							canRadWaitLabel.text = timetill+" "+Language.Get("LEFT");
							isWaitingForCanRad = true;
							cannonRadWaitTargetTime = System.DateTime.Now.Ticks + targetSpan.Ticks;
							PlayerPrefs.SetString("isWaitingForCanRad",cannonRadWaitTargetTime.ToString());	
						}
						break;
					// Only cannon upgrades get a countdown; gatling and extra ids still get the
					// toast and the record refresh above.
					default:
						break;
					}
				}
			}
		}
		else
		{
			Debug.Log ("Error upgrading: "+www.error);
			ShowShopToast(Language.Get("SERVER_ERROR"));
		}
	}
	
	//Do Some stuff if it is their first upgrade
	private void FirstUpgrade(int cost)
	{
		// Called right after BuyExtraUpgrade starts its request, so the coins compared here are
		// still the amount from before that purchase.
		if(Global.player_cannon_coins >= cost)
		{
			//This is their first upgrade
			if(PlayerPrefs.GetInt("firstupgrade") != 1)
			{
				PlayerPrefs.SetInt("firstupgrade",1);
			}
		}
	}
	
	//Buttons now take this string for ids
	public void ButtonPressed(string buttonID)
	{
		// Maps a button id to an action: store purchases go to googlePlayStore, upgrades and
		// extras go to BuyExtraUpgrade, and unknown ids do nothing.
		switch(buttonID)
		{
			case "loadgamecenter":
				break;
			case "restorepurchbutton":
				break;
			case "unhidebackbutton":
				// Hides the loading panel and restores the menu buttons before WaitASecToLoad
				// loads BlankScene.
				loadingPanelTween.Play(false);
				upBackButton.SetActive(true);
				contUPButton.SetActive(true);
				mainGUIObject.SetActive(true);
				
				//A Collection test for motorola
				System.GC.Collect();
				
				// The scene load and the nag choice happen half a second later, inside the
				// coroutine.
				StartCoroutine(WaitASecToLoad());
				break;
			case "fillup":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseNC("fillup");
				}
				else
				{
				}
					break;
			case "removeadsbutton":
				if(!amazon)
				{
					// One-time items are bought only when CheckForOwned reports them as not owned,
					// so pressing again after buying does nothing.
					if(!googlePlayStore.CheckForOwned("removeads"))
					{
						googlePlayStore.CDPurchaseNC("removeads");
					}
				}
				else
				{
				}
				break;
			case "triplebutton":
				if(!amazon)
				{	
					if(!googlePlayStore.CheckForOwned("triplegains"))
					{
						googlePlayStore.CDPurchaseNC("triplegains");
					}
				}
				else
				{
				}
				break;
			case "levelsbutton":
				if(!amazon)
				{
					if(!googlePlayStore.CheckForOwned("extralevels"))
					{
						googlePlayStore.CDPurchaseNC("extralevels");
					}
				}
				else
				{
				}
				break;
			case "megabutton":
				if(!amazon)
				{
					if(!googlePlayStore.CheckForOwned("megapack"))
					{
						googlePlayStore.CDPurchaseNC("megapack");
					}
				}
				else
				{
				}
				break;
			case "sackbutton":
				if(!amazon)
				{
					// Currency packs call CDPurchaseC with no owned check, so they can be bought
					// again.
					googlePlayStore.CDPurchaseC("sack");
				}
				else
				{
				}
				break;
			case "saddlebutton":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseC("saddlebag");
				}
				else
				{
				}
				break;
			case "chestbutton":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseC("chest");
				}
				else
				{
				}
				break;
			case "wagonbutton":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseC("wagon");
				}
				else
				{
				}
				break;
			case "stagebutton":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseC("stagecoach");
				}
				else
				{
				}
				break;
			case "trainbutton":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseC("train");
				}
				else
				{
				}
				break;
			case "sackdiabutton":
				if(!amazon)
				{
					googlePlayStore.CDPurchaseC("sackdia");
				}
				else
				{
				}
				break;
			case "healthbutton":
				// Extras and gatling upgrades go straight to BuyExtraUpgrade; only the four cannon
				// coin upgrades also call FirstUpgrade.
				BuyExtraUpgrade("healthpack");
				break;
			case "mortarbutton":
				BuyExtraUpgrade("mortar");
				break;
			case "scopebutton":
				BuyExtraUpgrade("zoom");
				break;
			case "gatlingammobutton":
				BuyExtraUpgrade("gatlingammo");
				break;
			case "gatlingdefdiamondbutton":
				BuyExtraUpgrade("gatlingdefdiamond");
				break;
			case "gatlingrofdiamondbutton":
				BuyExtraUpgrade("gatlingrofdiamond");
				break;
			case "gatlingdamdiamondbutton":
				BuyExtraUpgrade("gatlingdamdiamond");
				break;
			case "gatlingheatdiamondbutton":
				BuyExtraUpgrade("gatlingheatdiamond");
				break;
			case "gatlingdefbutton":
				BuyExtraUpgrade("gatlingdef");
				break;
			case "gatlingdambutton":
				BuyExtraUpgrade("gatlingdam");
				break;
			case "gatlingheatbutton":
				BuyExtraUpgrade("gatlingheat");
				break;
			case "gatlingrofbutton":
				BuyExtraUpgrade("gatlingrof");
				break;
			case "cannonammobutton":
				BuyExtraUpgrade("cannonammo");
				break;
			case "cannondefdiamondbutton":
				BuyExtraUpgrade("cannondefdiamond");
				break;
			case "cannonrofdiamondbutton":
				BuyExtraUpgrade("cannonrofdiamond");
				break;
			case "cannondamdiamondbutton":
				BuyExtraUpgrade("cannondamdiamond");
				break;
			case "cannonraddiamondbutton":
				BuyExtraUpgrade("cannonraddiamond");
				break;
			case "cannondefbutton":
				BuyExtraUpgrade("cannondef");
				// The level-one cost is passed whatever the current level is, so the check
				// compares coins against the first level's price.
				FirstUpgrade(Global.defence_level_cost_one);
				break;
			case "cannondambutton":
				BuyExtraUpgrade("cannondam");
				FirstUpgrade(Global.cannon_level_cost_one);
				break;
			case "cannonradbutton":
				BuyExtraUpgrade("cannonrad");
				FirstUpgrade(Global.exprad_level_cost_one);
				break;
			case "cannonrofbutton":
				BuyExtraUpgrade("cannonrof");
				FirstUpgrade(Global.rof_level_cost_one);
				break;
			default:
				break;
		}
	}
	
	//Do the upgrade was this actually upgrade
	private IEnumerator UpgradeCheck(WWW www)
	{
		// Started by Update when a cannon wait ends: the server is asked whether the upgrade is
		// done, and the player records are refreshed either way on success.
		yield return www;
		
		// A fixed two second pause after the response arrives and before it is read.
		yield return new WaitForSeconds(2f);
		
		// The reply is parsed before its error is checked, so it must be a JSON object holding
		// "state".
		Dictionary<string, object> beTable = Json.Deserialize(www.text) as Dictionary<string, object>;
		//well I actually want to buy something
		if (www.error == null)
        {
			//did we buy it?
			if(beTable["state"].ToString() == "true")
			{
		        Debug.Log ("Upgrade Ready");
				ShowShopToast(Language.Get("UPGRADE_READY"));
				fbListener.UpdateUserRecords();

			}
			else
			{
				Debug.Log("Upgrade Not ready");
				fbListener.UpdateUserRecords();
			}
		}
		else
		{
			Debug.Log("Error checking for upgrade"+www.error);
		}
	}
	
	//Set the current screen
	public void SetCurrentScreen(string screen)
	{
		//assign the one that would be before it
		prevprevScreen = prevScreen;
		// Shifts the history one step: the old previous screen becomes prevprevScreen and the old
		// current screen becomes prevScreen.
		prevScreen = Global.currentScreen;
		Global.currentScreen = screen;
	}
	
	//Quits the app
	public void QuitGame()
	{
	  Application.Quit();
	}
	
	//Handles the back button on android or escape button
	private void HandleBackButton()
	{
		//could probably use a stack...
		switch (Global.currentScreen)
		{
			// Each back press closes the current screen's tween, opens its parent and records the
			// new screen; "ingame" and "donothing" ignore the press.
			case "ingame":
					break;
			case "gamemenu":
				sureExitScreenTwo.PlayForward();
				SetCurrentScreen ("exitscreentwo");
					break;
			case "exitscreentwo":
				sureExitScreenTwo.PlayReverse();
				SetCurrentScreen ("gamemenu");
					break;
			case "ingameupgradescreen":
				upgradeScreen.Play(false);
				//plays ingame gui
				gamemenuScreen.Play(true);
				SetCurrentScreen ("gamemenu");
					break;
			case "mainmenu":
				sureExitScreen.Play(true);
				// The exit prompt is recorded as "donothing", so further back presses are ignored
				// while it is showing.
				SetCurrentScreen("donothing");
					break;
			case "choosebattle":
				mainMenuScreen.Play(true);
				choosebattleScreen.Play(false);
				SetCurrentScreen("mainmenu");
					break;
			case "levelselect":
				chooseScreen.Play(false);
				choosebattleScreen.Play(true);
				SetCurrentScreen("choosebattle");
					break;
			case "upgradescreen":
				upgradeScreen.Play(false);
				if(!Global.isInGame)
					choosebattleScreen.Play(true);
				else
					gamemenuScreen.Play(true);
				// The same upgrade screen is reached from the menu and from inside a game, so
				// Global.isInGame chooses where back leads.
				SetCurrentScreen(Global.isInGame ? "gamemenu" : "choosebattle");
					break;
			case "cannonscreen":
				cannonScreen.Play(false);
				upgradeScreen.Play(true);
				SetCurrentScreen("upgradescreen");
					break;
			case "gatlingscreen":
				gatlingScreen.Play(false);
				upgradeScreen.Play(true);
				SetCurrentScreen("upgradescreen");
					break;
			case "shopscreen":
				shopScreen.Play(false);
				
				// Written directly rather than through SetCurrentScreen, so the history is not
				// shifted and the shop returns to whatever screen opened it.
				Global.currentScreen = prevScreen;
					break;
			case "inboxscreen":
				inboxScreen.Play(false);
				
				// Example: mainmenu, then inbox, then message, both entered through
				// SetCurrentScreen. Back from the message sets inbox directly, leaving prevScreen
				// as inbox, so back from the inbox uses prevprevScreen and returns to mainmenu.
				if(prevScreen == "inboxscreen")
				{
				  Global.currentScreen = prevprevScreen;
				}
				else
				{
				 Global.currentScreen = prevScreen;
				}
					break;
			case "messagescreen":
				messageScreen.Play(false);
				// A message is always returned to the inbox, with the history left unchanged.
				Global.currentScreen = "inboxscreen";
					break;
			case "profilescreen":
				profileScreen.Play(false);
				mainMenuScreen.Play(true);
				
				Global.currentScreen = prevScreen;
					break;
			case "loginscreen":
				logScreen.Play(false);
				mainMenuScreen.Play(true);
				SetCurrentScreen("mainmenu");
					break;
			case "adsnagscreen":
				removeAdNagTween.Play(false);
				// All nag screens return to level select, whichever screen opened them.
				SetCurrentScreen("levelselect");
					break;
			case "triplenagscreen":
				tripleNagTween.Play(false);
				SetCurrentScreen("levelselect");
					break;
			case "extralevelsnagscreen":
				levelsNagTween.Play(false);
				SetCurrentScreen("levelselect");
					break;
			//added to android screen
			case "gunpowdernagscreen":
				gunpowderScreen.Play(false);
			 	SetCurrentScreen("levelselect");
					break;
			case "gunpowdertwonagscreen":
				gunpNagScreen.Play(false);
				SetCurrentScreen("levelselect");
					break;
			case "donothing":
					break;
			default:
					break;
		}
	}
	
	/// <summary>
	/// Runs every frame: HUD labels, the toast countdown, the four cannon wait timers and the
	/// gunpowder display.
	/// </summary>
	private void Update ()
	{
		// The tutorial object keeps its last state while the game is paused.
		if(!Global.gamePause)
		{
			if(Global.showTouchArea == true)
				tutorialGO.SetActive(true);
			else
				tutorialGO.SetActive(false);
		}
		
		// Currency labels are redrawn every frame, so changes made elsewhere to Global show up
		// without a call here.
		coinTextLabel.text = Global.player_cannon_coins.ToString();
		diamondsTextLabel.text = Global.player_diamonds.ToString();
		
		
		if(isShopToastTimer)
		{
			// Time.deltaTime is scaled time, so the 8 seconds stretch when the time scale is
			// lowered.
			shopToastTimer -= Time.deltaTime;
			
			if(shopToastTimer <= 0)
			{
				shopToastTween.Play(false);
				isShopToastTimer = false;
			}
		}
		
		//Should possibly do a loop here for these.....
		if(isWaitingForCanDef)
		{
			// A negative span means the target has passed. Once it does, the check request is sent
			// a single time and the flag is cleared, so it is not repeated on later frames.
			System.TimeSpan span = new System.TimeSpan(cannonDefWaitTargetTime - System.DateTime.Now.Ticks);
			if(span.Ticks <= 0)
			{
				//Now that we waited, check if it finished
				//upgradecheck
				string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
					             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
					             "&upgradeName="+
					             "def&upgradecheck"+"&junk="+
					             Random.Range(3,99999999)+extraURLInfo;
				if(isDebugString)					
					Debug.Log(HideSecret(url));

				WWW www = new WWW(url);
				StartCoroutine(UpgradeCheck(www));
				canDefWaitLabel.text = "";
				PlayerPrefs.SetString("isWaitingForCanDef","0");
				isWaitingForCanDef = false;
			}	
			else
			{
				// Whole minutes and unpadded seconds, e.g. 125 seconds left shows as "2:5"
				// followed by the localized LEFT word.
				canDefWaitLabel.text = (int)span.TotalMinutes +":"+span.Seconds +" "+Language.Get("LEFT");
			}
		}
		if(isWaitingForCanRof)
		{
			System.TimeSpan span = new System.TimeSpan(cannonRofWaitTargetTime - System.DateTime.Now.Ticks);
			if(span.Ticks <= 0)
			{
				//upgradecheck
				string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
					             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
					             "&upgradeName="+
					             "rof&upgradecheck"+"&junk="+
					             Random.Range(3,99999999)+extraURLInfo;
				if(isDebugString)					
					Debug.Log(HideSecret(url));

				WWW www = new WWW(url);
				StartCoroutine(UpgradeCheck(www));
				canRofWaitLabel.text = "";
				PlayerPrefs.SetString("isWaitingForCanRof","0");
				isWaitingForCanRof = false;
			}	
			else
			{
				canRofWaitLabel.text = (int)span.TotalMinutes +":"+span.Seconds +" "+Language.Get("LEFT");
			}
		}
		if(isWaitingForCanDam)
		{
			System.TimeSpan span = new System.TimeSpan(cannonDamWaitTargetTime - System.DateTime.Now.Ticks);
			if(span.Ticks <= 0)
			{
				//upgradecheck
				string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
					             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
					             "&upgradeName="+
					             "cannon&upgradecheck"+"&junk="+
					             Random.Range(3,99999999)+extraURLInfo;
				if(isDebugString)					
					Debug.Log(HideSecret(url));

				WWW www = new WWW(url);
				StartCoroutine(UpgradeCheck(www));
				canDamWaitLabel.text = "";
				PlayerPrefs.SetString("isWaitingForCanDam","0");
				isWaitingForCanDam = false;
			}	
			else
			{
				canDamWaitLabel.text = (int)span.TotalMinutes +":"+span.Seconds +" "+Language.Get("LEFT");
			}
		}
		if(isWaitingForCanRad)
		{
			System.TimeSpan span = new System.TimeSpan(cannonRadWaitTargetTime - System.DateTime.Now.Ticks);
			if(span.Ticks <= 0)
			{
				//upgradecheck
				string url = sslserver+"/users/upgrade.php?secret="+Global.secretKey+
					             "&weaponName=cannon&uniqueID="+PlayerPrefs.GetString("uniqueID")+
					             "&upgradeName="+
					             "exprad&upgradecheck"+"&junk="+
					             Random.Range(3,99999999)+extraURLInfo;
				if(isDebugString)					
					Debug.Log(HideSecret(url));											

				WWW www = new WWW(url);
				StartCoroutine(UpgradeCheck(www));
				canRadWaitLabel.text = "";
				PlayerPrefs.SetString("isWaitingForCanRad","0");
				isWaitingForCanRad = false;
			}	
			else
			{
				canRadWaitLabel.text = (int)span.TotalMinutes +":"+span.Seconds +" "+Language.Get("LEFT");
			}
		}
		
		// Both branches produce the same text.
		if(PlayerPrefs.GetInt("lifeamount") <= 3)
		{
			livesTextLabel.text = Language.Get("GUNPOWDER")+": "+PlayerPrefs.GetInt("lifeamount");
		}
		else
		{
			livesTextLabel.text = Language.Get("GUNPOWDER")+": "+PlayerPrefs.GetInt("lifeamount");
		}
		
		// The resupply button is shown only at exactly zero gunpowder.
		if(PlayerPrefs.GetInt("lifeamount") == 0)
		{
			resupplyButton.SetActive(true);
		}
		else
		{
			resupplyButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Clears isPressDelay 0.1 seconds after a back press, letting the next one through.
	/// </summary>
	private IEnumerator escapeDelay()
	{
		yield return new WaitForSeconds(0.1f);
		isPressDelay = false;
	}
	
	private void LateUpdate ()
	{	
	
		// GetKey is true for every frame the key is held, so holding Escape repeats the back
		// action about every 0.1 seconds; the delay is what keeps it from running on every frame.
		if(Input.GetKey(KeyCode.Escape) && isPressDelay == false)
		{
			HandleBackButton();
			
			isPressDelay = true;
			StartCoroutine(escapeDelay());
		}
	}
}
