using System;
using UnityEngine;

/// <summary>
/// Closing screen: a full-screen background, a centred column of text, and a button back to the
/// first scene.
/// </summary>
[Serializable]
public class GameEndScreen : MonoBehaviour
{
    public GUISkin customGuiSkin;
    public Texture SkirmishBackground;

    public virtual void OnGUI()
    {
        // The skin must be assigned before FindStyle, because FindStyle searches the current
        // GUI.skin for "MenuSkin".
        GUI.skin = this.customGuiSkin;
        GUIStyle a = GUI.skin.FindStyle("MenuSkin");
        // This is drawn before the button and labels, so it stays behind them.
        GUI.DrawTexture(new Rect((float) 0f, (float) 0f, (float) Screen.width, (float) Screen.height), this.SkirmishBackground);
        if (GUI.Button(new Rect((float) ((Screen.width / 2) - 140), (float) (Screen.height - 70), 280f, 48f), "Menu"))
        {
            // Loads scene index 0 in the build list, so that list must keep the main menu first.
            Application.LoadLevel(0);
        }
        // A zero-size rect places the text at screen centre, and the "MenuSkin" style decides how
        // it lays out from that point. Rows are spaced 40 px apart from +10 down to +250, so the
        // last row needs a screen at least about 520 px tall to fit above the button.
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) - 200), (float) 0f, (float) 0f), "Congratulations", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) - 100), (float) 0f, (float) 0f), "Credits", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 10), (float) 0f, (float) 0f), "Ada Fenwick", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 50), (float) 0f, (float) 0f), "Ben Harrowgate", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 90), (float) 0f, (float) 0f), "Cara Lindqvist", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 130), (float) 0f, (float) 0f), "Dev Ostrander", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 170), (float) 0f, (float) 0f), "Eli Marsh", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 210), (float) 0f, (float) 0f), "Fay Quillon", a);
        GUI.Label(new Rect((float) (Screen.width / 2), (float) ((Screen.height / 2) + 250), (float) 0f, (float) 0f), "Gus Tenby", a);
    }

    public virtual void Main()
    {
    }
}
