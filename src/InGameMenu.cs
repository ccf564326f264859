/*
 * Only caches its required GUITexture at start; Update is empty.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class InGameMenu : MonoBehaviour {
	private GUITexture gui;
	
	
		
		public void Start ()
		{
			gui = this.GetComponent<GUITexture>();
		}
	

		public void Update ()
		{
		}
}
