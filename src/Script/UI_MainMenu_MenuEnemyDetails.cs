/*
 * Fills an enemy details panel from a Unit: its icon, HP, speed, both weapon slots and a
 * description. loadData runs init itself, so callers need not call init first. The panel keeps the
 * last Unit for getUnit.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class UI_MainMenu_MenuEnemyDetails : MonoBehaviour {
	private UI_MainMenu_UnitStatus _unitStatus;
	private Image _icon;
	private Text _textDetails;
	private Unit _unit;

	#region 初期化
	public void init() {
		// The lookups run only while _unitStatus is unset, so repeated init calls, including the
		// one in every loadData, reuse the cached components.
		if(!_unitStatus) {
			_unitStatus = transform.Find("UnitStatus").GetComponent<UI_MainMenu_UnitStatus>();
			_unitStatus.gameObject.SetActive(true);
			_icon = transform.Find("Icon").GetComponent<Image>();
			_textDetails = transform.Find("Text_Details").GetComponent<Text>();
		}
	}

	public void loadData(int id, Unit unit) {
		init();

		_unit = unit;
		CharacterStatus _status = _unit.GetComponent<CharacterStatus>();
		// 画像情報取得
		_icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/ユニット_"+_unit.imageName);
		// ステータス表示
		_unitStatus.setTextName(_unit.typeName);
		_unitStatus.setTextHP(_status.getHp());
		_unitStatus.setTextInfiniteEN();
		// The shown speed is 30 divided by moveTime; a moveTime of 10 shows 3.
		_unitStatus.setTextSpeed(30/_unit.moveTime);
		Weapon _weapon;

		// An empty slot shows the placeholder name and zero in every field, so values from a
		// previously loaded unit do not linger.
		if(_unit.weapon) {
			_weapon = _unit.weapon.GetComponent<Weapon>();
			_unitStatus.setTextWeaponA_Name(_weapon.typeName);
			_unitStatus.setTextWeaponA_Range(_weapon.GetComponent<SphereCollider>().radius);
			_unitStatus.setTextWeaponA_Reload(_weapon.shotWait);
			// The shown attack adds the bullet explosion damage to the base value, so 40 plus 20
			// shows 60; range is the radius of the weapon's SphereCollider.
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

		// The same imageName keys both the icon sprite path and this UnitData lookup.
		_textDetails.text = Common.getUnitDataObj(_unit.imageName).GetComponent<UnitData>().detailsText;
	}

	public Unit getUnit() {return _unit;}
	public int getCost() {return 0;}
	public void setDetailsMode() {}
	public void setShopMode() {}
	#endregion
}
