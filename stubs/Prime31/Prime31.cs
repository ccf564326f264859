// Stand-in for the Prime31 plugins (Chartboost, the Amazon billing plugin, MonoBehaviourGUI): only the members the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>Base of the plugins' demo screens; the game's subclasses add nothing.</summary>
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	/// <summary>
	/// Plain interstitial ads: after init, cacheInterstitial makes a location cached and
	/// showInterstitial logs the ad and uses the cached one up.
	/// </summary>
	public static class Chartboost
	{
		static readonly HashSet<string> cached = new HashSet<string>();

		public static bool isInitialized { get; private set; }

		public static void init(string iosAppId, string iosAppSignature, string androidAppId, string androidAppSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			isInitialized = true;
			Debug.Log("Chartboost: init");
		}

		public static void cacheInterstitial(string location)
		{
			if(isInitialized)
				cached.Add(location ?? "Default");
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cached.Contains(location ?? "Default");
		}

		public static void showInterstitial(string location)
		{
			Debug.Log("Chartboost: interstitial shown at " + (location ?? "Default"));
			cached.Remove(location ?? "Default");
		}
	}
}

/// <summary>
/// The Amazon billing plugin, always unpaid: item data requests are only logged, and a purchase
/// request is logged, added to requestedSkus and answered at once with purchaseFailedEvent.
/// Nothing here raises purchaseSucceededEvent; a test may call RaisePurchaseSucceeded itself.
/// </summary>
public static class AmazonIAP
{
	public static readonly List<string> requestedSkus = new List<string>();

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void initiateItemDataRequest(string[] skus)
	{
		Debug.Log("AmazonIAP: item data requested for " + string.Join(", ", skus ?? new string[0]));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		Debug.Log("AmazonIAP: purchase requested for " + sku + "; not bought");
		requestedSkus.Add(sku);
		Action<string> failed = purchaseFailedEvent;
		if(failed != null)
			failed(sku);
	}

	/// <summary>For tests: reports a purchase of the sku as bought.</summary>
	public static void RaisePurchaseSucceeded(string sku)
	{
		Action<string> succeeded = purchaseSucceededEvent;
		if(succeeded != null)
			succeeded(sku);
	}
}
