using UnityEngine;

/// <summary>
/// The Google Play store, on "GooglePlayStoreObject"; the counterpart of AmazonStore. CManager and
/// LanguageManager start purchases here, and the goods are given only when Google Play reports a
/// purchase as paid.
/// Product ids: the upgrades and the gunpowder fill-up are Global.bundlePrefix + the item name
/// (removeads, triplegains, extralevels, megapack, fillup). The coin packs sack, saddlebag, chest,
/// wagon, stagecoach and train are Global's Google ids iapFirstPaymentNameGoogle to
/// iapSixthPaymentNameGoogle and give iapFirstPayAmount to iapSixthPayAmount coins (400, 1000,
/// 3000, 10000, 30000, 100000). sackdia is Global.iosSackdiamondsName and gives
/// Global.iosSackDiaAmount diamonds (300). Coin packs, sackdia and fillup are consumed after they
/// are given.
/// </summary>
public class GooglePlayStore : MonoBehaviour
{
	public string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	//found by name when not set
	public LanguageManager langMan;
	public GQFbListener fbList;

	private static readonly string[] nonConsumables = new string[]{"removeads", "triplegains", "extralevels", "megapack", "fillup"};
	private static readonly string[] consumables = new string[]{"sack", "saddlebag", "chest", "wagon", "stagecoach", "train", "sackdia"};

	private bool isListening = false;

	/// <summary>
	/// Sets up billing and listens for the answers to purchases.
	/// </summary>
	private void Start()
	{
		GoogleIAB.init(publicKey);

		GoogleIAB.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += PurchaseFailed;
		isListening = true;
	}

	private void OnDestroy()
	{
		if(isListening)
		{
			GoogleIAB.purchaseSucceededEvent -= PurchaseSucceeded;
			GoogleIAB.purchaseFailedEvent -= PurchaseFailed;
			isListening = false;
		}
	}

	/// <summary>
	/// Starts the purchase of an upgrade or of the gunpowder fill-up. An owned upgrade or an unknown
	/// name starts none; the result tells whether one was started.
	/// </summary>
	public bool CDPurchaseNC(string item)
	{
		switch(item)
		{
			case "removeads":
			case "triplegains":
			case "extralevels":
			case "megapack":
				if(CheckForOwned(item))
					return false;
				break;
			case "fillup":
				break;
			default:
				return false;
		}
		GoogleIAB.purchaseProduct(ProductId(item));
		return true;
	}

	/// <summary>
	/// Starts the purchase of a coin pack or of the diamond sack. An unknown name starts none; the
	/// result tells whether one was started.
	/// </summary>
	public bool CDPurchaseC(string item)
	{
		string sku = ProductId(item);
		if(sku == null || System.Array.IndexOf(consumables, item) < 0)
			return false;

		GoogleIAB.purchaseProduct(sku);
		return true;
	}

	/// <summary>
	/// Ownership is read only from saved flags; a missing key reads 0, so not owned.
	/// </summary>
	public bool CheckForOwned(string item)
	{
		switch(item)
		{
			case "removeads": if(PlayerPrefs.GetInt("removeads") == 1) return true; break;
			case "extralevels": if(PlayerPrefs.GetInt("extralevels") == 1) return true; break;
			case "megapack": if(PlayerPrefs.GetInt("megapack") == 1) return true; break;
			case "triplegains": if(PlayerPrefs.GetInt("triplegains") == 1) return true; break;
			default: break;
		}
		return false;
	}

	//the store's id for an item, null for an unknown one
	private string ProductId(string item)
	{
		switch(item)
		{
			case "removeads":
			case "triplegains":
			case "extralevels":
			case "megapack":
			case "fillup":
				return Global.bundlePrefix + item;
			case "sack": return Global.iapFirstPaymentNameGoogle;
			case "saddlebag": return Global.iapSecondPaymentNameGoogle;
			case "chest": return Global.iapThirdPaymentNameGoogle;
			case "wagon": return Global.iapFourthPaymentNameGoogle;
			case "stagecoach": return Global.iapFifthPaymentNameGoogle;
			case "train": return Global.iapSixthPaymentNameGoogle;
			case "sackdia": return Global.iosSackdiamondsName;
			default: return null;
		}
	}

