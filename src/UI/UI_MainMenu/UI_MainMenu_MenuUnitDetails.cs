/*
 * Fills a unit detail panel from a Unit: icon, status rows, main and sub weapon stats, description
 * text and price. init looks up the child components once and caches them; loadData calls it
 * first, so loadData works without any separate setup call. loadData keeps the unit and its price
 * for getUnit and getCost. setShopMode and setDetailsMode choose whether the buy or the sale
 * button shows, and close calls mouseExit on both buttons before hiding the panel.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UI_MainMenu_MenuUnitDetails : MonoBehaviour
{
	UI_MainMenu_UnitStatus _unitStatus;
	UnityEngine.UI.Image _icon;
	UnityEngine.UI.Text _textDetails;
	UnityEngine.UI.Text _textCost;
	UI_ButtonSetting_OnMouse _buttonBuy;
	UI_ButtonSetting_OnMouse _buttonSale;

	Unit _unit;
	int _cost;
	
	
	public UI_MainMenu_MenuUnitDetails() {}
	public virtual void init ()
	{
		// _unitStatus doubles as the guard, so only the first call searches the children and later
		// calls reuse the cached references.
		if(!_unitStatus)
		{
			_unitStatus = (UI_MainMenu_UnitStatus)transform.Find("UnitStatus").GetComponent(typeof(UI_MainMenu_UnitStatus));
			_unitStatus.gameObject.SetActive(true);
			
			_icon = (UnityEngine.UI.Image)transform.Find("Icon").GetComponent(typeof(UnityEngine.UI.Image));
			_textDetails = (UnityEngine.UI.Text)transform.Find("Text_Details").GetComponent(typeof(UnityEngine.UI.Text));
			_textCost = (UnityEngine.UI.Text)transform.Find("Text_Cost").GetComponent(typeof(UnityEngine.UI.Text));
			_buttonBuy = (UI_ButtonSetting_OnMouse)transform.Find("Button_Buy").GetComponent(typeof(UI_ButtonSetting_OnMouse));
			_buttonSale = (UI_ButtonSetting_OnMouse)transform.Find("Button_Sale").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		}
	}
	
	public virtual void loadData (int id,Unit unit)
	{
		init();
		_unit = unit;
		CharacterStatus unitStats = (CharacterStatus)_unit.GetComponent(typeof(CharacterStatus));
		((UnityEngine.UI.Image)_icon.GetComponent(typeof(UnityEngine.UI.Image))).sprite = Resources.Load<Sprite>("Image/ユニット_" + _unit.imageName);
		_unitStatus.setTextName(_unit.typeName);
		_unitStatus.setTextHP(unitStats.getHp());
		_unitStatus.setTextEN(_unit.energy);
		// For example, a moveTime of 2 gives 15.
		_unitStatus.setTextSpeed(30 / _unit.moveTime); // move per second

		Weapon tempWeaponStatus;
		// Without a main weapon, row A gets a placeholder name and zeros for every stat.
		if(_unit.weapon)
		{
			tempWeaponStatus = (Weapon)_unit.weapon.GetComponent(typeof(Weapon));
			_unitStatus.setTextWeaponA_Name(tempWeaponStatus.typeName);
			// The range shown is the radius of the weapon's SphereCollider.
			_unitStatus.setTextWeaponA_Range( ((SphereCollider)tempWeaponStatus.GetComponent(typeof(SphereCollider))).radius);
			_unitStatus.setTextWeaponA_Reload(tempWeaponStatus.shotWait);
			// The attack shown is the direct attack plus the bullet explosion value.
			_unitStatus.setTextWeaponA_Attack(tempWeaponStatus.attackNum + tempWeaponStatus.getbulletExplosionAttackNum());
			_unitStatus.setTextWeaponA_ShotNum(tempWeaponStatus.shotNum);
		}
		else
		{
			_unitStatus.setTextWeaponA_Name("なし");
			_unitStatus.setTextWeaponA_Range(0);
			_unitStatus.setTextWeaponA_Reload(0);
			_unitStatus.setTextWeaponA_Attack(0);
			_unitStatus.setTextWeaponA_ShotNum(0);
		}
		// Row B repeats the row A logic for the sub weapon.
		if(_unit.subWeapon)
		{
			tempWeaponStatus = (Weapon)_unit.subWeapon.GetComponent(typeof(Weapon));
			_unitStatus.setTextWeaponB_Name(tempWeaponStatus.typeName);
			_unitStatus.setTextWeaponB_Range( ((SphereCollider)tempWeaponStatus.GetComponent(typeof(SphereCollider))).radius);
			_unitStatus.setTextWeaponB_Reload(tempWeaponStatus.shotWait);
			_unitStatus.setTextWeaponB_Attack(tempWeaponStatus.attackNum + tempWeaponStatus.getbulletExplosionAttackNum());
			_unitStatus.setTextWeaponB_ShotNum(tempWeaponStatus.shotNum);
		}
		else
		{
			_unitStatus.setTextWeaponB_Name("なし");
			_unitStatus.setTextWeaponB_Range(0);
			_unitStatus.setTextWeaponB_Reload(0);
			_unitStatus.setTextWeaponB_Attack(0);
			_unitStatus.setTextWeaponB_ShotNum(0);
		}
		
		// Both the details text and the price come from the UnitData found by imageName, so that
		// name must match a unit data object; the lookup runs once for each.
		_textDetails.text = ((UnitData)Common.getUnitDataObj(_unit.imageName).GetComponent(typeof(UnitData))).detailsText;		
		_cost = ((UnitData)Common.getUnitDataObj(_unit.imageName).GetComponent(typeof(UnitData))).cost;
		// For example, a cost of 300 shows the price label followed by 300.
		_textCost.text = "値段:" + _cost;
	}
	
	public virtual Unit getUnit (){ return _unit; }
	
	public virtual int getCost (){ return _cost; }
	
	/// <summary>
	/// Details mode shows only Sale, and shop mode shows only Buy.
	/// </summary>
	public virtual void setDetailsMode ()
	{
		_buttonBuy.gameObject.SetActive(false);
		_buttonSale.gameObject.SetActive(true);
	}
	
	public virtual void setShopMode ()
	{
		_buttonBuy.gameObject.SetActive(true);
		_buttonSale.gameObject.SetActive(false);
	}
	
	public virtual void close() 
	{
		// mouseExit runs on both buttons before deactivation, because one may be hidden by the
		// current mode.
		_buttonBuy.mouseExit();
		_buttonSale.mouseExit();
		gameObject.SetActive(false);
	}
	
	public virtual void Main ()
	{
	}
}
