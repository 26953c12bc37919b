using UnityEngine;

/// <summary>
/// The scenes, built in code as Unity would read them from scene files.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Init", Init);
	}

	/// <summary>The managers that the scripts ask NiOctopus for, with blank placeholder textures.</summary>
	public static GameObject Octopus()
	{
		GameObject octopus = new GameObject("Octopus");
		octopus.AddComponent<NiOctopus>();
		octopus.AddComponent<NiModularManager>();
		GUIManager gui = octopus.AddComponent<GUIManager>();
		gui.thumbstickBackground = new Texture2D(64, 64);
		gui.thumbstickIndicator = new Texture2D(8, 8);
		GameManager game = octopus.AddComponent<GameManager>();
		game.successCurve = AnimationCurve.Linear(0, 0, 1, 1);
		game.failCurve = AnimationCurve.Linear(-1, 1, 0, 0);
		game.winFadeOutCurve = AnimationCurve.Linear(0, 0, 1, 1);
		return octopus;
	}

	static void Init()
	{
		Octopus();
		new GameObject("Init").AddComponent<Init>();
	}
}
