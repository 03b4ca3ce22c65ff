// Stand-in for Unity's small helpers (values, time, log, save folder, JSON), not the real engine.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f);
		public static Color red => new Color(1f, 0f, 0f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public static class Mathf
	{
		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}
	}

	// Set by EngineLoop.RunFrame.
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		static string dataPath;

		// The save folder: set by a host or test, else $GAME_DATA_PATH, else SaveData in the
		// working directory. Created when asked for.
		public static string persistentDataPath
		{
			get
			{
				string path = dataPath;
				if (string.IsNullOrEmpty(path))
				{
					path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				}
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
				}
				Directory.CreateDirectory(path);
				return path;
			}
			set => dataPath = value;
		}
	}

	// Like Unity's: public fields only (no properties); an object without a public parameterless
	// constructor is made without running one.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions Options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
		};

		static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
			{
				return;
			}
			for (int i = info.Properties.Count - 1; i >= 0; i--)
			{
				if (info.Properties[i].AttributeProvider is PropertyInfo)
				{
					info.Properties.RemoveAt(i);
				}
			}
			Type type = info.Type;
			if (!type.IsValueType && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) == null)
			{
				info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), Options);
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, Options);
		}
	}
}
