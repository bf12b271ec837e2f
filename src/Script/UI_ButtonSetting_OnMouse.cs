/*
 * Tints a button's Image by its state and forwards clicks to a stored function. Selection wins
 * over hover, and hover wins over the normal color. Hover and click only act while the Image
 * accepts raycasts, so setRaycastTarget(false) turns both off. Entering and leaving also set the
 * shared Common.uiEnter flag. The click handler is whatever setMouseClickFunc stored last, called
 * with no arguments.
 */
using UnityEngine;
using UnityEngine.UI;

// ボタンのマウスオーバー・選択・クリック設定
[System.Serializable]
public class UI_ButtonSetting_OnMouse : MonoBehaviour {
	public Color normalColor = Color.white;
	public Color enterColor = new Color(1.0f, 1.0f, 0.6f, 1.0f);
	public Color selectColor = new Color(1.0f, 0.8f, 0.4f, 1.0f);

	private Image _image;
	private bool _enterFlag;
	private bool _selectFlag;
	private Boo.Lang.ICallable _mouseClickFunc;

	#region 初期化
	public void Awake() {
		init();
	}

	public void init() {
		_enterFlag = false;
		changeColor();
	}
	#endregion

	#region マウス処理
	// マウスが乗った (ポインターを受け付けている時のみ)
	public void mouseEnter() {
		if(!image().raycastTarget) return;
		_enterFlag = true;
		Common.uiEnter = true;
		changeColor();
	}

	// マウスが離れた
	public void mouseExit() {
		_enterFlag = false;
		Common.uiEnter = false;
		changeColor();
	}

	// クリック (ポインターを受け付けている時のみ)
	public void mouseClick() {
		if(image().raycastTarget && _mouseClickFunc != null) _mouseClickFunc.Call(new object[0]);
	}

	public void setMouseClickFunc(Boo.Lang.ICallable func) {
		_mouseClickFunc = func;
	}
	#endregion

	#region 表示
	// 選択状態
	public void selectMode(bool flag) {
		_selectFlag = flag;
		changeColor();
	}

	// ポインターを受け付けるか
	public void setRaycastTarget(bool flag) {
		image().raycastTarget = flag;
	}

	// 非アクティブのまま呼ばれることもあるので、その時に取得する
	private Image image() {
		if(!_image) _image = GetComponent<Image>();
		return _image;
	}

	/// <summary>
	/// For example, a selected button under the pointer shows selectColor. Clearing the selection
	/// while the pointer stays over it falls back to enterColor.
	/// </summary>
	private void changeColor() {
		if(_selectFlag) image().color = selectColor;
		else if(_enterFlag) image().color = enterColor;
		else image().color = normalColor;
	}
	#endregion
}
