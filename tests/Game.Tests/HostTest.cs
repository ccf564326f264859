using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, fresh saved prefs and the game's static state as at start.
/// </summary>
public abstract class HostTest : IDisposable
{
	// Global's fields as its initialisers set them, taken before any test runs: a type initialiser
	// invoked again through reflection does not set them again.
	static readonly Dictionary<FieldInfo, object> globals = new Dictionary<FieldInfo, object>();

	static HostTest()
	{
		foreach(FieldInfo f in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if(!f.IsLiteral && !f.IsInitOnly)
				globals[f] = f.GetValue(null);
	}

	protected HostTest()
	{
		Engine.Reset();
		foreach(var g in globals)
			g.Key.SetValue(null, g.Value);
		Scenes.Install();
	}

	public virtual void Dispose()
	{
		Engine.Reset();
	}

	protected static void Run(params string[] lines)
	{
		foreach(string line in lines)
			Commands.Execute(line);
	}

	// A private field of the game's object, as the inspector would show it.
	protected static object Private(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	protected static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no object " + name);
		return go.GetComponent<T>();
	}
}

/// <summary>
/// A test with the game's server stand-in on a free loopback port, the host pointed at it, and the
/// log the game prints kept in <see cref="log"/>.
/// </summary>
public abstract class ServerTest : HostTest
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly GameServer server = new GameServer(0);

	protected ServerTest()
	{
		Console.SetOut(log);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
	}

	public override void Dispose()
	{
		base.Dispose();
		Console.SetOut(console);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		server.Dispose();
	}
}
