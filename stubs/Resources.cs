// Stand-in for Unity's Resources folder, not the real engine: prefabs are built from the list in
// Resources/Prefabs.txt, text files become TextAssets, and sprites are blank (the art is not shipped).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, GameObject> prefabs;

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		// A Sprite request gives a blank Sprite named by the path; else the prefab of that name, else
		// the text file of that path (any extension), else null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(Sprite))
			{
				return new Sprite { name = path };
			}
			Object found = Prefabs().TryGetValue(path, out GameObject prefab) ? prefab : Text(path);
			return systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		static TextAsset Text(string path)
		{
			string full = Path.GetFullPath(Path.Combine(Root, path));
			string dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.ChangeExtension(f, null) == full) : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}

		// Prefabs.txt lines: "Path: Script, Script, inactive". A line whose path does not start with
		// an earlier prefab's path is a prefab named by its last segment (the first segments may be
		// folders); "Prefab/Child" gives that child (created as needed) the scripts or makes it
		// inactive. Prefabs are outside the scene, so their scripts never run.
		static Dictionary<string, GameObject> Prefabs()
		{
			if (prefabs != null)
			{
				return prefabs;
			}
			Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
			string listFile = Path.Combine(Root, "Prefabs.txt");
			foreach (string raw in File.Exists(listFile) ? File.ReadAllLines(listFile) : new string[0])
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int colon = line.IndexOf(':');
				string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				string[] items = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				string owner = built.Keys.FirstOrDefault(p => path.StartsWith(p + "/"));
				GameObject g;
				if (owner != null)
				{
					g = built[owner].transform.Find(path.Substring(owner.Length + 1)).gameObject;
				}
				else if (!built.TryGetValue(path, out g))
				{
					g = built[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
				}
				foreach (string item in items)
				{
					if (item == "inactive")
					{
						g.SetActive(false);
					}
					else
					{
						g.AddComponent(Script(item));
					}
				}
			}
			return prefabs = built;
		}

		// A script class of that name in a loaded assembly built against this stand-in.
		static Type Script(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Object).Assembly.GetName().Name))
				.SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => t.Name == name && t.IsSubclassOf(typeof(MonoBehaviour)))
				?? throw new InvalidOperationException("Prefabs.txt names a script that no loaded assembly holds: " + name);
		}
	}
}
