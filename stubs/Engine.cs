// Stands in for the Unity engine: the player loop, scene loading, Time, Input, PlayerPrefs, SceneManager,
// Application, Cursor, Debug and Random, written from what the game's scripts call. Not Unity's code.
// Engine is the host's side: the start (example/) and the tests register scenes, run frames and press keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string sceneName, pendingScene;
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Set by Application.Quit, for the host to stop.
		public static bool quit;

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// A fresh start of the game: PlayerPrefs cleared, clock and keys reset, the scene loaded.
		public static void Boot(string scene)
		{
			PlayerPrefs.values.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.mousePosition = Vector3.zero;
			quit = false;
			pendingScene = null;
			Load(scene);
		}

		// Destroys every object and builds the scene anew.
		public static void Load(string scene)
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			coroutines.Clear();
			destroyQueue.Clear();
			sceneName = scene;
			scenes[scene]();
		}

		// Takes the object and its children out of the scene: a prefab, for Instantiate to copy in.
		public static void MakePrefab(GameObject prefab)
		{
			foreach (GameObject g in prefab.Tree(true)) objects.Remove(g);
		}

		// One frame: Start where due, FixedUpdate, Update, due coroutines, destroys, then a pending load.
		public static void Frame(float seconds = 0.02f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Run(() => b.Call("Start")); }
			foreach (string step in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in live)
					if (b.started && b.isActiveAndEnabled && !b.destroyed) Run(() => b.Call(step));
			foreach (var c in coroutines.Where(c => c.at <= Time.time).ToList())
			{
				coroutines.Remove(c);
				if (c.owner) Run(() => Resume(c.owner, c.routine));
			}
			foreach (Object o in destroyQueue.ToList()) Kill(o);
			destroyQueue.Clear();
			Input.down.Clear();
			Input.up.Clear();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		// A script's exception is printed and the frame goes on with the next script, as Unity's player loop does.
		static void Run(Action script)
		{
			try { script(); }
			catch (Exception e) { Debug.Log(e); }
		}

		public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c) c.go.components.Remove(c);
			if (!(o is GameObject g)) return;
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			foreach (Component part in g.components) part.destroyed = true;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Return, Escape, Space, Tab, Mouse0, Mouse1 }

	// Keys and mouse buttons are pressed and released by the host between frames.
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
	}

	// Kept for the run of the process, across scene loads.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Application
	{
		public static void Quit() { Engine.quit = true; }
	}

	public static class Cursor
	{
		public static bool visible;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// The scene loads at the end of the frame.
		public static void LoadScene(string name) { Engine.pendingScene = name; }
		public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
	}
}
