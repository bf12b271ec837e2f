/*
 * Holds the ten main-menu buttons under this object, slides the strip in from the left and tracks
 * which button is highlighted. Awake caches each child's button component by name, and Start parks
 * the strip at local x -730. entryEffect then tweens the strip to -550 while all buttons ignore
 * raycasts. iTween's completion message runs complete, which re-enables the buttons and invokes
 * the stored callback.
 */
using UnityEngine;

[System.Serializable]
public class UI_MainMenu_Buttons : MonoBehaviour {
	private UI_ButtonSetting_OnMouse
		_buttonMenuFormation,		//编成
		_buttonMenuUnit,			//ユニット
		_buttonMenuPilot,			//パイロット
		_buttonMenuParts,			//パーツ
		_buttonMenuShop,			//Shop
		_buttonMenuMail,			//Mail
		_buttonMenuStageSelect,		//StageSelect
		_buttonMenuPictureBook,		//PictureBook
		_buttonMenuOption,			//Option
		_buttonMenuSave,			//Save
		_selectButton;
	/// <summary>
	/// Callback passed to entryEffect and run when the slide-in ends; a later entryEffect replaces
	/// it.
	/// </summary>
	private Boo.Lang.ICallable _func;

	#region 初期化
	/// <summary>
	/// Each child must exist under that exact name, because Transform.Find returns null for a
	/// missing one and the GetComponent call then throws.
	/// </summary>
	public void Awake () {
		_buttonMenuFormation		= transform.Find("Button_MenuFormation").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuUnit				= transform.Find("Button_MenuUnit").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuPilot			= transform.Find("Button_MenuPilot").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuParts			= transform.Find("Button_MenuParts").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuShop				= transform.Find("Button_MenuShop").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuMail				= transform.Find("Button_MenuMail").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuStageSelect		= transform.Find("Button_MenuStageSelect").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuPictureBook		= transform.Find("Button_PictureBook").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuSave				= transform.Find("Button_Save").GetComponent<UI_ButtonSetting_OnMouse>();
		_buttonMenuOption			= transform.Find("Button_Option").GetComponent<UI_ButtonSetting_OnMouse>();
	}

	/// <summary>
	/// Runs after Awake and changes only x, so y and z keep their scene values; -730 starts the
	/// strip 180 units left of where entryEffect stops it.
	/// </summary>
	public void Start () {
		int _x = -730;
		Vector3 _position = transform.localPosition;
		_position.x = _x;
		transform.localPosition = _position;
	}
	#endregion

	#region ボタン座標処理
	/// <summary>
	/// Blocks clicks on every button during the 0.3 second slide, so no button can fire while it is
	/// still moving.
	/// </summary>
	public void entryEffect(Boo.Lang.ICallable func) {
		_func = func;
		// これ終わるまでオフにするぞい
		_buttonMenuFormation.setRaycastTarget(false);
		_buttonMenuUnit.setRaycastTarget(false);
		_buttonMenuPilot.setRaycastTarget(false);
		_buttonMenuParts.setRaycastTarget(false);
		_buttonMenuShop.setRaycastTarget(false);
		_buttonMenuMail.setRaycastTarget(false);
		_buttonMenuStageSelect.setRaycastTarget(false);
		_buttonMenuPictureBook.setRaycastTarget(false);
		_buttonMenuSave.setRaycastTarget(false);
		_buttonMenuOption.setRaycastTarget(false);
		// iTween sends the oncomplete message by name to this same object, so renaming complete
		// would leave all buttons unclickable.
		iTween.MoveTo(this.gameObject,iTween.Hash("x",-550,"time",0.3f,"isLocal",true,"oncomplete","complete"));
	}

	protected void complete() {
		_buttonMenuFormation.setRaycastTarget(true);
		_buttonMenuUnit.setRaycastTarget(true);
		_buttonMenuPilot.setRaycastTarget(true);
		_buttonMenuParts.setRaycastTarget(true);
		_buttonMenuShop.setRaycastTarget(true);
		_buttonMenuMail.setRaycastTarget(true);
		_buttonMenuStageSelect.setRaycastTarget(true);
		_buttonMenuPictureBook.setRaycastTarget(true);
		_buttonMenuSave.setRaycastTarget(true);
		_buttonMenuOption.setRaycastTarget(true);
		// The callback is optional and gets an empty argument array.
		if(_func != null) _func.Call(new object[0]);
	}

	public void selectMode_Formation() {
		selectMode(_buttonMenuFormation);
	}

	public void selectMode_Unit() {
		selectMode(_buttonMenuUnit);
	}

	public void selectMode_Pilot() {
		selectMode(_buttonMenuPilot);
	}

	public void selectMode_Parts() {
		selectMode(_buttonMenuParts);
	}

	public void selectMode_Shop() {
		selectMode(_buttonMenuShop);
	}

	public void selectMode_Mail() {
		selectMode(_buttonMenuMail);
	}

	public void selectMode_StageSelect() {
		selectMode(_buttonMenuStageSelect);
	}

	public void selectMode_PictureBook() {
		selectMode(_buttonMenuPictureBook);
	}

	public void selectMode_Save() {
		selectMode(_buttonMenuSave);
	}

	public void selectMode_Option() {
		selectMode(_buttonMenuOption);
	}

	/// <summary>
	/// The new button is lit before the old one is unlit, so choosing the already selected button
	/// again leaves it unlit while it stays stored in _selectButton.
	/// </summary>
	private void selectMode(UI_ButtonSetting_OnMouse button) {
		button.selectMode(true);
		if(_selectButton) _selectButton.selectMode(false);
		_selectButton = button;
	}

	public void allDeselectMode() {
		_selectButton = null;
		_buttonMenuFormation.selectMode(false);
		_buttonMenuUnit.selectMode(false);
		_buttonMenuPilot.selectMode(false);
		_buttonMenuParts.selectMode(false);
		_buttonMenuShop.selectMode(false);
		_buttonMenuMail.selectMode(false);
		_buttonMenuStageSelect.selectMode(false);
		_buttonMenuPictureBook.selectMode(false);
		_buttonMenuSave.selectMode(false);
		_buttonMenuOption.selectMode(false);
	}
	#endregion
}
