/*
 * Shows a stage's details and plays its description pages one at a time through UI_SerifText.
 * loadData fills in the name, the location text and the image, then starts the first page. Each
 * touchAreaClick either finishes the running animation or plays the next page.
 * onSerifAnimationComplete then shows the next-page icon or, after the last page, the yes and no
 * buttons. close calls the callback that setCloseFunc stored.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UI_MainMenu_MenuStageSelectDetails : MonoBehaviour
{
	UnityEngine.UI.Image _icon;
	UnityEngine.UI.Text _textName;
	UnityEngine.UI.Text _textLocation;
	UI_SerifText _serifText;
	string _text;
	string[] _texts;
	int _textCount;
	UI_NextIcon _nextIcon;
	UnityEngine.UI.Image _location;
	UI_ButtonSetting_OnMouse _buttonYes;
	UI_ButtonSetting_OnMouse _buttonNo;
	ICallable _closeFunc;
	
	
	public UI_MainMenu_MenuStageSelectDetails() {}
	public virtual void init ()
	{
		// The child lookups run only once; _textName serves as the check that init has already
		// run.
		if(!_textName)
		{
			_textName = (UnityEngine.UI.Text)transform.Find("Text_Name").GetComponent(typeof(UnityEngine.UI.Text));
			_textLocation = (UnityEngine.UI.Text)transform.Find("Text_Location").GetComponent(typeof(UnityEngine.UI.Text));
			_serifText = (UI_SerifText)transform.Find("Text_Details").GetComponent(typeof(UI_SerifText));
			_nextIcon = (UI_NextIcon)transform.Find("Icon_Next").GetComponent(typeof(UI_NextIcon));
			_nextIcon.gameObject.SetActive(false);
			_location = (UnityEngine.UI.Image)transform.Find("Location").GetComponent(typeof(UnityEngine.UI.Image) );
			_buttonYes = (UI_ButtonSetting_OnMouse)transform.Find("Button_Yes").GetComponent(typeof(UI_ButtonSetting_OnMouse) );
			_buttonNo = (UI_ButtonSetting_OnMouse)transform.Find("Button_No").GetComponent(typeof(UI_ButtonSetting_OnMouse) );
		}
	}
	
	public virtual void loadData (StageData stageData)
	{
		init();
		
		_textName.text = stageData.titleText;
		_textLocation.text = "作戦場所:" + stageData.locationText;

		// _texts is the same array object as stageData.detailsTexts, so the line-break tags
		// replaced below are rewritten in the stage data itself.
		_texts = stageData.detailsTexts;
		if(stageData.locationImageName != string.Empty)
			_location.sprite = Resources.Load<Sprite>("Image/ミッション選択背景_" + stageData.locationImageName);
		
		int textLengthCount = _texts.Length;
		for(int i = 0 ; i < textLengthCount ; i++)
		{
			_texts[i] = _texts[i].Replace("<br/>","\r\n").Replace("<br />","\r\n").Replace("<BR />","\r\n").Replace("<BR/>","\r\n");
		}
		
		// With a single page, the yes and no buttons appear at once. With several pages they stay
		// hidden until the last page completes, and with no pages nothing plays and they stay
		// hidden.
		if(textLengthCount == 1)
		{
			_buttonYes.gameObject.SetActive(true);
			_buttonNo.gameObject.SetActive(true);
		}
		else
		{
			_buttonYes.gameObject.SetActive(false);
			_buttonNo.gameObject.SetActive(false);
		}
		
		_textCount = 0;
		touchAreaClick();
	}
	
	internal void onSerifAnimationComplete(){
		if(_textCount < _texts.Length)
		{
			_nextIcon.gameObject.SetActive(true);
			_nextIcon.startEffect();
		}
		else
		{
			_buttonYes.gameObject.SetActive(true);
			_buttonNo.gameObject.SetActive(true);
		}
	}
	
	public virtual void touchAreaClick() 
	{
		if(!_serifText.getTextAnimationFlag())
		{
			if(_textCount < _texts.Length)
			{
				_nextIcon.endEffect();
				_nextIcon.gameObject.SetActive(false);
				_serifText.setSerifAnimation(_texts[_textCount], CallableAction.withArgs(args => onSerifAnimationComplete()) );
				// After this step _textCount points past the page being played, and that is the
				// value onSerifAnimationComplete compares with the page count.
				_textCount++;
			}
		}
		else
		{
			_serifText.endAnimation();
		}
	}
	
	public virtual void setCloseFunc(ICallable func) { _closeFunc = func; }
	public virtual void endEffect() {_serifText.setCompFunc(null); _serifText.endAnimation();}
	
	public virtual void close() 
	{
		_buttonYes.mouseExit();
		_buttonNo.mouseExit();
	if(_closeFunc!=null) _closeFunc.Call(new object[0]);
	}
	
	/// <summary>
	/// If the panel is hidden while an animation is running, endEffect ends that animation.
	/// </summary>
	public virtual void OnDisable() {
		bool checkTrue = true;
		if(_serifText.getTextAnimationFlag() == checkTrue)
			endEffect();
	}
	
	public virtual void Main ()
	{
	}
}
