using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, fresh saved prefs and the game's static state as at start.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected HostTest()
	{
		Engine.Reset();
		typeof(Global).TypeInitializer.Invoke(null, null);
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

	protected static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no object " + name);
		return go.GetComponent<T>();
	}
}
