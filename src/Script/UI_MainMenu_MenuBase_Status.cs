/*
 * Owns a status screen's title bar and three status panels and caches them in init. Other scripts,
 * such as the icon list, fetch the panels through the getters and switch each part on or off. init
 * must run before any getter or setter; until then the getters return null and the setters throw.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_MainMenu_MenuBase_Status : MonoBehaviour {
	private GameObject _title;
	private UI_ButtonSetting_OnMouse _buttonClose;
	private Text _titleText;
	private UI_MainMenu_UnitStatus _unitStatus;
	private UI_MainMenu_PilotStatus _pilotStatus;
	private UI_MainMenu_PartsStatus _partsStatus;

	public void init() {
		_title = transform.Find("Title").gameObject;
		// The close button is a child of Title, so hiding the title through setTitleActive hides
		// the close button too.
		_buttonClose = transform.Find("Title/Button_Close").GetComponent<UI_ButtonSetting_OnMouse>();
		_titleText = transform.Find("Title/Text_Title").GetComponent<Text>();
		_unitStatus = transform.Find("UnitStatus").GetComponent<UI_MainMenu_UnitStatus>();
		_pilotStatus = transform.Find("PilotStatus").GetComponent<UI_MainMenu_PilotStatus>();
		_partsStatus = transform.Find("PartsStatus").GetComponent<UI_MainMenu_PartsStatus>();
		_buttonClose.init();
	}
	public UI_MainMenu_UnitStatus getUnitStatus() {return _unitStatus;}
	public UI_MainMenu_PilotStatus getPilotStatus() {return _pilotStatus;}
	public UI_MainMenu_PartsStatus getPartsStatus() {return _partsStatus;}

	public void setAllActive(bool flag) {
		_title.SetActive(flag);
		_unitStatus.gameObject.SetActive(flag);
		_pilotStatus.gameObject.SetActive(flag);
		_partsStatus.gameObject.SetActive(flag);

		// ボタン閉じるのだけ非アクティブにしたときOnMouseExit出ないので強制的に出す
		if(!flag) _buttonClose.mouseExit();
	}

	public void setTitleActive(bool flag) {
		_title.SetActive(flag);
	}
	public void setUnitStatusActive(bool flag) {
		_unitStatus.gameObject.SetActive(flag);
	}
	public void setPilotStatusActive(bool flag) {
		_pilotStatus.gameObject.SetActive(flag);
	}
	public void setPartsStatusActive(bool flag) {
		_partsStatus.gameObject.SetActive(flag);
	}

	public void setTitleText(string str) {
		_titleText.text = str;
	}


}
