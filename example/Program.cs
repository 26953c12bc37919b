using System;
using System.Collections.Generic;
using System.Globalization;
using InControl;
using UnityEngine;

/// <summary>
/// The start: it does the host's part that Unity plays for these scripts. It builds the scenes in
/// code, loads the first one and runs frames on the commands read from standard input.
/// </summary>
public static class Program
{
	static Dictionary<int, InputDevice> pads = new Dictionary<int, InputDevice>();

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "Init");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			foreach (string text in Run(line)) Console.WriteLine(text);
		}
	}

	/// <summary>Starts afresh on a scene, with no gamepad attached.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		InputManager.Reset();
		pads.Clear();
		Engine.QuitRequested = false;
		Engine.LoadScene(scene);
	}

	/// <summary>Stores a connection on both ports, as the NiModular editor does.</summary>
	public static void Connect(NiModularBase a, NiModularBase.Port portA, NiModularBase b, NiModularBase.Port portB)
	{
		portA.connections.Add(new NiModularBase.Port.Connection { targetComponent = b, targetIdentifier = portB.identifier });
		portB.connections.Add(new NiModularBase.Port.Connection { targetComponent = a, targetIdentifier = portA.identifier });
	}

	/// <summary>Gamepad n, attached at first use.</summary>
	public static InputDevice Pad(int n)
	{
		InputDevice pad;
		if (!pads.TryGetValue(n, out pad))
		{
			pads[n] = pad = new InputDevice();
			InputManager.AttachDevice(pad);
		}
		return pad;
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static List<string> Run(string line)
	{
		List<string> output = new List<string>();
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return output;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "wait":
				int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
				for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step();
				break;
			case "key":
				Engine.SetKey(rest, true);
				break;
			case "release":
				Engine.SetKey(rest, false);
				break;
			case "pad":
				Pad(int.Parse(words[1])).SetValue((InputControlType)Enum.Parse(typeof(InputControlType), words[2]), Number(words[3]));
				break;
			case "mouse":
				Engine.SetPointer(Number(words[1]), Number(words[2]));
				break;
			case "axis":
				Engine.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(words[words.Length - 1]));
				break;
			case "touch":
				Engine.Touch();
				break;
			case "tilt":
				Engine.SetGyro(Quaternion.Euler(Number(words[1]), Number(words[2]), Number(words[3])));
				break;
			case "seed":
				UnityEngine.Random.seed = int.Parse(words[1]);
				break;
			case "show":
				Show(output);
				break;
			default:
				output.Add("unknown command: " + words[0]);
				break;
		}
		return output;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// The last frame's screen text, each active object with what it shows, then the gizmos drawn.
	static void Show(List<string> output)
	{
		output.Add("scene " + Engine.LoadedScene);
		foreach (string text in Engine.ScreenText) output.Add("  " + text);
		foreach (GameObject go in Engine.Objects())
		{
			string text = go.name + " at " + go.transform.position + " rotation " + go.transform.rotation;
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null) text += " colour " + renderer.material.color;
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null) text += (audio.isPlaying ? " playing" : " silent") + " volume " + audio.volume.ToString("F2", CultureInfo.InvariantCulture) + " pitch " + audio.pitch.ToString("F2", CultureInfo.InvariantCulture);
			output.Add(text);
		}
		foreach (string line in Engine.DrawGizmos()) output.Add("gizmo " + line);
	}
}
