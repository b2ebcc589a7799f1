// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts
// and its host call. It draws nothing: it writes to the console, one line each, what a player would
// see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class Sprite : Object
	{
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_Scene = new List<GameObject>();
		internal List<Component> m_Components = new List<Component>();
		bool m_bActive;
		public string tag;
		public Transform transform;

		public GameObject(string name, string tag = "Untagged", bool active = true)
		{
			this.name = name;
			this.tag = tag;
			m_bActive = active;
			transform = AddComponent<Transform>();
			s_Scene.Add(this);
		}

		public bool activeSelf { get { return m_bActive; } }

		public void SetActive(bool value)
		{
			if (m_bActive != value)
				Console.WriteLine(name + (value ? " shown" : " hidden"));
			m_bActive = value;
		}

		/// <summary>
		/// Unlike Unity, which runs a new script's Awake inside AddComponent on an active object,
		/// this stub leaves Awake to Engine.start.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_Components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here; Unity throws.
			return s_Scene.Find(o => o.tag == tag && o.m_bActive);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		List<Transform> m_Children = new List<Transform>();

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public void SetParent(Transform parent)
		{
			// Unlike Unity, the child is never removed from an earlier parent's list.
			parent.m_Children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			// Unlike Unity's timer, the call runs only once Engine.wait moves the clock past its
			// time.
			Engine.s_Invokes.Add((Engine.time + time, this, methodName));
		}

		internal void send(string methodName)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	// The engine's own part, which the host drives: a new scene, its scripts' start and the clock.
	public static class Engine
	{
		public static float time;
		internal static List<(float due, MonoBehaviour script, string method)> s_Invokes = new List<(float, MonoBehaviour, string)>();

		public static void newScene()
		{
			GameObject.s_Scene.Clear();
			s_Invokes.Clear();
			time = 0;
		}

		public static void start()
		{
			List<MonoBehaviour> scripts = GameObject.s_Scene.SelectMany(o => o.m_Components.OfType<MonoBehaviour>()).ToList();
			scripts.ForEach(s => s.send("Awake"));
			scripts.ForEach(s => s.send("Start"));
		}

		public static void wait(float seconds)
		{
			time += seconds;
			while (s_Invokes.Any(i => i.due <= time))
			{
				var due = s_Invokes.Where(i => i.due <= time).OrderBy(i => i.due).First();
				s_Invokes.Remove(due);
				due.script.send(due.method);
			}
		}
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine("sound: " + name);
		}
	}

	// Kept in a file beside the program, so that the next start finds them.
	public static class PlayerPrefs
	{
		static string s_Path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> s_Values = File.Exists(s_Path)
			? File.ReadAllLines(s_Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return s_Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			s_Values[key] = value;
			// Writes the file on every SetInt, where Unity keeps values until Save or quit.
			File.WriteAllLines(s_Path, s_Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			s_Values.Clear();
			File.Delete(s_Path);
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Console.WriteLine("quit");
		}
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static int Range(int min, int max)
		{
			return s_Random.Next(min, max);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string m_sText;

		public string text
		{
			get { return m_sText; }
			set { m_sText = value; Console.WriteLine(name + " text: " + value.Replace("\n", " ")); }
		}
	}

	public class Image : Component
	{
		Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; Console.WriteLine(name + " image: " + (value == null ? "none" : value.name)); }
		}
	}

	public class Button : Component
	{
	}
}
