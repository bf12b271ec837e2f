// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and behaviours.
// Plain code that keeps the state the game's scripts set and read; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int _nextID;
		int _instanceID = ++_nextID;
		internal bool _destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public int GetInstanceID() { return _instanceID; }

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = IsAlive(a), bAlive = IsAlive(b);
			if (!aAlive || !bAlive) return !aAlive && !bAlive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return !IsAlive(this);
			return other is Object o && this == o;
		}

		public override int GetHashCode() { return _instanceID; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) { if (IsAlive(obj)) Engine.DestroyNow(obj); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }

		public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

		// a copy of a plain asset (material, mesh, ...): its fields copied
		internal virtual Object CloneAsset() { var copy = (Object)MemberwiseClone(); copy._instanceID = ++_nextID; return copy; }
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _asset;      // a prefab or other asset: not in the scene, no lifecycle
		internal bool _blank;      // made up below a placeholder root
		internal bool _placeholderRoot;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_asset = Engine.CreatingAssets;
			var t = new Transform();
			t._gameObject = this;
			_components.Add(t);
			if (!_asset) Engine.AddRoot(this);
			foreach (var c in components) AddComponent(c);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return (Transform)_components[0]; } }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!_activeSelf || _destroyed) return false;
				var p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.ActiveChanged(this, after);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			c.OnAddedInternal();
			Engine.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in _components)
				if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			// Unlike Unity, where GetComponent only looks and gives null when nothing matches,
			// this stub adds a new component and returns it when the object is marked _blank and
			// the missing type is a non-abstract component type.
			if (_blank && !_destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		/// <summary>
		/// The options argument is ignored here. In Unity, RequireReceiver logs an error when no
		/// component has a method of that name, which this stub never does.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, true); }

		// every behaviour's method of that name (none is required: every caller passes DontRequireReceiver)
		internal void SendMessage(string methodName, object value, bool hasValue)
		{
			foreach (var c in _components.ToArray())
				if (!c._destroyed && c is MonoBehaviour) Engine.CallByName(c, methodName, value, hasValue);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.FindWithTag(tag); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			var filter = go.AddComponent<MeshFilter>();
			filter.sharedMesh = Mesh.Primitive(type);
			go.AddComponent<MeshRenderer>().material = new Material((Shader)null);
			// Only spheres and cubes get a collider in this stub. Unity also gives capsules and
			// cylinders a capsule collider, and planes and quads a mesh collider.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }

		public Transform transform { get { return _gameObject.transform; } }

		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

		internal virtual void OnAddedInternal() { }

		// after a copy by Instantiate: drop what must not be shared with the original
		internal virtual void OnCopiedInternal() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this, value);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator _routine;
		internal MonoBehaviour _owner;
		internal float _waitUntil = -1;
		internal Coroutine _waitFor;
		internal bool _done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started, _enableSent;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine); }

	}
}
