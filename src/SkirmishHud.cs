/*
 * Holds textures and layout counts for a skirmish HUD; OnGUI is empty.
 */
using UnityEngine;

public class SkirmishHud : MonoBehaviour {
	public GUISkin customGuiSkin;
	public Texture line;
	public Texture ammoBox;
	public int boxCount = 5;
	public int pad = 10;

	public void OnGUI()
	{
	}
}
