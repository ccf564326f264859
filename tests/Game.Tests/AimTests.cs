/*
 * Opens the "mine_1" battle under each saved control type and drives it with the host's scripted
 * Run commands. Battle writes the control prefs before the scene opens and then lets four seconds
 * pass, so each test starts from a settled battle. The small helpers read angles from named scene
 * objects and fold them into -180..180 so that ranges can hold negative values. Each test holds,
 * drags and releases at screen points, then checks the camera, cannon yaw, barrel pitch, the push
 * animation and the wheel sound.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Aiming in the host's battle scenes: the circle stick, the d-pad, the thumb stick, and a touch's ray.</summary>
public class AimTests : HostTest
{
	// A battle with the control type the player saved before; "circle" is what a new player gets.
	static void Battle(string controls)
	{
		// Both prefs are written before Scenes.Open, so the battle starts with them and not with
		// whatever an earlier test left.
		PlayerPrefs.SetInt("defaultcontrol", 2);
		PlayerPrefs.SetString("controltype", controls);
		Scenes.Open("mine_1");
		Run("seconds 4");
	}

	// An euler angle from -180 to 180.
	static float Angle(float degrees)
	{
		// Euler angles come in 0..360. For example, 350 becomes -10, and 180 itself stays 180.
		return degrees > 180f ? degrees - 360f : degrees;
	}

	static Transform Camera()
	{
		return GameObject.Find("Camera").transform;
	}

	static float CannonYaw()
	{
		return Angle(GameObject.Find("mainPlayer").transform.eulerAngles.y);
	}

	static float BarrelPitch()
	{
		// This is the local x angle, so it is the barrel's tilt relative to the cannon, not to the
		// world.
		return Angle(GameObject.Find("mobile_confed_barrel_pl").transform.localEulerAngles.x);
	}

	static AnimationState Push()
	{
		return Find<Animation>("mainPlayer")["cannonpush"];
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void HoldingAndDraggingTheCircleOrbitsTheCameraAndTheCannonTurnsAndTiltsAfterIt()
	{
		Battle("circle");
		PlayerAnim wheels = Find<PlayerAnim>("mainPlayer");

		// The first hold starts the touch and the second moves it by +100 in x and -100 in y, kept
		// up for one second.
		Run("hold 200 300", "hold 300 200", "seconds 1");

		Assert.InRange(Angle(Camera().eulerAngles.y), 20f, 30f);
		Assert.InRange(Angle(Camera().eulerAngles.x), 20f, 30f);
		// The cannon must have turned past 5 degrees yet stay at least one degree short of the
		// camera, so it trails the camera instead of snapping to it.
		Assert.InRange(CannonYaw(), 5f, Angle(Camera().eulerAngles.y) - 1f);
		Assert.InRange(BarrelPitch(), -19f, 8f);
		Assert.Equal("cannonpush", Find<Animation>("mainPlayer").playing);
		Assert.True(Push().speed < 0f);
		Assert.Contains(wheels.wheels, wheels.audioSrc.played);
	}

	[Fact]
	public void TheCircleTakesOnlyTheLeftHalfAndStopsWhenReleased_AndTheWheelsSoundOnceATurn()
	{
		Battle("circle");
		PlayerAnim wheels = Find<PlayerAnim>("mainPlayer");

		// A drag starting at x 700 is outside the circle's zone, so the camera keeps the identity
		// rotation.
		Run("hold 700 300", "hold 900 300", "seconds 1", "release");
		Assert.Equal(Quaternion.identity, Camera().rotation);

		Run("hold 200 300", "hold 300 300", "frames 10", "release");
		Quaternion aimed = Camera().rotation;
		// Five more seconds after release must leave the aim unchanged and the push stopped at
		// speed zero.
		Run("seconds 5");
		Assert.Equal(aimed, Camera().rotation);
		Assert.Equal(0f, Push().speed);
		Assert.Single(wheels.audioSrc.played);

		Run("hold 200 300", "hold 100 300", "frames 10", "release");
		Assert.Equal(2, wheels.audioSrc.played.Count);
		Assert.True(Push().speed > 0f);
	}

	[Fact]
	public void TheDpadArrowsTurnTheCameraToItsLimitAndTiltIt_AndTheCannonFollows()
	{
		Battle("dpad");
		Assert.True(Shown("d-pad") && !Shown("JoystickCircle") && !Shown("LeftJoystick"));

		// The point 58,192 lies on the "left" arrow, which shows its highlight texture while held.
		Run("hold 58 192", "seconds 1");
		Assert.Same(Find<PadArrow>("left").guiTexHighlight, Find<GUITexture>("left").texture);
		Assert.True(Push().speed > 0f);
		// Three seconds of left in all drives the yaw to its -60 limit. The second hold tilts the
		// camera to -10, and the left arrow goes back to its normal texture on release.
		Run("seconds 2", "release", "hold 123 256", "seconds 1", "release");

		// The third argument is a precision of two decimal places, not a tolerance in degrees.
		Assert.Equal(-60f, Angle(Camera().eulerAngles.y), 2);
		Assert.Equal(-10f, Angle(Camera().eulerAngles.x), 2);
		Assert.InRange(CannonYaw(), -60f, -50f);
		Assert.InRange(BarrelPitch(), -30f, -21f);
		Assert.Same(Find<PadArrow>("left").guiTexNorm, Find<GUITexture>("left").texture);
	}

	[Fact]
	public void UnderTheDpadTheUnlimitedOrbitFollowsTheCannonAtItsStartingAngle()
	{
		Battle("dpad");
		// The orbit is added by hand with initRot 30, and two frames let it place itself.
		var orbit = new GameObject("orbit").AddComponent<MouseOrbitNoXRot>();
		orbit.initRot = 30f;
		Run("frames 2");

		Assert.Equal(30f, orbit.transform.eulerAngles.y, 2);
		// It sits 10 units out on the 30-degree line, so z is -10·cos 30° ≈ -8.66.
		Assert.Equal(-10f * Mathf.Cos(30f * Mathf.Deg2Rad), orbit.transform.position.z, 2);
	}

	[Fact]
	public void TheThumbStickDraggedInItsZoneOrbitsTheCameraAndTheCannonFollows()
	{
		Battle("thumb");
		Assert.True(Shown("LeftJoystick") && !Shown("JoystickCircle") && !Shown("d-pad"));

		// The extra second after release shows the camera keeps the turn it was given.
		Run("hold 200 300", "hold 300 250", "seconds 1", "release", "seconds 1");

		Assert.InRange(Angle(Camera().eulerAngles.y), 30f, 40f);
		Assert.InRange(Angle(Camera().eulerAngles.x), 15f, 20f);
		Assert.InRange(CannonYaw(), 20f, 40f);
		Assert.True(BarrelPitch() > -19f);
	}

	// Nothing in the game receives OnMouseDown: these receivers stand for whatever a touch may meet.
	class MouseDown : MonoBehaviour
	{
		/// <summary>
		/// Counts the OnMouseDown calls this receiver gets.
		/// </summary>
		public int count;

		void OnMouseDown()
		{
			count++;
		}
	}

	[Fact]
	public void ATouchSendsOnMouseDownOnceToTheFirstObjectItsRayMeets()
	{
		Battle("circle");
		// Every ray from the battle camera first enters the cannon's contact trigger (radius 7 round
		// the cannon): rays meet triggers, as in Unity.
		MouseDown contact = GameObject.Find("DamagePlayer").AddComponent<MouseDown>();
		MouseDown cannon = GameObject.Find("mainPlayer").AddComponent<MouseDown>();
		MouseDown ground = GameObject.Find("Terrain").AddComponent<MouseDown>();

		// The touch and the hold at the same point each reach the trigger once. The five held
		// frames add no calls.
		Run("touch 700 200", "hold 700 200", "frames 5", "release");

		Assert.Equal(2, contact.count);
		// A zero sum means neither the cannon nor the terrain behind the trigger got a call.
		Assert.Equal(0, cannon.count + ground.count);
	}
}
