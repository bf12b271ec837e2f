/*
 * Pulses an object's brightness forever with two linear iTween tweens. The first goes from the
 * material's starting _TintColor alpha down to 0.2 over time seconds; the second waits time
 * seconds and then returns; its completion calls end, which starts both again.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using System;


[Serializable]
public class StardustEffect : MonoBehaviour{
	private float    time;
	private float    _alpha;
	private Renderer _renderer;
	private Color    _color;
	
	public StardustEffect()
	{
		time = 3;
	}

	public virtual void Awake()
	{
		_renderer = GetComponent<Renderer>();
		_color = GetComponent<Renderer>().material.GetColor("_TintColor");
		_alpha = _color.a;
		effectStart();
	}
	
	public virtual void effectStart()
	{
		
		
		// The tweened value feeds setColor, so it sets r, g and b while alpha keeps the value read
		// in Awake. With alpha 0.5 and time 3, brightness falls from 0.5 to 0.2 over 3 seconds and
		// is back at 0.5 by 6.
		iTween.ValueTo(gameObject, iTween.Hash("from", _alpha, "to", 0.2f, "time", time, "easeType", "linear", "onupdate", "setColor"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.2f, "to", _alpha, "time", time, "delay", time, "easeType", "linear", "onupdate", "setColor", "oncomplete", 
			"end"));
	}
	
	public virtual void end()
	{
		effectStart();
	}
	
	public virtual void setAlpha(float alpha)
	{
		_color.a = alpha;
		_renderer.material.SetColor("_TintColor", _color);
	}
	
	public virtual void setColor(float brightness)
	{
		_color.r = brightness;
		_color.g = brightness;
		_color.b = brightness;
		_renderer.material.SetColor("_TintColor", _color);
	}
	
	public virtual void Main()
	{
	}
}
