// Stand-in for the Unity engine's player loop (not a Unity API): the scene's objects, the frame
// that a host steps (Start, Update, coroutines, LateUpdate, Destroy, scene loads), Awake/OnEnable/
// OnDisable/OnDestroy, Instantiate, Find, and the placeholder roots below which missing UI is made blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> _roots = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static int _deferAwake;
		static string _pendingScene;
		internal static string _sceneName = "";

		// objects made while this is set are assets (prefabs): out of the scene, no lifecycle
		public static bool CreatingAssets;

		// the fixed time step of a frame
		public static float FrameTime = 1f / 30f;

		// Debug.Log lines, and errors (exceptions thrown by scripts are logged as Unity does)
		public static TextWriter Output = TextWriter.Null;
		public static readonly List<string> Errors = new List<string>();

		public static IEnumerable<GameObject> Roots { get { return _roots.ToArray(); } }

		// back to an empty player: no scene, no assets, no scene builders; time at 0
		public static void Reset()
		{
			_roots.Clear(); _behaviours.Clear(); _coroutines.Clear(); _destroys.Clear();
			_scenes.Clear(); _resources.Clear(); Errors.Clear();
			_deferAwake = 0; _pendingScene = null; _sceneName = ""; CreatingAssets = false;
			Time.Reset(); Input.Reset(); Physics.Reset();
		}

		public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }

		public static void RegisterResource(string path, Object asset)
		{
			if (asset is GameObject go) MarkAsset(go);
			_resources[path] = asset;
		}

		internal static Object LoadResource(string path)
		{
			Object o;
			return _resources.TryGetValue(path, out o) ? o : null;
		}

		public static void MarkPlaceholderRoot(GameObject go) { go._placeholderRoot = true; }

		// the component if the object has one (never attached, unlike GetComponent on a blank object)
		public static T FindComponent<T>(GameObject go) where T : Component
		{
			foreach (var c in go._components) if (!c._destroyed && c is T t) return t;
			return null;
		}

		// a click on a UI control (the player's event system): the method of the first behaviour, from the
		// control up through its parents, that has it; false where none has
		public static bool Click(GameObject control, string method, object value, bool hasValue)
		{
			for (var t = control.transform; t != null; t = t._parent)
				foreach (var c in t.gameObject._components.ToArray())
					if (!c._destroyed && c is MonoBehaviour && CallByName(c, method, value, hasValue)) return true;
			return false;
		}

		// ---- scenes

		internal static void RequestScene(string name) { _pendingScene = name; }

		// ends the current scene and builds the named one at once (the host's first load)
		public static void LoadScene(string name)
		{
			_pendingScene = null;
			foreach (var root in _roots.ToArray()) DestroyNow(root);
			_roots.Clear();
			_coroutines.Clear();
			Physics.Reset();
			Action builder;
			if (!_scenes.TryGetValue(name, out builder)) throw new InvalidOperationException("no scene named " + name);
			_sceneName = name;
			Log("scene " + name);
			_deferAwake++;
			try { builder(); }
			finally { _deferAwake--; }
			foreach (var root in _roots.ToArray()) WakeTree(root.transform);
		}

		// ---- the frame

		public static void Step()
		{
			// Step sends no FixedUpdate message itself, unlike a Unity frame, which runs fixed
			// steps before Update.
			Time.Advance(FrameTime);
			foreach (var b in _behaviours.ToArray())   // Start before the physics step, as in Unity
				if (Runs(b) && !b._started) { b._started = true; Send(b, "Start"); }
			Physics.UpdateTriggers();
			var list = _behaviours.ToArray();
			foreach (var b in list)
				if (Runs(b) && !b._started) { b._started = true; Send(b, "Start"); }
			foreach (var b in list)
				if (Runs(b) && b._started) Send(b, "Update");
			RunCoroutines();
			foreach (var b in _behaviours.ToArray())
				if (Runs(b) && b._started) Send(b, "LateUpdate");
			EndOfFrame();
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		// the player quits: OnApplicationQuit to every live behaviour
		public static void Quit()
		{
			foreach (var b in _behaviours.ToArray()) if (IsAlive(b) && b._awoken) Send(b, "OnApplicationQuit");
		}

		static bool IsAlive(Object o) { return Object.IsAlive(o); }

		static bool Runs(MonoBehaviour b) { return IsAlive(b) && b._awoken && b.enabled && b.gameObject.activeInHierarchy; }

		static void EndOfFrame()
		{
			float now = Time.time;
			var due = _destroys.FindAll(d => d.Value <= now + 1e-5f);
			_destroys.RemoveAll(d => d.Value <= now + 1e-5f);
			foreach (var d in due) if (IsAlive(d.Key)) DestroyNow(d.Key);
			if (_pendingScene != null) LoadScene(_pendingScene);
		}

		internal static void ScheduleDestroy(Object obj, float t) { _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Component c)
			{
				// Destroying a Transform takes down its whole object here, where Unity refuses and
				// logs an error.
				if (c is Transform) { DestroyGameObject(c.gameObject); return; }
				DestroyComponent(c, true);
				c.gameObject._components.Remove(c);
			}
			else obj._destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go._destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (var child in go.transform._children.ToArray()) DestroyGameObject(child.gameObject);
			foreach (var c in go._components.ToArray()) DestroyComponent(c, active);
			go._destroyed = true;
			var p = go.transform._parent;
			if (p != null) p._children.Remove(go.transform);
			else _roots.Remove(go);
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c._destroyed) return;
			if (c is MonoBehaviour b)
			{
				if (active && b._awoken && b.enabled && b._enableSent) { b._enableSent = false; Send(b, "OnDisable"); }
				if (b._awoken) Send(b, "OnDestroy");
				_behaviours.Remove(b);
				StopCoroutines(b);
			}
			else if (c is Collider col) Physics.Forget(col);
			c._destroyed = true;
		}

		// ---- lifecycle

		internal static void AddRoot(GameObject go) { _roots.Add(go); }

		internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

		internal static void MarkAsset(GameObject go)
		{
			go._asset = true;
			_roots.Remove(go);
			foreach (var c in go._components) if (c is MonoBehaviour b) _behaviours.Remove(b);
			foreach (var child in go.transform._children) MarkAsset(child.gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObject._asset) return;
			if (c is MonoBehaviour b)
			{
				_behaviours.Add(b);
				if (_deferAwake == 0 && c.gameObject.activeInHierarchy) Wake(b);
			}
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b._awoken) { b._awoken = true; Send(b, "Awake"); }
			if (IsAlive(b) && b.enabled && !b._enableSent && b.gameObject.activeInHierarchy) { b._enableSent = true; Send(b, "OnEnable"); }
		}

		static void WakeTree(Transform t)
		{
			var go = t.gameObject;
			if (go._destroyed || !go.activeInHierarchy) return;
			foreach (var c in go._components.ToArray()) if (c is MonoBehaviour b && !b._destroyed) Wake(b);
			foreach (var child in t._children.ToArray()) WakeTree(child);
		}

		static void SleepTree(Transform t)
		{
			foreach (var c in t.gameObject._components.ToArray())
			{
				if (c is MonoBehaviour b && b._enableSent)
				{
					b._enableSent = false;
					StopCoroutines(b);
					Send(b, "OnDisable");
				}
			}
			foreach (var child in t._children.ToArray()) if (child.gameObject._activeSelf) SleepTree(child);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go._asset || _deferAwake > 0) return;
			if (nowActive) WakeTree(go.transform);
			else SleepTree(go.transform);
		}

		internal static void EnabledChanged(Behaviour c, bool enabled)
		{
			if (!(c is MonoBehaviour b) || c.gameObject._asset || _deferAwake > 0 || !c.gameObject.activeInHierarchy) return;
			if (enabled) Wake(b);
			else if (b._enableSent) { b._enableSent = false; Send(b, "OnDisable"); }
		}

		// ---- calling scripts by name

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (_methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			_methods[key] = m;
			return m;
		}

		static void Send(MonoBehaviour b, string name)
		{
			var m = FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			object result = Invoke(b, m, null);
			if (result is IEnumerator routine && IsAlive(b)) StartCoroutine(b, routine);
		}

		static object Invoke(Component target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e.ToString());
			Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// calls the method by name with one value or none; false where the target has no such method
		internal static bool CallByName(Component target, string name, object value, bool hasValue)
		{
			var type = target.GetType();
			MethodInfo m = hasValue ? FindMethod(type, name, 1) : null;
			if (m != null)
			{
				// as in Unity, the value is not converted: a parameter of another type fails the call
				var parameter = m.GetParameters()[0].ParameterType;
				if (value != null && !parameter.IsInstanceOfType(value)) LogException(new MissingMethodException("Failed to call function " + name + " of class " + type.Name + " with a " + value.GetType().Name + " for its " + parameter.Name));
				else Invoke(target, m, new[] { value });
				return true;
			}
			m = FindMethod(type, name, 0);
			if (m == null) return false;
			Invoke(target, m, null);
			return true;
		}

		internal static void Log(string line) { Output.WriteLine(line); }

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { _routine = routine, _owner = owner };
			_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutine(Coroutine c)
		{
			if (c == null) return;
			c._done = true;
			_coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var c in _coroutines.ToArray()) if (c._owner == (object)owner) StopCoroutine(c);
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c._routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (c._done) return;
			if (!more) { StopCoroutine(c); return; }
			object y = c._routine.Current;
			c._waitUntil = -1; c._waitFor = null;
			// Only WaitForSeconds and another Coroutine hold a routine back; any other yielded
			// value, WaitForEndOfFrame or WaitForFixedUpdate included, resumes at the next
			// coroutine pass, where Unity waits for the frame's end or the next fixed step.
			if (y is WaitForSeconds w) c._waitUntil = Time.time + w._seconds;
			else if (y is Coroutine other) c._waitFor = other;
		}

		static void RunCoroutines()
		{
			foreach (var c in _coroutines.ToArray())
			{
				if (c._done) continue;
				if (!IsAlive(c._owner) || !c._owner.gameObject.activeInHierarchy) { StopCoroutine(c); continue; }
				// A routine started by Start or Update in this frame that yields null is advanced
				// again in this same pass, where Unity resumes it only in the next frame.
				if (c._waitUntil >= 0 && Time.time + 1e-5f < c._waitUntil) continue;
				if (c._waitFor != null && !c._waitFor._done) continue;
				Advance(c);
			}
		}

		// ---- finding

		internal static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			var parts = path.Trim('/').Split(new[] { '/' }, 2);
			foreach (var go in AllObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.transform._parent != null) continue;
				var t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal static GameObject[] FindWithTag(string tag)
		{
			var list = new List<GameObject>();
			// Any tag string is accepted and an unknown one gives an empty array, whereas Unity
			// throws for a tag not defined in the project.
			foreach (var go in AllObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		static IEnumerable<GameObject> AllObjects()
		{
			var stack = new Stack<Transform>();
			var roots = _roots.ToArray();
			for (int i = roots.Length - 1; i >= 0; i--) stack.Push(roots[i].transform);
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				if (t._destroyed || t.gameObject._destroyed) continue;
				yield return t.gameObject;
				for (int i = t._children.Count - 1; i >= 0; i--) stack.Push(t._children[i]);
			}
		}

		internal static bool UnderPlaceholder(Transform t)
		{
			for (; t != null; t = t._parent) if (t.gameObject._placeholderRoot) return true;
			return false;
		}

		internal static Transform MakeBlank(string name, Transform parent)
		{
			var go = new GameObject(name);
			go._blank = true;
			go.transform.SetParent(parent, false);
			return go.transform;
		}

		// ---- Instantiate

		internal static Object Clone(Object original, Transform parent)
		{
			if (!(original is GameObject) && !(original is Component)) return original.CloneAsset();
			var srcGo = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			_deferAwake++;
			GameObject copy;
			try
			{
				copy = CopyTree(srcGo, map);
				copy.name = srcGo.name + "(Clone)";
				foreach (var pair in map) if (pair.Value is Component c) CopyFields((Component)pair.Key, c, map);
				if (parent != null) copy.transform.SetParent(parent, false);
			}
			finally { _deferAwake--; }
			if (!copy._asset) WakeTree(copy.transform);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go._activeSelf = src._activeSelf; go._blank = src._blank;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component nc;
				if (c.GetType().Assembly == typeof(Engine).Assembly)
				{
					nc = (Component)c.CloneAsset();
					nc._gameObject = go;
					nc.OnCopiedInternal();
				}
				else
				{
					nc = (Component)Activator.CreateInstance(c.GetType(), true);
					nc._gameObject = go;
				}
				if (nc is MonoBehaviour mb) { mb._awoken = mb._started = mb._enableSent = false; }
				go._components.Add(nc);
				map[c] = nc;
				ComponentAdded(nc);
			}
			foreach (var child in src.transform._children)
			{
				if (child._destroyed) continue;
				var cc = CopyTree(child.gameObject, map);
				cc.transform.SetParent(go.transform, false);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Transform st)
			{
				var dt = (Transform)dst;
				dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
				return;
			}
			for (var t = src.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && Serialized(f) && SerializableValue(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool SerializableValue(Type t)
		{
			if (t.IsArray) return SerializableValue(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableValue(t.GetGenericArguments()[0]);
			// Every value type passes here, including structs without [Serializable] that Unity
			// would not copy, while fields holding plain [Serializable] classes fail and keep what
			// the new component's constructor set, where Unity copies them.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object && map.TryGetValue(v, out mapped)) return mapped;
			if (v is Array a && !(v is string))
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(CopyValue(e, map));
				return nl;
			}
			return v;
		}
	}
}
