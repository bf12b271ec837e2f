/*
 * Fades the attached Image's alpha with an iTween value tween: startEffect sets the starting
 * alpha, iTween calls setAlpha by name on each update and completeEffect at the end, which runs
 * the stored callback. Awake must have fetched the Image before any effect starts.
 */
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using System;


// 画面のフェード (Canvas/FadeImage)
[Serializable]
public class UI_Fade : MonoBehaviour{
	public float fadeTime;
	private Image _image;
	private ICallable _func;
	
	public UI_Fade()
	{
		fadeTime = 0.5f;
	}
	
	public virtual void Awake()
	{
		_image = ((Image)(GetComponent(typeof(Image))));
	}
	
	// 黒から透明へ、終了後に func を実行
	public virtual void fadeInEffect(ICallable func)
	{
		startEffect(1, 0, func);
	}
	
	// 透明から黒へ、終了後に func を実行
	public virtual void fadeOutEffect(ICallable func)
	{
		startEffect(0, 1, func);
	}
	
	public virtual void startEffect(float from, float to, ICallable func)
	{
		// Stopping the running tween before replacing _func means a superseded fade never calls
		// back.
		iTween.Stop(gameObject);
		_func = func;
		setAlpha(from);
		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", fadeTime, "easeType", "linear", "onupdate", "setAlpha", "oncomplete", "completeEffect"));
	}
	
	public virtual void setAlpha(float alpha)
	{
		Color color = _image.color;
		color.a = alpha;
		_image.color = color;
	}
	
	protected virtual void completeEffect()
	{
		if (_func != null)
		{
			_func.Call(new object[0]);
		}
	}
	
	// 実行中のフェードを止める
	public virtual void stopEffect()
	{
		iTween.Stop(gameObject);
		_func = null;
	}
	
	// 即座に表示状態にする
	public virtual void entry()
	{
		setAlpha(1);
	}
}
