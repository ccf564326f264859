/*
 * Passes each new touch on to the collider it lands on, by casting a ray from this object's camera
 * and sending OnMouseDown to the GameObject that was hit.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OnTouchDown : MonoBehaviour
{
	String ishit;

	public OnTouchDown() {
        ishit = "none";
    }

	public void Update ()
	{
		RaycastHit hit = new RaycastHit ();
		for (int i=0;i<Input.touchCount;i++) {
			if (Input.GetTouch (i).phase == TouchPhase.Began) {
				Ray ray = GetComponent<Camera>().ScreenPointToRay (Input.GetTouch (i).position);
				if( Physics.Raycast( ray, out hit )) {
						hit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}
		}
	}
 
 		
}
