// The host's typed commands: one a line, each turned into input for the coming frames.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return true;
		switch(words[0])
		{
			case "quit":
				return false;
			case "frames":
				Engine.RunFrames(int.Parse(words[1]));
				break;
			case "seconds":
				Engine.RunSeconds(Number(words[1]));
				break;
			case "show":
				foreach(string s in Show())
					Console.WriteLine(s);
				break;
			case "press":
				Press(string.Join(" ", words, 1, words.Length - 1));
				break;
			case "click":
				Engine.click = new Vector2(Number(words[1]), Number(words[2]));
				Engine.RunFrame();
				break;
			case "touch":
				Touch(Number(words[1]), Number(words[2]));
				break;
			case "hold":
				Hold(Number(words[1]), Number(words[2]));
				break;
			case "release":
				Release();
				break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
				Engine.keys.Add(key);
				Engine.RunFrame();
				Engine.keys.Remove(key);
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return true;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>A tap on an NGUI object: OnClick sent to it, as NGUI's camera does, then one frame.</summary>
	public static void Press(string name)
	{
		GameObject go = GameObject.Find(name);
		if(go == null)
			Console.WriteLine("press: no active object " + name);
		else
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		Engine.RunFrame();
	}

	/// <summary>A tap in screen pixels: a touch that begins in one frame and ends in the next.</summary>
	public static void Touch(float x, float y)
	{
		Engine.touches.Clear();
		Engine.touches.Add(new UnityEngine.Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Began, tapCount = 1 });
		Engine.RunFrame();
		Release();
	}

	/// <summary>Puts a finger down, or drags the held one to the point, for one frame.</summary>
	public static void Hold(float x, float y)
	{
		var p = new Vector2(x, y);
		if(Engine.touches.Count == 0)
			Engine.touches.Add(new UnityEngine.Touch { fingerId = 0, position = p, phase = TouchPhase.Began, tapCount = 1 });
		else
		{
			UnityEngine.Touch t = Engine.touches[0];
			t.deltaPosition = p - t.position;
			t.position = p;
			t.phase = TouchPhase.Moved;
			Engine.touches[0] = t;
		}
		Engine.RunFrame();
	}

	public static void Release()
	{
		if(Engine.touches.Count == 0)
			return;
		UnityEngine.Touch t = Engine.touches[0];
		t.phase = TouchPhase.Ended;
		Engine.touches[0] = t;
		Engine.RunFrame();
	}

	/// <summary>The active NGUI labels' and 3-D texts, the last frame's IMGUI screen list, then the menu's current screen.</summary>
	public static string[] Show()
	{
		var lines = new System.Collections.Generic.List<string>();
		foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			var label = (UILabel)o;
			if(!string.IsNullOrEmpty(label.text))
				lines.Add(label.name + ": " + label.text);
		}
		foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			lines.Add(o.name + ": " + ((TextMesh)o).text);
		lines.AddRange(Engine.screen);
		lines.Add("screen: " + Global.currentScreen);
		return lines.ToArray();
	}
}
