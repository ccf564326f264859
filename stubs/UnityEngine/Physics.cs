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

		/// <summary>The collider in the world; null for the kinds the stand-in doesn't model.</summary>
		internal virtual Shape? Shape()
		{
			return null;
		}

		/// <summary>The world bounds of a box of these half sizes turned with the object.</summary>
		internal Shape Box(Vector3 e)
		{
			Quaternion r = transform.rotation;
			Vector3 x = r * new Vector3(e.x, 0f, 0f), y = r * new Vector3(0f, e.y, 0f), z = r * new Vector3(0f, 0f, e.z);
			var extents = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y),
				Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
			return new Shape { center = transform.TransformPoint(center), extents = extents };
		}

		/// <summary>The point of the collider's axis-aligned bounds nearest to the point.</summary>
		public Vector3 ClosestPointOnBounds(Vector3 point)
		{
			Shape? s = Shape();
			return s == null ? transform.position : Physics.Clamp(point, s.Value);
		}
	}

	/// <summary>A collider's place in the world: an axis-aligned box or a sphere (extents its bounds).</summary>
	internal struct Shape
	{
		public Vector3 center, extents;
		public float radius;
		public bool sphere;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Shape? Shape()
		{
			return Box(Vector3.Scale(size, transform.lossyScale) * 0.5f);
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Shape? Shape()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Shape { center = transform.TransformPoint(center), extents = new Vector3(r, r, r), radius = r, sphere = true };
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;

		/// <summary>Taken as the box around it.</summary>
		internal override Shape? Shape()
		{
			return Box(Vector3.Scale(new Vector3(radius, Mathf.Max(height / 2f, radius), radius), transform.lossyScale));
		}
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
		/// <summary>How near two colliders count as touching; a body resting on another stays this close.</summary>
		const float skin = 0.01f;
		static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			IgnoreCollision(a, b, true);
		}

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if(ignore)
				ignoredPairs.Add((a, b));
			else
				ignoredPairs.RemoveWhere(p => p == (a, b) || p == (b, a));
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
				ignoredLayers.RemoveWhere(p => p == (a, b) || p == (b, a));
		}

		static bool Ignored(Collider a, Collider b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return ignoredPairs.Contains((a, b)) || ignoredPairs.Contains((b, a)) || ignoredLayers.Contains((la, lb)) || ignoredLayers.Contains((lb, la));
		}

		/// <summary>The enabled colliders of active objects, of the kinds the stand-in models.</summary>
		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach(Object o in Object.FindObjectsOfType(typeof(Collider)))
				if(((Collider)o).enabled && ((Collider)o).Shape() != null)
					list.Add((Collider)o);
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var probe = new Shape { center = position, extents = new Vector3(radius, radius, radius), radius = radius, sphere = true };
			return Colliders().FindAll(c => Depth(c.Shape().Value, probe, out Vector3 n, out Vector3 p) >= 0f).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray, out hit, float.PositiveInfinity);
		}

		/// <summary>The nearest collider the ray enters within the distance; the Ignore Raycast layer is left out.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			foreach(Collider c in Colliders())
			{
				if(c.gameObject.layer == 2 || !Cast(ray, c.Shape().Value, out float t, out Vector3 normal))
					continue;
				if(t <= maxDistance && (hit.collider == null || t < hit.distance))
					hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = normal };
			}
			return hit.collider != null;
		}

		internal static Vector3 Clamp(Vector3 p, Shape s)
		{
			Vector3 lo = s.center - s.extents, hi = s.center + s.extents;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}

		static float[] F(Vector3 v)
		{
			return new[] { v.x, v.y, v.z };
		}

		static Vector3 Axis(int i, float sign)
		{
			var f = new float[3];
			f[i] = sign < 0f ? -1f : 1f;
			return new Vector3(f[0], f[1], f[2]);
		}

		/// <summary>
		/// How far a goes into b (below 0: the gap between them), with the normal from b towards a and a
		/// point of contact.
		/// </summary>
		static float Depth(Shape a, Shape b, out Vector3 normal, out Vector3 point)
		{
			if(a.sphere && b.sphere)
			{
				Vector3 d = a.center - b.center;
				float m = d.magnitude;
				normal = m > 0f ? d / m : Vector3.up;
				point = b.center + normal * b.radius;
				return a.radius + b.radius - m;
			}
			float[] ac = F(a.center), ae = F(a.extents), bc = F(b.center), be = F(b.extents);
			if(a.sphere || b.sphere)
			{
				// A sphere against a box: from the box's nearest point, or out of its nearest face when inside.
				Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
				point = Clamp(s.center, box);
				Vector3 d = s.center - point;
				float m = d.magnitude, depth = s.radius - m;
				normal = m > 0f ? d / m : Vector3.up;
				if(m == 0f)
				{
					float[] c = F(s.center), bxc = F(box.center), bxe = F(box.extents);
					float least = float.MaxValue;
					for(int i = 0; i < 3; i++)
						for(int sign = -1; sign <= 1; sign += 2)
						{
							float exit = bxe[i] - sign * (c[i] - bxc[i]);
							if(exit < least)
							{
								least = exit;
								normal = Axis(i, sign);
							}
						}
					depth = s.radius + least;
				}
				if(!a.sphere)
					normal = -normal;
				return depth;
			}
			// Two boxes: the axis they overlap least on.
			float overlap = float.MaxValue;
			int axis = 0;
			var mid = new float[3];
			for(int i = 0; i < 3; i++)
			{
				float o = ae[i] + be[i] - Mathf.Abs(ac[i] - bc[i]);
				if(o < overlap)
				{
					overlap = o;
					axis = i;
				}
				mid[i] = (Mathf.Max(ac[i] - ae[i], bc[i] - be[i]) + Mathf.Min(ac[i] + ae[i], bc[i] + be[i])) * 0.5f;
			}
			normal = Axis(axis, ac[axis] - bc[axis]);
			point = new Vector3(mid[0], mid[1], mid[2]);
			return overlap;
		}

		/// <summary>Where the ray enters the shape; false when it misses or starts inside.</summary>
		static bool Cast(Ray ray, Shape s, out float t, out Vector3 normal)
		{
			normal = Vector3.zero;
			if(s.sphere)
			{
				Vector3 m = ray.origin - s.center;
				float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - s.radius * s.radius, disc = b * b - c;
				t = disc < 0f ? -1f : -b - Mathf.Sqrt(disc);
				normal = (ray.GetPoint(t) - s.center).normalized;
				return c > 0f && t >= 0f;
			}
			float[] o = F(ray.origin), d = F(ray.direction), sc = F(s.center), se = F(s.extents);
			float near = 0f, far = float.PositiveInfinity;
			int axis = -1;
			t = 0f;
			for(int i = 0; i < 3; i++)
			{
				if(Mathf.Abs(d[i]) < 1e-8f)
				{
					if(Mathf.Abs(o[i] - sc[i]) > se[i])
						return false;
					continue;
				}
				float t1 = (sc[i] - se[i] - o[i]) / d[i], t2 = (sc[i] + se[i] - o[i]) / d[i];
				if(Mathf.Min(t1, t2) > near)
				{
					near = Mathf.Min(t1, t2);
					axis = i;
				}
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if(axis < 0 || near > far)
				return false;
			t = near;
			normal = Axis(axis, -d[axis]);
			return true;
		}

		/// <summary>
		/// One physics step: bodies move by their velocity, with gravity, in steps no longer than their
		/// smallest collider so a fast ball can't pass through a thin wall; colliders that start to touch are told.
		/// </summary>
		internal static void Simulate(float dt)
		{
			List<Collider> all = Colliders();
			foreach(Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				var body = (Rigidbody)o;
				List<Collider> own = all.FindAll(c => c.attachedRigidbody == body);
				if(body.isKinematic)
				{
					Touch(body, own, all);
					continue;
				}
				if(body.useGravity)
					body.velocity = body.velocity + gravity * dt;
				float size = 1f;
				foreach(Collider c in own)
				{
					Vector3 e = c.Shape().Value.extents;
					size = Mathf.Max(0.01f, Mathf.Min(size, Mathf.Min(e.x, Mathf.Min(e.y, e.z))));
				}
				int steps = Mathf.Min(200, Mathf.Max(1, Mathf.CeilToInt(body.velocity.magnitude * dt / size)));
				for(int i = 0; i < steps && body; i++)
				{
					body.transform.position = body.transform.position + body.velocity * (dt / steps);
					Touch(body, own, all);
				}
			}
			touching.RemoveWhere(p => !p.Item1 || !p.Item2 || !p.Item1.enabled || !p.Item2.enabled
				|| Depth(p.Item1.Shape().Value, p.Item2.Shape().Value, out Vector3 n, out Vector3 q) < -skin);
		}

		/// <summary>
		/// The body's colliders against the others: a solid contact with a fixed or kinematic collider stops
		/// the body going further in (moving bodies pass each other), and a pair that just began to touch gets
		/// OnTriggerEnter or OnCollisionEnter.
		/// </summary>
		static void Touch(Rigidbody body, List<Collider> own, List<Collider> all)
		{
			foreach(Collider a in own)
				foreach(Collider b in all)
				{
					if(!a || !b || b.attachedRigidbody == body || Ignored(a, b))
						continue;
					float depth = Depth(a.Shape().Value, b.Shape().Value, out Vector3 normal, out Vector3 point);
					bool trigger = a.isTrigger || b.isTrigger;
					if(depth < -skin || (!trigger && body.isKinematic))
						continue;
					Rigidbody other = b.attachedRigidbody;
					if(!trigger && (other == null || other.isKinematic))
					{
						if(depth > skin / 2f)
							body.transform.position = body.transform.position + normal * (depth - skin / 2f);
						float into = Vector3.Dot(body.velocity, normal);
						if(into < 0f)
							body.velocity = body.velocity - normal * into;
					}
					if(!touching.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a)))
						continue;
					if(trigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						Send(a, "OnCollisionEnter", Hit(b, a, point, normal));
						Send(b, "OnCollisionEnter", Hit(a, b, point, -normal));
					}
				}
		}

		static Collision Hit(Collider other, Collider self, Vector3 point, Vector3 normal)
		{
			var contact = new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other };
			return new Collision { collider = other, contacts = new[] { contact } };
		}

		/// <summary>Sends to the collider's object and, when it is another, to its body's object.</summary>
		static void Send(Collider self, string message, object value)
		{
			if(!self)
				return;
			self.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if(body != null && body.gameObject != self.gameObject)
				body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset()
		{
			ignoredPairs.Clear();
			ignoredLayers.Clear();
			touching.Clear();
		}
	}
}
