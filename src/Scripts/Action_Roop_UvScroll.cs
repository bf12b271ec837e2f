/*
 * Scrolls the main texture offset of this object's material, with the motion switched on and off
 * through an Action_Base toggle. Awake registers the on, off and switch callbacks on an added
 * Action_Base, and creates a child object carrying Action_Roop whose active state gates the
 * scrolling. Exactly one of moveXY, moveX or moveY becomes the Action_Roop update callback, picked
 * by the axis flags. All three share _num and _offset.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Action_Roop_UvScroll : MonoBehaviour
{
	public bool actionStart;

	public bool selectMode;

	public bool xMove;

	public bool yMove;

	public float speed = 1f;

	private Action_Base _actionBase;

	private Action_Roop _actionRoop;

	private Material _material;

	private float _num;

	private Vector2 _offset = default(Vector2);

	public virtual void Awake()
	{
		bool checkTrue = true;
		_actionBase = (Action_Base)gameObject.AddComponent(typeof(Action_Base));
		_actionBase.setSelectMode(selectMode);
		_actionBase.setOnFunc(new CallableFunc(args => { on(); return null; }));
		_actionBase.setOffFunc(new CallableFunc(args => { off(); return null; }));
		_actionBase.setSwitchFunc(new CallableFunc(args => { flip((bool)args[0]); return null; }));
		// The scrolling runs on a separate child, so on() and off() only need to activate or
		// deactivate that child.
		GameObject roopObject = new GameObject();
		roopObject.transform.parent = transform;
		_actionRoop = (Action_Roop)roopObject.AddComponent(typeof(Action_Roop));
		_actionRoop.gameObject.SetActive(actionStart);
		// Both flags take precedence over a single axis. With neither flag set, no update callback
		// is registered and nothing scrolls.
		if (xMove == checkTrue && yMove == checkTrue)
		{
			_actionRoop.setUpdateFunc(new CallableFunc(args => { moveXY(); return null; }));
		}
		else if (xMove == checkTrue)
		{
			_actionRoop.setUpdateFunc(new CallableFunc(args => { moveX(); return null; }));
		}
		else if (yMove == checkTrue)
		{
			_actionRoop.setUpdateFunc(new CallableFunc(args => { moveY(); return null; }));
		}
		_material = ((Renderer)GetComponent(typeof(Renderer))).material;
	}

	public virtual void on()
	{
		_actionRoop.gameObject.SetActive(true);
	}

	public virtual void off()
	{
		_actionRoop.gameObject.SetActive(false);
	}

	public virtual void moveXY()
	{
		// The offset wraps back into 0..1 at most once per call. For example, with speed 1, _num
		// 0.98 and deltaTime 0.05, _num becomes 1.03 and then 0.03. With a negative speed, -0.02
		// becomes 0.98.
		_num += speed * Time.deltaTime;
		if (!(_num <= 1f))
		{
			_num -= 1f;
		}
		else if (!(_num >= 0f))
		{
			_num += 1f;
		}
		_offset.x = _num;
		_offset.y = _num;
		_material.SetTextureOffset("_MainTex", _offset);
	}

	public virtual void moveX()
	{
		_num += speed * Time.deltaTime;
		if (!(_num <= 1f))
		{
			_num -= 1f;
		}
		else if (!(_num >= 0f))
		{
			_num += 1f;
		}
		// Only x is written, so y keeps whatever _offset.y already holds, which is 0 from its
		// default.
		_offset.x = _num;
		_material.SetTextureOffset("_MainTex", _offset);
	}

	public virtual void moveY()
	{
		_num += speed * Time.deltaTime;
		if (!(_num <= 1f))
		{
			_num -= 1f;
		}
		else if (!(_num >= 0f))
		{
			_num += 1f;
		}
		_offset.y = _num;
		_material.SetTextureOffset("_MainTex", _offset);
	}

	public virtual void flip(bool flag)
	{
		// Negating speed reverses the scroll direction, and the wrap in the move methods handles
		// the resulting negative values.
		speed = 0f - speed;
	}
}
