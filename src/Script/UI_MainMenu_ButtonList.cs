/*
 * Drives a paged list of buttons. init collects the title, ID and flag Texts of each
 * Buttons/Button_i. createPageLength turns an item count into a page count, and pageNext and
 * pageBack move the page number within it. They then call the registered functions so the caller
 * can refill the texts it reaches through the getters. A click passes the button's index to the
 * click function. init must run before the other methods, which use the arrays and objects it
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;

// ページ送りのあるボタン一覧 (UI_MainMenu_IconList のボタン版)
[System.Serializable]
public class UI_MainMenu_ButtonList : MonoBehaviour {
	private GameObject[] _buttons;
	private Text[] _textTitles;
	private Text[] _textIDs;
	private Text[] _textFlags;
	private Text _textTitle;
	private GameObject _buttonBack;
	private int _pageNum;
	private int _pageLength;
	private Boo.Lang.ICallable _buttonClickFunc;
	private Boo.Lang.ICallable _pageNextFunc;
	private Boo.Lang.ICallable _pageBackFunc;

	#region 初期化
	public void init() {
		_textTitle = transform.Find("Text_Title").GetComponent<Text>();
		_buttonBack = transform.Find("Button_Back").gameObject;

		int _count = transform.Find("Buttons").childCount;
		_buttons = new GameObject[_count];
		_textTitles = new Text[_count];
		_textIDs = new Text[_count];
		_textFlags = new Text[_count];
		for(int _i = 0;_i<_count;_i++) {
			Transform _button = transform.Find("Buttons/Button_"+_i);
			_buttons[_i] = _button.gameObject;
			_textTitles[_i] = _button.Find("Text_Title").GetComponent<Text>();
			_textIDs[_i] = _button.Find("Text_ID").GetComponent<Text>();
			_textFlags[_i] = _button.Find("Text_Flag").GetComponent<Text>();
		}
	}

	public void initMode() {
		_pageNum = 0;
		_buttonBack.SetActive(false);
	}

	// 全件数からページ数を作成
	public void createPageLength(int length) {
		// Rounds up: with 4 buttons, 9 items give (9+3)/4 = 3 pages. 0 items give 0, which is
		// raised to 1 so one empty page exists.
		_pageLength = (length + _buttons.Length - 1) / _buttons.Length;
		if(_pageLength < 1) _pageLength = 1;
	}

	public void setTextTitle(string str) {
		_textTitle.text = str;
	}
	#endregion

	#region 関数登録
	public void setButtonClickFunc(Boo.Lang.ICallable func) {
		_buttonClickFunc = func;
	}

	public void setPageNextFunc(Boo.Lang.ICallable func) {
		_pageNextFunc = func;
	}

	public void setPageBackFunc(Boo.Lang.ICallable func) {
		_pageBackFunc = func;
	}
	#endregion

	#region ボタン処理
	public void buttonClick(int id) {
		if(_buttonClickFunc != null) _buttonClickFunc.Call(new object[]{id});
	}

	public void pageNext() {
		// On the last page nothing changes and no callback fires. The back button is shown once
		// the list leaves page 0.
		if(_pageNum + 1 >= _pageLength) return;
		_pageNum++;
		_buttonBack.SetActive(true);
		if(_pageNextFunc != null) _pageNextFunc.Call(new object[0]);
	}

	public void pageBack() {
		if(_pageNum <= 0) return;
		_pageNum--;
		if(_pageBackFunc != null) _pageBackFunc.Call(new object[0]);
	}
	#endregion

	public GameObject[] getButtons() {return _buttons;}
	public Text[] getTextTitles() {return _textTitles;}
	public Text[] getTextIDs() {return _textIDs;}
	public Text[] getTextFlags() {return _textFlags;}
	public int getPageNum() {return _pageNum;}
}
