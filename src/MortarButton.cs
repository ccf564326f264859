/*
 * Sizes a touch fire button to the screen and fires a mortar round through the artillery object
 * when the button is tapped and rounds remain. Start scales the GUITexture and looks up the
 * SpawnPoint. Update shows a full or blank texture from the shared Global mortar count, then
 * handles new touches, with fireHeld keeping one press from firing more than once.
 */
using UnityEngine;

[System.Serializable]
public class MortarButton : MonoBehaviour
{
	GUITexture gui;
	private SpawnPoint spawnPoint;
	private GameObject player;
	private bool fireHeld;
	public GameObject artillery;
	public Texture mortar;
	public Texture mortarblank;
	private GameObject playerCamera;

	public void Start ()
	{
		playerCamera = GameObject.Find("Camera");
		
		// SCALE
		gui = GetComponent(typeof(GUITexture)) as GUITexture;
		// Button size and placement are picked from fixed screen-width bands.
		Rect inset = gui.pixelInset;
		// For example, a 720-pixel-wide screen falls in the 481 to 900 band and gets a 60 by 60
		// button placed 29 by 45.3 pixels in.
		if (Screen.width <= 400) {
			inset.width = 40;
			inset.height = 40;
			inset.y = 25.3f;
			inset.x = 5.9f;
		} else if (Screen.width > 400 && Screen.width <= 480) {
			inset.width = 50;
			inset.height = 50;
			inset.y = 42.2f;
			inset.x = 9.42f;
		} else if (Screen.width > 480 && Screen.width <= 900) {
			inset.width = 60;
			inset.height = 60;
			inset.y = 45.3f;
			inset.x = 29;
		} else if (Screen.width > 900 && Screen.width <= 1500) {
			inset.width = 80;
			inset.height = 80;
			inset.y = 52.4f;
			inset.x = 35.9f;
		} else {
			inset.width = 100;
			inset.height = 100;
			inset.y = 111.4f;
			inset.x = 61.8f;
		}
		gui.pixelInset = inset;
		
		
		spawnPoint = GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint)) as SpawnPoint;
		player = spawnPoint.GetPlayerObject ();		
	}

	public void Update ()
	{	
		if (Global.player_mortar_amount <= 0) {
			gui.texture = mortarblank;
		} else {
			gui.texture = mortar;	
		}
		
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch (i);
				if (t.phase == TouchPhase.Began && gui.HitTest (t.position)) {
					// Firing is blocked while spawnPoint.CheckState() returns true, and fireHeld
					// is set even when the count is zero, so that press does nothing more.
					if (fireHeld == false && !spawnPoint.CheckState ()) {
						if (Global.player_mortar_amount > 0) {
							artillery.BroadcastMessage ("PreFire");
							Global.player_mortar_amount -= 1;
							// The lowered count is saved under mortaramount so it carries over to
							// later sessions.
							PlayerPrefs.SetInt("mortaramount", Global.player_mortar_amount);
						}
						fireHeld = true;
					}
					break;
				} else {
					fireHeld = false;
				}
			}
		}
	}
}
