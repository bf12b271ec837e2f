/*
 * A unit detail panel. Awake caches about sixteen Text components by path, covering the two weapon
 * slots A and B, each with a name plus detail children for range, reload, attack and shot count.
 * The setters write formatted values into them, with no lookup at call time. Unlike the pilot
 * panel, HP and EN here are plain numbers with no percent sign.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_UnitStatus : MonoBehaviour
{
	private Text _textID;
	private Text _textName;
	private Text _textHP;
	private Text _textEN;
	private Text _textSpeed;
	private Text _textCost;
	private Text _textWeaponA_Name;
	private Text _textWeaponA_Range;
	private Text _textWeaponA_Reload;
	private Text _textWeaponA_Attack;
	private Text _textWeaponA_ShotNum;
	private Text _textWeaponB_Name;
	private Text _textWeaponB_Range;
	private Text _textWeaponB_Reload;
	private Text _textWeaponB_Attack;
	private Text _textWeaponB_ShotNum;

	public virtual void Awake () {
		_textID = getText ("Text_ID");
		_textName = getText ("Text_Name");
		_textCost = getText ("Text_Cost");
		_textHP = getText ("HP/Text");
		_textEN = getText ("EN/Text");
		_textSpeed = getText ("Speed/Text");
		_textWeaponA_Name = getText ("WeaponA/Text");
		_textWeaponA_Range = getText ("WeaponA_Details/Range/Text");
		_textWeaponA_Reload = getText ("WeaponA_Details/Reload/Text");
		_textWeaponA_Attack = getText ("WeaponA_Details/Attack/Text");
		_textWeaponA_ShotNum = getText ("WeaponA_Details/ShotNum/Text");
		_textWeaponB_Name = getText ("WeaponB/Text");
		_textWeaponB_Range = getText ("WeaponB_Details/Range/Text");
		_textWeaponB_Reload = getText ("WeaponB_Details/Reload/Text");
		_textWeaponB_Attack = getText ("WeaponB_Details/Attack/Text");
		_textWeaponB_ShotNum = getText ("WeaponB_Details/ShotNum/Text");
	}
	
	public virtual void setTextID (int num) {
		_textID.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextName (string str) {
		_textName.text = str;
	}
	
	public virtual void setTextHP (int num) {
		_textHP.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextEN (int num) {
		_textEN.text = System.Convert.ToString (num);
	}

	public virtual void setTextSpeed (float num) {
		// Speed is a float passed through Common.decimalPoint1Digit before it is converted to
		// text.
		_textSpeed.text = System.Convert.ToString (Common.decimalPoint1Digit (num));
	}

	public virtual void setTextCost (int num) {
		_textCost.text = "値段:" + System.Convert.ToString (num);
	}

	public virtual void setTextCostActive (bool flag) {
		// This hides or shows the whole cost object; the cost text itself is left unchanged.
		_textCost.gameObject.SetActive (flag);
	}

	public virtual void setTextInfiniteEN () {
		// This replaces the numeric EN with a fixed infinity sign, which a later setTextEN call
		// overwrites.
		_textEN.text = "∞";
	}

	public virtual void setTextWeaponA_Name (string str) {
		_textWeaponA_Name.text = str;
	}
	
	public virtual void setTextWeaponA_Range (float num) {
		// Convert.ToString on a float uses the current culture, so 1.5 may show as "1,5" on some
		// systems.
		_textWeaponA_Range.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextWeaponA_Reload (float num) {
		_textWeaponA_Reload.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextWeaponA_Attack (int num) {
		// The Attack and ShotNum setters for both weapons are the only ones here that skip a
		// missing Text. The check uses Unity's bool conversion, so a destroyed component is
		// skipped as well.
		if (_textWeaponA_Attack) {
			_textWeaponA_Attack.text = System.Convert.ToString (num);
		}
	}
	
	public virtual void setTextWeaponA_ShotNum (int num) {
		if (_textWeaponA_ShotNum) {
			_textWeaponA_ShotNum.text = System.Convert.ToString (num);
		}
	}
	
	public virtual void setTextWeaponB_Name (string str) {
		_textWeaponB_Name.text = str;
	}
	
	public virtual void setTextWeaponB_Range (float num) {
		_textWeaponB_Range.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextWeaponB_Reload (float num) {
		_textWeaponB_Reload.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextWeaponB_Attack (int num) {
		if (_textWeaponB_Attack) {
			_textWeaponB_Attack.text = System.Convert.ToString (num);
		}
	}
	
	public virtual void setTextWeaponB_ShotNum (int num) {
		if (_textWeaponB_ShotNum) {
			_textWeaponB_ShotNum.text = System.Convert.ToString (num);
		}
	}

	public virtual Text getText (string name) {
		// Returns null when no child exists at the path, or when the child has no Text component.
		if (transform.Find (name)) {
			return transform.Find (name).GetComponent (typeof(Text)) as Text;
		} else {
			return null;
		}
	}
}
