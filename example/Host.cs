// The Unity player's stand-in: registers a builder for each scene and the prefabs and data of
// Resources, loads the first scene, runs frames and turns input lines into clicks, time, mouse and
// keys. After each action it prints every Text of an active object whose text changed and every
// Image whose sprite changed (the stand-in for the screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	readonly TextWriter _out;
	readonly Dictionary<object, string> _shown = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);

	public Host(TextWriter output) { _out = output; }

	// a fresh player: scene builders and resources registered, the first scene ("Name") loaded
	public void Start() { Start("Name"); }

	public void Start(string firstScene)
	{
		Engine.Reset();
		Engine.Output = _out;
		Common.setInitFlag(false);
		Prefabs.Register();
		StartScenes.Register();
		MainMenuScene.Register();
		BattleScenes.Register();
		Engine.LoadScene(firstScene);
		Show();
	}

	// one action: "PATH METHOD [INT]", "wait SECONDS", "down|up BUTTON X Y", "move X Y", "key K"
	public void Do(string line)
	{
		var words = line.Trim().Split(' ');
		if (words.Length == 0 || words[0].Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "down":
			case "up":
				Mouse(words[2], words[3]);
				Input.SetMouseButton(int.Parse(words[1]), words[0] == "down");
				Engine.Step();
				break;
			case "move":
				Mouse(words[1], words[2]);
				Engine.Step();
				break;
			case "key":
				Input.SetKey(words[1], true);
				Engine.Step();
				Input.SetKey(words[1], false);
				break;
			default:
				Click(words);
				break;
		}
		Show();
	}

	// the player quits: OnApplicationQuit (the save stays in PlayerPrefs)
	public void Quit() { Engine.Quit(); }

	static void Mouse(string x, string y)
	{
		Input.mousePosition = new Vector3(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture), 0);
	}

	// a click on the shown control at PATH, wired to METHOD of the first script that has it, from the
	// control up through its parents
	void Click(string[] words)
	{
		int n = words.Length, arg;
		bool hasArg = n >= 3 && int.TryParse(words[n - 1], out arg);
		int methodAt = hasArg ? n - 2 : n - 1;
		string path = string.Join(" ", words, 0, methodAt);
		var target = GameObject.Find(path);
		if (target == null) { _out.WriteLine("no active object " + path); return; }
		if (!Engine.Click(target, words[methodAt], hasArg ? (object)int.Parse(words[n - 1]) : null, hasArg)) Debug.LogError("no " + words[methodAt] + " on " + path);
		Engine.Step();
	}

	void Show()
	{
		foreach (var root in Engine.Roots) Show(root.transform, root.name);
	}

	void Show(Transform t, string path)
	{
		if (!t.gameObject.activeSelf) return;
		var text = Engine.FindComponent<Text>(t.gameObject);
		if (text != null) Show(text, path, text.text);
		var image = Engine.FindComponent<Image>(t.gameObject);
		if (image != null) Show(image, path, image.sprite == null ? null : "[" + image.sprite.name + "]");
		foreach (Transform child in t) Show(child, path + "/" + child.name);
	}

	void Show(object shown, string path, string value)
	{
		string before;
		bool known = _shown.TryGetValue(shown, out before);
		if (known ? before != value : !string.IsNullOrEmpty(value)) _out.WriteLine(path + ": " + value);
		_shown[shown] = value;
	}
}
