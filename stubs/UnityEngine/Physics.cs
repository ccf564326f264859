// Stand-in for the Unity engine's physics (UnityEngine): rigidbodies, box and sphere colliders,
// contacts and queries, kept plain for this project's host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic, freezeRotation;
		public float mass = 1f, drag, angularDrag = 0.05f;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch(mode)
			{
				case ForceMode.Impulse: velocity = velocity + force * (1f / mass); break;
				case ForceMode.VelocityChange: velocity = velocity + force; break;
				case ForceMode.Acceleration: velocity = velocity + force * Time.deltaTime; break;
				default: velocity = velocity + force * (Time.deltaTime / mass); break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if(body != null)
						return body;
				}
				return null;
			}
		}

		public virtual Vector3 ClosestPointOnBounds(Vector3 point)
		{
			return transform.TransformPoint(center);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
	}

	public class MeshCollider : Collider
	{
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; internal set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		public Transform transform
		{
			get { return collider.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return collider.attachedRigidbody; }
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return collider == null ? null : collider.attachedRigidbody; }
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(Engine.layerNames, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < Engine.layerNames.Length ? Engine.layerNames[layer] ?? "" : "";
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			IgnoreCollision(a, b, true);
		}

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if(ignore)
				ignoredPairs.Add((a, b));
			else
				ignoredPairs.Remove((a, b));
		}

		public static void IgnoreLayerCollision(int a, int b)
		{
			IgnoreLayerCollision(a, b, true);
		}

		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			if(ignore)
				ignoredLayers.Add((a, b));
			else
				ignoredLayers.Remove((a, b));
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return new Collider[0];
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray, out hit, float.PositiveInfinity);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			return false;
		}

		/// <summary>One physics step: bodies move by their velocity, with gravity.</summary>
		internal static void Simulate(float dt)
		{
			foreach(Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				var body = (Rigidbody)o;
				if(body.isKinematic)
					continue;
				if(body.useGravity)
					body.velocity = body.velocity + gravity * dt;
				body.transform.position = body.transform.position + body.velocity * dt;
			}
		}

		internal static void Reset()
		{
			ignoredPairs.Clear();
			ignoredLayers.Clear();
		}
	}
}
