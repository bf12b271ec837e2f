/*
 * Shows a list of icon images, moves a shared cursor onto whichever icon the pointer enters, and
 * forwards enter, click and load events to callbacks that callers register. init must run first.
 * It reads the three status panels from the MenuBase_Status object, so that object's init has to
 * have run already or the cached panels are null.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_MainMenu_IconList : MonoBehaviour {
	private UI_MainMenu_UnitStatus _unitStatus;
	private UI_MainMenu_PilotStatus _pilotStatus;
	private UI_MainMenu_PartsStatus _partsStatus;
	private GameObject _cursor;
	private GameObject _numsObj;
	private GameObject _newsObj;
	private Image[] _iconObjs;
	private Boo.Lang.ICallable _iconEnterFunc;
	private Boo.Lang.ICallable _iconExitFunc;
	private Boo.Lang.ICallable _iconClickFunc;
	private Boo.Lang.ICallable _loadDataFunc;
	private Boo.Lang.ICallable _closeFunc;

	#region 初期化
	public void init() {
		UI_MainMenu_MenuBase_Status _status = GameObject.Find("MenuBase_Status").GetComponent<UI_MainMenu_MenuBase_Status>();
		_unitStatus = _status.getUnitStatus();
		_pilotStatus = _status.getPilotStatus();
		_partsStatus = _status.getPartsStatus();
		_cursor = transform.Find("Cursor").gameObject;
		_cursor.SetActive(false);

		_numsObj = transform.Find("Nums").gameObject;
		_newsObj = transform.Find("News").gameObject;

		// Icons are fetched by name, so the children of Icons must be named Icon_0 up to one less
		// than their count; with three children the loop looks up Icon_0, Icon_1 and Icon_2.
		int _count = transform.Find("Icons").childCount;
		_iconObjs = new Image[_count];
		for(int _i = 0;_i<_count;_i++) _iconObjs[_i] = transform.Find("Icons/Icon_"+_i).GetComponent<Image>();
	}

	public void initIcons() {
		int _length = _iconObjs.Length;
		// Every icon gets the same sprite, and Resources.Load is called once per icon.
		for(int _i=0;_i<_length;_i++) _iconObjs[_i].sprite = Resources.Load<Sprite>("Image/カーソル");
	}
	#endregion

	#region アクティブ化
	public void setNumsObjActive(bool flag) {
		_numsObj.SetActive(flag);
	}
	public void setNewsObjActive(bool flag) {
		_newsObj.SetActive(flag);
	}
	#endregion

	#region 関数登録
	public void setIconEnterFunc(Boo.Lang.ICallable func) {
		_iconEnterFunc = func;
	}

	public void setIconExitFunc(Boo.Lang.ICallable func) {
		_iconExitFunc = func;
	}

	public void setIconClickFunc(Boo.Lang.ICallable func) {
		_iconClickFunc = func;
	}

	public void setLoadDataFunc(Boo.Lang.ICallable func) {
		_loadDataFunc = func;
	}

	public void setCloseFunc(Boo.Lang.ICallable func) {
		_closeFunc = func;
	}

	public UI_MainMenu_UnitStatus getUnitStatus() {return _unitStatus;}
	public UI_MainMenu_PilotStatus getPilotStatus() {return _pilotStatus;}
	public UI_MainMenu_PartsStatus getPartsStatus() {return _partsStatus;}

	public void iconEnter(int id) {
		_cursor.SetActive(true);
		// The icon's world position is copied, not its local one, so the cursor lines up even if
		// Cursor and the icon have different parents.
		_cursor.transform.position = transform.Find("Icons/Icon_"+id).transform.position;
		// Callbacks receive their arguments as an object array, here holding the boxed icon index.
		if(_iconEnterFunc != null) _iconEnterFunc.Call(new object[]{id});
	}

	public void iconExit(int id) {

	}

	public void iconClick(int id) {
		if(_iconClickFunc != null) _iconClickFunc.Call(new object[]{id});
	}

	public void loadDatas() {
		if(_loadDataFunc != null) _loadDataFunc.Call(new object[0]);
	}
	#endregion
}
