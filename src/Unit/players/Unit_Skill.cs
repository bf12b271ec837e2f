/*
 * Turns a pilot skill into a callback. skillSetting keeps the unit object and hands
 * CharacterStatus the startHp threshold and skillStart, and CharacterStatus decides when to call
 * it. skillStart then applies the one effect chosen by skillEffectID, reading the object kept by
 * skillSetting, so skillSetting must run first.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

// パイロットのスキル (Prefab/Skill_スキル名)。HP が startHp の割合以下になった時に一度発動
// 1:HP回復 (最大HPの effectNum %) 2:攻撃力 (+effectNum) 3:武器リロード (-effectNum %) 4:防御力 (+effectNum)
[System.Serializable]
public class Unit_Skill : MonoBehaviour
{
	public string detailsName;

	public string detailsText;

	public int skillEffectID;

	public float startHp;

	public float effectNum;

	private GameObject _unitObj;

	public Unit_Skill()
	{
		// Default threshold, replaced by any value serialized on the prefab.
		startHp = 0.5f;
	}

	// ユニットの CharacterStatus にスキルを仕込む
	public virtual void skillSetting(GameObject unitObj)
	{
		_unitObj = unitObj;
		CharacterStatus characterStatus = (CharacterStatus) _unitObj.GetComponent(typeof(CharacterStatus));
		characterStatus.createSkillStartHp(startHp);
		characterStatus.setSkillStartFunc(new CallableAction(skillStart));
	}

	public virtual void skillStart()
	{
		Unit unit = (Unit) _unitObj.GetComponent(typeof(Unit));
		CharacterStatus characterStatus = (CharacterStatus) _unitObj.GetComponent(typeof(CharacterStatus));
		Weapon weapon = unit.getWeapon();
		Weapon subWeapon = unit.getSubWeapon();
		switch (skillEffectID)
		{
			case 1:
				// With max HP 200 and effectNum 30 this heals 200 * 30 / 100 = 60; the next line
				// caps the result at max HP.
				characterStatus.hp += (int) (characterStatus.getMaxHp() * effectNum / 100);
				if (characterStatus.hp > characterStatus.getMaxHp()) characterStatus.hp = characterStatus.getMaxHp();
				break;
			case 2:
				if ((bool) weapon) weapon.addAttackNum((int) effectNum);
				if ((bool) subWeapon) subWeapon.addAttackNum((int) effectNum);
				break;
			case 3:
				if ((bool) weapon) weapon.shotWait = Common.percentDown(weapon.shotWait, effectNum);
				if ((bool) subWeapon) subWeapon.shotWait = Common.percentDown(subWeapon.shotWait, effectNum);
				break;
			case 4:
				characterStatus.defense += (int) effectNum;
				break;
		}
	}

	public virtual void Main()
	{
	}
}
