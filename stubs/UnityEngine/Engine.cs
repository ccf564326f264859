// Stand-in for the Unity engine's player loop: the host's handle (Engine) that runs frames, plus Time,
// Application and Screen. Written for this project's host; not part of Unity's own names but Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle: runs frames, loads scenes and holds the input and screen of the coming frames.
	/// </summary>
	public static class Engine
	{
		/// <summary>Seconds of game time one frame takes before Time.timeScale.</summary>
		public static float frameLength = 1f / 30f;
		/// <summary>Builds the scene of that name; Application.LoadLevel calls it.</summary>
		public static Action<string> sceneLoader;
		/// <summary>Scene names by build index, for Application.LoadLevel(int).</summary>
		public static string[] levelNames = new string[0];

		/// <summary>Keys held in the coming frames.</summary>
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>Touches of the coming frames; Began turns Stationary and Ended goes after each frame.</summary>
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		/// <summary>A click in GUI coordinates (top left origin) for the next frame's OnGUI.</summary>
		public static Vector2? click;
		public static int screenWidth = 1024, screenHeight = 768;
		/// <summary>What the last frame showed through the IMGUI calls.</summary>
		public static List<string> screen = new List<string>();
		internal static List<string> drawing = new List<string>();
		/// <summary>Set by Application.Quit: no frame runs after the one that quit.</summary>
		public static bool quit;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object target, float time)> doomed = new List<(Object, float)>();
		static string pendingLevel;
		static List<Component> deferred;
		/// <summary>Layer names by number, as the project's layer settings name them; 8 to 31 are the game's own.</summary>
		public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waiting;
			public float resumeAt;
			public Coroutine handle = new Coroutine();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>Every live object of the scene, templates left out, in the order made.</summary>
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach(GameObject go in objects.ToArray())
				if(!go.destroyed && !go.transform.root.gameObject.isTemplate)
					yield return go;
		}

		/// <summary>
		/// Makes a template (a prefab): an object outside the scene that nothing finds or runs until cloned.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { isTemplate = true };
		}

		internal static void Report(Exception e)
		{
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
			Console.WriteLine(e.StackTrace);
		}

		internal static void Awaken(GameObject go)
		{
			foreach(MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
				Awaken(mb);
		}

		internal static void Awaken(Component c)
		{
			var mb = c as MonoBehaviour;
			if(mb == null || mb.destroyed || !c.gameObject.activeInHierarchy)
				return;
			if(deferred != null)
			{
				if(!deferred.Contains(c))
					deferred.Add(c);
				return;
			}
			if(!mb.awoken)
			{
				mb.awoken = true;
				behaviours.Add(mb);
				Call(mb, "Awake");
			}
			if(mb.enabled && !mb.destroyed)
				Call(mb, "OnEnable");
		}

		internal static void Disable(GameObject go)
		{
			if(!go.activeInHierarchy)
				return;
			foreach(MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
				if(mb.enabled && mb.awoken)
					Call(mb, "OnDisable");
			routines.RemoveAll(r => r.owner.transform.IsChildOf(go.transform));
		}

		static object Call(MonoBehaviour mb, string method)
		{
			return Messages.Has(mb, method) ? Messages.Call(mb, method, null) : null;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Runs one frame: Start, physics, Update, invokes, coroutines, LateUpdate, OnGUI, destroys.</summary>
		public static void RunFrame()
		{
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += frameLength;
			Time.frameCount++;
			drawing = new List<string>();
			foreach(MonoBehaviour mb in behaviours.ToArray())
				StartIfDue(mb);
			if(Time.deltaTime > 0f)
			{
				foreach(MonoBehaviour mb in behaviours.ToArray())
					if(Runs(mb) && mb.started)
						Call(mb, "FixedUpdate");
				Physics.Simulate(Time.deltaTime);
			}
			Each("Update");
			RunInvokes();
			RunRoutines(false);
			Each("LateUpdate");
			Each("OnGUI");
			GUI.EndFrame();
			RunRoutines(true);
			Camera.RenderAll();
			screen = drawing;
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			click = null;
			for(int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					touches.RemoveAt(i);
				else
				{
					t.phase = TouchPhase.Stationary;
					t.deltaPosition = Vector2.zero;
					touches[i] = t;
				}
			}
			RunDestroys();
			if(pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static void StartIfDue(MonoBehaviour mb)
		{
			if(mb.started || !Runs(mb))
				return;
			mb.started = true;
			if(Call(mb, "Start") is IEnumerator routine)
				StartCoroutine(mb, routine, "Start");
		}

		static void Each(string method)
		{
			foreach(MonoBehaviour mb in behaviours.ToArray())
			{
				if(!Runs(mb))
					continue;
				if(!mb.started)
				{
					if(method != "Update")
						continue;
					StartIfDue(mb);
				}
				if(!mb.destroyed)
					Call(mb, method);
			}
		}

		public static void RunFrames(int n)
		{
			for(int i = 0; i < n && !quit; i++)
				RunFrame();
		}

		/// <summary>Runs frames until S seconds of frame time have passed.</summary>
		public static void RunSeconds(float seconds)
		{
			RunFrames(Mathf.Max(1, Mathf.CeilToInt(seconds / frameLength - 0.001f)));
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Exists(i => i.target == (object)target && i.method == method);
		}

		static void RunInvokes()
		{
			foreach(Invocation i in invokes.ToArray())
			{
				if(i.target.destroyed)
				{
					invokes.Remove(i);
					continue;
				}
				if(i.time > Time.time + 0.0001f || !i.target.gameObject.activeInHierarchy)
					continue;
				if(i.repeat > 0f)
					i.time += i.repeat;
				else
					invokes.Remove(i);
				Messages.Call(i.target, i.method, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Routine { owner = owner, name = name };
			r.stack.Push(routine);
			Step(r);
			if(!r.handle.done)
				routines.Add(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach(Routine r in routines.FindAll(x => x.owner == (object)owner && (name == null || x.name == name)))
			{
				r.handle.done = true;
				routines.Remove(r);
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach(Routine r in routines.ToArray())
			{
				if(r.owner.destroyed || r.handle.done)
				{
					routines.Remove(r);
					continue;
				}
				if((r.waiting is WaitForEndOfFrame) != endOfFrame || !Ready(r))
					continue;
				Step(r);
				if(r.handle.done)
					routines.Remove(r);
			}
		}

		static bool Ready(Routine r)
		{
			switch(r.waiting)
			{
				case WaitForSeconds _:
					return Time.time + 0.0001f >= r.resumeAt;
				case WWW www:
					return www.isDone;
				case Coroutine c:
					return c.done;
				default:
					return true;
			}
		}

		/// <summary>Runs the routine to its next yield, going into nested IEnumerators.</summary>
		static void Step(Routine r)
		{
			while(r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch(Exception e)
				{
					Report(e);
					r.stack.Clear();
					break;
				}
				if(!more)
				{
					r.stack.Pop();
					continue;
				}
				object y = top.Current;
				if(y is IEnumerator nested)
				{
					r.stack.Push(nested);
					continue;
				}
				r.waiting = y;
				if(y is WaitForSeconds w)
					r.resumeAt = Time.time + w.seconds;
				return;
			}
			r.handle.done = true;
		}

		internal static void QueueDestroy(Object o, float delay)
		{
			if(o)
				doomed.Add((o, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach(var d in doomed.ToArray())
			{
				if(d.time > Time.time + 0.0001f)
					continue;
				doomed.Remove(d);
				DestroyNow(d.target);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if(!o)
				return;
			if(o is GameObject go)
			{
				Disable(go);
				go.transform.parentTransform?.children.Remove(go.transform);
				Mark(go);
			}
			else if(o is Component c)
			{
				if(c is MonoBehaviour mb && mb.enabled && c.gameObject.activeInHierarchy && mb.awoken)
					Call(mb, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
				o.destroyed = true;
		}

		static void Mark(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach(Component c in go.components)
			{
				c.destroyed = true;
				if(c is MonoBehaviour mb)
					behaviours.Remove(mb);
			}
			foreach(Transform child in go.transform.children.ToArray())
				Mark(child.gameObject);
		}

		internal static void RequestLevel(string name)
		{
			pendingLevel = name;
		}

		/// <summary>
		/// Loads a scene now: every root object not kept by DontDestroyOnLoad goes, then the host builds it.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach(GameObject go in SceneObjects())
				if(go.transform.parentTransform == null && !go.keptOnLoad && !go.destroyed)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(levelNames, name);
			Build(() => sceneLoader?.Invoke(name));
		}

		/// <summary>
		/// Runs a scene builder with Awake held back until every object of the scene is made, as a scene loads.
		/// </summary>
		public static void Build(Action builder)
		{
			deferred = new List<Component>();
			try
			{
				builder();
			}
			finally
			{
				List<Component> waiting = deferred;
				deferred = null;
				foreach(Component c in waiting)
					Awaken(c);
			}
		}

		/// <summary>Throws everything away: objects, time, input, saved prefs. For a fresh start in tests.</summary>
		public static void Reset()
		{
			foreach(GameObject go in objects.ToArray())
				Mark(go);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			pendingLevel = null;
			quit = false;
			keys.Clear();
			lastKeys.Clear();
			touches.Clear();
			axes.Clear();
			click = null;
			mouseHeld = false;
			screen = new List<string>();
			Time.time = Time.unscaledTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Random.seed = 0;
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup
		{
			get { return unscaledTime; }
		}
		public static float timeSinceLevelLoad
		{
			get { return time; }
		}
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}
		public static bool isEditor
		{
			get { return false; }
		}
		public static string persistentDataPath
		{
			get { return System.IO.Path.GetTempPath(); }
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		public static void LoadLevel(int index)
		{
			Engine.RequestLevel(index >= 0 && index < Engine.levelNames.Length ? Engine.levelNames[index] : index.ToString());
		}

		// Writes the prefs and ends the host after this frame.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return Engine.screenWidth; }
		}
		public static int height
		{
			get { return Engine.screenHeight; }
		}
		public static bool lockCursor { get; set; }
		public static int sleepTimeout { get; set; }
		public static float dpi
		{
			get { return 160f; }
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
