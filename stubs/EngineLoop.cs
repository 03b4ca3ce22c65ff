// Stand-in for Unity's player loop and scene, not the real engine: the host (example, tests) runs
// frames with RunFrame and clears everything with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<(Object obj, double due)> pending = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static double clock;

		// One frame of dt seconds: Awake for scripts not yet awake, Start once before the first
		// Update, Update on every enabled script active in the scene (an exception in either is
		// logged), then the due Destroys.
		// Scripts added during the frame start in the next one.
		public static void RunFrame(float dt)
		{
			Time.deltaTime = dt;
			clock += dt;
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
			{
				if (!b.destroyed && b.go.activeInHierarchy)
				{
					Awake(b);
				}
			}
			foreach (MonoBehaviour b in live)
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Run(b, "Start");
				}
			}
			foreach (MonoBehaviour b in live)
			{
				if (Runs(b) && b.started)
				{
					Run(b, "Update");
				}
			}
			Predicate<(Object obj, double due)> isDue = p => p.due <= clock + 1e-6;
			List<(Object obj, double due)> due = pending.FindAll(isDue);
			pending.RemoveAll(isDue);
			foreach ((Object obj, double _) in due)
			{
				Kill(obj);
			}
		}

		// The player quits: OnApplicationQuit on every script of the scene's active objects.
		public static void Quit()
		{
			foreach (MonoBehaviour b in Live())
			{
				Call(b, "OnApplicationQuit");
			}
		}

		// Empties the scene (its objects count as destroyed), the pending Destroys and the clock.
		public static void Reset()
		{
			foreach (GameObject g in roots)
			{
				MarkDestroyed(g);
			}
			roots.Clear();
			pending.Clear();
			clock = 0;
			Time.deltaTime = 0f;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.go.activeInHierarchy;
		}

		// The scripts of the scene's active objects, as they stand now.
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in roots.ToArray())
			{
				Collect(g, live);
			}
			return live;
		}

		static void Collect(GameObject g, List<MonoBehaviour> list)
		{
			if (!g.activeSelf)
			{
				return;
			}
			foreach (Component c in g.components)
			{
				if (c is MonoBehaviour b)
				{
					list.Add(b);
				}
			}
			foreach (Transform child in g.transform.children)
			{
				Collect(child.go, list);
			}
		}

		// As Unity does, a script's exception is written to the console and the frame goes on.
		static void Run(MonoBehaviour b, string name)
		{
			try
			{
				Call(b, name);
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
		}

		static void Awake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
		}

		// Awake for the scripts of an object (and its children) that is active in the scene.
		internal static void Wake(GameObject g)
		{
			if (g.InScene && g.activeInHierarchy)
			{
				WakeTree(g);
			}
		}

		static void WakeTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Awake(c);
				}
			}
			foreach (Transform child in g.transform.children.ToArray())
			{
				if (child.go.activeSelf)
				{
					WakeTree(child.go);
				}
			}
		}

		// Calls a script's method of that name and argument count, of any visibility, if it has one.
		internal static void Call(Component c, string name, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name, args.Length), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = Array.Find(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
						x => x.Name == name && x.GetParameters().Length == args.Length);
				}
				methods[(type, name, args.Length)] = m;
			}
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Depth first through active objects.
		internal static GameObject Find(IEnumerable<GameObject> list, string name)
		{
			foreach (GameObject g in list)
			{
				if (!g.activeSelf)
				{
					continue;
				}
				if (g.name == name)
				{
					return g;
				}
				GameObject found = Find(g.transform.children.ConvertAll(c => c.go), name);
				if (found is not null)
				{
					return found;
				}
			}
			return null;
		}

		internal static void Destroy(Object obj, float t)
		{
			pending.Add((obj, clock + t));
		}

		static void Kill(Object obj)
		{
			if (obj is GameObject g)
			{
				g.transform.parentT?.children.Remove(g.transform);
				roots.Remove(g);
				MarkDestroyed(g);
			}
			else if (obj is Component c)
			{
				c.go.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components)
			{
				c.destroyed = true;
			}
			foreach (Transform child in g.transform.children)
			{
				MarkDestroyed(child.go);
			}
		}

		// A copy of the hierarchy at the root of the scene, named "<name>(Clone)"; each script is a new
		// instance with the original's field values, references into the copied hierarchy pointing to
		// the copies. Awake runs for its active scripts, Start waits for the next frame. Gives the map
		// from every original object and component to its copy.
		internal static Dictionary<Object, Object> Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
			{
				if (p.Key is Component c && !(c is Transform))
				{
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					{
						foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						{
							f.SetValue(p.Value, Remap(f.GetValue(c), map));
						}
					}
				}
			}
			roots.Add(copy);
			Wake(copy);
			return map;
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name, false);
			copy.activeSelf = g.activeSelf;
			((RectTransform)copy.transform).sizeDelta = ((RectTransform)g.transform).sizeDelta;
			map[g] = copy;
			map[g.transform] = copy.transform;
			for (int i = 1; i < g.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(g.components[i].GetType(), true);
				c.go = copy;
				copy.components.Add(c);
				map[g.components[i]] = c;
			}
			foreach (Transform child in g.transform.children)
			{
				CloneTree(child.go, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		// Objects of the copied hierarchy become their copies; a list or array gets a list of its own
		// (as Unity's serialized copy gives), with the same remapping.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : value;
			}
			if (value is Array || value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
				for (int i = 0; i < list.Count; i++)
				{
					list[i] = Remap(list[i], map);
				}
				return list;
			}
			return value;
		}
	}
}
