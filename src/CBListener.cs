using UnityEngine;

/// <summary>
/// Sits on "CharboostListener". SpawnPoint asks it for an interstitial at the end of a wave when
/// the player has not bought removeads. CManager.Start sets Chartboost up and caches the ad.
/// </summary>
public class CBListener : MonoBehaviour
{
	//the location CManager caches the interstitial for
	public string location = "default";

	/// <summary>
	/// Shows the interstitial cached for the location, then caches the next one.
	/// </summary>
	public void ShowCBAd()
	{
		Prime31.Chartboost.showInterstitial(location);
		Prime31.Chartboost.cacheInterstitial(location);
	}
}
