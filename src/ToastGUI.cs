/*
 * ShowToast sets a message, and OnGUI draws it over a full-width banner texture at the top of the
 * screen until Update has counted the timeout down to zero.
 */
using System;
using UnityEngine;
[Serializable]
public class ToastGUI : MonoBehaviour
{
	public GUISkin guiSkin;
	private bool showToast;
	public Texture2D toastTex;
	private string toastMsg = string.Empty;
	private int toastTimeout = 160;
	public virtual void ShowToast(string msg)
	{
		showToast = true;
		toastMsg = msg;
		toastTimeout = 160;
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (showToast)
		{
			// Truncation makes each frame shorter than a second cost exactly one: (int)(160 -
			// 0.016) = 159, so a toast lasts about 160 frames.
			toastTimeout = (int)(toastTimeout - Time.deltaTime);
			if (toastTimeout <= 0)
			{
				showToast = false;
			}
		}
	}
	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		if (showToast)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, 100f), toastTex);
			GUI.Label(new Rect(0f, 20f, Screen.width, 80f), toastMsg);
		}
	}
	public virtual void Main()
	{
	}
}
