// Stand-in for Unity's object model, not the real engine: a plain GameObject tree with components,
// enough for the game's scripts to run under .NET. The frame loop and the scene are in EngineLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, keepOnLoad;

		public virtual string name { get; set; }

		// A GameObject is copied with its whole hierarchy; a Component copies its GameObject and
		// gives back the matching component of the copy.
		public static Object Instantiate(Object original)
		{
			return EngineLoop.Clone(original as GameObject ?? ((Component)original).gameObject)[original];
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			EngineLoop.Destroy(obj, t);
		}

		// There are no scene loads here, so the mark only records the request.
		public static void DontDestroyOnLoad(Object target)
		{
			target.keepOnLoad = true;
		}

		static bool Alive(Object o)
		{
			return o is not null && !o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || other is null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		// The transform is always the first component.
		internal readonly List<Component> components = new List<Component>();

		// Engine components that the unshipped layout would hold: added blank on first request.
		static readonly Type[] LayoutComponents = { typeof(UI.Text), typeof(UI.Image), typeof(UI.Button), typeof(UI.Dropdown), typeof(Animator) };

		// A new object starts active at the root of the scene.
		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new RectTransform { go = this });
			if (inScene)
			{
				EngineLoop.roots.Add(this);
			}
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool active { get => activeSelf; set => SetActive(value); }
		public bool activeInHierarchy => activeSelf && (transform.parentT is null || transform.parentT.go.activeInHierarchy);

		internal bool InScene
		{
			get
			{
				Transform t = transform;
				while (t.parentT is not null)
				{
					t = t.parentT;
				}
				return EngineLoop.roots.Contains(t.go);
			}
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
			{
				EngineLoop.Wake(this);
			}
		}

		public T GetComponent<T>()
		{
			return GetComponent(typeof(T)) is T c ? c : default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return Array.IndexOf(LayoutComponents, type) >= 0 ? AddComponent(type) : null;
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			EngineLoop.Wake(this);
			return c;
		}

		// Calls the method of that name (any visibility) on every script of this object.
		public void SendMessage(string methodName)
		{
			Send(methodName, new object[0]);
		}

		void Send(string methodName, object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					EngineLoop.Call(c, methodName, args);
				}
			}
		}

		public static GameObject Find(string name)
		{
			return EngineLoop.Find(EngineLoop.roots, name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		// A snapshot, so children may be destroyed or moved while iterating.
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// There are no positions here, so worldPositionStays changes nothing. An object from
		// outside the scene (a prefab's child) joins the scene with its new parent.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool wasInScene = go.InScene;
			if (parentT is not null)
			{
				parentT.children.Remove(this);
			}
			EngineLoop.roots.Remove(go);
			parentT = p;
			if (p is not null)
			{
				p.children.Add(this);
			}
			else if (wasInScene)
			{
				EngineLoop.roots.Add(go);
			}
			if (!wasInScene)
			{
				EngineLoop.Wake(go);
			}
		}

		// The child of that name ("a/b" walks down); the prefab layout is not shipped, so a missing
		// child is created empty and active as a blank placeholder.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform child = t.children.Find(c => c.name == part);
				if (child is null)
				{
					child = new GameObject(part, false).transform;
					child.SetParent(t, false);
				}
				t = child;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	// Awake, Start and Update (any visibility) are called by EngineLoop.
	public class MonoBehaviour : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		// Every trigger set, in order.
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	// Blank: the art is not shipped.
	public class Sprite : Object
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}

// Named by the scripts' using lines only; nothing in them is called.
namespace UnityEngine.Purchasing
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class NamespaceMarker
	{
	}
}
