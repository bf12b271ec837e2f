/*
 * Types a line of dialogue into a Text one character at a time. An iTween ValueTo from 0 to the
 * string length serves as a timer, and its onupdate shows that many characters. A finished or
 * forcibly ended animation clears the busy flag and runs the stored callback; setSerif shows text
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

/**
 * セリフ＆ネームスクリプト
 *
 *
 * @version		1.0
 */
[System.Serializable]
public class UI_SerifText : MonoBehaviour
{
	//1文字の文字送りしてくる時間
	public float animationSpeed = 0.05f;
	
	//テキスト包含UIコンポーネント
	private Text _textSerif;
	//セリフ文字列
	private string _textStr;
	//アニメーション完了する文字数
	private int _textAnimationLength;
	//文字アニメーション用フラグ
	private bool _textAnimationFlag;
	//文字送り終了時の実行関数
	private ICallable _compFunc;

	public virtual void Awake () {
		_textSerif = GetComponent (typeof(Text)) as Text;
		setSerif (string.Empty);
	}
	
	/**
	 *	セリフセット（アニメーションなし即時表示）
	 *	
	 *	@param	str	セリフ文字列
	 */
	public virtual void setSerif (string str) {
		_textSerif.text = str;
	}
	
	/**
	 *	セリフセット
	 *
	 *	@param	str	セリフ文字列
	 *	@param	func	文字送り終了時の実行関数
	 */
	public virtual void setSerifAnimation (string str, ICallable func) {
		// Empty text, or a call made while typing is running, does not start a new animation; the
		// callback runs at once instead.
		if (_textSerif && str != string.Empty && !_textAnimationFlag) {
			//場当たり的な処理で申し訳ありません。
			iTween.Stop (gameObject);
			
			//文字クリア
			_textSerif.text = string.Empty;
			_textStr = str;
			//アニメーション完了する文字数
			_textAnimationLength = str.Length;
			//文字アニメーションフラグ
			_textAnimationFlag = true;
			//文字送り終了時の実行関数
			_compFunc = func;
			
			//疑似タイマー（Tween使用する）
			iTween.ValueTo (gameObject, iTween.Hash (
				"from", 0, 
				"to", _textAnimationLength, 
				"time", animationSpeed * _textAnimationLength,
				"onupdate", "textAnimation",
				"oncomplete", "onCompleteAnimation"
				));
		} else {
			if (func != null) {
				func.Call (new object[0]);
			}
		}
	}
	
	/**
	 *	表示する文字を徐々に増やす
	 *	
	 *	@param	num	表示文字数
	 */
	protected virtual void textAnimation (float num) {
		// num rises from 0 to the length and the cast truncates it. With 10 characters at 0.05 s
		// each, the full line appears after 0.5 s.
		_textSerif.text = _textStr.Substring (0, (int)num);
	}

	/**
	 *	文字送り終了時の実行
	 *	
	 */
	protected virtual void onCompleteAnimation () {
		_textAnimationFlag = false;
		
		if (_compFunc != null) {
			_compFunc.Call (new object[0]);
		}
	}
	
	/**
	 *	文字送りアニメーション強制終了
	 *	
	 */
	public virtual void endAnimation () {
		// Works whether or not typing is in progress: it shows the last stored string and calls
		// the stored callback.
		iTween.Stop (gameObject);
		
		_textAnimationFlag = false;
		_textSerif.text = _textStr;
		
		//文字送り終了時の実行関数
		if (_compFunc != null) {
			_compFunc.Call (new object[0]);
		}
	}

	/**
	 *	文字送りアニメーションフラグの取得
	 *	
	 *	@return	flag	アニメーション処理中フラグ
	 */
	public virtual bool getTextAnimationFlag () {
		return _textAnimationFlag;
	}

	/**
	 *	文字送り終了時の実行関数設定
	 *	
	 *	@param	func	文字送り終了時の実行関数
	 */
	public virtual void setCompFunc (ICallable func) {
		_compFunc = func;
	}
}
