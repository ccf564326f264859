/*
 * Draws the in-game HUD and the overlay screens with Unity's immediate-mode GUI, and runs pausing,
 * restarting and moving between levels. Start finds the SpawnPoint object and the player's
 * components. Other scripts set the message, high-score, win and lose flags through the public
 * Show, Hide and Set methods, and every OnGUI call reads those flags. Health and ammo come from
 * static Global fields. The PlayerPrefs "level" string, written by the preview screens, picks the
 * scene for Restart, Replay and Continue.
 */
using UnityEngine;

public class GuiScript : MonoBehaviour {

	public GUISkin guiSkin;
	public Texture Crest, Swirl, SmallSwirl, Line, RedLine, Soldier, ammoBox, highScoreText;
	public int boxCount = 10;
	public int pad = 10;
	public float healthBarWidth = 500.0f;
	/// <summary>
	/// Text drawn in the banner. SetMessage only replaces the text and ShowMessage/HideMessage only
	/// toggle visibility, so the two kinds of call can come in either order.
	/// </summary>
	string wave = "";
	/// <summary>
	/// Health captured once in Start. It is the full-bar reference, so the bar is full at whatever
	/// health the scene started with.
	/// </summary>
	int hitPointTotal;
	bool showMessage;
	bool showWinScreen;
	bool showLooseScreen;
	/// <summary>
	/// With countDown, this drives the red flash behind the health bar: SetHit arms it and OnGUI
	/// counts it down.
	/// </summary>
	bool hit = false;
	float countDown;
	SpawnPoint spawnPoint;
	bool showHighScore = false;
	PlayerDamageReceiver playerDmgRec;
	PlayerGun playerGun;
	bool isPaused;
	int gameMode;
	bool invToggle;
	bool muted;
	int score;

	public AudioListener audioList;


	public void SetMessage(string Msg) {
		wave=Msg;
	}

	public void ShowMessage() {
		showMessage = true;
	}

	public void HideMessage() {
		showMessage = false;
	}

	public void ShowHighScore() {
		showHighScore = true;
	}

	public void HideHighScore() {
		showHighScore = false;
	}

	public void ShowWinScreen() {
		showWinScreen = true;
	}

	public void ShowLooseScreen() {
		showLooseScreen = true;
	}

	public void Awake()
	{
	}
	

	public void Start()
	{
		// Needs a scene object named exactly SpawnPoint that has a SpawnPoint component. If there
		// is none, Find returns null and the next lines throw.
		spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		gameMode = spawnPoint.GetMode();
		GameObject player = spawnPoint.GetPlayerObject();
		playerDmgRec = player.GetComponent(typeof(PlayerDamageReceiver)) as PlayerDamageReceiver;
		playerGun = player.GetComponent(typeof(PlayerGun)) as PlayerGun;
		// Only this snapshot is taken. Later health changes do not alter the total.
		hitPointTotal = (int)Global.player_total_health_current;
		// Time.timeScale is global and survives scene loads, so it is set back to 1 here along
		// with the pause flag and the cursor lock.
		Time.timeScale = 1.0f;
		isPaused = false;
		spawnPoint.UnPause();
		Cursor.visible=false;
		Screen.lockCursor = true;
	}

