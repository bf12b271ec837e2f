/*
 * Lists up to 40 enemy units in an icon grid and shows the stats of the hovered one. init wires
 * the icon list's hover and reload callbacks to iconEnter and loadDatas, prepares the status
 * panel, and then loads. loadDatas fills _units with released entries of unitDatas and sets each
 * icon sprite. iconEnter reads _units and _unitCosts by icon index to fill the status panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class UI_MainMenu_MenuEnemy : MonoBehaviour {
	public GameObject[] unitDatas;
	private UI_MainMenu_IconList _uiMainMenuIconList;
	private Unit[] _units;
	private int[] _unitCosts;
	private int _unitLength;

	/// <summary>
	/// Wraps a C# delegate as a Boo.Lang.ICallable so lambdas can be handed to the icon list's
	/// callback setters.
	/// </summary>
	private class CallableFunc : Boo.Lang.ICallable {
		private readonly Func<object[], object> _func;
		public CallableFunc(Func<object[], object> func) { _func = func; }
		public object Call(object[] args) { return _func(args); }
	}

	#region 初期化
	public void init() {
		if(!_uiMainMenuIconList) _uiMainMenuIconList = GetComponent<UI_MainMenu_IconList>();
		_uiMainMenuIconList.gameObject.SetActive(true);
		// args[0] is cast to int as the hovered icon index.
		_uiMainMenuIconList.setIconEnterFunc(new CallableFunc(args => { iconEnter((int)args[0]); return null; }));
		_uiMainMenuIconList.setLoadDataFunc(new CallableFunc(args => { loadDatas(); return null; }));
		_uiMainMenuIconList.setNumsObjActive(false);
		_uiMainMenuIconList.setNewsObjActive(true);
		UI_MainMenu_UnitStatus _unitStatus = _uiMainMenuIconList.getUnitStatus();
		_unitStatus.gameObject.SetActive(true);
		_unitStatus.setTextCostActive(false);
		loadDatas();
	}

	public Unit getUnit(int id) {return _units[id];}
	public int getUnitCost(int id) {return _unitCosts[id];}

	public void iconEnter(int id) {
		UI_MainMenu_UnitStatus _unitStatus = _uiMainMenuIconList.getUnitStatus();
		// Index -1, or a slot holding no released Unit, falls through to the blank branch.
		if(id != -1 && _units[id]) {
			Unit _unit = _units[id];
			CharacterStatus _status = _unit.GetComponent<CharacterStatus>();
			// ステータス表示
			_unitStatus.setTextID(id+1);
			_unitStatus.setTextName(_unit.typeName);
			_unitStatus.setTextHP(_status.getHp());
			_unitStatus.setTextInfiniteEN();
			// Speed is 30 divided by moveTime, so a moveTime of 3 shows 10.
			_unitStatus.setTextSpeed(30/_unit.moveTime);
			_unitStatus.setTextCost(_unitCosts[id]);
			Weapon _weapon;
			if(_unit.weapon) {
				_weapon = _unit.weapon.GetComponent<Weapon>();
				_unitStatus.setTextWeaponA_Name(_weapon.typeName);
				// Range is read from the radius of the weapon's SphereCollider.
				_unitStatus.setTextWeaponA_Range(_weapon.GetComponent<SphereCollider>().radius);
				_unitStatus.setTextWeaponA_Reload(_weapon.shotWait);
				_unitStatus.setTextWeaponA_Attack(_weapon.attackNum + _weapon.getbulletExplosionAttackNum());
				_unitStatus.setTextWeaponA_ShotNum(_weapon.shotNum);
			} else {
				_unitStatus.setTextWeaponA_Name("なし");
				_unitStatus.setTextWeaponA_Range(0);
				_unitStatus.setTextWeaponA_Reload(0);
				_unitStatus.setTextWeaponA_Attack(0);
				_unitStatus.setTextWeaponA_ShotNum(0);
			}
			if(_unit.subWeapon) {
				_weapon = _unit.subWeapon.GetComponent<Weapon>();
				_unitStatus.setTextWeaponB_Name(_weapon.typeName);
				_unitStatus.setTextWeaponB_Range(_weapon.GetComponent<SphereCollider>().radius);
				_unitStatus.setTextWeaponB_Reload(_weapon.shotWait);
				_unitStatus.setTextWeaponB_Attack(_weapon.attackNum + _weapon.getbulletExplosionAttackNum());
				_unitStatus.setTextWeaponB_ShotNum(_weapon.shotNum);
			} else {
				_unitStatus.setTextWeaponB_Name("なし");
				_unitStatus.setTextWeaponB_Range(0);
				_unitStatus.setTextWeaponB_Reload(0);
				_unitStatus.setTextWeaponB_Attack(0);
				_unitStatus.setTextWeaponB_ShotNum(0);
			}
		} else {
			// The blank branch shows EN as 0, while filled slots show infinite EN.
			_unitStatus.setTextID(id+1);
			_unitStatus.setTextName("なし");
			_unitStatus.setTextHP(0);
			_unitStatus.setTextEN(0);
			_unitStatus.setTextSpeed(0);
			_unitStatus.setTextCost(0);
			_unitStatus.setTextWeaponA_Name("なし");
			_unitStatus.setTextWeaponA_Range(0);
			_unitStatus.setTextWeaponA_Reload(0);
			_unitStatus.setTextWeaponA_Attack(0);
			_unitStatus.setTextWeaponA_ShotNum(0);
			_unitStatus.setTextWeaponB_Name("なし");
			_unitStatus.setTextWeaponB_Range(0);
			_unitStatus.setTextWeaponB_Reload(0);
			_unitStatus.setTextWeaponB_Attack(0);
			_unitStatus.setTextWeaponB_ShotNum(0);
		}
	}

	public void iconExit(int id) {

	}

	public void loadDatas() {
		// データ読み込み開始
		bool _checkTrue = true;

		// The arrays are sized once, to 40 slots, on the first load and are reused by later
		// reloads.
		if(_units == null) {
			_unitLength = 40;
			_units = new Unit[_unitLength];
			_unitCosts = new int[_unitLength];
		}
		this.GetComponent<UI_MainMenu_IconList>().initIcons();
		// The ten News/1 to News/10 children are hidden on every load; nothing in this class shows
		// them again.
		GameObject[] _newsObjs = new GameObject[10];
		for(int _i=0;_i<10;_i++) {
			_newsObjs[_i] = transform.Find("News/"+(_i+1)).gameObject;
			_newsObjs[_i].SetActive(false);
		}

		// unitDatas needs at least 40 entries, and Icons/Icon_0 to Icon_39 must exist, or the
		// indexing or the Find call throws.
		for(int _j=0;_j<_unitLength;_j++) {
			if(unitDatas[_j]) {
				// Only entries whose release flag is true are stored and get their own unit
				// sprite. Unreleased or empty entries show the cursor sprite instead. A released
				// prefab with no Unit component leaves its icon unchanged.
				if(Data_ClearFlag.getEnemyUnitReleaseFlags(unitDatas[_j].name) == _checkTrue) {
					GameObject _data = unitDatas[_j];
					Unit _unit = _data.GetComponent<Unit>();
					if(_unit) {
						_units[_j] = _unit;
						GameObject _iconObj = transform.Find("Icons/Icon_"+_j).gameObject;
						_iconObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/ユニット_"+_unit.imageName);
					}
				} else {
					GameObject _iconObj = transform.Find("Icons/Icon_"+_j).gameObject;
					_iconObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/カーソル");
				}
			} else {
				GameObject _iconObj = transform.Find("Icons/Icon_"+_j).gameObject;
				_iconObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/カーソル");
			}
		}
		// Ends by showing slot 0, so the status panel matches the freshly loaded data.
		iconEnter(0);
	}
	#endregion




	// 使わない
	public object Main() {
		return null;
	}
}
