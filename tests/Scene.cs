using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part in tests: a fresh process's statics, the scene as Unity loads it (a Canvas with
/// TownScript and the Map button's label, and a LocalizationManager), frames, and reads of what a player sees.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Starts a new game in an empty save folder, with a seeded random source.
	/// </summary>
	public static GameObject NewGame(int seed = 1)
	{
		EngineLoop.Reset();
		ResetStatics();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		PrimaryData.Rand = new System.Random(seed);
		return Start();
	}

	/// <summary>
	/// Loads the scene's roots and runs the first frame, as Unity does at start-up.
	/// </summary>
	public static GameObject Start()
	{
		new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<TownScript>();
		canvas.transform.Find("MapButton/Text").gameObject.AddComponent<LocalizationUIText>().key = "Map";
		EngineLoop.RunFrame(0f);
		return canvas;
	}

	/// <summary>
	/// Every static of the game back to its value in a new process.
	/// </summary>
	public static void ResetStatics()
	{
		foreach (Type t in typeof(TownScript).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
			if (fields.Length == 0)
				continue;
			foreach (FieldInfo f in fields)
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null)
			{
				// The runtime runs a static constructor once; a call from IL runs it again.
				DynamicMethod rerun = new DynamicMethod("Init" + t.Name, null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
	}

	/// <summary>
	/// Lets that much game time pass, in frames of at most a second.
	/// </summary>
	public static void Frames(float seconds)
	{
		do
		{
			float dt = Math.Min(seconds, 1f);
			EngineLoop.RunFrame(dt);
			seconds -= dt;
		}
		while (seconds > 0f);
	}

	/// <summary>
	/// Opens a screen from the town, as its button does, and runs the frame that starts it.
	/// </summary>
	public static GameObject Open(string prefabName)
	{
		TownScript.GlobalClickBuilding(prefabName);
		EngineLoop.RunFrame(0f);
		return GameObject.Find(prefabName + "(Clone)");
	}

	/// <summary>
	/// The active object of that name, or fails the test.
	/// </summary>
	public static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		Assert.True(g != null, name + " is not open");
		return g;
	}

	/// <summary>
	/// The text of the label at a "/" path under the object.
	/// </summary>
	public static string Text(GameObject root, string path)
	{
		return root.transform.Find(path).GetComponent<Text>().text;
	}

	public static bool Active(GameObject root, string path)
	{
		return root.transform.Find(path).gameObject.activeSelf;
	}

	/// <summary>
	/// The texts of every open text dialog and temp label, newest last.
	/// </summary>
	public static string[] Dialogs()
	{
		return GameObject.Find("Canvas").transform.Cast<Transform>()
			.Where(t => t.name == "TextPrefab(Clone)" || t.name == "TempLabelPrefab(Clone)")
			.Select(t => t.Find("Text").GetComponent<Text>().text).ToArray();
	}
}
