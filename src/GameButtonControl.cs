/*
 * Routes on-screen button presses to game actions. At start it finds four buttons by scene name
 * and registers this object as their receiver, so each press arrives in PressedButton as a string
 * key. It also caches the player, artillery and camera objects and fills the mortar and health
 * count labels from Global. Each action hides the touch area, then either forwards a message or
 * spends a stored item, updating the shared counts in Global and their labels.
 */
using UnityEngine;

public class GameButtonControl : MonoBehaviour
{
	private ButtonPress FireButtonPress;
	private ButtonPress HealthButtonPress;
	private ButtonPress MortarButtonPress;
	private ButtonPress ScopeButtonPress;
	private GameObject player;
	private GameObject artillery;
	private GameObject m_camera;
	private UILabel mortarAmountLabel;
	private UILabel healthAmountLabel;

	void Start()
	{
		FireButtonPress = GameObject.Find("UseFireButton").GetComponent<ButtonPress>();
		FireButtonPress.SetReceiver(gameObject);
		HealthButtonPress = GameObject.Find("UseHealthButton").GetComponent<ButtonPress>();
		HealthButtonPress.SetReceiver(gameObject);
		MortarButtonPress = GameObject.Find("UseMortarButton").GetComponent<ButtonPress>();
		MortarButtonPress.SetReceiver(gameObject);
		ScopeButtonPress = GameObject.Find("UseScopeButton").GetComponent<ButtonPress>();
		ScopeButtonPress.SetReceiver(gameObject);

		mortarAmountLabel = GameObject.Find("mortamountLabel").GetComponent<UILabel>();
		healthAmountLabel = GameObject.Find("healthamountLabel").GetComponent<UILabel>();
		mortarAmountLabel.text = Global.player_mortar_amount.ToString();
		healthAmountLabel.text = Global.player_health_pack_amount.ToString();

		player = GameObject.Find("mainPlayer");
		artillery = GameObject.Find("artillery");
		m_camera = GameObject.Find("Camera");
	}

	/// <summary>
	/// Refreshes the cached player reference that FireButton broadcasts to, since Start looks it up
	/// only once.
	/// </summary>
	public void ReGetPlayer()
	{
		player = GameObject.Find("mainPlayer");
	}

	/// <summary>
	/// Keys that match no case are ignored.
	/// </summary>
	public void PressedButton(string message)
	{
		switch (message)
		{
		case "firebutton":
			FireButton();
			break;
		case "health":
			UseHealth();
			break;
		case "mortar":
			UseMortar();
			break;
		case "scope":
			UseScope();
			break;
		}
	}

	void Update()
	{
	}

	void FireButton()
	{
		player.BroadcastMessage("PlayerFire");
		Global.showTouchArea = false;
	}

	void UseMortar()
	{
		Global.showTouchArea = false;
		// Only a positive count is decremented, so this path never takes the count below zero.
		if (Global.player_mortar_amount > 0)
		{
			artillery.BroadcastMessage("PreFire");
			Global.player_mortar_amount--;
			mortarAmountLabel.text = Global.player_mortar_amount.ToString();
		}
	}

	void UseScope()
	{
		Global.showTouchArea = false;
		// The scope only acts when the unlock flag equals 1.
		if (Global.player_zoom_unlock == 1)
		{
			m_camera.BroadcastMessage("ZoomButtonPressed");
		}
	}

	void UseHealth()
	{
		Global.showTouchArea = false;
		if (Global.player_health_pack_amount > 0)
		{
			Global.player_total_health_current += Global.player_health_pack_gain;
			// Caps healing at the default maximum. For example, a current health of 90 plus a gain
			// of 25 gives 115, which is cut to 100 if the default is 100, and the pack is still
			// spent.
			if (Global.player_total_health_current > Global.player_total_health_default)
			{
				Global.player_total_health_current = Global.player_total_health_default;
			}
			Global.player_health_pack_amount--;
			healthAmountLabel.text = Global.player_health_pack_amount.ToString();
		}
	}
}
