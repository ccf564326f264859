/*
 * Asks the Amazon in-app purchase API for data on eight product IDs when the component starts,
 * then turns game item names into those IDs to start purchases. Unlockable items and coin packs go
 * through separate purchase methods. Ownership of unlockables is read from PlayerPrefs flags,
 * which this class does not set.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmazonStore : MonoBehaviour {
	private static Dictionary<string, int> itemMapA;
	private static Dictionary<string,int> itemMapB;
	private static Dictionary<string,int> itemMapC;

	private void Start() {
		string[] productIDs = new string[]{"am_adremove", "am_extralevels", "am_triplegains", "am_megapack", "am_coins_100",
			"am_coins_300", "am_coins_800", "am_coins_2000"};
		// The purchase methods below request these same IDs.
		AmazonIAP.initiateItemDataRequest(productIDs);
	}

	private void Update() { }

	/// <summary>
	/// An unknown item name starts no purchase but still returns true.
	/// </summary>
	public bool CDPurchaseNC(string item) {
		switch(item) {
			case "removeads": AmazonIAP.initiatePurchaseRequest("am_adremove"); break;
			case "extralevels": AmazonIAP.initiatePurchaseRequest("am_extralevels"); break;
			case "megapack": AmazonIAP.initiatePurchaseRequest("am_megapack"); break;
			case "triplegains": AmazonIAP.initiatePurchaseRequest("am_triplegains"); break;
			default: break;
		}
		return true;
	}

	/// <summary>
	/// The item is the coin amount as text: "300" requests am_coins_300. Always returns false, even
	/// when a request was started.
	/// </summary>
	public bool CDPurchaseC(string item) {
		switch(item) {
			case "100": AmazonIAP.initiatePurchaseRequest("am_coins_100"); break;
			case "300": AmazonIAP.initiatePurchaseRequest("am_coins_300"); break;
			case "800": AmazonIAP.initiatePurchaseRequest("am_coins_800"); break;
			case "2000": AmazonIAP.initiatePurchaseRequest("am_coins_2000"); break;
			default: break;
		}
		return false;
	}

	public bool CheckForOwned(string item) {
		switch(item) {
			// The PlayerPrefs key is the item name itself. A missing key reads as 0, so the item
			// counts as not owned.
			case "removeads": if(PlayerPrefs.GetInt("removeads") == 1) return true; break;
			case "extralevels": if(PlayerPrefs.GetInt("extralevels") == 1) return true; break;
			case "megapack": if(PlayerPrefs.GetInt("megapack") == 1) return true; break;
			case "triplegains": if(PlayerPrefs.GetInt("triplegains") == 1) return true; break;
			// Any other item name, including coin amounts, is never owned.
			default: break;
		}
		return false;
	}
}
