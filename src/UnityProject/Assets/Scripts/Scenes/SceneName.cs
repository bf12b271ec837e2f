/*
 * Runs the splash scene: it fades in, then after a TimerFunc_Simple delay of 2 fades out and loads
 * StartMenu. A click skips straight to StartMenu.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;


[Serializable]
public class SceneName : MonoBehaviour{
	private bool _inputFlag;
	private TimerFunc_Simple _timerFunc;
	
	
	public SceneName()
	{
		_inputFlag = true;
	}
	
	public virtual void Awake()
	{
		Transform canvas;
		UI_Fade uI_Fade;
		
		canvas = GameObject.Find("Canvas").transform;
		uI_Fade = ((UI_Fade)(canvas.Find("FadeImage").GetComponent(typeof(UI_Fade))));
		uI_Fade.fadeInEffect(new Callback(delegate() {
			// The timer exists only once the fade-in has finished, which is why Click checks it
			// before stopping it.
			_timerFunc = ((TimerFunc_Simple)(gameObject.AddComponent(typeof(TimerFunc_Simple))));
			_timerFunc.setFunc(new Callback(delegate() {
				uI_Fade.fadeOutEffect(new Callback(delegate() {
					SceneManager.LoadScene("StartMenu");
				}));
			}), 2);
		}));
	}
	
	public virtual void Click()
	{
		
		
		if (_inputFlag == true)
		{
			// Only the first click acts; later clicks do nothing.
			_inputFlag = false;
			var canvas = GameObject.Find("Canvas").transform;
			var uI_Fade = ((UI_Fade)(canvas.Find("FadeImage").GetComponent(typeof(UI_Fade))));
			uI_Fade.stopEffect();
			uI_Fade.entry();
			
			if ((bool)_timerFunc)
			{
				_timerFunc.stopFunc();
			}
			
			SceneManager.LoadScene("StartMenu");
		}
	}
	
	public virtual void Main()
	{
	}
}
