/*
 * Slides a dialogue character image with iTween between a rest x, taken from the transform by
 * init, and _exitX, and can swap its sprite between an exit and a re-entry. Each effect sets
 * _effectFlag and stores a completion callback. iTween's oncomplete message calls
 * oncompleteEffect, which clears the flag and calls that callback. _effectMode records the running
 * effect, so endEffect can snap the transform to that effect's end position and still fire the
 * callback. changeEffect chains exitEffect into entryEffect and keeps the mode at changeEffect
 * while the chain runs.
 */
using UnityEngine;

using Boo.Lang;

/**
 * セリフキャラクター
 *
 *
 * @version		1.0
 */
[System.Serializable]
public class UI_SerifCharacter : MonoBehaviour
{
	//キャラの待機位置
	public float _exitX;
	
	/// <summary>
	/// Lets Start skip init when init already ran before the first frame, so the rest position is
	/// not captured a second time.
	/// </summary>
	private bool _initFlag;
	//待機位置
	private Vector3 _initPosition;
	//エフェクト用調整位置
	private Vector3 _tmpPosition = new Vector3 ();
	//キャラ画像
	private UnityEngine.UI.Image _image;
	//画像変更用
	private string _tmpName = string.Empty;
	//エフェクトモード
	private string _effectMode = string.Empty;
	//エフェクトの終了フラグ
	private bool _effectFlag;
	//エフェクト終了時の実行関数
	private ICallable _compFunc;
	
	public virtual void Awake () {
		_image = GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
	}
	
	public virtual void Start () {
		if (!_initFlag) {
			init ();
		}
	}
	
	/**
	 *	初期設定
	 */
	public virtual void init () {
		_initFlag = true;
		
		_initPosition.x = transform.position.x;
		_initPosition.y = transform.position.y;
		_initPosition.z = transform.position.z;
		
		// Only y and z are copied here; each effect sets x to its own target, so tween targets
		// keep the rest height and depth.
		_tmpPosition.y = _initPosition.y;
		_tmpPosition.z = _initPosition.z;
	}

	/**
	 *	エフェクトフラグ取得
	 *	
	 *	@return	flag	エフェクトフラグ
	 */
	public virtual bool getEffectFlag () {
		return _effectFlag;
	}

	/**
	 *	キャラ画像変更
	 *	
	 *	@param	name			キャラ画像名
	 */
	public virtual void setImage (string name) {
		_image.sprite = Resources.Load ("Image/" + name, typeof(Sprite)) as Sprite;
	}

	/**
	 *	登場待機
	 */
	public virtual void entry () {
		// This local copies the current position and changes only x, so y and z stay where they
		// are; the field of the same name is not touched.
		var _tmpPosition = transform.position;
		_tmpPosition.x = _initPosition.x;
		transform.position = _tmpPosition;
	}
	
	/**
	 *	片付け待機
	 */
	public virtual void exit () {
		var _tmpPosition = transform.position;
		_tmpPosition.x = _exitX;
		transform.position = _tmpPosition;
	}
	
	/**
	 *	登場エフェクト
	 *
	 *	@param	func	終了時の実行関数
	 */
	public virtual void entryEffect (ICallable func) {
		// Keeps the mode at changeEffect when this runs as a step of changeEffect, so endEffect
		// still knows a swap is in progress.
		if (_effectMode != "changeEffect") {
			_effectMode = "entryEffect";
		}
		
		_effectFlag = true;
		_compFunc = func;
		_tmpPosition.x = _initPosition.x;
		
		// Stops any running tween first, so a tween from an earlier effect no longer moves the
		// object or sends its own oncomplete.
		iTween.Stop (gameObject);

		iTween.MoveTo (gameObject, iTween.Hash (
			"position", _tmpPosition, 
			"time", 0.5f,
			"easeType", "easeOutCubic",
			"oncomplete", "oncompleteEffect"));
	}

