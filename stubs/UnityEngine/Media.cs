// Stand-in for the Unity engine's sound, animation, particles, renderers, materials, textures, cameras,
// lights and gizmos (UnityEngine): they keep their state only, nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float pitch = 1f, volume = 1f;
		/// <summary>
		/// Stays true after Play until Stop, whatever the clip's length or loop; in Unity it turns
		/// false when a clip that doesn't loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		/// <summary>The clips played so far, last one last.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip c)
		{
			played.Add(c);
		}

		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			played.Add(c);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>
		/// Does nothing and records nothing in played, unlike Unity, which plays the clip at that
		/// position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
		{
		}

		public static void PlayClipAtPoint(AudioClip c, Vector3 position)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight, length = 1f;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip playing now, or null.</summary>
		public string playing;

		/// <summary>
		/// An unknown name gets a new state, so this never gives null, unlike Unity, which gives
		/// null for a name with no clip.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if(!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public bool Play()
		{
			playing = clip != null ? clip.name : "default";
			return true;
		}

		public bool Play(string name)
		{
			playing = name;
			return true;
		}

		public void CrossFade(string name)
		{
			playing = name;
		}

		public void CrossFade(string name, float fadeLength)
		{
			playing = name;
		}

		public void Stop()
		{
			playing = null;
		}

		public void Stop(string name)
		{
			if(playing == name)
				playing = null;
		}

		public IEnumerator GetEnumerator()
		{
			return states.Values.GetEnumerator();
		}
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public Color color;
		public float energy, size;
	}

	public class ParticleEmitter : Component
	{
		public bool emit, enabled = true;
		public float minEmission, maxEmission;
		public Particle[] particles = new Particle[0];

		public int particleCount
		{
			get { return particles.Length; }
		}

		public void Emit()
		{
		}

		public void ClearParticles()
		{
			particles = new Particle[0];
		}
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture
	{
	}

	public class Shader : Object
	{
		public bool isSupported = true;

		/// <summary>
		/// Any name gives a new shader, never null, unlike Unity, which gives null for a shader it
		/// can't find.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		/// <summary>
		/// Values set with SetFloat or SetTexture are not copied, unlike Unity, which copies every
		/// property.
		/// </summary>
		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
		}

		public void SetFloat(string property, float value)
		{
			properties[property] = value;
		}

		public float GetFloat(string property)
		{
			return properties.TryGetValue(property, out object v) ? (float)v : 0f;
		}

		public void SetTexture(string property, Texture value)
		{
			properties[property] = value;
		}

		public Texture GetTexture(string property)
		{
			return properties.TryGetValue(property, out object v) ? v as Texture : null;
		}

		public bool HasProperty(string property)
		{
			return properties.ContainsKey(property);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material, sharedMaterial;
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;

		/// <summary>
		/// Tags are ignored and the first enabled camera is taken; Unity takes an enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach(Object o in FindObjectsOfType(typeof(Camera)))
					if(((Camera)o).enabled)
						return (Camera)o;
				return null;
			}
		}

		/// <summary>
		/// A ray from the camera through a screen point in pixels (bottom left origin), for its field of view.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width * 2f - 1f) * tan * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * tan;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
		}

		/// <summary>Sends OnRenderImage to the behaviours beside every enabled camera, as a frame is drawn.</summary>
		internal static void RenderAll()
		{
			foreach(Object o in FindObjectsOfType(typeof(Camera)))
			{
				var cam = (Camera)o;
				if(!cam.enabled)
					continue;
				foreach(MonoBehaviour mb in cam.GetComponents<MonoBehaviour>())
				{
					// Messages finds methods of one argument at most; this one takes two.
					System.Reflection.MethodInfo render = mb.GetType().GetMethod("OnRenderImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
					if(mb.enabled && render != null)
						render.Invoke(mb, new object[] { new RenderTexture(), new RenderTexture() });
				}
			}
		}
	}

	public static class Graphics
	{
		/// <summary>The material of the last Blit, so a frame's effect can be seen.</summary>
		public static Material lastBlitMaterial;

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			lastBlitMaterial = mat;
		}

		public static void Blit(Texture source, RenderTexture dest)
		{
			lastBlitMaterial = null;
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawIcon(Vector3 center, string name)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects
		{
			get { return true; }
		}

		public static bool supportsRenderTextures
		{
			get { return true; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return "host-device"; }
		}
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain
		{
			get { return (Terrain)FindObjectOfType(typeof(Terrain)); }
		}

		public Vector3 GetPosition()
		{
			return transform.position;
		}

		/// <summary>The height of the ground above the terrain's position: the host's terrains are flat.</summary>
		public float SampleHeight(Vector3 worldPosition)
		{
			return 0f;
		}
	}
}
