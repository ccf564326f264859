// Stand-in for NGUI (the UI library): only the members the game's scripts use.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of everything NGUI draws; only the alpha is kept.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	float panelAlpha = 1f;

	public override float alpha
	{
		get { return panelAlpha; }
		set { panelAlpha = Mathf.Clamp01(value); }
	}
}

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIProgressBar : UIWidgetContainer
{
	float progress = 1f;

	/// <summary>Between 0 and 1.</summary>
	public float value
	{
		get { return progress; }
		set { progress = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

/// <summary>
/// Lays the active children of its transform out in one row along x, cellWidth apart, in child
/// order, or by name when sorted. Runs at Start and on the first Update after repositionNow is set.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if(repositionNow)
			Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = new List<Transform>();
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if(child.gameObject.activeSelf)
				children.Add(child);
		}
		if(sorted)
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for(int i = 0; i < children.Count; i++)
		{
			Vector3 p = children[i].localPosition;
			children[i].localPosition = new Vector3(cellWidth * i, 0f, p.z);
		}
	}
}

public class UIAnchor : MonoBehaviour
{
}

/// <summary>
/// A tween with no renderer behind it: playing jumps straight to the end it plays towards.
/// isForward tells the direction of the last play (true before any play); tweenFactor is 1 at the
/// "to" end and 0 at the "from" end; playCount counts the plays.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;

	public bool isForward { get; private set; } = true;
	public float tweenFactor { get; private set; }
	public int playCount { get; private set; }

	public void Play()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		isForward = forward;
		playCount++;
		tweenFactor = forward ? 1f : 0f;
		OnUpdate(tweenFactor);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>As NGUI: plays back when at the "to" end, else forward (so a first Toggle goes forward).</summary>
	public void Toggle()
	{
		Play(tweenFactor <= 0f);
	}

	/// <summary>Applies the tween at factor 0 (from) to 1 (to).</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor)
	{
		value = factor >= 1f ? to : factor <= 0f ? from : Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float current = 1f;

	/// <summary>The alpha; also given to a UIRect on the same object when there is one.</summary>
	public float value
	{
		get { return current; }
		set
		{
			current = value;
			UIRect rect = GetComponent<UIRect>();
			if(rect != null)
				rect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = factor >= 1f ? to : factor <= 0f ? from : from + (to - from) * factor;
	}
}
