/*
 * Gives a menu panel lazy access to its child title text and close button: each is found by child
 * name on first use and cached after that.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_MainMenu_MenuBase : MonoBehaviour {
	private Text _title;
	private UI_ButtonSetting_OnMouse _buttonClose;

	public Text getTitle() {
		if(!_title) _title = transform.Find("Text_Title").GetComponent<Text>();
		return _title;
	}

	public void setTitleText(string str) {
		if(getTitle()) _title.text = str;
	}

	public UI_ButtonSetting_OnMouse getButtonClose() {
		if(!_buttonClose) _buttonClose = transform.Find("Button_Close").GetComponent<UI_ButtonSetting_OnMouse>();
		return _buttonClose;
	}
}
