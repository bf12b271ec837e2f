/*
 * Shows one mail page by page. loadData fills the title and icon, turns line-break tags into line
 * breaks and shows the first page. Each touchAreaClick either finishes a running text animation or
 * starts the next page; after the last page it calls the close callback. A next icon appears at
 * the end of a page's animation only when more pages follow.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class UI_MainMenu_MenuMailDetails : MonoBehaviour {

	UnityEngine.UI.Image _icon;
	UnityEngine.UI.Text _textName;
	UI_SerifText _serifText;
	UI_NextIcon _nextIcon;

	string[] _texts;
	int _textCount;
	
	ICallable _closeFunc;
	
	public virtual void init () {
		// Lazy setup, guarded by _textName, so loadData can call init every time.
		if(!_textName){
			_icon = (transform.Find("Icon").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image);
			_textName = (transform.Find("Text_Name").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text);
			_serifText = transform.Find("Text_Details").GetComponent(typeof(UI_SerifText)) as UI_SerifText;
			_nextIcon = transform.Find("Icon_Next").GetComponent(typeof(UI_NextIcon)) as UI_NextIcon;
			
			_nextIcon.gameObject.SetActive(false);
		}
	}
	
	public virtual void loadData (MailData mailData) {
		init ();

		_textName.text = mailData.titleText;
		// _texts refers to the mail's own array, so the line-break replacement below changes
		// mailData.detailsTexts in place.
		_texts = mailData.detailsTexts;
		
		// A non-empty icon name selects a pilot icon sprite; otherwise the icon is hidden.
		if(mailData.iconImageName != string.Empty){
			_icon.gameObject.SetActive(true);
			_icon.sprite = Resources.Load<Sprite>("Image/パイロット_" + mailData.iconImageName + "_アイコン");
		}else{
			_icon.gameObject.SetActive(false);
		}
		
		int length = _texts.Length;

		for(int i = 0;i < length;i++){
			_texts[i] = _texts[i].Replace("<br/>","\r\n").Replace("<br />","\r\n").Replace("<BR />","\r\n").Replace("<BR/>","\r\n");
		}

		// Resetting to 0 and calling touchAreaClick starts the first page.
		_textCount = 0;
		
		touchAreaClick ();
	}
	
	public virtual void touchAreaClick () {
		// While text is animating, a tap only completes it; the next tap advances.
		if(!_serifText.getTextAnimationFlag()){
			if(_textCount < _texts.Length){
				_nextIcon.endEffect ();
				_nextIcon.gameObject.SetActive (false);

				_serifText.setSerifAnimation(_texts[_textCount], new ActionCallable(showNextIcon));
				
				_textCount++;
			}else{
				close();
			}
		}else{
			_serifText.endAnimation();
		}

	}

	public virtual bool getTextAnimationFlag () {
		return _serifText.getTextAnimationFlag ();
	}
	
	public virtual void setCloseFunc (ICallable func) {
		_closeFunc = func;
	}
	
	public virtual void endEffect () {
		// Clearing the completion callback first stops showNextIcon from firing when the animation
		// is forced to end.
		_serifText.setCompFunc (null);
		_serifText.endAnimation ();
		
		_nextIcon.endEffect ();
	}
	
	public virtual void close () {
		if(_closeFunc != null)_closeFunc.Call (new object[0]);
	}
	
	public virtual void OnDisable () {
		bool checkTrue = true;
		
		// When the panel is hidden mid-animation, the animation and the next icon are stopped.
		if(_serifText.getTextAnimationFlag() == checkTrue)endEffect();
	}
	
	public virtual void Main () {}

	internal void showNextIcon () {
		if(_textCount < _texts.Length){
			_nextIcon.gameObject.SetActive(true);
			_nextIcon.startEffect();
		}
	}
}
