/*
 * Works as an on-screen touch fire button. It sizes its GUITexture to the screen width, then finds
 * the player through SpawnPoint. Each frame it broadcasts PlayerFire when a new touch lands on the
 * button and CheckState returns false.
 */
using System;
using UnityEngine;

[Serializable]
public class FireButton : MonoBehaviour
{
	private GUITexture gui;

	private SpawnPoint spawnPoint;

	private GameObject player;

	private bool fireHeld;

	public void Start()
	{
		gui = GetComponent(typeof(GUITexture)) as GUITexture;
		Rect inset = gui.pixelInset;

		// For example, a screen 640 pixels wide falls in the third band, giving a 100×100 inset
		// offset by -50 so the button is centred.
		if (Screen.width <= 400)
		{
			inset.width = 60;
			inset.height = 60;
			inset.y = -25;
		}
		else if (Screen.width > 400 && Screen.width <= 480)
		{
			// iPhone 3 = 480
			inset.width = 75;
			inset.height = 75;
			inset.y = -30;
		}
		else if (Screen.width > 480 && Screen.width <= 900)
		{
			// iPhone 4 = 960
			inset.width = 100;
			inset.height = 100;
			inset.x = -50;
			inset.y = -50;
		}
		else if (Screen.width > 900 && Screen.width <= 1500)
		{
			// iPad = 1500
			inset.width = 120;
			inset.height = 120;
			inset.x = -60;
			inset.y = -70;
		}
		else
		{
			// BIG = 1879
			inset.width = 180;
			inset.height = 180;
			inset.x = -60;
			inset.y = -70;
		}

		gui.pixelInset = inset;

		spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		player = spawnPoint.GetPlayerObject();
	}

	public void Update()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);

				if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				{
					if (!fireHeld)
					{
						if (!spawnPoint.CheckState())
						{
							player.BroadcastMessage("PlayerFire");
							fireHeld = true;
						}
					}

					break;
				}
				else
				{
					// Any touch that is not a new press on the button clears fireHeld, so a finger
					// held down rearms it on the next frame.
					fireHeld = false;
				}
			}
		}
	}
}
