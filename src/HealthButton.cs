/*
 * Shows a touch button that spends one stored health pack to heal the player, and sizes the button
 * to the screen width at startup. Start caches the GUITexture and the spawn point. Update then
 * shows the blank texture once no packs remain. On a new touch on the button it raises the shared
 * current health, caps it at the default, and saves the reduced pack count.
 */
using UnityEngine;

public class HealthButton : MonoBehaviour {
	private GameObject playerCamera;
	private GUITexture gui;
	private SpawnPoint spawnPoint;
	private GameObject player;
	private bool fireHeld;
	public Texture health;
	public Texture healthblank;
	
	public void Start ()
	{
		playerCamera = GameObject.Find ("Camera");
		gui = this.GetComponent<GUITexture>();
		Rect inset = gui.pixelInset;
		// Width bands are up to 400, 401 to 480, 481 to 900, 901 to 1500, and wider; each band
		// gets a larger square inset. For example, an 800-pixel-wide screen gets 60x60.
		if(Screen.width <= 400)
		{
			inset.width = 40;
			inset.height = 40;

			inset.y = 48.5f;
			inset.x = -46.4f;
		}
		else if(Screen.width > 400 && Screen.width <= 480)
		{
			inset.width = 50;
			inset.height = 50;

			inset.y = 60.7f;
			inset.x = -55;
		}
		else if(Screen.width > 480 && Screen.width <= 900)
		{
			inset.width = 60;
			inset.height = 60;

			inset.y = 66.2f;
			inset.x = -51.3f;
		}
		else if(Screen.width > 900 && Screen.width <= 1500)
		{
			inset.width = 80;
			inset.height = 80;
			
			inset.y = 80.5f;
			inset.x = -77.8f;
		}
		else
		{
			inset.width = 100;
			inset.height = 100;
			
			inset.y = 139.6f;
			inset.x = -77.8f;
		}
		// Rect is a struct, so the edited copy must be assigned back before the new size applies.
		gui.pixelInset = inset;
		spawnPoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
		player = spawnPoint.GetPlayerObject();
	}
	

	public void Update () {
		if(Global.player_health_pack_amount <= 0)
			gui.texture = healthblank;
		else
			gui.texture = health;
	
		if(Input.touchCount > 0)
		{
			 for(int i = 0; i < Input.touchCount; i++)
			 {
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began)
				{
					if (gui.HitTest (touch.position))
					{
						if(!fireHeld)
						{
							//check screen not blocked HUD
							if(!spawnPoint.CheckState())
							{
								if(Global.player_health_pack_amount > 0)
								{
									Global.player_total_health_current += Global.player_health_pack_gain;
									//ensures current dosnt exceed the default
									if(Global.player_total_health_current > Global.player_total_health_default)Global.player_total_health_current = Global.player_total_health_default;
									//removes the used potion
									Global.player_health_pack_amount -= 1;
									//saves the remaining pack count
									PlayerPrefs.SetInt("healthpacks",Global.player_health_pack_amount);
								}
								fireHeld = true;
							}
						}
						// Breaking here skips the reset below, so fireHeld stays true after a use;
						// a later touch that misses the button clears it.
						break;
					}
				}
				fireHeld = false;
			 }
		}
	}
}
