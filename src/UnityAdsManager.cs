/*
 * Shows Unity Ads videos and grants coins when a rewarded video plays to the end. Start
 * initializes the ad service on supported platforms and keeps this object alive across scene
 * loads. Update then turns the earn-coins button on only while an ad is ready. ShowEarnedAd hides
 * the flags and reverses the persist panel before showing the ad. HandleShowResult then reports
 * the outcome in the results panel, and only on Finished adds earnedAmount to the global coin
 * total and passes it to fbListener.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
		public GameObject earnCoinsButton;

		public TweenPosition earnedResultsPanel;
		public UILabel earnedResultsLabel;

		public int earnedAmount = 1000;
	
		public GQFbListener fbListener;
	
		public TweenPosition persistPanel;
		public GameObject leftFlag;
		public GameObject rightFlag;
	
		// Use this for initialization
		void Start ()
		{
				DontDestroyOnLoad (gameObject);

				if (Advertisement.isSupported) {
						Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
						Debug.Log ("UNITY ADS: INIT");
				} else {
						Debug.Log ("UNITY ADS: Platform not supported");
				}
		}
	
		/// <summary>
		/// The result of this ad is only logged, and no coins are granted.
		/// </summary>
		public void ShowUnityAd ()
		{
		
				ShowOptions options = new ShowOptions ();
				options.resultCallback = result => {
						Debug.Log (result.ToString ());
				};
		
				Advertisement.Show (null, options);
		}

		/// <summary>
		/// Restores the flags and the panel that ShowEarnedAd hides.
		/// </summary>
		public void ShowFlags()
		{
				leftFlag.SetActive(true);
				rightFlag.SetActive(true);
				persistPanel.PlayForward ();
		}
	
		public void ShowEarnedAd ()
		{
				// When no ad is ready, the screen stays as it is and only a warning is logged.
				if (Advertisement.IsReady()) {
						Debug.Log ("Showing ad now...");
						
						leftFlag.SetActive(false);
						rightFlag.SetActive(false);
						persistPanel.PlayReverse ();
			
			
						ShowOptions options = new ShowOptions ();
						options.resultCallback = HandleShowResult;
				
						Advertisement.Show (null, options);
				} else {
						Debug.LogWarning (string.Format ("Unable to show ad"));
				}
		

		}
	
		void HandleShowResult (ShowResult result)
		{
				switch (result) {
				case ShowResult.Finished:
						Debug.Log ("The ad was successfully shown.");
					
						earnedResultsLabel.text = earnedAmount.ToString () + " coins earned.";
						earnedResultsPanel.PlayForward ();
					
						// With the default 1000 and 500 coins held, the total becomes 1500 before
						// it is sent with the current XP and level.
						Global.player_cannon_coins += earnedAmount;
					
						fbListener.UpdateCoins (Global.player_cannon_coins, Global.currentXP, Global.currentLevel);
						break;
				case ShowResult.Skipped:
						Debug.LogWarning ("The ad was skipped before reaching the end.");
					
						earnedResultsLabel.text = "Video was skipped.";
						earnedResultsPanel.PlayForward ();
						break;
				case ShowResult.Failed:
						Debug.LogError ("The ad failed to be shown.");
					
						earnedResultsLabel.text = "Video failed to load, please try later.";
						earnedResultsPanel.PlayForward ();
						break;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Advertisement.IsReady ()) {
						earnCoinsButton.SetActive (true);
				} else {
						earnCoinsButton.SetActive (false);
				}
		}
}
