/*
 * Holds the same inspector references as WP8Store: a LanguageManager, a GQFbListener, state and
 * price labels for four store items, and price and amount labels for sack through train and
 * sackDia. The class has no methods, so the labels are only filled in by other components.
 */
using UnityEngine;
using SmartLocalization;

public class iosStoreListener : MonoBehaviour
{
		public LanguageManager langMan;
		public GQFbListener fbList;
	
		public UILabel removeAdsState;
		public UILabel removeAdsPrice;

		public UILabel tripleRewardsState;
		public UILabel tripleRewardsPrice;

		public UILabel extraLevelsState;
		public UILabel extraLevelsPrice;

		public UILabel megaPackState;
		public UILabel megaPackPrice;

		public UILabel sackPrice;
		public UILabel saddlePrice;
		public UILabel chestPrice;
		public UILabel wagonPrice;
		public UILabel stagePrice;
		public UILabel trainPrice;
		public UILabel sackAmount;
		public UILabel saddleAmount;
		public UILabel chestAmount;
		public UILabel wagonAmount;
		public UILabel stageAmount;
		public UILabel trainAmount;

		public UILabel sackDiaPrice;
		public UILabel sackDiaAmount;
}
