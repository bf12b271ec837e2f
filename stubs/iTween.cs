// Stand-in for the iTween plug-in: ValueTo, MoveTo, RotateTo, ScaleTo and Stop, tweening over the
// frames with iTween's keys (case ignored) and ease types, and sending "onupdate"/"oncomplete" by
// name (to "onupdatetarget"/"oncompletetarget" where given) as iTween does.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds an iTween component with lowercased arguments; Update waits out the delay, Begin
/// takes the start values, then each frame eases progress, sets the transform or sends onupdate,
/// and at the end sends oncomplete and removes the component. Keys such as speed, looptype and
/// onstart are ignored, unlike iTween.
/// </summary>
public class iTween : MonoBehaviour
{
	Hashtable _args;
	string _type;
	float _time, _delay, _elapsed;
	bool _running, _stopped;
	Func<float, float> _ease;
	Vector3 _from, _to;
	Color _fromColor, _toColor;
	bool _isLocal, _color, _vector;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	// stops and removes every tween on the object
	public static void Stop(GameObject target)
	{
		foreach (var c in target._components.ToArray())
			if (c is iTween t && !t._stopped) t.Dispose();
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		var lowered = new Hashtable();
		foreach (DictionaryEntry e in args) lowered[e.Key.ToString().ToLowerInvariant()] = e.Value;
		var t = (iTween)target.AddComponent(typeof(iTween));
		t._type = type;
		t._args = lowered;
		t._time = lowered.Contains("time") ? Convert.ToSingle(lowered["time"]) : 1f;
		t._delay = lowered.Contains("delay") ? Convert.ToSingle(lowered["delay"]) : 0f;
		t._isLocal = lowered.Contains("islocal") && Convert.ToBoolean(lowered["islocal"]);
		t._ease = Ease(lowered.Contains("easetype") ? lowered["easetype"].ToString() : "easeOutExpo");
	}

	void Dispose()
	{
		_stopped = true;
		Destroy(this);
	}

	public void Update()
	{
		if (_stopped) return;
		if (!_running)
		{
			_delay -= Time.deltaTime;
			if (_delay > 1e-5f) return;
			Begin();
		}
		_elapsed += Time.deltaTime;
		float p = _time <= 0 ? 1 : Math.Min(1f, _elapsed / _time);
		Apply(_ease(p));
		if (p >= 1)
		{
			_stopped = true;
			CallBack("oncomplete");
			Destroy(this);
		}
	}

	// the starting values are taken when the tween begins (after its delay); a new move, rotate or
	// scale tween ends a running one of its kind on the object
	void Begin()
	{
		_running = true;
		foreach (var c in gameObject._components.ToArray())
			if (c is iTween other && other != this && other._running && !other._stopped && other._type == _type && _type != "value") other.Dispose();
		Transform t = transform;
		switch (_type)
		{
			case "value":
				object from = _args["from"], to = _args["to"];
				// Vector2 and Rect values fail here, though iTween's ValueTo tweens them.
				if (from is Color) { _color = true; _fromColor = (Color)from; _toColor = (Color)to; }
				else if (from is Vector3) { _vector = true; _from = (Vector3)from; _to = (Vector3)to; }
				else { _from = new Vector3(Convert.ToSingle(from), 0, 0); _to = new Vector3(Convert.ToSingle(to), 0, 0); }
				break;
			case "move":
				_from = _isLocal ? t.localPosition : t.position;
				_to = Target("position", _from);
				break;
			case "rotate":
				_from = _isLocal ? t.localEulerAngles : t.eulerAngles;
				Vector3 r = Target("rotation", _from);
				_to = new Vector3(_from.x + Mathf.DeltaAngle(_from.x, r.x), _from.y + Mathf.DeltaAngle(_from.y, r.y), _from.z + Mathf.DeltaAngle(_from.z, r.z));
				break;
			case "scale":
				_from = t.localScale;
				_to = Target("scale", _from);
				break;
		}
	}

	Vector3 Target(string key, Vector3 current)
	{
		Vector3 v = _args.Contains(key) ? (Vector3)_args[key] : current;
		if (_args.Contains("x")) v.x = Convert.ToSingle(_args["x"]);
		if (_args.Contains("y")) v.y = Convert.ToSingle(_args["y"]);
		if (_args.Contains("z")) v.z = Convert.ToSingle(_args["z"]);
		return v;
	}

	void Apply(float e)
	{
		Vector3 v = new Vector3(Mathf.LerpUnclamped(_from.x, _to.x, e), Mathf.LerpUnclamped(_from.y, _to.y, e), Mathf.LerpUnclamped(_from.z, _to.z, e));
		Transform t = transform;
		switch (_type)
		{
			case "value":
				object value;
				if (_color) value = new Color(Mathf.LerpUnclamped(_fromColor.r, _toColor.r, e), Mathf.LerpUnclamped(_fromColor.g, _toColor.g, e), Mathf.LerpUnclamped(_fromColor.b, _toColor.b, e), Mathf.LerpUnclamped(_fromColor.a, _toColor.a, e));
				else if (_vector) value = v;
				else value = v.x;
				CallBack("onupdate", value);
				return;
			case "move":
				if (_isLocal) t.localPosition = v; else t.position = v;
				break;
			case "rotate":
				if (_isLocal) t.localEulerAngles = v; else t.eulerAngles = v;
				break;
			case "scale":
				t.localScale = v;
				break;
		}
		CallBack("onupdate");
	}

	void CallBack(string key) { CallBack(key, _args[key + "params"]); }

	void CallBack(string key, object value)
	{
		if (!_args.Contains(key)) return;
		var target = _args[key + "target"] as GameObject ?? gameObject;
		if (target) target.SendMessage(_args[key].ToString(), value, value != null);
	}

	/// <summary>
	/// Only these seven names work and any other throws; iTween also has types such as spring,
	/// bounce and elastic.
	/// </summary>
	static Func<float, float> Ease(string name)
	{
		switch (name.ToLowerInvariant())
		{
			case "linear": return p => p;
			case "easeinquad": return p => p * p;
			case "easeoutquad": return p => -p * (p - 2);
			case "easeinoutquad": return p => p < 0.5f ? 2 * p * p : -2 * p * p + 4 * p - 1;
			case "easeincubic": return p => p * p * p;
			case "easeoutcubic": return p => { p -= 1; return p * p * p + 1; };
			case "easeoutexpo": return p => p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
			default: throw new ArgumentException("iTween: no ease type " + name);
		}
	}
}
