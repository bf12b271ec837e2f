/*
 * Drives the formation screen's ten slots, each holding a unit, a pilot and a part. loadDatas
 * reads Data_Formation and sets each slot's icons. For each slot with a unit, it copies that
 * unit's base stats onto one shared scratch unit and its two weapons, applies the pilot and parts
 * steps to them, and caches the results in per-slot arrays. The enter handlers move a cursor over
 * the hovered icon and show one of three status panels, filled from those caches or straight from
 * Data_Pilot. init must run before loadDatas, and loadDatas before any enter handler.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class UI_MainMenu_MenuFormation : MonoBehaviour {
	/// <summary>
	/// Each enter handler leaves exactly one of these three panels active and hides the other two.
	/// </summary>
	UI_MainMenu_UnitStatus _unitStatus;
	UI_MainMenu_PilotStatus _pilotStatus;
	UI_MainMenu_PartsStatus _partsStatus;

	/// <summary>
	/// Scratch objects found by scene path in init. loadDatas overwrites them for every occupied
	/// slot in turn, so afterwards they hold the last unit's values.
	/// </summary>
	Unit _unitObj;
	Weapon _weaponObj;
	Weapon _subWeaponObj;

	/// <summary>
	/// Prefabs loaded by loadDatas, indexed by slot; a null entry marks an empty slot.
	/// </summary>
	Unit[] _units;
	Unit_Parts[] _parts;

	UI_Gauge _gaugeExp;

	/// <summary>
	/// Stats cached per slot by loadDatas after the pilot and parts steps. The weapon arrays are
	/// written only when the scratch unit has that weapon, so a slot can keep values from an
	/// earlier load; unitIconEnter reads them only when the prefab has the weapon.
	/// </summary>
	float[] _hps;
	float[] _energys;
	float[] _speeds;

	float[] _weaponReloadTimes;
	float[] _weaponRanges;
	int[] _weaponShotNums;
	int[] _weaponAttackNumNums;

	float[] _subWeaponReloadTimes;
	float[] _subWeaponRanges;
	int[] _subWeaponShotNums;
	int[] _subWeaponAttackNumNums;

	GameObject _cursor;

	ICallable _unitIconClickFunc;
	ICallable _humanIconClickFunc;
	ICallable _closeClickFunc;

	/// <summary>
	/// Fixed at 10 in init. It sizes every array and bounds the Icon_0 to Icon_9 name lookups in
	/// loadDatas.
	/// </summary>
	int _unitLength;
	
	/// <summary>
	/// Caches the cursor, the three status panels and the scratch data objects by fixed scene
	/// names, then allocates the ten-slot arrays.
	/// </summary>
	public virtual void init () {
		_cursor = transform.Find ("Cursor").gameObject;
		// Hidden until the first icon is entered.
		_cursor.SetActive (false);

		UI_MainMenu_MenuBase_Status uiMainMenuBaseStatus = GameObject.Find ("MenuBase_Status").GetComponent (typeof(UI_MainMenu_MenuBase_Status)) as UI_MainMenu_MenuBase_Status;
		_unitStatus = uiMainMenuBaseStatus.getUnitStatus ();
		_pilotStatus = uiMainMenuBaseStatus.getPilotStatus ();
		_partsStatus = uiMainMenuBaseStatus.getPartsStatus ();

		_unitObj = GameObject.Find ("DataObjs/Unit").GetComponent (typeof(Unit)) as Unit;
		_weaponObj = GameObject.Find ("DataObjs/Weapon").GetComponent (typeof(Weapon)) as Weapon;
		_subWeaponObj = GameObject.Find ("DataObjs/SubWeapon").GetComponent (typeof(Weapon)) as Weapon;

		_unitLength = 10;
		_units = new Unit[_unitLength];
		_parts = new Unit_Parts[_unitLength];

		_hps = new float[_unitLength];
		_energys = new float[_unitLength];
		_speeds = new float[_unitLength];
		
		_weaponReloadTimes = new float[_unitLength];
		_weaponRanges = new float[_unitLength];
		_weaponShotNums = new int[_unitLength];
		_weaponAttackNumNums = new int[_unitLength];

		_subWeaponReloadTimes = new float[_unitLength];
		_subWeaponRanges = new float[_unitLength];
		_subWeaponShotNums = new int[_unitLength];
		_subWeaponAttackNumNums = new int[_unitLength];
	}
	
	public virtual void unitIconEnter (int id) {
		_cursor.SetActive (true);
		// Moves the cursor onto the hovered icon by name, so the icon named Icon_ plus id must
		// exist under IconUnits.
		_cursor.transform.position = transform.Find ("IconUnits/Icon_" + id).transform.position;

		_unitStatus.gameObject.SetActive (true);
		_pilotStatus.gameObject.SetActive (false);
		_partsStatus.gameObject.SetActive (false);

		_unitStatus.setTextCostActive (false);
		
		// Checking -1 before indexing avoids reading _units[-1]. The Unity truth test treats a
		// slot emptied by loadDatas as empty.
		if(id != -1 && _units[id]){
			Unit unit = _units[id];
			
			// Slots are shown 1-based: slot 0 displays as 1.
			_unitStatus.setTextID(id + 1);
			_unitStatus.setTextName(unit.typeName);
			_unitStatus.setTextHP((int)_hps[id]);
			_unitStatus.setTextEN((int)_energys[id]);
			// Speed is shown as 30 divided by the cached moveTime, passed through
			// Common.decimalPoint1Digit. For example, a moveTime of 2.0 gives 15.0.
			_unitStatus.setTextSpeed(Common.decimalPoint1Digit(Common.decimalPoint1Digit(30.0F/_speeds[id])));

			Weapon weapon;

			// The name and explosion value come from the prefab's weapon, while range, reload,
			// shot count and base attack come from the adjusted cache.
			if(unit.weapon){
				weapon = unit.weapon.GetComponent (typeof(Weapon)) as Weapon;

				_unitStatus.setTextWeaponA_Name(weapon.typeName);
				_unitStatus.setTextWeaponA_Range(_weaponRanges[id]);
				_unitStatus.setTextWeaponA_Reload(_weaponReloadTimes[id]);
				// Displayed attack is the cached attackNum plus the prefab weapon's
				// getbulletExplosionAttackNum; for example, 10 plus 5 shows 15.
				_unitStatus.setTextWeaponA_Attack(_weaponAttackNumNums[id] + weapon.getbulletExplosionAttackNum());
				_unitStatus.setTextWeaponA_ShotNum(_weaponShotNums[id]);
			} else {
				_unitStatus.setTextWeaponA_Name("なし");
				_unitStatus.setTextWeaponA_Range(0.0F);
				_unitStatus.setTextWeaponA_Reload(0.0F);
				_unitStatus.setTextWeaponA_Attack(0);
				_unitStatus.setTextWeaponA_ShotNum(0);
			}
			
			if(unit.subWeapon){
				weapon = unit.subWeapon.GetComponent (typeof(Weapon)) as Weapon;
				
				_unitStatus.setTextWeaponB_Name(weapon.typeName);
				_unitStatus.setTextWeaponB_Range(_subWeaponRanges[id]);
				_unitStatus.setTextWeaponB_Reload(_subWeaponReloadTimes[id]);
				_unitStatus.setTextWeaponB_Attack(_subWeaponAttackNumNums[id] + weapon.getbulletExplosionAttackNum());
				_unitStatus.setTextWeaponB_ShotNum(_subWeaponShotNums[id]);
			} else {
				_unitStatus.setTextWeaponB_Name("なし");
				_unitStatus.setTextWeaponB_Range(0.0F);
				_unitStatus.setTextWeaponB_Reload(0.0F);
				_unitStatus.setTextWeaponB_Attack(0);
				_unitStatus.setTextWeaponB_ShotNum(0);
			}
			
		}else{
			// An empty slot still shows its 1-based number, with placeholder text and zeros.
			_unitStatus.setTextID(id + 1);
			_unitStatus.setTextName("なし");
			_unitStatus.setTextHP(0);
			_unitStatus.setTextEN(0);
			_unitStatus.setTextSpeed(0.0F);
			
			_unitStatus.setTextWeaponA_Name("なし");
			_unitStatus.setTextWeaponA_Range(0.0F);
			_unitStatus.setTextWeaponA_Reload(0.0F);
			_unitStatus.setTextWeaponA_Attack(0);
			_unitStatus.setTextWeaponA_ShotNum(0);

			_unitStatus.setTextWeaponB_Name("なし");
			_unitStatus.setTextWeaponB_Range(0.0F);
			_unitStatus.setTextWeaponB_Reload(0.0F);
			_unitStatus.setTextWeaponB_Attack(0);
			_unitStatus.setTextWeaponB_ShotNum(0);
		}
	}
	
	/// <summary>
	/// Nothing happens on exit, so the cursor and panel stay where the last enter handler left
	/// them.
	/// </summary>
	public virtual void unitIconExit (int id) {

	}
	
	public virtual void pilotIconEnter (int id) {
		_cursor.SetActive (true);
		_cursor.transform.position = transform.Find ("IconPilots/Icon_" + id).transform.position;
		
		_unitStatus.gameObject.SetActive (false);
		_pilotStatus.gameObject.SetActive (true);
		_partsStatus.gameObject.SetActive (false);
		
		// A pilot ID of -1 means no pilot is assigned to this slot.
		int pilotID = Data_Formation.getFormationPilotID(id);
		
		// A slot counts as filled only if it has an ID and that pilot also has a non-empty name.
		if(pilotID != -1 && Data_Pilot.getPilots_Name(pilotID) != string.Empty){
			
			string skillName = null;
			
			// Without a skill name, the skill prefab lookup is skipped and the placeholder is
			// shown.
			if(Data_Pilot.getPilots_SkillName(pilotID) != string.Empty){
				Unit_Skill skill = Common.getSkillObj (Data_Pilot.getPilots_SkillName (pilotID)).GetComponent (typeof(Unit_Skill)) as Unit_Skill;
				skillName = skill.detailsName;
			} else {
				skillName = "なし";
			}
			
			// Pilot stats are read live from Data_Pilot rather than from the caches filled in
			// loadDatas.
			_pilotStatus.setTextID(id + 1);
			_pilotStatus.setTextName(Data_Pilot.getPilots_Name(pilotID));
			_pilotStatus.setTextLevel(Data_Pilot.getPilotLevel(pilotID));
			_pilotStatus.setTextHP(Data_Pilot.getPilots_Hp(pilotID));
			_pilotStatus.setTextEN(Data_Pilot.getPilots_Energy(pilotID));
			_pilotStatus.setTextSpeed(Data_Pilot.getPilots_Speed(pilotID));
			_pilotStatus.setTextTechnique(Data_Pilot.getPilots_Technique(pilotID));
			_pilotStatus.setTextWeaponReload(Data_Pilot.getPilots_WeaponReloadTime(pilotID));
			_pilotStatus.setTextWeaponRange(Data_Pilot.getPilots_WeaponRange(pilotID));
			_pilotStatus.setTextSkill(skillName);

		}else{
			_pilotStatus.setTextID(id + 1);
			_pilotStatus.setTextName("なし");
			_pilotStatus.setTextLevel(0);
			_pilotStatus.setTextHP(0);
			_pilotStatus.setTextEN(0);
			_pilotStatus.setTextSpeed(0);
			_pilotStatus.setTextTechnique(0);
			_pilotStatus.setTextWeaponReload(0);
			_pilotStatus.setTextWeaponRange(0);
			_pilotStatus.setTextSkill("なし");
		}
	}
	
	public virtual void pilotIconExit (int id) {

	}
	
	public virtual void partsIconEnter (int id) {
		_cursor.SetActive (true);
		_cursor.transform.position = transform.Find ("IconParts/Icon_" + id).transform.position;
		
		_unitStatus.gameObject.SetActive (false);
		_pilotStatus.gameObject.SetActive (false);
		_partsStatus.gameObject.SetActive (true);

		_partsStatus.setTextCostActive (false);

		int partsID = Data_Formation.getFormationPartsID(id);
		
		// The slot check uses Data_Formation, but the text comes from _parts[id]. loadDatas must
		// therefore have run since the formation last changed, or the entry may be null.
		if(partsID != -1 && Data_Parts.getParts_Name(partsID) != string.Empty){
			_partsStatus.setTextID(id + 1);
			_partsStatus.setTextName(_parts[id].detailsName);
			_partsStatus.setTextEffect(_parts[id].effectText);
		}else{
			_partsStatus.setTextID(id + 1);
			_partsStatus.setTextName("なし");
			_partsStatus.setTextEffect("なし"); 
		}
	}
	
	public virtual void partsIconExit (int id) {
	}

	/// <summary>
	/// For each of the ten slots, updates the unit, pilot and parts icons. For occupied unit slots
	/// it then rebuilds the cached stats through the scratch objects. The per-slot steps run in
	/// order: icons first, then stats, which read _units[i] and _parts[i] set earlier in the same
	/// pass.
	/// </summary>
	public virtual void loadDatas(){

		int length = _unitLength;

		for(int i = 0;i < length;i++){
			
			GameObject iconObj = transform.Find("IconUnits/Icon_" + i).gameObject;
			
			// Negative formation IDs mark empty slots.
			if(Data_Formation.getFormationUnitID(i) >= 0){
				
				string name = Data_Unit.getUnits_Name(Data_Formation.getFormationUnitID(i));
				// The unit's name selects its prefab under Prefab/ in Resources; its imageName
				// selects the icon sprite.
				Unit unit = ((Resources.Load ("Prefab/" + name) as GameObject).GetComponent (typeof(Unit))) as Unit;
				string imageName = unit.imageName;
				
				(iconObj.GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image).sprite = Resources.Load<Sprite>("Image/ユニット_" + imageName);
				
				_units[i] = unit;

			}else{
				(iconObj.GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image).sprite = Resources.Load<Sprite>("Image/カーソル");
				
				// Clearing the entry makes the stats block below skip this slot.
				_units[i] = null;
			}
			
			iconObj = transform.Find("IconPilots/Icon_" + i).gameObject;
			
			if(Data_Formation.getFormationPilotID(i) >= 0){
				// The pilot's name doubles as the key for its icon sprite.
				string imageName = Data_Pilot.getPilots_Name(Data_Formation.getFormationPilotID(i));
				(iconObj.GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image).sprite = Resources.Load<Sprite>("Image/パイロット_" + imageName + "_アイコン");

			}else{
				(iconObj.GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image).sprite = Resources.Load<Sprite>("Image/カーソル");
			}
			
			iconObj = transform.Find("IconParts/Icon_" + i).gameObject;
			
			if(Data_Formation.getFormationPartsID(i) >= 0){
				string name = Data_Parts.getParts_Name(Data_Formation.getFormationPartsID(i));
				// Parts prefabs are loaded from the same Prefab/ folder as units, keyed by the
				// part's name.
				Unit_Parts parts = ((Resources.Load ("Prefab/" + name) as GameObject).GetComponent (typeof(Unit_Parts))) as Unit_Parts;
				string imageName = parts.imageName;
				
				(iconObj.GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image).sprite = Resources.Load<Sprite>("Image/パーツ_" + imageName);

				_parts[i] = parts;
				
			}else{
				(iconObj.GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image).sprite = Resources.Load<Sprite>("Image/カーソル");
				// Before an emptied slot forgets its previous part, partsSetting is called on that
				// part with null.
				if(_parts[i])_parts[i].partsSetting(null);
				
				_parts[i] = null;
			}
			
			if(_units[i]){
				
				Unit unit = _units[i];
				
				// Resets the shared scratch unit from this prefab: pilot ID, HP from the prefab's
				// CharacterStatus, energy with its limit set equal to it, and moveTime. Without
				// this, values from the previous slot would carry over.
				CharacterStatus status = unit.GetComponent (typeof(CharacterStatus)) as CharacterStatus;
				CharacterMove move = unit.GetComponent (typeof(CharacterMove)) as CharacterMove;
				
				(_unitObj.GetComponent (typeof(CharacterStatus)) as CharacterStatus).setPilotID(Data_Formation.getFormationPilotID(i));
				(_unitObj.GetComponent (typeof(CharacterStatus)) as CharacterStatus).initHP(status.getHp());
				
				_unitObj.energy = unit.energy;
				_unitObj.energyLimit = _unitObj.energy;
				
				_unitObj.moveTime = unit.moveTime;
				
				Weapon weapon;

				if(unit.weapon){

					weapon = unit.weapon.GetComponent (typeof(Weapon)) as Weapon;
					
					// Copies the prefab weapon's base values onto the scratch weapon: shot wait,
					// SphereCollider radius (used as range), shot count, attack and bullet. The
					// scratch weapon is then attached to the scratch unit.
					_weaponObj.shotWait = weapon.shotWait;
					(_weaponObj.GetComponent (typeof(SphereCollider)) as SphereCollider).radius = (weapon.GetComponent (typeof(SphereCollider)) as SphereCollider).radius;
					_weaponObj.shotNum = weapon.shotNum;
					_weaponObj.attackNum = weapon.attackNum;
					_weaponObj.bulletObj = weapon.bulletObj;
					
					_unitObj.setWeapon(_weaponObj);

				} else {
					// A unit without a weapon detaches the scratch weapon, so getWeapon below
					// skips the cache update.
					_unitObj.setWeapon(null);
				}

				if(unit.subWeapon){
					
					weapon = unit.subWeapon.GetComponent (typeof(Weapon)) as Weapon;
					
					_subWeaponObj.shotWait = weapon.shotWait;
					(_subWeaponObj.GetComponent (typeof(SphereCollider)) as SphereCollider).radius = (weapon.GetComponent (typeof(SphereCollider)) as SphereCollider).radius;
					_subWeaponObj.shotNum = weapon.shotNum;
					_subWeaponObj.attackNum = weapon.attackNum;
					_subWeaponObj.bulletObj = weapon.bulletObj;
					
					_unitObj.setSubWeapon(_subWeaponObj);
					
				} else {
					_unitObj.setSubWeapon(null);
				}

				// The pilot step runs only when a pilot is assigned, and always before the parts
				// step.
				if(Data_Formation.getFormationPilotID(i) >= 0)_unitObj.pilotStatusSetting();
				
				// The part is applied to the scratch unit's GameObject, on top of any pilot
				// adjustments.
				if(_parts[i])_parts[i].partsSetting(_unitObj.gameObject);
				
				// Reads back after both steps, so the cache holds the adjusted HP, energy,
				// moveTime and weapon values.
				_hps[i] = (_unitObj.GetComponent (typeof(CharacterStatus)) as CharacterStatus).getHp();
				_energys[i] = _unitObj.energy;
				_speeds[i] = _unitObj.moveTime;
				
				if(_unitObj.getWeapon()){
					weapon = _unitObj.getWeapon();
					_weaponReloadTimes[i] = Common.decimalPoint1Digit(weapon.shotWait);
					_weaponRanges[i] = Common.decimalPoint1Digit((weapon.GetComponent (typeof(SphereCollider)) as SphereCollider).radius);
					_weaponShotNums[i] = weapon.shotNum;
					_weaponAttackNumNums[i] = weapon.attackNum;
				}
				
				if(_unitObj.getSubWeapon()){
					weapon = _unitObj.getSubWeapon();
					_subWeaponReloadTimes[i] = Common.decimalPoint1Digit(weapon.shotWait);
					_subWeaponRanges[i] = Common.decimalPoint1Digit((weapon.GetComponent (typeof(SphereCollider)) as SphereCollider).radius);
					_subWeaponShotNums[i] = weapon.shotNum;
					_subWeaponAttackNumNums[i] = weapon.attackNum;
				}  

			}
			
		}


	}
	
	public virtual void Main () {}
}
