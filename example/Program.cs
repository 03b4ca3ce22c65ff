// The host's part that Unity plays for the game: it builds the scene's roots, runs frames, and turns
// typed commands into frames and button clicks (see the README for the commands).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	// Unity's frames are short; long waits are cut into frames of at most this many seconds.
	const float MaxFrame = 1f;

	static void Main()
	{
		new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<TownScript>();
		canvas.transform.Find("MapButton/Text").gameObject.AddComponent<LocalizationUIText>().key = "Map";
		EngineLoop.RunFrame(0f);
		Console.WriteLine("Game started. Commands: click OBJECT METHOD [ARG], frame [SECONDS], show [OBJECT], quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				switch (words[0])
				{
				case "quit":
					EngineLoop.Quit();
					return;
				case "frame":
					Frames(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
					break;
				case "show":
					Show(words.Length > 1 ? words[1] : "Canvas");
					break;
				case "click" when words.Length >= 3:
					Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
					break;
				default:
					Console.WriteLine("Unknown command: " + line);
					break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException)
			{
				Console.WriteLine("Bad command: " + line + " (" + e.Message + ")");
			}
		}
		EngineLoop.Quit();
	}

	static void Frames(float seconds)
	{
		do
		{
			float dt = Math.Min(seconds, MaxFrame);
			EngineLoop.RunFrame(dt);
			seconds -= dt;
		}
		while (seconds > 0f);
	}

	// A button press: the named public method of the object's scripts, then a frame so new screens start.
	static void Click(string objectName, string methodName, string arg)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Console.WriteLine("No active object named " + objectName);
			return;
		}
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
			if (method == null)
				continue;
			object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			method.Invoke(method.IsStatic ? null : script, args);
			EngineLoop.RunFrame(0f);
			return;
		}
		Console.WriteLine("No method " + methodName + " on " + objectName);
	}

	static void Show(string objectName)
	{
		GameObject root = GameObject.Find(objectName);
		if (root == null)
			Console.WriteLine("No active object named " + objectName);
		else
			Print(root.transform, 0);
	}

	static void Print(Transform t, int depth)
	{
		Text text = t.gameObject.GetComponents<Text>().FirstOrDefault();
		Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)")
			+ (text != null && !string.IsNullOrEmpty(text.text) ? ": " + text.text.Replace("\n", " / ") : ""));
		foreach (Transform child in t)
			Print(child, depth + 1);
	}
}
