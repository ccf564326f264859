/*
 * Shows an end screen with a full-screen background, a fixed column of text labels around the
 * screen centre, and a button that returns to the first scene. Every GUI pass re-applies the
 * inspector-assigned skin before drawing, so all controls share its look.
 */
using System;
using UnityEngine;

[Serializable]
public class GameEndScreen : MonoBehaviour
{
    public GUISkin customGuiSkin;
    public Texture SkirmishBackground;

    public virtual void OnGUI()
    {
        GUI.skin = this.customGuiSkin;
        GUIStyle textStyle = GUI.skin.FindStyle("MenuSkin");
        // Drawn first because immediate-mode GUI paints in call order, so the button and labels
        // land on top.
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.SkirmishBackground);
        if (GUI.Button(new Rect((Screen.width / 2) - 140, Screen.height - 70, 280f, 48f), "Menu"))
        {
            // Loads the scene at build index 0.
            Application.LoadLevel(0);
        }
        // Zero-size rects anchored at the horizontal centre. The headings sit 200 and 100 pixels
        // above centre, and the following labels run in 40-pixel steps starting 10 below.
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) - 200, 0f, 0f), "Congratulations", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) - 100, 0f, 0f), "Credits", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 10, 0f, 0f), "Ada Fenwick", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 50, 0f, 0f), "Ben Harrowgate", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 90, 0f, 0f), "Cara Lindqvist", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 130, 0f, 0f), "Dev Ostrander", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 170, 0f, 0f), "Eli Marsh", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 210, 0f, 0f), "Fay Quillon", textStyle);
        GUI.Label(new Rect(Screen.width / 2, (Screen.height / 2) + 250, 0f, 0f), "Gus Tenby", textStyle);
    }

    public virtual void Main()
    {
    }
}
