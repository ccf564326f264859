// Stand-in for the Google Play billing plugin: only the calls GooglePlayStore makes. It always
// answers unpaid: a purchase is logged, added to requestedSkus and answered at once with
// purchaseFailedEvent. Nothing here raises purchaseSucceededEvent except RaisePurchaseSucceeded,
// which is for tests only.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Google Play billing, always unpaid. init and consumeProduct are only logged (a consumed sku is
/// added to consumedSkus).
/// </summary>
public static class GoogleIAB
{
	public static readonly List<string> requestedSkus = new List<string>();
	public static readonly List<string> consumedSkus = new List<string>();

	public static bool isInitialized { get; private set; }

	/// <summary>Raised with the sku of a purchase that was paid.</summary>
	public static event Action<string> purchaseSucceededEvent;

	/// <summary>Raised with an error text when a purchase is not paid.</summary>
	public static event Action<string> purchaseFailedEvent;

	public static void init(string publicKey)
	{
		isInitialized = true;
		Debug.Log("GoogleIAB: init");
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB: purchase requested for " + sku + "; not bought");
		requestedSkus.Add(sku);
		Action<string> failed = purchaseFailedEvent;
		if(failed != null)
			failed("purchase of " + sku + " not completed");
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB: consumed " + sku);
		consumedSkus.Add(sku);
	}

	/// <summary>
	/// For tests only, and the only way to make a purchase pay: reports the sku as bought.
	/// </summary>
	public static void RaisePurchaseSucceeded(string sku)
	{
		Action<string> succeeded = purchaseSucceededEvent;
		if(succeeded != null)
			succeeded(sku);
	}
}
