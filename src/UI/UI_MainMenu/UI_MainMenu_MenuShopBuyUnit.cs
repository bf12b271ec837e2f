/*
 * Drives the shop's unit purchase view on the shared UI_MainMenu_IconList. init registers
 * iconEnter and loadDatas as the list's callbacks, shows news markers and the cost field, then
 * loads. loadDatas caches a Unit and a cost for each slot the clear flags report as released, sets
 * the icon sprites and places the news markers. iconEnter fills the unit status panel from those
 * caches, and getUnit and getUnitCost return them by slot id.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UI_MainMenu_MenuShopBuyUnit : MonoBehaviour
{
	/// <summary>
	/// Prefabs indexed by slot id and read only for released slots, so there must be an entry at
	/// each released index below 40; an empty entry is treated like a locked slot.
	/// </summary>
	public GameObject[] unitDatas;

	UI_MainMenu_IconList _uiMainMenuIconList;
	
	/// <summary>
	/// Sized on the first loadDatas and reused after that; only released slots are written, so an
	/// unreleased slot stays null with cost 0 unless an earlier load filled it.
	/// </summary>
	Unit[] _units;
	int[] _unitCosts;
	int _unitLength;
	
	public UI_MainMenu_MenuShopBuyUnit() {}
	public virtual void init ()
	{
		if(!_uiMainMenuIconList)
			_uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		_uiMainMenuIconList.gameObject.SetActive(true);
		_uiMainMenuIconList.setIconEnterFunc(CallableAction.withArgs(args => iconEnter(Convert.ToInt32(args[0]))));
		_uiMainMenuIconList.setLoadDataFunc(CallableAction.withArgs(args => loadDatas()));
		_uiMainMenuIconList.setNumsObjActive(false);
		_uiMainMenuIconList.setNewsObjActive(true);
		UI_MainMenu_UnitStatus uiUnitStatus = _uiMainMenuIconList.getUnitStatus();
		uiUnitStatus.gameObject.SetActive(true);
		uiUnitStatus.setTextCostActive(true);
		loadDatas();
	}
	
	public virtual Unit getUnit(int id)
	{
		return _units[id];
	}
	
	public virtual int getUnitCost(int id)
	{
		return _unitCosts[id];
	}
	
	/// <summary>
	/// An id of -1 means no icon. Both -1 and a null slot go to the placeholder branch, which zeros
	/// every stat and shows the ID as id + 1 (0 for -1).
	/// </summary>
	public virtual void iconEnter (int id)
	{
		UI_MainMenu_UnitStatus uiUnitStatus = _uiMainMenuIconList.getUnitStatus();
		if(id != -1 && _units[id])
		{
			Unit unit = _units[id];
			CharacterStatus selectedUnitStatus = (CharacterStatus)unit.GetComponent(typeof(CharacterStatus));
			uiUnitStatus.setTextID(id + 1);
			uiUnitStatus.setTextName(unit.typeName);
			uiUnitStatus.setTextHP(selectedUnitStatus.getHp());
			uiUnitStatus.setTextEN(unit.energy);
			uiUnitStatus.setTextSpeed(30 / unit.moveTime); // move per second
			uiUnitStatus.setTextCost(_unitCosts[id]);

			// weapon
			Weapon tempWeaponStatus;
			if(unit.weapon)
			{
				tempWeaponStatus = (Weapon)unit.weapon.GetComponent(typeof(Weapon));
				uiUnitStatus.setTextWeaponA_Name(tempWeaponStatus.typeName);
				// Range is the radius of the SphereCollider on the weapon object, and attack adds
				// the bullet explosion damage to the base attackNum.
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
			uiUnitStatus.setTextCost(0);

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
		bool checkTrue = true;
		if(_units == null)
		{
			_unitLength = 40;
			_units = new Unit[_unitLength];
			_unitCosts = new int[_unitLength];
		}

		((UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList))).initIcons();
		
		// All ten markers, News/1 to News/10, are hidden first so that markers from an earlier
		// load do not stay on screen.
		GameObject[] uintNews = new GameObject[10];
		for(int id = 0 ; id < 10 ; id++)
		{
			uintNews[id] = transform.Find("News/" + (id + 1)).gameObject;
			uintNews[id].SetActive(false);
		}

		int newFormOrder = 0;
		for(int id = 0 ; id < _unitLength ; id++)
		{
			// The release flag is tested before unitDatas is read, so locked slots never index the
			// prefab array.
			if(Data_ClearFlag.getShopUnitReleaseFlags(id) == checkTrue && unitDatas[id])
			{
				GameObject unitData = unitDatas[id];
				Unit unit = (Unit)unitData.GetComponent(typeof(Unit));
				if(unit)
				{
					_units[id] = unit;
					GameObject hitObj = transform.Find("Icons/Icon_" + id).gameObject;
					hitObj.GetComponent<UnityEngine.UI.Image>().sprite = 
						Resources.Load<Sprite>("Image/ユニット_" + unit.imageName);
					// The cost comes from the UnitData found through the unit's imageName, not
					// from the Unit itself.
					_unitCosts[id] = ((UnitData)Common.getUnitDataObj(unit.imageName).GetComponent(typeof(UnitData))).cost;

					// Markers are handed out in slot order. For example, new units in slots 3 and
					// 7 get News/1 and News/2, and any new unit after the tenth gets no marker.
					if(Data_Status.checkShopNewUnitUnlockID(id) == checkTrue && newFormOrder < 10)
					{
						Vector3 newsPosition = uintNews[newFormOrder].transform.position;
						newsPosition.x = hitObj.transform.position.x;
						newsPosition.y = hitObj.transform.position.y + 5;
						uintNews[newFormOrder].transform.position = newsPosition;
						uintNews[newFormOrder].SetActive(true);
						newFormOrder++;
					}
				}
			}
			else
			{
				// Locked or empty slots get a fallback sprite, but their cached Unit and cost are
				// left as they were.
				GameObject hitObj = transform.Find("Icons/Icon_" + id).gameObject;
				hitObj.GetComponent<UnityEngine.UI.Image>().sprite = 
						Resources.Load<Sprite>("Image/カーソル");
			}
		}
		iconEnter(0);
	}
	
	public virtual void Main ()
	{
	}
}
