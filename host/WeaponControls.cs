// The player's weapon controls in every battle: the touch buttons for fire, health, mortar and scope
// (GUITextures the scripts size from the screen width and place round one point at the lower right),
// and the artillery's launchers behind the cannon, under "artillery", which the mortar fires.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddWeaponControls(SpawnPoint spawn)
	{
		TouchButton("FireButton", typeof(FireButton)).texture = new Texture2D { name = "fire" };
		var health = TouchButton("HealthButton", typeof(HealthButton)).GetComponent<HealthButton>();
		health.health = new Texture2D { name = "health" };
		health.healthblank = new Texture2D { name = "healthblank" };
		var mortar = TouchButton("MortarButton", typeof(MortarButton)).GetComponent<MortarButton>();
		mortar.mortar = new Texture2D { name = "mortar" };
		mortar.mortarblank = new Texture2D { name = "mortarblank" };
		var zoom = TouchButton("ZoomButton", typeof(ZoomButton)).GetComponent<ZoomButton>();
		zoom.zoom = new Texture2D { name = "zoom" };
		zoom.zoomblank = new Texture2D { name = "zoomblank" };
		zoom.m_camera = GameObject.Find("Camera");

		// Three launchers 30 units behind the cannon, raised 40 degrees: their shells land about 60
		// units before it, where the enemy comes in.
		var shell = Template("artShell", typeof(SphereCollider), typeof(AudioSource), typeof(ArtilleryCannonBall));
		shell.GetComponent<ArtilleryCannonBall>().explosion = explosion;
		shell.GetComponent<ArtilleryCannonBall>().fireSound = Clip("mortarHit");
		shell.GetComponent<ArtilleryCannonBall>().timeOut = 6f;
		mortar.artillery = GameObject.Find("artillery");
		for(int i = -1; i <= 1; i++)
		{
			GameObject gun = Child(mortar.artillery, "launcher" + (i + 2), i * 20f, 0f, -30f);
			gun.transform.rotation = Quaternion.Euler(-40f, 0f, 0f);
			gun.AddComponent<AudioSource>();
			var launcher = gun.AddComponent<ArtilleryCannonLauncher>();
			launcher.projectile = shell.GetComponent<Rigidbody>();
			launcher.fireSound = Clip("mortarFire");
			launcher.initialSpeed = 30f;
			launcher.objectAngle = Child(gun, "barrel", 0f, 1f, 0f).transform;
			launcher.gun = Child(gun, "barrel/muzzle", 0f, 0f, 1.5f).transform;
		}
	}

	static GUITexture TouchButton(string name, Type script)
	{
		var button = new GameObject(name, typeof(GUITexture), script);
		button.transform.position = new Vector3(0.8f, 0.15f, 0f);
		return button.GetComponent<GUITexture>();
	}
}
