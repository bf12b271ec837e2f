// Helpers for the host's scene builders: objects, children, sounds and materials, made the way
// the scenes and prefabs of the Unity project would hold them (content made up and kept small).
using System;
using UnityEngine;

public static class Build
{
	// an object of the scene (or, while Engine.CreatingAssets is set, of a prefab), under parent
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (var c in components) go.AddComponent(c);
		return go;
	}

	public static GameObject Obj(string name, params Type[] components) { return Obj(name, null, components); }

	// a prefab: out of the scene, registered under Resources path "Prefab/name" when asked
	public static GameObject Prefab(string name, bool inResources, Action<GameObject> fill)
	{
		bool before = Engine.CreatingAssets;
		Engine.CreatingAssets = true;
		try
		{
			var go = new GameObject(name);
			fill(go);
			if (inResources) Engine.RegisterResource("Prefab/" + name, go);
			return go;
		}
		finally { Engine.CreatingAssets = before; }
	}

	public static AudioSource Sound(GameObject go, string clipName)
	{
		var source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clipName };
		return source;
	}

	// a renderer with a tinted material (the effects fade their "_TintColor")
	public static T Renderer<T>(GameObject go) where T : Renderer
	{
		var r = go.AddComponent<T>();
		var m = new Material((Shader)null);
		m.SetColor("_TintColor", new Color(1, 1, 1, 1));
		r.sharedMaterial = m;
		return r;
	}

	public static GameObject Canvas()
	{
		var canvas = Obj("Canvas");
		Engine.MarkPlaceholderRoot(canvas);
		return canvas;
	}

	public static Vector3 At(float x, float y, float z) { return new Vector3(x, y, z); }
}
