// Stand-in for the engine's Time, Input, Application, SceneManager and Resources, and the small host
// part that plays the engine: it registers scenes and prefabs, runs one frame a call and clears the
// world between tests. Not the engine's player loop; only what the example and the tests need.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time => (float) now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	// What the host sets for the next frame; the "Down" input lasts one frame.
	public static class Input
	{
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<int> buttonsDown = new HashSet<int>();
		static HashSet<int> buttonsHeld = new HashSet<int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && keysDown.Contains(key);

		public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

		public static bool GetMouseButton(int button) => buttonsHeld.Contains(button) || buttonsDown.Contains(button);

		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		public static void PressKey(KeyCode key) => keysDown.Add(key);

		public static void Click(int button) => buttonsDown.Add(button);

		public static void Hold(int button, bool held)
		{
			if (held)
				buttonsHeld.Add(button);
			else
				buttonsHeld.Remove(button);
		}

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			buttonsHeld.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		static string besideProgram = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static string streamingAssetsPath = besideProgram;

		// Records that quitting was asked, for the host to read.
		public static bool quitAsked;

		public static void Quit() => quitAsked = true;

		internal static void Reset()
		{
			streamingAssetsPath = besideProgram;
			quitAsked = false;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

		// The registered prefab, built once and kept out of the scene; any other path gives a blank
		// placeholder named after its last part (missing art).
		public static Object Load(string path)
		{
			if (!built.TryGetValue(path, out GameObject prefab))
			{
				prefab = prefabs.TryGetValue(path, out Func<GameObject> build) ? build() : new GameObject(path.Split('/').Last());
				World.roots.Remove(prefab);
				built[path] = prefab;
			}
			return prefab;
		}
	}

	public static class Host
	{
		public static void Scene(string name, Action build) => SceneManagement.SceneManager.scenes[name] = build;

		public static void Prefab(string path, Func<GameObject> build) => Resources.prefabs[path] = build;

		// One frame: Start on scripts not yet started, FixedUpdate (not while time stands), Update,
		// the Invokes and Destroys that are due, then the frame's "Down" input is cleared.
		public static void Frame(float seconds = 0.02f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> scripts = World.Tree(null, false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => s.Runs && !s.started))
			{
				script.started = true;
				script.Call("Start", null);
			}
			foreach (string step in Time.timeScale == 0 ? new[] { "Update" } : new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour script in scripts)
					if (script.Runs && script.started)
						script.Call(step, null);
			World.RunDue();
			Input.EndFrame();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		// An empty world: no objects, no kept roots, time and input back at their start.
		public static void Reset()
		{
			World.roots.Clear();
			World.kept.Clear();
			World.timers.Clear();
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Reset();
			Application.Reset();
			EventSystems.EventSystem.current = null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Destroys every root that DontDestroyOnLoad did not keep, then builds the registered scene.
		public static void LoadScene(string sceneName)
		{
			if (!scenes.TryGetValue(sceneName, out Action build))
				throw new ArgumentException("No scene is registered under " + sceneName);
			foreach (GameObject root in World.roots.Where(r => !World.kept.Contains(r)).ToList())
				World.Remove(root);
			build();
		}
	}
}
