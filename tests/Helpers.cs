using System;
using UnityEngine;

/// <summary>Small scenes of the tests' own, loaded through the start.</summary>
static class Scene
{
	public static void Load(Action builder)
	{
		Program.Start("Init");
		Engine.RegisterScene("Test", builder);
		Engine.LoadScene("Test");
	}

	public static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static void Step(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	public static StaticFloat Float(float value)
	{
		StaticFloat f = Add<StaticFloat>("Float " + value);
		f.floatValue = value;
		return f;
	}
}

/// <summary>An Iterator that counts the impulses pushed into its output.</summary>
static class Counter
{
	public static Iterator Make(NiModularBase from, NiModularBase.Port port)
	{
		Iterator counter = Scene.Add<Iterator>("Counter");
		counter.size = 100000;
		Program.Connect(from, port, counter, counter.output);
		return counter;
	}
}
