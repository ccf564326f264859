// Stand-in for the Unity engine's immediate-mode GUI and input (UnityEngine: GUI, GUISkin, GUIStyle,
// GUIElement, GUITexture, Input): what is shown goes to the host's screen list, input comes from the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public int fontSize;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
		}

		public static implicit operator GUIStyle(string name)
		{
			return GUI.skin.FindStyle(name) ?? new GUIStyle { name = name };
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle(string styleName)
		{
			// Only customStyles are searched, so names like label or button are not found here,
			// while Unity's FindStyle also finds the skin's built-in styles.
			foreach(GUIStyle s in customStyles)
				if(s != null && s.name == styleName)
					return s;
			return null;
		}
	}

	public static class GUI
	{
		static GUISkin defaultSkin;
		static GUISkin current;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true;

		public static GUISkin skin
		{
			get { return current ?? (defaultSkin ?? (defaultSkin = new GUISkin { name = "default" })); }
			set { current = value; }
		}

		static Vector2 Offset()
		{
			return groups.Count > 0 ? groups.Peek() : Vector2.zero;
		}

		static void Show(string kind, Rect r, string text)
		{
			Vector2 o = Offset();
			Engine.drawing.Add(kind + " [" + (r.x + o.x) + "," + (r.y + o.y) + " " + r.width + "x" + r.height + "] " + text);
		}

		/// <summary>True when the host's click of this frame falls inside the rect (group offsets applied).</summary>
		public static bool Button(Rect r, string text)
		{
			// GUI.enabled is never checked, so a button still reports a click while GUI is
			// disabled, where Unity's Button returns false.
			Show("Button", r, text);
			if(Engine.click == null)
				return false;
			Vector2 o = Offset();
			Vector2 c = Engine.click.Value;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height).Contains(c);
		}

		/// <summary>
		/// The style argument is ignored here, while in Unity it decides how the control is drawn.
		/// </summary>
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			return Button(r, text);
		}

		public static bool Button(Rect r, Texture image)
		{
			return Button(r, image != null ? "<" + image.name + ">" : "");
		}

		public static bool Button(Rect r, Texture image, GUIStyle style)
		{
			return Button(r, image);
		}

		public static void Label(Rect r, string text)
		{
			Show("Label", r, text);
		}

		public static void Label(Rect r, string text, GUIStyle style)
		{
			Show("Label", r, text);
		}

		public static void Label(Rect r, Texture image)
		{
			Show("Label", r, image != null ? "<" + image.name + ">" : "");
		}

		public static void Box(Rect r, string text)
		{
			Show("Box", r, text);
		}

		public static void Box(Rect r, string text, GUIStyle style)
		{
			Show("Box", r, text);
		}

		public static void DrawTexture(Rect r, Texture image)
		{
			Show("Texture", r, image != null ? image.name : "");
		}

		/// <summary>Shows the slider; a click inside it sets the value by where it falls.</summary>
		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			Show("Slider", r, value.ToString());
			if(Engine.click != null)
			{
				Vector2 o = Offset();
				var area = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
				Vector2 c = Engine.click.Value;
				if(area.Contains(c) && r.width > 0f)
					value = left + (right - left) * Mathf.Clamp01((c.x - area.x) / r.width);
			}
			return value;
		}

		public static void BeginGroup(Rect r)
		{
			Vector2 o = Offset();
			groups.Push(new Vector2(o.x + r.x, o.y + r.y));
		}

		public static void EndGroup()
		{
			if(groups.Count > 0)
				groups.Pop();
		}

		internal static void EndFrame()
		{
			groups.Clear();
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>True when the screen point (pixels, bottom left origin) is inside the element.</summary>
		public virtual bool HitTest(Vector3 screenPosition)
		{
			return false;
		}

		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return HitTest(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>The inset is placed from the object's position as a fraction of the screen.</summary>
		public override bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var area = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && gameObject.activeInHierarchy && area.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
		public Vector3 rotationRate;
	}

	public static class Input
	{
		static readonly Gyroscope gyroscope = new Gyroscope();
		public static bool multiTouchEnabled = true;

		public static Gyroscope gyro
		{
			get { return gyroscope; }
		}

		public static Vector3 acceleration
		{
			// Always zero here, where Unity reports the device's accelerometer.
			get { return Vector3.zero; }
		}

		public static bool GetKey(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !Engine.keys.Contains(key) && Engine.lastKeys.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			return Engine.axes.TryGetValue(axisName, out float v) ? v : 0f;
		}

		public static int touchCount
		{
			get { return Engine.touches.Count; }
		}

		public static Touch[] touches
		{
			get { return Engine.touches.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			return Engine.touches[index];
		}

		public static Vector3 mousePosition
		{
			get { return Engine.mousePosition; }
		}

		public static bool GetMouseButton(int button)
		{
			// Only button 0 is ever reported as held, while Unity also reports the right and
			// middle buttons.
			return button == 0 && Engine.mouseHeld;
		}
	}
}
