/*
 * Applies one part's effect to a unit. partsSetting keeps the unit object and, chosen by
 * partsEffectID, raises or lowers a stat on its Unit, CharacterStatus or weapons.
 * setGameStartPartsEffect reads that kept object later, so it acts only after partsSetting has run
 * with a live object. startEffect and stopEffect drive the part's own particle system and do not
 * depend on the unit.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

// パーツ (Prefab/パーツ名)。partsEffectID の効果をユニットに与える
// 1:HP 2:エナジー 3:移動速度 4:武器リロード 5:武器射程 (effectNum %) 6:攻撃力 7:防御力 (effectNum) 99:亜空間エンジン
[System.Serializable]
public class Unit_Parts : MonoBehaviour
{
	public string imageName;

	public string detailsName;

	public string effectText;

	public string detailsText;

	public int cost;

	public int partsEffectID;

	public float effectNum;

	private GameObject _unitObj;

	// ユニットのステータスに効果を与える (null: 効果の対象なし)
	public virtual void partsSetting(GameObject unitObj)
	{
		_unitObj = unitObj;
		// A destroyed or missing object tests false here, so no effect is applied, though _unitObj
		// has already been stored.
		if (!(bool) _unitObj)
		{
			return;
		}
		Unit unit = (Unit) _unitObj.GetComponent(typeof(Unit));
		CharacterStatus characterStatus = (CharacterStatus) _unitObj.GetComponent(typeof(CharacterStatus));
		Weapon weapon = unit.getWeapon();
		Weapon subWeapon = unit.getSubWeapon();
		switch (partsEffectID)
		{
			case 1:
				// The raised value is cast to int, dropping any fraction, before it is passed to
				// initHP.
				characterStatus.initHP((int) Common.percentUp(characterStatus.getMaxHp(), effectNum));
				break;
			case 2:
				unit.energy = (int) Common.percentUp(unit.energy, effectNum);
				// The cap follows the raised energy, so both end up equal.
				unit.energyLimit = unit.energy;
				break;
			case 3:
				unit.moveTime = Common.percentDown(unit.moveTime, effectNum);
				break;
			case 4:
				// Main and sub weapon are checked one by one, so a unit with only one of them
				// still gets the effect.
				if ((bool) weapon) weapon.shotWait = Common.percentDown(weapon.shotWait, effectNum);
				if ((bool) subWeapon) subWeapon.shotWait = Common.percentDown(subWeapon.shotWait, effectNum);
				break;
			case 5:
				if ((bool) weapon) weapon.setRadius(Common.percentUp(weapon.getRadius(), effectNum));
				if ((bool) subWeapon) subWeapon.setRadius(Common.percentUp(subWeapon.getRadius(), effectNum));
				break;
			case 6:
				// effectNum is truncated, so 2.9 adds 2 to attack.
				if ((bool) weapon) weapon.addAttackNum((int) effectNum);
				if ((bool) subWeapon) subWeapon.addAttackNum((int) effectNum);
				break;
			case 7:
				characterStatus.defense += (int) effectNum;
				break;
		}
	}

	// ゲーム開始時の効果 (亜空間エンジン: 亜空間移動にする)
	public virtual void setGameStartPartsEffect()
	{
		if (partsEffectID == 99 && (bool) _unitObj)
		{
			((CharacterMove) _unitObj.GetComponent(typeof(CharacterMove))).moveSubspaceMode();
		}
	}

	// 移動中のエフェクト
	public virtual void startEffect()
	{
		if ((bool) (ParticleSystem) GetComponent(typeof(ParticleSystem)))
		{
			((ParticleSystem) GetComponent(typeof(ParticleSystem))).Play(true);
		}
	}

	public virtual void stopEffect()
	{
		if ((bool) (ParticleSystem) GetComponent(typeof(ParticleSystem)))
		{
			((ParticleSystem) GetComponent(typeof(ParticleSystem))).Stop(true);
		}
	}

	public virtual void Main()
	{
	}
}
