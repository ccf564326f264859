/*
 * Keeps a screen number that outlives scene loads via DontDestroyOnLoad.
 */
using UnityEngine;

public class MenuStore : MonoBehaviour {
private int screen;

	public void Start () {
		DontDestroyOnLoad(gameObject);
	}

public void SetScreen(int scr)
{
	screen = scr;
}

public int GetScreen()
{
	return screen;
}
}
