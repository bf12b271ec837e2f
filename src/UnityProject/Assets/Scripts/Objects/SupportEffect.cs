/*
 * Plays this object's explosion sound through SoundPlay's per-clip gate when it starts. It then
 * has a TimerFunc_Simple on the same object destroy it, with a delay argument of 4. Both
 * components must exist on the object, since neither lookup is checked.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine;
using System;


[Serializable]
public class SupportEffect : MonoBehaviour{
	public float initSize;
	public float time;
	public float endTime;
	public int   attackNum;
	public bool  genocideFlag;
	private int  _nationType;
	private Renderer _renderer;
	private Color    _color;
	private AudioSource _seExplosion;

	public SupportEffect()
	{
		time = 0.5f;
		endTime = 1;
		attackNum = 1;
		_nationType = -1;
	}
	
	public virtual void Awake()
	{
		_seExplosion = ((AudioSource)(GetComponent(typeof(AudioSource))));
	}
	
	public virtual void Start()
	{
		SoundPlay.playSE(_seExplosion);
		TimerFunc_Simple tf;
		
		tf = ((TimerFunc_Simple)(GetComponent(typeof(TimerFunc_Simple))));
		tf.setFunc(new Callback(delegate() {
			UnityEngine.Object.Destroy(gameObject);
		}), 4);
	}
	
	public virtual void Main()
	{
	}
}