	public void OnGUI()
	{
		GUI.skin = guiSkin;
		GUIStyle HudStyle = GUI.skin.FindStyle("Hud");
		GUIStyle littleXStyle = GUI.skin.FindStyle("littleX");

		// Escape toggles the pause while the game is not over.
		if(Input.GetKeyDown(KeyCode.Escape) && !spawnPoint.GetState()) {
			if(isPaused) {
				Time.timeScale = 1.0f;
				isPaused = false;
				spawnPoint.PressedButton("ContinueWave");
				Cursor.visible=false;
				Screen.lockCursor = true;
			} else {
				// The pause uses a tiny positive time scale rather than zero. Every resume path
				// sets it back to exactly 1.
				Time.timeScale = 0.00001f;
				isPaused = true;
				spawnPoint.Pause();
				Cursor.visible=true;
				Screen.lockCursor = false;
			}
		}
		
		if(isPaused) {
			GUI.Label(new Rect((Screen.width/2)-60, Screen.height/2, 100, 60), "Paused", HudStyle);
			// Resume repeats the Escape-resume steps, so any change to one path must be made to
			// the other.
			if (GUI.Button(new Rect((Screen.width/2)-205, Screen.height/2+50, 200, 48), "Resume")) {
				Time.timeScale = 1.0f;
				isPaused = false;
				spawnPoint.PressedButton("ContinueWave");
				Cursor.visible=false;
				Screen.lockCursor = true;
			}
			if (GUI.Button(new Rect((Screen.width/2)+5, Screen.height/2+50, 200, 48), "QUIT")) {
				Time.timeScale = 1.0f;
				spawnPoint.PressedButton("ContinueWave");
				Application.LoadLevel(0);
			}
			// Maps the saved level name to a scene index. If the name is none of the five listed,
			// nothing is loaded but the game still unpauses.
			if (GUI.Button(new Rect((Screen.width/2)-100, Screen.height/2+125, 200, 50), "Restart")) {
				string level = PlayerPrefs.GetString("level");
				if(level == "mine") {
					Application.LoadLevel(7);
				} else if(level == "valley") {
					Application.LoadLevel(8);
				} else if(level == "china") {
					Application.LoadLevel(9);
				} else if(level == "harbour") {
					Application.LoadLevel(10);
				} else if(level == "shark") {
					Application.LoadLevel(11);
				}
				Time.timeScale = 1.0f;
				isPaused = false;
				spawnPoint.PressedButton("ContinueWave");
				Cursor.visible=false;
				Screen.lockCursor = true;
			}

			// AudioListener.volume is global, so the mute also applies after a scene change. muted
			// only chooses which button label is drawn.
			if (!muted) {
				if (GUI.Button(new Rect((Screen.width/2)-225, Screen.height/2-140, 450, 50), "Mute Sound")) {
					AudioListener.volume = 0.0f;
					muted = true;
				}
			} else if(muted) {
				if (GUI.Button(new Rect((Screen.width/2)-225, Screen.height/2-140, 450, 50), "Unmute Sound")) {
					AudioListener.volume = 1.0f;
					muted = false;
				}
			}

			// Each click looks up the object named Camera and its MouseOrbit component, then
			// passes the new invert state to SetInverse.
			if(invToggle) {
				if (GUI.Button(new Rect((Screen.width/2)-225, Screen.height/2-80, 450, 50), "Mouse Invert: On")) {
					invToggle = false;
					((MouseOrbit)GameObject.Find("Camera").GetComponent(typeof(MouseOrbit))).SetInverse(invToggle);
				}
			} else if (GUI.Button(new Rect((Screen.width/2)-225, Screen.height/2-80, 450, 50), "Mouse Invert: Off")) {
				((MouseOrbit)GameObject.Find("Camera").GetComponent(typeof(MouseOrbit))).SetInverse(true);
				invToggle = true;
			}
		}

		// The win and lose screens can appear together with the HUD below. The score is read again
		// from SpawnPoint on every GUI event.
		if (showWinScreen) {
			GUIStyle textStyle = GUI.skin.FindStyle("MenuSkin");
			GUI.Label(new Rect(Screen.width/2-210, 160, 200, 60), "Score");
			score = spawnPoint.GetScore();
			GUI.Label(new Rect(Screen.width/2-170, 160, 500, 60), score.ToString());

			// Advances the saved level name as the next scene loads, so a later Restart or Replay
			// uses the new name. From harbour the game moves on only when chinadone is 1;
			// otherwise it goes back to china. Finishing shark sets skirmunlock, which the level
			// menu reads to show its skirmish toggle.
			if (GUI.Button(new Rect(Screen.width/2-140, Screen.height/2+150, 280, 48), "Continue")) {
				string level = PlayerPrefs.GetString("level");
				if(level == "mine") {
					PlayerPrefs.SetString("level", "valley");
					Application.LoadLevel(3);
				} else if(level == "valley") {
					PlayerPrefs.SetString("level", "china");
					Application.LoadLevel(4);
				} else if(level == "china") {
					Application.LoadLevel(5);
					PlayerPrefs.SetString("level", "harbour");
				} else if(level == "harbour") {
					if(PlayerPrefs.GetInt("chinadone") == 1) {
						Application.LoadLevel(6);
						PlayerPrefs.SetString("level", "shark");
					} else {
						Application.LoadLevel(4);
						PlayerPrefs.SetString("level", "china");
					}
				} else if(level == "shark") {
					Application.LoadLevel(12);
					PlayerPrefs.SetInt("skirmunlock", 1);
				}
			}
		}

		if (showLooseScreen) {
			GUI.Label(new Rect(Screen.width/2-210, 160, 200, 60), "Score");
			score = spawnPoint.GetScore();
			GUI.Label(new Rect(Screen.width/2-170, 160, 500, 60), score.ToString());

			// Uses the same name-to-scene mapping as the pause menu's Restart.
			if (GUI.Button(new Rect(Screen.width/2-330, Screen.height/2+150, 280, 48), "Replay")) {
				string level = PlayerPrefs.GetString("level");
				if(level == "mine") {
					Application.LoadLevel(7);
				} else if(level == "valley") {
					Application.LoadLevel(8);
				} else if(level == "china") {
					Application.LoadLevel(9);
				} else if(level == "harbour") {
					Application.LoadLevel(10);
				} else if(level == "shark") {
					Application.LoadLevel(11);
				}
			}
			if (GUI.Button(new Rect(Screen.width/2+50, Screen.height/2+150, 280, 48), "Quit")) {
				Application.LoadLevel(0);
			}
		}

		if (showMessage) {
			// The banner is drawn inside a group clipped to the top 400 pixels of the screen.
			GUI.BeginGroup (new Rect (0, 0, Screen.width, 400));

				GUI.DrawTexture(new Rect((Screen.width/2)-100, 105, 200, 1), Line);
				GUI.DrawTexture(new Rect((Screen.width/2)-100, 108, 200, 1), Line);

				GUI.Label (new Rect(0, 120, Screen.width, 120), wave);

				GUI.DrawTexture(new Rect((Screen.width/2)-(Crest.width/2), 220, Crest.width, Crest.height), Crest);

				GUI.DrawTexture(new Rect((Screen.width/2)-25, 50, 50, 40), Soldier);

				GUI.DrawTexture(new Rect((Screen.width/2)-85, 53, 60, 30), Swirl);
				// A negative width draws the texture mirrored, which keeps each swirl pair
				// symmetric. -85+170 puts the right swirl's anchor at centre+85.
				GUI.DrawTexture(new Rect((Screen.width/2)-85+170, 53, -60, 30), Swirl);

				GUI.DrawTexture(new Rect((Screen.width/2)-170, 220, 64, 32), SmallSwirl);
				GUI.DrawTexture(new Rect((Screen.width/2)+170, 220, -64, 32), SmallSwirl);

				GUI.DrawTexture(new Rect((Screen.width/2)-100, 210, 200, 1), Line);
				GUI.DrawTexture(new Rect((Screen.width/2)-100, 213, 200, 1), Line);
			GUI.EndGroup();
		}

		if (showHighScore) {
			GUI.DrawTexture(new Rect((Screen.width/2) - 300,(Screen.height/2) - 35, 600, 71), highScoreText);
		}
		// The score, health and ammo HUD is drawn only while CheckPlayer returns true.
		if(spawnPoint.CheckPlayer()) {
			GUI.Label(new Rect(Screen.width/2 - 460, Screen.height - 130, 460, 60), "Score", HudStyle);
				score = spawnPoint.GetScore();
			GUI.Label(new Rect(Screen.width/2 - 5, Screen.height - 130, 500 , 60), score.ToString(), HudStyle);

			GUI.Label(new Rect(Screen.width/2 - 460, Screen.height - 50, 460, 80), "Health", HudStyle);
				float remainingHealth = Global.player_total_health_current;
				// The bar width is healthBarWidth scaled by remaining over starting health, and
				// the /100*100 cancels out. Example: width 500, total 100 and 40 health left give
				// 500/100*40 = 200 pixels.
				float hpWidth = (((healthBarWidth/100)*100)/hitPointTotal)*remainingHealth;

			if (hit) {
				// The red strip starts 5 pixels further left and is 10 pixels wider than the
				// health line, so it frames the line while the flash lasts.
				GUI.DrawTexture(new Rect(Screen.width/2 - 5, Screen.height - 45, hpWidth+10, 20), RedLine);
				countDown -= Time.deltaTime;
				if(!(countDown >= 0))
					hit = false;
			}

			GUI.DrawTexture(new Rect(Screen.width/2, Screen.height - 40, hpWidth, 10), Line);

			int ammo = Global.player_ammo_amount;
			// Integer division that rounds up to whole boxes of ten: 25 gives 3, 30 gives 3 and 0
			// gives 0.
			boxCount = (ammo+9)/10;

			GUI.Label(new Rect(Screen.width/2 - 460, Screen.height - 90, 460, 80), "Ammo", HudStyle);
				GUI.DrawTexture(new Rect((Screen.width/2)+pad, Screen.height - 110, ammoBox.width, ammoBox.height), ammoBox);

				GUI.Label(new Rect((Screen.width/2)+pad+ammoBox.width, Screen.height - 110, 60, 80), "x", littleXStyle);
				
				// Mode 0 shows the ammo count and mode 1 shows "infinite". Any other mode draws
				// only the box and the x.
				if(gameMode == 0) {
					GUI.Label(new Rect((Screen.width/2)+pad+ammoBox.width+45, Screen.height - 86, 500 , 60), ammo.ToString(), HudStyle);
				} else if(gameMode == 1) {
					GUI.Label(new Rect((Screen.width/2)+pad+ammoBox.width+40, Screen.height - 86, 500 , 60), "infinite", HudStyle);
				}
		}
	}

	/// <summary>
	/// Arms the flash only when none is running, so further hits within the 0.4 seconds do not
	/// extend it.
	/// </summary>
	public void SetHit() {
		if (!hit) {
			hit = true;
			countDown = 0.4f;
		}
	}

	// Update is called once per frame
	public void Update () {
		
	}
}