	//the item an id belongs to, null for an id of another app
	private string ItemForProductId(string sku)
	{
		foreach(string item in nonConsumables)
		{
			if(ProductId(item) == sku)
				return item;
		}
		foreach(string item in consumables)
		{
			if(ProductId(item) == sku)
				return item;
		}
		return null;
	}

	//coins a coin pack gives, 0 for anything else
	private int CoinAmount(string item)
	{
		switch(item)
		{
			case "sack": return Global.iapFirstPayAmount;
			case "saddlebag": return Global.iapSecondPayAmount;
			case "chest": return Global.iapThirdPayAmount;
			case "wagon": return Global.iapFourthPayAmount;
			case "stagecoach": return Global.iapFifthPayAmount;
			case "train": return Global.iapSixthPayAmount;
			default: return 0;
		}
	}

	//Google Play reports a paid purchase: give the goods
	private void PurchaseSucceeded(string sku)
	{
		//a store left over from a scene that is gone leaves the goods to the live one
		if(!this)
		{
			OnDestroy();
			return;
		}

		string item = ItemForProductId(sku);
		if(item == null)
		{
			Debug.Log("purchase of unknown product: " + sku);
			return;
		}
		Debug.Log("purchase succeeded: " + item);

		switch(item)
		{
			case "removeads":
				PlayerPrefs.SetInt("removeads", 1);
				break;
			case "triplegains":
				PlayerPrefs.SetInt("triplegains", 1);
				Global.triplegains = true;
				break;
			case "extralevels":
				PlayerPrefs.SetInt("extralevels", 1);
				FindListeners();
				if(langMan)
					langMan.TurnExtraLevelsOn();
				break;
			case "megapack":
				PlayerPrefs.SetInt("megapack", 1);
				break;
			case "fillup":
				FillGunpowder();
				GoogleIAB.consumeProduct(sku);
				break;
			case "sackdia":
				Global.player_diamonds += Global.iosSackDiaAmount;
				FindListeners();
				if(fbList)
					fbList.UpdateDiamonds(Global.player_diamonds);
				GoogleIAB.consumeProduct(sku);
				break;
			default:
				Global.player_cannon_coins += CoinAmount(item);
				FindListeners();
				if(fbList)
					fbList.UpdateCoins(Global.player_cannon_coins, Global.currentXP, Global.currentLevel);
				GoogleIAB.consumeProduct(sku);
				break;
		}
	}

	private void PurchaseFailed(string error)
	{
		if(!this)
		{
			OnDestroy();
			return;
		}
		Debug.Log("purchase failed: " + error);
	}

	//the gunpowder timer made by CManager fills the count up
	private void FillGunpowder()
	{
		GameObject timerObj = GameObject.Find("LifeTimer");
		LifeTimerNew lifeTimer = null;
		if(timerObj)
			lifeTimer = timerObj.GetComponent<LifeTimerNew>();

		if(lifeTimer)
			lifeTimer.FillLives();
		else
			Debug.Log("no LifeTimer to fill the gunpowder");
	}

	//finds the language manager through CManager and the server listener by name, as the other scripts do
	private void FindListeners()
	{
		if(!langMan)
		{
			GameObject managerObj = GameObject.Find("LevelManager");
			if(managerObj)
			{
				CManager manager = managerObj.GetComponent<CManager>();
				if(manager)
					langMan = manager.langManager;
			}
		}
		if(!fbList)
		{
			GameObject listenerObj = GameObject.Find("GQFFbListener");
			if(listenerObj)
				fbList = listenerObj.GetComponent<GQFbListener>();
		}
	}
}
