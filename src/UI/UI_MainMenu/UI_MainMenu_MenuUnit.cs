/*
 * Shows the player's owned units in the shared UI_MainMenu_IconList and marks which of them are in
 * the formation. init registers iconEnter and loadDatas with the icon list, turns formation
 * numbers on and news markers and the cost field off, then loads. loadDatas loads a prefab for
 * every named slot in Data_Unit, sets the icon sprites, places formation numbers over their units'
 * icons and selects slot 0 through the icon list. iconEnter fills the unit status panel from the
 * cached units.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UI_MainMenu_MenuUnit : MonoBehaviour
{
	UI_MainMenu_IconList _uiMainMenuIconList;
	/// <summary>
	/// The 40 slots are allocated on the first load and reused. Empty slots are set back to null on
	/// every load.
	/// </summary>
	Unit[] _units;
	int _unitLength;
	public UI_MainMenu_MenuUnit() {}
	public virtual void init ()
	{
		if(!_uiMainMenuIconList)
			_uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		_uiMainMenuIconList.gameObject.SetActive(true);
		_uiMainMenuIconList.getUnitStatus().gameObject.SetActive(true);
		_uiMainMenuIconList.setIconEnterFunc(CallableAction.withArgs(args => iconEnter(Convert.ToInt32(args[0]))));
		_uiMainMenuIconList.setLoadDataFunc(CallableAction.withArgs(args => loadDatas()));
		_uiMainMenuIconList.setNumsObjActive(true);
		_uiMainMenuIconList.setNewsObjActive(false);
		UI_MainMenu_UnitStatus uiUnitStatus = _uiMainMenuIconList.getUnitStatus();
		uiUnitStatus.setTextCostActive(false);
		loadDatas();
	}
	
	public virtual void iconEnter (int id)
	{
		UI_MainMenu_UnitStatus uiUnitStatus = _uiMainMenuIconList.getUnitStatus();
		// An id of -1 or an empty slot goes to the placeholder branch, which zeros every stat and
		// shows the ID as id + 1.
		if(id != -1 && _units[id])
		{
			Unit unit = _units[id];
			CharacterStatus selectedUnitStatus = (CharacterStatus)unit.GetComponent(typeof(CharacterStatus));
			uiUnitStatus.setTextID(id + 1);
			uiUnitStatus.setTextName(unit.typeName);
			uiUnitStatus.setTextHP(selectedUnitStatus.getHp());
			uiUnitStatus.setTextEN(unit.energy);
			uiUnitStatus.setTextSpeed(30 / unit.moveTime); // move per second

			// weapon
			Weapon tempWeaponStatus;
			if(unit.weapon)
			{
				tempWeaponStatus = (Weapon)unit.weapon.GetComponent(typeof(Weapon));
				uiUnitStatus.setTextWeaponA_Name(tempWeaponStatus.typeName);
				// Range is the weapon's SphereCollider radius; attack is attackNum plus the bullet
				// explosion damage.
				uiUnitStatus.setTextWeaponA_Range( ((SphereCollider)tempWeaponStatus.GetComponent(typeof(SphereCollider))).radius);
				uiUnitStatus.setTextWeaponA_Reload(tempWeaponStatus.shotWait);
				uiUnitStatus.setTextWeaponA_Attack(tempWeaponStatus.attackNum + tempWeaponStatus.getbulletExplosionAttackNum());
				uiUnitStatus.setTextWeaponA_ShotNum(tempWeaponStatus.shotNum);
			}
			else
			{
				uiUnitStatus.setTextWeaponA_Name("なし");
				uiUnitStatus.setTextWeaponA_Range(0);
				uiUnitStatus.setTextWeaponA_Reload(0);
				uiUnitStatus.setTextWeaponA_Attack(0);
				uiUnitStatus.setTextWeaponA_ShotNum(0);
			}
			
			// subWeapon
			if(unit.subWeapon)
			{
				tempWeaponStatus = (Weapon)unit.subWeapon.GetComponent(typeof(Weapon));
				uiUnitStatus.setTextWeaponB_Name(tempWeaponStatus.typeName);
				uiUnitStatus.setTextWeaponB_Range( ((SphereCollider)tempWeaponStatus.GetComponent(typeof(SphereCollider))).radius);
				uiUnitStatus.setTextWeaponB_Reload(tempWeaponStatus.shotWait);
				uiUnitStatus.setTextWeaponB_Attack(tempWeaponStatus.attackNum + tempWeaponStatus.getbulletExplosionAttackNum());
				uiUnitStatus.setTextWeaponB_ShotNum(tempWeaponStatus.shotNum);
			}
			else
			{
				uiUnitStatus.setTextWeaponB_Name("なし");
				uiUnitStatus.setTextWeaponB_Range(0);
				uiUnitStatus.setTextWeaponB_Reload(0);
				uiUnitStatus.setTextWeaponB_Attack(0);
				uiUnitStatus.setTextWeaponB_ShotNum(0);
			}
		}
		else
		{
			uiUnitStatus.setTextID(id + 1);
			uiUnitStatus.setTextName("なし");
			uiUnitStatus.setTextHP(0);
			uiUnitStatus.setTextEN(0);
			uiUnitStatus.setTextSpeed(0); // move per second
			
			uiUnitStatus.setTextWeaponA_Name("なし");
			uiUnitStatus.setTextWeaponA_Range(0);
			uiUnitStatus.setTextWeaponA_Reload(0);
			uiUnitStatus.setTextWeaponA_Attack(0);
			uiUnitStatus.setTextWeaponA_ShotNum(0);
			uiUnitStatus.setTextWeaponB_Name("なし");
			uiUnitStatus.setTextWeaponB_Range(0);
			uiUnitStatus.setTextWeaponB_Reload(0);
			uiUnitStatus.setTextWeaponB_Attack(0);
			uiUnitStatus.setTextWeaponB_ShotNum(0);
		}
	}
	
	public virtual void iconExit (int id)
	{
	}
	
	public virtual void loadDatas ()
	{
		if(_units == null)
		{
			_unitLength = 40;
			
			_units = new Unit[_unitLength];
		}

		((UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList))).initIcons();

		for(int id = 0 ; id < _unitLength ; id++)
		{
			// A slot counts as owned when Data_Unit has a name for it, and that name is also the
			// prefab path under Prefab/.
			if(Data_Unit.getUnits_Name(id) != string.Empty)
			{
				// Resources.Load returns null when no prefab has this name, so the stored name
				// must match an existing prefab.
				GameObject unitDataObj = Resources.Load("Prefab/" + Data_Unit.getUnits_Name(id)) as GameObject;
				Unit unit = (Unit)unitDataObj.GetComponent(typeof(Unit));
				if(unit)
				{
					_units[id] = unit;
					GameObject hitObj = transform.Find("Icons/Icon_" + id).gameObject;
					hitObj.GetComponent<UnityEngine.UI.Image>().sprite = 
						Resources.Load<Sprite>("Image/ユニット_" + unit.imageName);
				}
			}
			else
			{
				// Clearing the slot means a unit that was removed since the last load no longer
				// shows in iconEnter.
				_units[id] = null;
				GameObject hitObj = transform.Find("Icons/Icon_" + id).gameObject;
				hitObj.GetComponent<UnityEngine.UI.Image>().sprite = 
						Resources.Load<Sprite>("Image/カーソル");
			}
		}
		
		
		for(int id = 0 ; id < 10 ; id++)
		{
			GameObject numObj = transform.Find("Nums/" + (id + 1)).gameObject;
			// Formation entries hold a slot id, negative for an empty place. For example, if place
			// 0 holds 12, label Nums/1 moves 5 units above Icons/Icon_12 and keeps its own z.
			if(Data_Formation.getFormationUnitID(id) >= 0)
			{
				numObj.SetActive(true);
				GameObject iconObj = transform.Find("Icons/Icon_" + Data_Formation.getFormationUnitID(id) ).gameObject;
				Vector3 numPosition = numObj.transform.position;
				numPosition.x = iconObj.transform.position.x;
				numPosition.y = iconObj.transform.position.y + 5;
				numObj.transform.position = numPosition;
			}
			else
			{
				numObj.SetActive(false);
			}
		}
		((UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList))).iconEnter(0);
	}
	
	public virtual void Main ()
	{
	}
}
