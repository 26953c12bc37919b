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