	/**
	 *	退場エフェクト
	 *
	 *	@param	func	終了時の実行関数
	 */
	public virtual void exitEffect (ICallable func) {
		if (_effectMode != "changeEffect") {
			_effectMode = "exitEffect";
		}
		
		_effectFlag = true;
		_compFunc = func;
		_tmpPosition.x = _exitX;
		
		iTween.Stop (gameObject);
		
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", _tmpPosition, 
			"time", 0.5f,
			"easeType", "easeOutCubic",
			"oncomplete", "oncompleteEffect"));
	}
	
	/**
	 *	エフェクト終了処理
	 */
	protected virtual void oncompleteEffect () {
		_effectFlag = false;
		
		if (_compFunc != null) {
			_compFunc.Call (new object[0]);
		}
	}

	/**
	 *	キャラ入れ替えエフェクト
	 * 
	 *	@param	name	キャラ画像名
	 *	@param	func	終了時の実行関数
	 */
	public virtual void changeEffect (string name, ICallable func) {
		_effectMode = "changeEffect";
		_effectFlag = true;
		_tmpName = name;
		
		// Only these nested callbacks hold func, because each step overwrites _compFunc. If
		// endEffect runs during the exit step, it calls the exit callback, which sets the new
		// sprite and starts the entry.
		exitEffect (new CallableAction (delegate () {
			// Set again because oncompleteEffect cleared the flag just before it called this
			// callback.
			_effectFlag = true;
			setImage (name);
			entryEffect (new CallableAction (delegate () {
				_effectMode = string.Empty;
				_tmpName = string.Empty;
				if (func != null) {
					func.Call (new object[0]);
				}
			}));
		}));
	}

	/**
	 *	ジャンプエフェクト
	 *	
	 *	@param	func	終了時の実行関数
	 */
	public virtual void jumpEffect (ICallable func) {
		_effectMode = "jumpEffect";
		_effectFlag = true;
		_compFunc = func;
		_tmpPosition.x = _initPosition.x;
		// Rises 100 units above the rest height in 0.25 s. A second tween, delayed by 0.25 s,
		// brings it back down, and only that second tween sends oncomplete.
		_tmpPosition.y = _initPosition.y + 100;

		iTween.Stop (gameObject);
		
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", _tmpPosition, 
			"time", 0.25f,
			"easeType", "easeOutCubic"));
			
		// Vector3 is a struct, so the first hash already holds its own copy; lowering y here
		// affects only the second tween.
		_tmpPosition.y = _initPosition.y;
		
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", _tmpPosition, 
			"time", 0.25f,
			"delay", 0.25f,
			"easeType", "easeInCubic",
			"oncomplete", "oncompleteEffect"));
	}
	
	/**
	 *	エフェクト強制終了
	 */
	public virtual void endEffect () {
		// Read before the branches because the change branch resets _effectMode to empty.
		bool changeFlag = _effectMode == "changeEffect";
		iTween.Stop (gameObject);
		_effectFlag = false;
		
		if (_effectMode == "entryEffect") {
			var _tmpPosition = transform.position;
			// this._tmpPosition.x holds the target x of the last move that was started, which for
			// an entry is the rest x.
			_tmpPosition.x = this._tmpPosition.x;
			transform.position = _tmpPosition;
		} else if (_effectMode == "exitEffect") {
			var _tmpPosition = transform.position;
			_tmpPosition.x = _exitX;
			transform.position = _tmpPosition;
		} else if (_effectMode == "changeEffect") {
			var _tmpPosition = transform.position;
			_tmpPosition.x = this._tmpPosition.x;
			transform.position = _tmpPosition;
			
			// Applies the pending sprite. If the exit step had already finished, this loads the
			// same name again.
			setImage (_tmpName);
			
			_effectMode = string.Empty;
		} else if (_effectMode == "jumpEffect") {
			var _tmpPosition = transform.position;
			_tmpPosition.x = _initPosition.x;
			transform.position = _tmpPosition;
			
			_tmpPosition.y = _initPosition.y;
			transform.position = _tmpPosition;
		}
		
		// For a swap stopped during the exit step, this callback sets the sprite and starts
		// entryEffect. That turns _effectFlag on again with the mode now entryEffect, so the
		// recursive call below snaps to the rest x and runs the outer func once.
		if (_compFunc != null) {
			_compFunc.Call (new object[0]);
		}
		
		//入れ替えの退場中だった場合は、続く登場エフェクトも終了
		if (changeFlag && _effectFlag) {
			endEffect ();
		}
	}
}
