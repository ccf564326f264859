using System;
using UnityEngine;
using UnityScript.Lang;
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
		// Rect is a struct, so each field is changed on a copy and written back to pixelInset.
		// Size and offset grow with screen width.
		if (Screen.width <= 400)
		{
			int num = 40;
			Rect pixelInset = gui.pixelInset;
			float width = (pixelInset.width = num);
			pixelInset = (gui.pixelInset = pixelInset);
			int num2 = 40;
			pixelInset = gui.pixelInset;
			float height = (pixelInset.height = num2);
			pixelInset = (gui.pixelInset = pixelInset);
			int num3 = -28;
			pixelInset = gui.pixelInset;
			float y = (pixelInset.y = num3);
			pixelInset = (gui.pixelInset = pixelInset);
			float num4 = 23.3f;
			pixelInset = gui.pixelInset;
			float x = (pixelInset.x = num4);
			pixelInset = (gui.pixelInset = pixelInset);
		}
		else if (Screen.width > 400 && Screen.width <= 480)
		{
			int num5 = 50;
			Rect pixelInset2 = gui.pixelInset;
			float width2 = (pixelInset2.width = num5);
			pixelInset2 = (gui.pixelInset = pixelInset2);
			int num6 = 50;
			pixelInset2 = gui.pixelInset;
			float height2 = (pixelInset2.height = num6);
			pixelInset2 = (gui.pixelInset = pixelInset2);
			float num7 = -17.7f;
			pixelInset2 = gui.pixelInset;
			float y2 = (pixelInset2.y = num7);
			pixelInset2 = (gui.pixelInset = pixelInset2);
			float num8 = 36.9f;
			pixelInset2 = gui.pixelInset;
			float x2 = (pixelInset2.x = num8);
			pixelInset2 = (gui.pixelInset = pixelInset2);
		}
		else if (Screen.width > 480 && Screen.width <= 900)
		{
			int num9 = 60;
			Rect pixelInset3 = gui.pixelInset;
			float width3 = (pixelInset3.width = num9);
			pixelInset3 = (gui.pixelInset = pixelInset3);
			int num10 = 60;
			pixelInset3 = gui.pixelInset;
			float height3 = (pixelInset3.height = num10);
			pixelInset3 = (gui.pixelInset = pixelInset3);
			int num11 = -28;
			pixelInset3 = gui.pixelInset;
			float y3 = (pixelInset3.y = num11);
			pixelInset3 = (gui.pixelInset = pixelInset3);
			float num12 = 70.9f;
			pixelInset3 = gui.pixelInset;
			float x3 = (pixelInset3.x = num12);
			pixelInset3 = (gui.pixelInset = pixelInset3);
		}
		else if (Screen.width > 900 && Screen.width <= 1500)
		{
			int num13 = 80;
			Rect pixelInset4 = gui.pixelInset;
			float width4 = (pixelInset4.width = num13);
			pixelInset4 = (gui.pixelInset = pixelInset4);
			int num14 = 80;
			pixelInset4 = gui.pixelInset;
			float height4 = (pixelInset4.height = num14);
			pixelInset4 = (gui.pixelInset = pixelInset4);
			float num15 = -49.7f;
			pixelInset4 = gui.pixelInset;
			float y4 = (pixelInset4.y = num15);
			pixelInset4 = (gui.pixelInset = pixelInset4);
			float num16 = 98.3f;
			pixelInset4 = gui.pixelInset;
			float x4 = (pixelInset4.x = num16);
			pixelInset4 = (gui.pixelInset = pixelInset4);
		}
		else
		{
			int num17 = 100;
			Rect pixelInset5 = gui.pixelInset;
			float width5 = (pixelInset5.width = num17);
			pixelInset5 = (gui.pixelInset = pixelInset5);
			int num18 = 100;
			pixelInset5 = gui.pixelInset;
			float height5 = (pixelInset5.height = num18);
			pixelInset5 = (gui.pixelInset = pixelInset5);
			int num19 = -7;
			pixelInset5 = gui.pixelInset;
			float y5 = (pixelInset5.y = num19);
			pixelInset5 = (gui.pixelInset = pixelInset5);
			float num20 = 159.4f;
			pixelInset5 = gui.pixelInset;
			float x5 = (pixelInset5.x = num20);
			pixelInset5 = (gui.pixelInset = pixelInset5);
		}
		// Needs an object named SpawnPoint with a SpawnPoint component; player is taken from it
		// once.
		spawnPoint = (SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		player = spawnPoint.GetPlayerObject();
	}
	public virtual void Update()
	{
		// The blank texture shows while zoom is locked; the button still takes presses.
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
				// Only a touch that begins on the button counts; the loop stops at the first one.
				if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				{
					// A press is handled only when CheckState returns false. fireHeld is set even
					// when zoom is locked, but then nothing is sent.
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
				// Any touch examined before a hit, or every touch if none hits, clears fireHeld.
				fireHeld = false;
			}
		}
	}
	public virtual void Main()
	{
	}
}
