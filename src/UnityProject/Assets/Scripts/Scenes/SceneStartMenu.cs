/*
 * Runs the start menu. It initialises Common, fades in and pulses the click-to-start text; on
 * Click it plays the sound, fades out and loads MainMenu. textEffect and textEffect2 call each
 * other on completion, moving the text alpha from 1 to 0.3 and back over 1.5 seconds each.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System;


[Serializable]
public class SceneStartMenu : MonoBehaviour{
	private AudioSource _audioSource;
	private Text _clickToStart;
	private float _textEffectTime;
	
	public SceneStartMenu()
	{
		_textEffectTime = 1.5f;
	}
	
	public virtual void Awake()
	{
		Transform canvas;
		UI_Fade uI_Fade;
		
		Common.init();
		_audioSource = ((AudioSource)(GetComponent(typeof(AudioSource))));
		canvas = GameObject.Find("Canvas").transform;
		uI_Fade = ((UI_Fade)(canvas.Find("FadeImage").GetComponent(typeof(UI_Fade))));
		uI_Fade.fadeInEffect(new Callback(delegate() {
		}));
		_clickToStart = ((Text)(canvas.Find("Text_ClickToStart").GetComponent(typeof(Text))));
		textEffect();
	}
	
	public virtual void textEffect()
	{
		
		
		// Stops every iTween on this object and resets alpha to 1, so each cycle begins from full
		// opacity.
		iTween.Stop(gameObject);
		int alpha;
		Color color;
		
		alpha = 1;
		color = _clickToStart.color;
		color.a = alpha;
		_clickToStart.color = color;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0.3f, "time", _textEffectTime, "onupdate", "setAlpha", "easeType", "linear", "oncomplete", "textEffect2"));
	}
	
	public virtual void textEffect2()
	{
		
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1, "time", _textEffectTime, "onupdate", "setAlpha", "easeType", "linear", "oncomplete", "textEffect"));
	}
	
	public virtual void setAlpha(float alpha)
	{
		Color color;
		
		color = _clickToStart.color;
		color.a = alpha;
		_clickToStart.color = color;
	}
	
	public virtual void Click()
	{
		playSe();
		Transform canvas;
		UI_Fade uI_Fade;
		
		canvas = GameObject.Find("Canvas").transform;
		uI_Fade = ((UI_Fade)(canvas.Find("FadeImage").GetComponent(typeof(UI_Fade))));
		// Each click plays the sound and asks for a fade-out again; the scene loads in the
		// fade-out's completion callback.
		uI_Fade.fadeOutEffect(new Callback(delegate() {
			SceneManager.LoadScene("MainMenu");
		}));
	}
	
	public virtual void playSe()
	{
		
		
		// The sound is skipped if the object has no AudioSource.
		if ((bool)_audioSource)
		{
			_audioSource.Play();
		}
	}
	
	public virtual void Main()
	{
	}
}
