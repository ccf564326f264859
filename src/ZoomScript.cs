/*
 * Switches between a zoomed view and a normal view, easing the field of view and the orbit
 * script's distance and offset toward the chosen targets each frame. It uses MouseOrbit, or
 * MouseOrbitNoXRot when MouseOrbit is absent, reading that script's starting values in Start and
 * writing back to it in every unlocked frame. ZoomButtonPressed flips the mode and slows the orbit
 * speed while zoomed.
 */
using System;
using UnityEngine;
[Serializable]
public class ZoomScript : MonoBehaviour
{
	public int zoom = 20;
	public int normal = 60;
	public float smooth = 5f;
	private float currentDist;
	private float currentOff;
	public float zoomDist;
	public float zoomOff = 8f;
	private float returnDist;
	private float returnOff;
	private bool zoomIn;
	public virtual void Start()
	{
		if (GetComponent(typeof(MouseOrbit)))
		{
			// The starting distance and offset become the return targets when zooming out.
			currentDist = (returnDist = ((MouseOrbit)GetComponent(typeof(MouseOrbit))).GetDist());
			currentOff = (returnOff = ((MouseOrbit)GetComponent(typeof(MouseOrbit))).GetOff());
		}
		else
		{
			currentDist = (returnDist = ((MouseOrbitNoXRot)GetComponent(typeof(MouseOrbitNoXRot))).GetDist());
			currentOff = (returnOff = ((MouseOrbitNoXRot)GetComponent(typeof(MouseOrbitNoXRot))).GetOff());
		}
	}
	public virtual void ZoomButtonPressed()
	{
		zoomIn = !zoomIn;
		if (GetComponent(typeof(MouseOrbit)))
		{
			// Orbit speed is set to 20 on both arguments while zoomed in and 40 otherwise.
			if (zoomIn)
			{
				((MouseOrbit)GetComponent(typeof(MouseOrbit))).SetMobileSpeed(20f, 20f);
			}
			else
			{
				((MouseOrbit)GetComponent(typeof(MouseOrbit))).SetMobileSpeed(40f, 40f);
			}
		}
		else if (zoomIn)
		{
			((MouseOrbitNoXRot)GetComponent(typeof(MouseOrbitNoXRot))).SetMobileSpeed(20f, 20f);
		}
		else
		{
			((MouseOrbitNoXRot)GetComponent(typeof(MouseOrbitNoXRot))).SetMobileSpeed(40f, 40f);
		}
	}
	public virtual void Update()
	{
		if (Global.player_zoom_unlock != 1)
		{
			return;
		}
		if (zoomIn)
		{
			// Lerp with t = deltaTime × smooth: at 60 fps t ≈ 0.083, so each frame closes about 8%
			// of the remaining gap.
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, zoom, Time.deltaTime * smooth);
			currentDist = Mathf.Lerp(currentDist, zoomDist, Time.deltaTime * smooth);
			currentOff = Mathf.Lerp(currentOff, zoomOff, Time.deltaTime * smooth);
		}
		else
		{
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, normal, Time.deltaTime * smooth);
			currentDist = Mathf.Lerp(currentDist, returnDist, Time.deltaTime * smooth);
			currentOff = Mathf.Lerp(currentOff, returnOff, Time.deltaTime * smooth);
		}
		if (GetComponent(typeof(MouseOrbit)))
		{
			((MouseOrbit)GetComponent(typeof(MouseOrbit))).SetDistOff(currentDist, currentOff);
		}
		else
		{
			((MouseOrbitNoXRot)GetComponent(typeof(MouseOrbitNoXRot))).SetDistOff(currentDist, currentOff);
		}
	}
	public virtual void Main()
	{
	}
}
