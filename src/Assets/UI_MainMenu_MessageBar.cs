/*
 * A message bar that slides a line of text in from the right and then trims it away. Awake builds
 * a pad of full-width spaces as long as the Text's authored content. setSerifAnimation starts
 * textAnimation, which requeues itself on TimerFunc until the line is in place, then queues
 * textEndAnimation, which ends by running the completion callback. entryEffect is a separate
 * iTween slide with its own callback.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_MessageBar : MonoBehaviour
{
	private TimerFunc _timerFunc;
	private Text _text;
	private string _initStr;
	private string _textStr;
	private int _textLength;
	private int _textCount;
	private int _textAnimationLength;
	private int _textAnimationCount;
	private bool _textAnimationFlag;
	private ICallable _compFunc;
	private ICallable _func;

	public virtual void Awake () {
		_timerFunc = gameObject.AddComponent (typeof(TimerFunc)) as TimerFunc;
		_text = transform.Find ("Text").GetComponent (typeof(Text)) as Text;
		_textLength = _text.text.Length;
		
		for (var i = 0; i < _textLength; i++) {
			_initStr += "　";
		}
		
		_text.text = string.Empty;
	}
	
	public virtual void Start () {
		var _tmpPosition = transform.localPosition;
		_tmpPosition.y = -380;
		transform.localPosition = _tmpPosition;
	}
	
	public virtual void setSerifAnimation (string str, ICallable func) {
		_text.text = string.Empty;
		_textStr = str;
		_textCount = 0;
		_textAnimationLength = str.Length + 1;
		_textAnimationCount = 0;
		_compFunc = func;
		
		textAnimation ();
	}
	
	protected virtual void textAnimation () {
		// Example with pad length 5 and "ABC": the frames are 5 spaces, then 4+"A", 3+"AB",
		// 2+"ABC", 1+"ABC", then "ABC". textCount stops at 3 because the limit is Length+1.
		if (_textAnimationLength > _textAnimationCount) {
			_textCount = _textAnimationCount;
		}

		_text.text = _initStr.Substring (0, _textLength - _textAnimationCount) + _textStr.Substring (0, _textCount);
		
		if (_textLength > _textAnimationCount) {
			_textAnimationCount++;
			
			_timerFunc.setFunc (new CallableAction (textAnimation), 0.1f);
		} else {
			_textCount = 0;
			// Drops the limit back to str.Length so the Substring in textEndAnimation stays in
			// range.
			_textAnimationLength--;
			_timerFunc.setFunc (new CallableAction (textEndAnimation), 5.0f);
		}
	}
	
	protected virtual void textEndAnimation () {
		// With "ABC" this shows "ABC", "BC", "C" and then "", and only after that runs _compFunc.
		_text.text = _textStr.Substring (_textCount, _textAnimationLength - _textCount);
		
		if (_textAnimationLength > _textCount) {
			_textCount++;
			
			_timerFunc.setFunc (new CallableAction (textEndAnimation), 0.1f);
		} else {
			if (_compFunc != null) {
				_compFunc.Call (new object[0]);
			}
		}
	}

	public virtual void entryEffect (ICallable func) {
		_func = func;
		
		iTween.MoveTo (gameObject, iTween.Hash (
			"y", -340, 
			"time", 0.3f,
			"isLocal", true,
			"oncomplete", "complete"));
	}
	
	protected virtual void complete () {
		if (_func != null) {
			_func.Call (new object[0]);
		}
	}
}
