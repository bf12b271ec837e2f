// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Screen, Application,
// PlayerPrefs (kept in a file), Resources and SceneManager, answering from what the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int captureFramerate;

		internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; }

		internal static void Advance(float dt)
		{
			deltaTime = dt; time += dt; realtimeSinceStartup += dt;
		}
	}

	public static class Input
	{
		static readonly bool[] _held = new bool[3], _down = new bool[3], _up = new bool[3];
		static readonly HashSet<string> _keys = new HashSet<string>();

		public static Vector3 mousePosition;

		internal static void Reset()
		{
			Array.Clear(_held, 0, 3); Array.Clear(_down, 0, 3); Array.Clear(_up, 0, 3);
			_keys.Clear(); mousePosition = Vector3.zero;
		}

		// the host: a button goes down or up during the next frame
		public static void SetMouseButton(int button, bool down)
		{
			if (_held[button] == down) return;
			_held[button] = down;
			if (down) _down[button] = true; else _up[button] = true;
		}

		// the host: a key held during the next frame
		public static void SetKey(string key, bool held)
		{
			if (held) _keys.Add(key.ToLowerInvariant()); else _keys.Remove(key.ToLowerInvariant());
		}

		internal static void EndFrame() { Array.Clear(_down, 0, 3); Array.Clear(_up, 0, 3); }

		public static bool GetMouseButtonDown(int button) { return _down[button]; }

		public static bool GetMouseButtonUp(int button) { return _up[button]; }

		public static bool GetKey(string name) { return _keys.Contains(name.ToLowerInvariant()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message)
		{
			Engine.Errors.Add(message.ToString());
			Engine.Log("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;

		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate)
		{
			width = w; height = h; fullScreen = full;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		// the folder of the game's data: the working folder's "Assets" unless the host sets it
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
	}

	// kept in a file (one key a line) so that a save outlives the program
	public static class PlayerPrefs
	{
		public static string FilePath = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
		static Dictionary<string, string> _values;
		static string _loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values != null && _loadedFrom == FilePath) return _values;
				_values = new Dictionary<string, string>();
				_loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) _values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return _values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Write()
		{
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines, Encoding.UTF8);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static int GetInt(string key)
		{
			int n;
			return int.TryParse(GetString(key), out n) ? n : 0;
		}

		public static void SetString(string key, string value) { Values[key] = value; Write(); }

		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }

		public static void DeleteAll() { Values.Clear(); Write(); }
	}

	public static class Resources
	{
		// what the host registered under that path; a Sprite with nothing registered is blank, named after its path
		public static Object Load(string path) { return Engine.LoadResource(path); }

		public static Object Load(string path, Type type)
		{
			var o = Engine.LoadResource(path);
			if (o != null && type.IsInstanceOfType(o)) return o;
			if (type == typeof(Sprite)) return new Sprite { name = path };
			return null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get { return Engine._sceneName; } }
	}

	public static class SceneManager
	{
		// the current scene ends and the named one is built at the end of this frame
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

		public static Scene GetActiveScene() { return new Scene(); }
	}
}

namespace UnityEngine.Scripting
{
	// the namespace is named by the scripts' usings; nothing in it is called
	internal static class Namespace { }
}
