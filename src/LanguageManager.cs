/*
 * Builds the battle-selection menu from the "maps" list in the "setup" JSON resource, fills every
 * menu label with localized text, and routes level choice, wave reset and level start. Awake makes
 * one thumbnail button per map under the panel's grid and wires each button to send its map id
 * back to this object. LevelSelected receives that id, records it in currentSelectedLevel, and
 * fills the info panel; ResetWaves and StartLevel then act on that stored id. Progress lives in
 * PlayerPrefs: each map's "waveid" value is both a thumbnail name suffix and the key for its wave
 * count, and each map has a separate score key.
 */
using System.Collections;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// When true, LevelSelected skips the Google Play ownership check and purchase call for the
	/// three extra levels, so tapping them does nothing while extralevels is unset.
	/// </summary>
	public bool amazon;
	public GameObject buttonPrefab;
	/// <summary>
	/// Hidden by StartLevel when a level starts, while upBackGameButton is shown in its place.
	/// </summary>
	public GameObject upBackButton;
	/// <summary>
	/// Disabled in Awake and enabled again only by StartLevel, so it appears only after a level has
	/// been started.
	/// </summary>
	public GameObject upBackGameButton;
	public GameObject nextWaveGameButton;
	public TweenPosition loadingPanelTween;
	public UIPanel chooseABattlePanel;
	public UIPanel levelInfoPanel;
	public UILabel skipButtonLabel;
	public UILabel fbloginButtonLabel;
	public UILabel orLabel;
	public UILabel enternameInputLabel;
	public UILabel enteremailInputLabel;
	public UILabel emailNoticeLabel;
	public UILabel createButtonLabel;
	public UILabel mainBlurb;
	public UILabel sendcodeButtonLabel;
	public UILabel toptextLabel;
	public UILabel bottomtextLabel;
	public UILabel submitButtonLabel;
	public UILabel passBackButtonLabel;
	public UILabel title;
	public UITexture image;
	public UILabel description;
	public UILabel resetButtonLabel;
	public UILabel playButtonLabel;
	public UILabel levinfBackButtonLabel;
	public UILabel confedButtonLabel;
	public UILabel unionButtonLabel;
	public UILabel settingsButtonLabel;
	public UILabel chooseBattleTitleLabel;
	public UILabel achieveButtonLabel;
	public UILabel upgradesButtonLabel;
	public UILabel chooseBackButtonLabel;
	public UILabel loadingLabel;
	public UILabel upgradeTitleLabel;
	public UILabel cannonNameLabel;
	public UILabel gatlingNameLabel;
	public UILabel gatlingUnlockTextLabel;
	public UILabel gatBuyButtonLabel;
	public UILabel healthButtonLabel;
	public UILabel mortarButtonLabel;
	public UILabel scopeButtonLabel;
	public UILabel upgradeBackButtonLabel;
	public UILabel cannonUpTitleLabel;
	public UILabel cannonBuyAmmoButtonLabel;
	public UILabel cannonDefLabel;
	public UILabel cannonDamLabel;
	public UILabel cannonRadLabel;
	public UILabel cannonRofLabel;
	public UILabel cannonDefButLabel;
	public UILabel cannonDamButLabel;
	public UILabel cannonRadButLabel;
	public UILabel cannonRofButLabel;
	public UILabel cannonDefStatLabel;
	public UILabel cannonDamStatLabel;
	public UILabel cannonRadStatLabel;
	public UILabel cannonRofStatLabel;
	public UILabel cannonBuyButtonOneLabel;
	public UILabel cannonBuyButtonTwoLabel;
	public UILabel cannonBuyButtonThreeLabel;
	public UILabel cannonBuyButtonFourLabel;
	public UILabel cannonBuyButtonFiveLabel;
	public UILabel cannonBuyButtonSixLabel;
	public UILabel cannonBuyButtonSevenLabel;
	public UILabel cannonBuyButtonEightLabel;
	public UILabel cannonUpBackButtonLabel;
	public UILabel newStatLabel;
	public UILabel damBlurbLabel;
	public UILabel defBlurbLabel;
	public UILabel radBlurbLabel;
	public UILabel rodBlurbLabel;
	public UILabel gatlingUpTitleLabel;
	public UILabel gatlingBuyAmmoButtonLabel;
	public UILabel gatlingDefLabel;
	public UILabel gatlingDamLabel;
	public UILabel gatlingHeatLabel;
	public UILabel gatlingRofLabel;
	public UILabel gatlingBuyButtonOneLabel;
	public UILabel gatlingBuyButtonTwoLabel;
	public UILabel gatlingBuyButtonThreeLabel;
	public UILabel gatlingBuyButtonFourLabel;
	public UILabel gatlingBuyButtonFiveLabel;
	public UILabel gatlingBuyButtonSixLabel;
	public UILabel gatlingBuyButtonSevenLabel;
	public UILabel gatlingBuyButtonEightLabel;
	public UILabel gatlingUpBackButtonLabel;
	public UILabel shopButtonLabel;
	public UILabel resupplyButtonLabel;
	public UILabel getMoreCoinsLabel;
	public UILabel removeAdsButtonLabel;
	public UILabel removeAdsDescLabel;
	public UILabel tripleRewardsButtonLabel;
	public UILabel tripleRewardsDescLabel;
	public UILabel unlockLevelsButtonLabel;
	public UILabel unlockLevelsDescLabel;
	public UILabel megapackButtonLabel;
	public UILabel megapackDescLabel;
	public UILabel sackButtonLabel;
	public UILabel saddlebagButtonLabel;
	public UILabel chestButtonLabel;
	public UILabel wagonButtonLabel;
	public UILabel stagecoachButtonLabel;
	public UILabel trainButtonLabel;
	public UILabel restoreButtonLabel;
	public UILabel closeButton;
	public UILabel menuButtonLabel;
	public UILabel healthBarLabel;
	public UILabel gameUpgradesButtonLabel;
	public UILabel continueWaveButtonLabel;
	public UILabel startWaveButtonLabel;
	public UILabel controlsButtonLabel;
	public UILabel soundButtonLabel;
	public UILabel invertButtonLabel;
	public UILabel exitButtonLabel;
	public UILabel outOfGunpowderLabel;
	public UILabel outOfGunpowderInfoLabel;
	public UILabel watchAdButtonLabel;
	public UILabel waitButtonLabel;
	public UILabel outOfGunpowderTwoLabel;
	public UILabel outOfGunpowderTwoInfoLabel;
	public UILabel getsomenowLabel;
	public UILabel waitButtonTwoLabel;
	public UILabel removeAdsTitleLabel;
	public UILabel removeAdsInfoLabel;
	public UILabel removeNowButtonLabel;
	public UILabel removeAdsCloseButtonLabel;
	public UILabel extraLevelsTitleLabel;
	public UILabel extraLevelsInfoLabel;
	public UILabel extraLevelsNowButtonLabel;
	public UILabel extraLevelsCloseButtonLabel;
	public UILabel tripleRewardsTitleLabel;
	public UILabel tripleRewardsInfoLabel;
	public UILabel tripleRewardsNowButtonLabel;
	public UILabel tripleRewardsCloseButtonLabel;
	public UILabel inboxMessageButtonLabel;
	public UILabel messagePanelButtonLabel;
	public UILabel updateButtonLabel;
	public UILabel exitGameButtonLabel;
	/// <summary>
	/// Parsed "maps" entries from the setup resource; each is a Hashtable read by key ("id",
	/// "waveid", "order", "name", "image", "thumbnail", "description"), and the missing-key
	/// ToString calls throw if a map lacks one.
	/// </summary>
	private ArrayList mapArray;
	/// <summary>
	/// Scratch array reused by Awake and ScoreUpdate to hold the child labels of whichever
	/// thumbnail is being processed; its contents carry no meaning between calls.
	/// </summary>
	private UILabel[] labelComp;
	/// <summary>
	/// Map id last accepted by LevelSelected; ResetWaves and StartLevel switch on it and do nothing
	/// for the empty default or an id they don't list.
	/// </summary>
	private string currentSelectedLevel = string.Empty;
	/// <summary>
	/// Thumbnail GameObjects in the order the maps appear in setup; their names are order plus
	/// waveid, which TurnExtraLevelsOn and ScoreUpdate rely on to find them again.
	/// </summary>
	private ArrayList thumbList = new ArrayList();
	/// <summary>
	/// The only store used here: LevelSelected asks it whether "extralevels" is owned and starts
	/// that purchase if not.
	/// </summary>
	private GooglePlayStore googlePlayStore;
	private WP8Store wpStore;
	private iOSStore iosStore;
	/// <summary>
	/// Grid under chooseABattlePanel that parents every thumbnail and lays them out when
	/// repositioned.
	/// </summary>
	private UIGrid gridComp;

	/// <summary>
	/// Runs before Start, so the thumbnails and store references exist before any label text is
	/// set; GameObject.Find returns null for a missing object, and the chained GetComponent then
	/// throws, stopping the rest of Awake.
	/// </summary>
	private void Awake()
	{
		this.upBackGameButton.SetActive(false);
		this.nextWaveGameButton.SetActive(false);
		this.googlePlayStore = GameObject.Find("GooglePlayStoreObject").GetComponent<GooglePlayStore>();
		this.wpStore = GameObject.Find("WP8Store").GetComponent<WP8Store>();
		this.iosStore = GameObject.Find("IOSStore").GetComponent<iOSStore>();
		Debug.Log(" Lang: " + Language.CurrentLanguage().ToString());
		GameObject thum;
		// The JSON text is expected to be an object whose "maps" member is an array; a missing
		// "setup" resource makes ToString throw here.
		string jsonText = Resources.Load("setup").ToString();
		Hashtable mapHash = (Hashtable)JSON.JsonDecode(jsonText);
		this.mapArray = (mapHash["maps"] as ArrayList);
		// Starting x for each instantiated button, stepping by 0.2 per map (0.2, 0.4, 0.6 ...);
		// the grid's Reposition at the end lays the children out under the grid.
		float calcPos = 0.2f;
		this.gridComp = this.chooseABattlePanel.GetComponentInChildren<UIGrid>();
		// Sized to the map count but never filled; thumbList is what later code reads.
		GameObject[] thumbArray = new GameObject[this.mapArray.Count];
		foreach (Hashtable map in this.mapArray)
		{
			string mapId = map["id"].ToString();
			string waveId = map["waveid"].ToString();
			string order = map["order"].ToString();
			string name = map["name"].ToString();
			string thumb = map["image"].ToString();
			string desc = map["description"].ToString();
			thum = (UnityEngine.Object.Instantiate(this.buttonPrefab, new Vector3(calcPos, 100f, 0f), Quaternion.identity) as GameObject);
			// Naming by order then waveid makes names like "4contshark" when order is "4" and
			// waveid is "contshark"; the locked-level checks compare against these exact strings.
			thum.name = order + waveId;
			this.labelComp = thum.GetComponentsInChildren<UILabel>();
			UIAnchor layoutComp = thum.GetComponentInChildren<UIAnchor>();
			UITexture thumObj = thum.GetComponentInChildren<UITexture>();
			// The thumbnail uses the "thumbnail" key, while the info panel in LevelSelected uses
			// "image" for its larger picture.
			thumObj.mainTexture = (Resources.Load(map["thumbnail"].ToString()) as Texture2D);
			ButtonPress btnComp = thum.GetComponentInChildren<ButtonPress>();
			// Child labels are told apart only by their GameObject names; a label with any other
			// name keeps the prefab's text.
			foreach (UILabel lab in this.labelComp)
			{
				if (lab.gameObject.name == "Label")
				{
					lab.text = Language.Get(name);
				}
				else if (lab.gameObject.name == "WaveLabel")
				{
					// The wave count is stored under the map's waveid key; PlayerPrefs.GetInt
					// returns 0 when the key was never saved, so new players see "WAVE: 0".
					lab.text = Language.Get("WAVE") + ": " + PlayerPrefs.GetInt(waveId);
				}
				else if (lab.gameObject.name == "LockedLabel")
				{
					lab.text = string.Empty;
				}
				else if (lab.gameObject.name == "LeaderboardLabel")
				{
					if (mapId == "mine")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("minecurrentscore");
					}
					else if (mapId == "crosskeys")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("chinacurrentscore");
					}
					else if (mapId == "harbour")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("harbourcurrentscore");
					}
					else if (mapId == "valley")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("valleycurrentscore");
					}
					else if (mapId == "fortsumter")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("sharkcurrentscore");
					}
					else if (mapId == "pickettsHill")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("hillcurrentscore");
					}
					else if (mapId == "pickettsCharge")
					{
						lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("chargecurrentscore");
					}
				}
			}
			// Pressing the button sends the map id string as the message to this object;
			// LevelSelected is the method that handles those ids.
			btnComp.receiver = base.gameObject;
			btnComp.message = mapId;
			thum.transform.parent = this.gridComp.gameObject.transform;
			// Setting transform.parent keeps the world scale, which would change the local scale
			// under a scaled grid, so it is reset to 1 afterwards.
			thum.transform.localScale = new Vector3(1f, 1f, 1f);
			this.thumbList.Add(thum);
			calcPos += 0.2f;
			// Runs after every map is added and checks all thumbnails made so far, so each of the
			// three extra-level thumbnails is marked "LOCKED" by the end whatever its place in the
			// list. When extralevels is 1 the LockedLabel text stays empty, as set above.
			if (PlayerPrefs.GetInt("extralevels") != 1)
			{
				foreach (GameObject gObj in this.thumbList)
				{
					if (gObj.name == "4contshark" || gObj.name == "5conthill" || gObj.name == "6contcharge")
					{
						this.labelComp = gObj.GetComponentsInChildren<UILabel>();
						foreach (UILabel lab in this.labelComp)
						{
							if (lab.gameObject.name == "LockedLabel")
							{
								lab.text = "LOCKED";
							}
						}
					}
				}
			}
		}
		// Positions are applied once after all thumbnails are parented, so the grid lays them out
		// in a single pass.
		this.gridComp.repositionNow = true;
		this.gridComp.Reposition();
	}

	/// <summary>
	/// Activates the three extra-level thumbnails by their order-plus-waveid names and asks the
	/// grid to lay out again; it doesn't touch their "LOCKED" text or the extralevels pref that
	/// LevelSelected checks.
	/// </summary>
	public void TurnExtraLevelsOn()
	{
		foreach (GameObject gObj in this.thumbList)
		{
			if (gObj.name == "4contshark" || gObj.name == "5conthill" || gObj.name == "6contcharge")
			{
				gObj.SetActive(true);
			}
		}
		this.gridComp.repositionNow = true;
	}

	/// <summary>
	/// Handles the map id sent by a thumbnail button. Without the extralevels pref at 1, the three
	/// extra maps only lead to the store and the four base maps open the info panel; any other id
	/// does nothing. With the pref at 1 every id opens the info panel.
	/// </summary>
	public void LevelSelected(string mapName)
	{
		if (PlayerPrefs.GetInt("extralevels") != 1)
		{
			if (mapName == "fortsumter" || mapName == "pickettsHill" || mapName == "pickettsCharge")
			{
				if (!this.amazon)
				{
					// A purchase is started only when the store reports the item as not owned; if
					// it is owned but the pref isn't yet 1, nothing happens on this tap.
					if (!this.googlePlayStore.CheckForOwned("extralevels"))
					{
						this.googlePlayStore.CDPurchaseNC("extralevels");
					}
				}
			}
			else if (mapName == "mine" || mapName == "crosskeys" || mapName == "harbour" || mapName == "valley")
			{
				Debug.Log(mapName + " level selected");
				// Stored before the lookup, so ResetWaves and StartLevel act on this id even if no
				// map entry matches it.
				this.currentSelectedLevel = mapName;
				// Finds the first map with this id and shows its localized name and description
				// and its "image" texture; the break stops at that first match.
				foreach (Hashtable map in this.mapArray)
				{
					string mapId = map["id"].ToString();
					Debug.Log(mapId + " " + mapName);
					if (mapId == mapName)
					{
						this.title.text = Language.Get(map["name"].ToString());
						this.description.text = Language.Get(map["description"].ToString());
						this.image.mainTexture = (Resources.Load(map["image"].ToString()) as Texture2D);
						Debug.Log(map["image"].ToString());
						break;
					}
				}
				// The info panel's tween plays forward while the choose-a-battle panel's tween
				// toggles direction, moving one panel in and the other out.
				TweenPosition tween = this.levelInfoPanel.GetComponentInChildren<TweenPosition>();
				tween.Play();
				tween = this.chooseABattlePanel.GetComponentInChildren<TweenPosition>();
				tween.Toggle();
			}
		}
		else
		{
			Debug.Log(mapName + " level selected");
			// Reached for any id once extralevels is 1; an id with no map entry still moves the
			// panels but leaves the previous title, description and image in place.
			this.currentSelectedLevel = mapName;
			foreach (Hashtable map in this.mapArray)
			{
				string mapId = map["id"].ToString();
				Debug.Log(mapId + " " + mapName);
				if (mapId == mapName)
				{
					this.title.text = Language.Get(map["name"].ToString());
					this.description.text = Language.Get(map["description"].ToString());
					this.image.mainTexture = (Resources.Load(map["image"].ToString()) as Texture2D);
					Debug.Log(map["image"].ToString());
					break;
				}
			}
			TweenPosition tween = this.levelInfoPanel.GetComponentInChildren<TweenPosition>();
			tween.Play();
			tween = this.chooseABattlePanel.GetComponentInChildren<TweenPosition>();
			tween.Toggle();
		}
	}

	/// <summary>
	/// Zeroes both the wave-progress key and the score key of the selected level; the thumbnail
	/// labels keep showing the old numbers until ScoreUpdate runs.
	/// </summary>
	public void ResetWaves()
	{
		switch (this.currentSelectedLevel)
		{
		case "mine":
			// These "cont..." keys are the same ones the thumbnails read as waveid for their wave
			// count, e.g. "contmine" for the "mine" map.
			PlayerPrefs.SetInt("contmine", 0);
			PlayerPrefs.SetInt("minecurrentscore", 0);
			break;
		case "crosskeys":
			PlayerPrefs.SetInt("contchina", 0);
			PlayerPrefs.SetInt("chinacurrentscore", 0);
			break;
		case "harbour":
			PlayerPrefs.SetInt("contharbour", 0);
			PlayerPrefs.SetInt("harbourcurrentscore", 0);
			break;
		case "valley":
			PlayerPrefs.SetInt("contvalley", 0);
			PlayerPrefs.SetInt("valleycurrentscore", 0);
			break;
		case "fortsumter":
			PlayerPrefs.SetInt("contshark", 0);
			PlayerPrefs.SetInt("sharkcurrentscore", 0);
			break;
		case "pickettsHill":
			PlayerPrefs.SetInt("conthill", 0);
			PlayerPrefs.SetInt("hillcurrentscore", 0);
			break;
		case "pickettsCharge":
			PlayerPrefs.SetInt("contcharge", 0);
			PlayerPrefs.SetInt("chargecurrentscore", 0);
			break;
		}
	}

	/// <summary>
	/// Does nothing at all while the lifeamount pref is 0 or below, or was never saved, since
	/// GetInt then returns 0.
	/// </summary>
	public void StartLevel()
	{
		if (PlayerPrefs.GetInt("lifeamount") > 0)
		{
			// The loading panel and button swap happen before the scene switch; if
			// currentSelectedLevel matches no case, these changes and the isInGame flag still
			// apply but no scene is loaded.
			this.loadingPanelTween.Play();
			this.upBackGameButton.SetActive(true);
			this.upBackButton.SetActive(false);
			this.nextWaveGameButton.SetActive(true);
			Global.isInGame = true;
			// Each map id maps to a fixed scene name, e.g. "crosskeys" loads "china_4"; adding a
			// map in setup needs a matching case here, in ResetWaves and in the score branches.
			switch (this.currentSelectedLevel)
			{
			case "mine":
				Application.LoadLevel("mine_1");
				break;
			case "crosskeys":
				Application.LoadLevel("china_4");
				break;
			case "harbour":
				Application.LoadLevel("harbour_3");
				break;
			case "valley":
				Application.LoadLevel("valley_2");
				break;
			case "fortsumter":
				Application.LoadLevel("shark_5");
				break;
			case "pickettsHill":
				Application.LoadLevel("Picketts_Hill");
				break;
			case "pickettsCharge":
				Application.LoadLevel("Picketts_Charge");
				break;
			}
		}
	}

	/// <summary>
	/// Sets every assigned label to its localized text once, after Awake has run. Several labels
	/// share a key (BACK_BUT_LABEL, BUY_BUTTON_LABEL, CLOSE_BUTTON_LABEL, the CAN_* stat keys), so
	/// changing one translation changes all of them. An unassigned label field throws here and
	/// stops the remaining assignments.
	/// </summary>
	private void Start()
	{
		this.skipButtonLabel.text = Language.Get("SKIP_LOADING_LABEL");
		this.fbloginButtonLabel.text = Language.Get("FB_LOGIN_LABEL");
		this.orLabel.text = Language.Get("OR_LABEL");
		this.enternameInputLabel.text = Language.Get("ENTERNAME_LABEL");
		this.enteremailInputLabel.text = Language.Get("ENTEREMAIL_LABEL");
		this.emailNoticeLabel.text = Language.Get("EMAIL_NOTICE");
		this.createButtonLabel.text = Language.Get("CREATE_BUTTON_LABEL");
		this.mainBlurb.text = Language.Get("PASS_MAININFO_LABEL");
		this.sendcodeButtonLabel.text = Language.Get("SENDPW_BUTTON_LABEL");
		this.toptextLabel.text = Language.Get("SENDPW_TOPTEXT_LABEL");
		this.bottomtextLabel.text = Language.Get("SENDPW_BOTTEXT_LABEL");
		this.submitButtonLabel.text = Language.Get("SENDPW_SUBMIT_LABEL");
		this.passBackButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.resetButtonLabel.text = Language.Get("RESETWAVES_BUTTON_LABEL");
		this.playButtonLabel.text = Language.Get("PLAY_BUTTON_LABEL");
		this.levinfBackButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.confedButtonLabel.text = Language.Get("CONFED_BUTTON_LABEL");
		this.unionButtonLabel.text = Language.Get("UNION_BUTTON_LABEL");
		this.settingsButtonLabel.text = Language.Get("SETTINGS_BUTTON_LABEL");
		this.chooseBattleTitleLabel.text = Language.Get("CHOOSE_BATTLE_TITLE_LABEL");
		this.achieveButtonLabel.text = Language.Get("ACHIEVE_BUTTON_LABEL");
		this.upgradesButtonLabel.text = Language.Get("GEN_UPGRADES_BUTTON_LABEL");
		this.chooseBackButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.loadingLabel.text = Language.Get("LOADING_LABEL");
		this.upgradeTitleLabel.text = Language.Get("UPGRADES_TITLE_LABEL");
		this.cannonNameLabel.text = Language.Get("CANNON_NAME_LABEL");
		this.gatlingNameLabel.text = Language.Get("GATLING_NAME_LABEL");
		this.gatlingUnlockTextLabel.text = Language.Get("GAT_UNLOCK_TEXT_LABEL");
		this.gatBuyButtonLabel.text = Language.Get("GAT_BUY_BUTTON_LABEL");
		this.healthButtonLabel.text = Language.Get("HEALTH_BUTTON_LABEL");
		this.mortarButtonLabel.text = Language.Get("MORTAR_BUTTON_LABEL");
		this.scopeButtonLabel.text = Language.Get("SCOPE_BUTTON_LABEL");
		this.upgradeBackButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.cannonUpTitleLabel.text = Language.Get("CAN_TITLE_LABEL");
		this.cannonBuyAmmoButtonLabel.text = Language.Get("CAN_BUYAMMO_LABEL");
		this.cannonDefLabel.text = Language.Get("CAN_DEF_LABEL");
		this.cannonDamLabel.text = Language.Get("CAN_DAM_LABEL");
		this.cannonRadLabel.text = Language.Get("CAN_RAD_LABEL");
		this.cannonRofLabel.text = Language.Get("CAN_ROF_LABEL");
		// The stat, button and stat-value labels for the cannon reuse the same four CAN_* keys as
		// the headings above.
		this.cannonDefButLabel.text = Language.Get("CAN_DEF_LABEL");
		this.cannonDamButLabel.text = Language.Get("CAN_DAM_LABEL");
		this.cannonRadButLabel.text = Language.Get("CAN_RAD_LABEL");
		this.cannonRofButLabel.text = Language.Get("CAN_ROF_LABEL");
		this.cannonDefStatLabel.text = Language.Get("CAN_DEF_LABEL");
		this.cannonDamStatLabel.text = Language.Get("CAN_DAM_LABEL");
		this.cannonRadStatLabel.text = Language.Get("CAN_RAD_LABEL");
		this.cannonRofStatLabel.text = Language.Get("CAN_ROF_LABEL");
		this.cannonBuyButtonOneLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonTwoLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonThreeLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonFourLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonFiveLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonSixLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonSevenLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonBuyButtonEightLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.cannonUpBackButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.newStatLabel.text = Language.Get("NEW");
		this.damBlurbLabel.text = Language.Get("DAM_BLURB");
		this.defBlurbLabel.text = Language.Get("DEF_BLURB");
		this.radBlurbLabel.text = Language.Get("RAD_BLURB");
		this.rodBlurbLabel.text = Language.Get("ROF_BLURB");
		this.gatlingUpTitleLabel.text = Language.Get("GAT_TITLE_LABEL");
		this.gatlingBuyAmmoButtonLabel.text = Language.Get("GAT_BUYAMMO_LABEL");
		this.gatlingDefLabel.text = Language.Get("GAT_DEF_LABEL");
		this.gatlingDamLabel.text = Language.Get("GAT_DAM_LABEL");
		this.gatlingHeatLabel.text = Language.Get("GAT_HEAT_LABEL");
		this.gatlingRofLabel.text = Language.Get("GAT_ROF_LABEL");
		this.gatlingBuyButtonOneLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonTwoLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonThreeLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonFourLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonFiveLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonSixLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonSevenLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingBuyButtonEightLabel.text = Language.Get("BUY_BUTTON_LABEL");
		this.gatlingUpBackButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.shopButtonLabel.text = Language.Get("SHOP_BUTTON_LABEL");
		this.resupplyButtonLabel.text = Language.Get("RESUPPLY_BUTTON_LABEL");
		this.getMoreCoinsLabel.text = Language.Get("GETMORECOINS_LABEL");
		this.removeAdsButtonLabel.text = Language.Get("REMOVEADS_BUTTON_LABEL");
		this.removeAdsDescLabel.text = Language.Get("REMOVEADS_INFO_LABEL");
		this.tripleRewardsButtonLabel.text = Language.Get("TRIPLEREWARDS_BUTTON_LABEL");
		this.tripleRewardsDescLabel.text = Language.Get("TRIPLEREWARDS_INFO_LABEL");
		this.unlockLevelsButtonLabel.text = Language.Get("UNLOCKLEVELS_BUTTON_LABEL");
		this.unlockLevelsDescLabel.text = Language.Get("UNLOCKLEVELS_INFO_LABEL");
		this.megapackButtonLabel.text = Language.Get("MEGAPACK_BUTTON_LABEL");
		this.megapackDescLabel.text = Language.Get("MEGAPACK_INFO_LABEL");
		this.sackButtonLabel.text = Language.Get("SACK_BUTTON_LABEL");
		this.saddlebagButtonLabel.text = Language.Get("SADDLE_BUTTON_LABEL");
		this.chestButtonLabel.text = Language.Get("CHEST_BUTTON_LABEL");
		this.wagonButtonLabel.text = Language.Get("WAGON_BUTTON_LABEL");
		this.stagecoachButtonLabel.text = Language.Get("STAGE_BUTTON_LABEL");
		this.trainButtonLabel.text = Language.Get("TRAIN_BUTTON_LABEL");
		this.restoreButtonLabel.text = Language.Get("RESTORE_PURCHASES");
		this.closeButton.text = Language.Get("CLOSE_BUTTON_LABEL");
		this.menuButtonLabel.text = Language.Get("MENU_BUTTON_LABEL");
		this.healthBarLabel.text = Language.Get("HEALTHBAR_BUTTON_LABEL");
		this.gameUpgradesButtonLabel.text = Language.Get("GAMEUPGRADE_BUTTON_LABEL");
		this.continueWaveButtonLabel.text = Language.Get("GAMECONT_BUTTON_LABEL");
		this.startWaveButtonLabel.text = Language.Get("NEXTWAVE_BUTTON_LABEL");
		this.controlsButtonLabel.text = Language.Get("CONTROLS_BUTTON_LABEL");
		this.soundButtonLabel.text = Language.Get("SOUND_BUTTON_LABEL");
		this.invertButtonLabel.text = Language.Get("INVERT_BUTTON_LABEL");
		this.exitButtonLabel.text = Language.Get("EXIT_BUTTON_LABEL");
		this.outOfGunpowderLabel.text = Language.Get("OUT_OF_POWDER");
		this.outOfGunpowderInfoLabel.text = Language.Get("OUT_OF_POWDER_INFO");
		this.watchAdButtonLabel.text = Language.Get("WATCH_AD");
		this.waitButtonLabel.text = Language.Get("WAIT");
		this.outOfGunpowderTwoLabel.text = Language.Get("OUT_OF_POWDER");
		this.outOfGunpowderTwoInfoLabel.text = Language.Get("OUT_OF_POWDER_INFO_TWO");
		this.getsomenowLabel.text = Language.Get("GET_SOME_NOW");
		this.waitButtonTwoLabel.text = Language.Get("WAIT");
		this.removeAdsTitleLabel.text = Language.Get("REMOVE_ADS_NAG");
		this.removeAdsInfoLabel.text = Language.Get("REMOVE_ADS_NAG_INFO");
		this.removeNowButtonLabel.text = Language.Get("REMOVE_NOW");
		this.removeAdsCloseButtonLabel.text = Language.Get("CLOSE_BUTTON_LABEL");
		this.extraLevelsTitleLabel.text = Language.Get("EXTRA_LEVELS_NAG");
		this.extraLevelsInfoLabel.text = Language.Get("EXTRA_LEVELS_NAG_INFO");
		this.extraLevelsNowButtonLabel.text = Language.Get("GET_THEM_NOW");
		this.extraLevelsCloseButtonLabel.text = Language.Get("CLOSE_BUTTON_LABEL");
		this.tripleRewardsTitleLabel.text = Language.Get("TRIPLE_REWARDS");
		this.tripleRewardsInfoLabel.text = Language.Get("TRIPLE_REWARDS_INFO");
		this.tripleRewardsNowButtonLabel.text = Language.Get("GET_IT_NOW");
		this.tripleRewardsCloseButtonLabel.text = Language.Get("CLOSE_BUTTON_LABEL");
		// The inbox message button shows the close text and the message panel button the back
		// text.
		this.inboxMessageButtonLabel.text = Language.Get("CLOSE_BUTTON_LABEL");
		this.messagePanelButtonLabel.text = Language.Get("BACK_BUT_LABEL");
		this.updateButtonLabel.text = Language.Get("UPDATE_NOW");
		this.exitGameButtonLabel.text = Language.Get("EXIT_BUTTON_LABEL");
	}

	/// <summary>
	/// Refreshes the wave and score text on existing thumbnails from PlayerPrefs, e.g. after
	/// ResetWaves or after play. For each map it finds thumbnails by substring match on waveid,
	/// which works because names are order followed by waveid; a waveid that is contained in
	/// another thumbnail's name would update that thumbnail too.
	/// </summary>
	public void ScoreUpdate()
	{
		foreach (Hashtable map in this.mapArray)
		{
			string mapId = map["id"].ToString();
			string waveId = map["waveid"].ToString();
			foreach (GameObject thum in this.thumbList)
			{
				if (thum.name.Contains(waveId))
				{
					this.labelComp = thum.GetComponentsInChildren<UILabel>();
					foreach (UILabel lab in this.labelComp)
					{
						// Only the wave and score labels are rewritten; name and locked text set
						// in Awake are left as they are.
						if (lab.gameObject.name == "WaveLabel")
						{
							lab.text = Language.Get("WAVE") + ": " + PlayerPrefs.GetInt(waveId);
						}
						else if (lab.gameObject.name == "LeaderboardLabel")
						{
							// Same id-to-score-key pairs as in Awake, so a thumbnail for an
							// unlisted id keeps its old score text.
							if (mapId == "mine")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("minecurrentscore");
							}
							else if (mapId == "crosskeys")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("chinacurrentscore");
							}
							else if (mapId == "harbour")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("harbourcurrentscore");
							}
							else if (mapId == "valley")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("valleycurrentscore");
							}
							else if (mapId == "fortsumter")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("sharkcurrentscore");
							}
							else if (mapId == "pickettsHill")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("hillcurrentscore");
							}
							else if (mapId == "pickettsCharge")
							{
								lab.text = Language.Get("SCORE") + ": " + PlayerPrefs.GetInt("chargecurrentscore");
							}
						}
					}
				}
			}
		}
	}

	private void Update()
	{
	}
}
