/*
 * Touch button that sizes its GUI texture to the screen width and shows a blank texture until zoom
 * is unlocked. A touch that begins on it broadcasts ZoomButtonPressed to the camera object. Start
 * needs scene objects named Camera and SpawnPoint, and presses are ignored while the spawn point's
 * CheckState returns true.
 */
using System;
using UnityEngine;
[Serializable]
public class ZoomButton : MonoBehaviour
{
	private GUITexture gui;
	private SpawnPoint spawnPoint;
	private GameObject player;
	private bool fireHeld;
	public GameObject m_camera;
	public Texture zoom;
	public Texture zoomblank;
	private GameObject playerCamera;
	public virtual void Start()
	{
		playerCamera = GameObject.Find("Camera");
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// Widths fall into five bands (up to 400, up to 480, up to 900, up to 1500, and above),
		// each with its own button size and offset.
		if (Screen.width <= 400)
		{
			Rect pixelInset = gui.pixelInset;
			pixelInset.width = 40;
			pixelInset.height = 40;
			pixelInset.y = -28;
			pixelInset.x = 23.3f;
			gui.pixelInset = pixelInset;
		}
		else if (Screen.width > 400 && Screen.width <= 480)
		{
			Rect pixelInset = gui.pixelInset;
			pixelInset.width = 50;
			pixelInset.height = 50;
			pixelInset.y = -17.7f;
			pixelInset.x = 36.9f;
			gui.pixelInset = pixelInset;
		}
		else if (Screen.width > 480 && Screen.width <= 900)
		{
			Rect pixelInset = gui.pixelInset;
			pixelInset.width = 60;
			pixelInset.height = 60;
			pixelInset.y = -28;
			pixelInset.x = 70.9f;
			gui.pixelInset = pixelInset;
		}
		else if (Screen.width > 900 && Screen.width <= 1500)
		{
			Rect pixelInset = gui.pixelInset;
			pixelInset.width = 80;
			pixelInset.height = 80;
			pixelInset.y = -49.7f;
			pixelInset.x = 98.3f;
			gui.pixelInset = pixelInset;
		}
		else
		{
			Rect pixelInset = gui.pixelInset;
			pixelInset.width = 100;
			pixelInset.height = 100;
			pixelInset.y = -7;
			pixelInset.x = 159.4f;
			gui.pixelInset = pixelInset;
		}
		spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		player = spawnPoint.GetPlayerObject();
	}
	public virtual void Update()
	{
		// The blank texture is shown whenever the unlock flag is zero.
		if (Global.player_zoom_unlock == 0)
		{
			gui.texture = zoomblank;
		}
		else
		{
			gui.texture = zoom;
		}
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				{
					// fireHeld is set even when zoom is locked. It is cleared by any examined
					// touch that does not begin on the button.
					if (!fireHeld && !spawnPoint.CheckState())
					{
						if (Global.player_zoom_unlock == 1)
						{
							m_camera.BroadcastMessage("ZoomButtonPressed");
						}
						fireHeld = true;
					}
					break;
				}
				fireHeld = false;
			}
		}
	}
	public virtual void Main()
	{
	}
}
