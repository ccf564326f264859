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
		foreach(System.Reflection.FieldInfo f in typeof(Global).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			if(!f.IsLiteral && !f.IsInitOnly)
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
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
