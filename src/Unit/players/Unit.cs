/*
 * Sets up a unit in Awake by linking its status and mover components and spawning its weapon
 * objects, then tunes it through later calls. pilotStatusSetting rescales HP, energy, move time,
 * reload and range from the pilot entry, skillSetting and partsSetting attach optional skill and
 * parts objects, and energyAutoCharge runs a self-repeating refill timer. The weapon setters apply
 * to each weapon slot that is filled. end, registered with the status component, spawns the
 * explosion and destroys the unit.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Unit : MonoBehaviour
{
	public GameObject boosterObj;

	public GameObject explosionObj;

	public GameObject weapon;

	public GameObject subWeapon;

	public string typeName;

	public string imageName;

	public int energy;

	public int energyLimit;

	public bool energyInfinite;

	public float moveTime;

	public bool moveLock;

	public bool playerUnit;

	private TimerFunc_Simple _timerFunc;

	private Weapon _weapon;

	private Weapon _subWeapon;

	private CharacterStatus _characterStatus;

	private CharacterMove _characterMove;

	private Unit_Skill _unitSkill;

	private Unit_Parts _unitParts;

	private GameObject _selectIcon;

	public Unit()
	{
		energy = 1;
		energyLimit = 1;
		moveTime = 1;
	}

	public virtual void Awake()
	{
		_characterStatus = (CharacterStatus) GetComponent(typeof(CharacterStatus));
		// Registers end as the status component's end callback, so destruction goes through that
		// method.
		_characterStatus.setEndFunc(new CallableAction(end));
		_characterMove = (CharacterMove) gameObject.AddComponent(typeof(CharacterMove));
		if ((bool) weapon)
		{
			_weapon = (Weapon) Common.createResourcesObj(weapon, gameObject).GetComponent(typeof(Weapon));
			_weapon.setCharacterMove(_characterMove);
		}
		if ((bool) subWeapon)
		{
			_subWeapon = (Weapon) Common.createResourcesObj(subWeapon, gameObject).GetComponent(typeof(Weapon));
			_subWeapon.setCharacterMove(_characterMove);
		}
		// Runs after both weapons exist, because the nation type only reaches weapons that are
		// present.
		setWeaponNationType(_characterStatus.nationType);
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Needs Awake to have run first, because it reads the weapons' base reload time and radius.
	/// Each stat combines the unit's base value with the pilot's value. A unit with a
	/// Unit_SpecialWeapon component keeps its base energy. Results are cast to int, so an HP of
	/// 123.9 becomes 123.
	/// </summary>
	public virtual void pilotStatusSetting()
	{
		int pilotID = _characterStatus.getPilotID();
		float hp = Data_Pilot.getPilots_Hp(pilotID);
		float energyValue = Data_Pilot.getPilots_Energy(pilotID);
		float speed = Data_Pilot.getPilots_Speed(pilotID);
		float technique = Data_Pilot.getPilots_Technique(pilotID);
		float reloadTime = Data_Pilot.getPilots_WeaponReloadTime(pilotID);
		float range = Data_Pilot.getPilots_WeaponRange(pilotID);
		float subReloadTime = reloadTime;
		float subRange = range;
		hp = Common.percentUp(_characterStatus.hp, hp);
		if (!(bool) (Unit_SpecialWeapon) GetComponent(typeof(Unit_SpecialWeapon)))
		{
			energyValue = Common.percentUp(energy, energyValue);
		}
		else
		{
			energyValue = energy;
		}
		speed = Common.percentDown(moveTime, speed);
		if (_weapon != null)
		{
			reloadTime = Common.percentDown(_weapon.shotWait, reloadTime);
			range = Common.percentUp(_weapon.getRadius(), range);
		}
		if (_subWeapon != null)
		{
			subReloadTime = Common.percentDown(_subWeapon.shotWait, subReloadTime);
			subRange = Common.percentUp(_subWeapon.getRadius(), subRange);
		}
		_characterStatus.initHP((int)hp);
		energy = (int)energyValue;
		// Setting the limit to the new energy starts the unit fully charged.
		energyLimit = energy;
		// Speed and both reload times have a floor of 0.1. Because the comparison is negated, a
		// NaN also becomes 0.1.
		if (!(speed >= 0.1f))
		{
			speed = 0.1f;
		}
		if (!(reloadTime >= 0.1f))
		{
			reloadTime = 0.1f;
		}
		if (!(subReloadTime >= 0.1f))
		{
			subReloadTime = 0.1f;
		}
		moveTime = speed;
		// Scales the pilot value by a hundredth, so 25 becomes 0.25. Only weapons with a nonzero
		// shakeDir receive it.
		technique *= 0.01f;
		if (_weapon != null)
		{
			_weapon.shotWait = reloadTime;
			_weapon.setRadius(range);
			if (_weapon.shakeDir != 0)
			{
				_weapon.setTechniqueCorrection(technique);
			}
		}
		if (_subWeapon != null)
		{
			_subWeapon.shotWait = subReloadTime;
			_subWeapon.setRadius(subRange);
			if (_subWeapon.shakeDir != 0)
			{
				_subWeapon.setTechniqueCorrection(technique);
			}
		}
		// Installs a damage callback that runs the skill start and then pinch mode.
		_characterStatus.setDamageSpecialFunc(new CallableAction(() => {
            _characterStatus.skillStartFunc();
            _characterStatus.pinchMode();
        }));
	}

	public virtual void skillSetting()
	{
		int pilotID = _characterStatus.getPilotID();
		// A pilot ID of -1 or an empty skill name attaches no skill.
		if (pilotID != -1 && Data_Pilot.getPilots_SkillName(pilotID) != string.Empty)
		{
			GameObject skillObj = Common.getSkillObj(Data_Pilot.getPilots_SkillName(pilotID));
			_unitSkill = (Unit_Skill) Common.createResourcesObj(skillObj, gameObject).GetComponent(typeof(Unit_Skill));
			_unitSkill.skillSetting(gameObject);
		}
	}

	public virtual Unit_Skill getSkill()
	{
		return _unitSkill;
	}

	public virtual void setParts(Unit_Parts parts)
	{
		_unitParts = parts;
		// Clears the y and z components of the local rotation quaternion, each through a copy
		// because localRotation returns a value type. partsSetting repeats these steps for parts
		// created from data.
		Quaternion rotation = _unitParts.transform.localRotation;
		rotation.y = 0;
		_unitParts.transform.localRotation = rotation;
		rotation = _unitParts.transform.localRotation;
		rotation.z = 0;
		_unitParts.transform.localRotation = rotation;
		_unitParts.partsSetting(gameObject);
	}

	public virtual void partsSetting()
	{
		int partsID = _characterStatus.getPartsID();
		if (partsID != -1 && Data_Parts.getParts_Name(partsID) != string.Empty)
		{
			GameObject partsObj = Common.getPartsObj(Data_Parts.getParts_Name(partsID));
			_unitParts = (Unit_Parts) Common.createResourcesObj(partsObj, gameObject).GetComponent(typeof(Unit_Parts));
			Quaternion rotation = _unitParts.transform.localRotation;
			rotation.y = 0;
			_unitParts.transform.localRotation = rotation;
			rotation = _unitParts.transform.localRotation;
			rotation.z = 0;
			_unitParts.transform.localRotation = rotation;
			_unitParts.partsSetting(gameObject);
		}
	}

	public virtual void partsGameStartSetting()
	{
		// Does nothing when no parts are attached, and the same holds in partsEffectActive.
		if ((bool) _unitParts)
		{
			_unitParts.setGameStartPartsEffect();
		}
	}

	public virtual void partsEffectActive(bool flag)
	{
		bool checkTrue = true;
		if ((bool) _unitParts)
		{
			if (flag == checkTrue)
			{
				_unitParts.startEffect();
			}
			else
			{
				_unitParts.stopEffect();
			}
		}
	}

	/// <summary>
	/// Runs only while the object is active, and adds one TimerFunc_Simple lazily, then reuses it.
	/// Each tick adds one energy when the unit is idle and below its limit, then calls this method
	/// again. The loop therefore repeats until a tick finds the object inactive.
	/// </summary>
	public virtual void energyAutoCharge()
	{
		bool checkTrue = true;
		if (gameObject.activeSelf == checkTrue)
		{
			if (_timerFunc == null)
			{
				_timerFunc = (TimerFunc_Simple) gameObject.AddComponent(typeof(TimerFunc_Simple));
			}
			float time = (float) 1;
			_timerFunc.setFunc(new CallableAction(() => {
			    if (!_characterMove.getMoveFlag() && energy < energyLimit)
			    {
			        energy++;
			    }
			    energyAutoCharge();
			}), time);
		}
	}

	/// <summary>
	/// Clamps only the upper bound: energy 3, limit 5 and num 4 give 5. A negative num can take
	/// energy below zero.
	/// </summary>
	public virtual void addEnergy(int num)
	{
		energy += num;
		if (energy > energyLimit)
		{
			energy = energyLimit;
		}
	}

	public virtual Weapon getWeapon()
	{
		return _weapon;
	}

	public virtual Weapon getSubWeapon()
	{
		return _subWeapon;
	}

	public virtual void setWeapon(Weapon weapon)
	{
		_weapon = weapon;
	}

	public virtual void setSubWeapon(Weapon weapon)
	{
		_subWeapon = weapon;
	}

	public virtual void setWeaponActive(bool flag)
	{
		if ((bool) _weapon)
		{
			_weapon.setActiveFlag(flag);
		}
		if ((bool) _subWeapon)
		{
			_subWeapon.setActiveFlag(flag);
		}
	}

	public virtual void setWeaponNationType(int num)
	{
		if ((bool) _weapon)
		{
			_weapon.setNationType(num);
		}
		if ((bool) _subWeapon)
		{
			_subWeapon.setNationType(num);
		}
	}

	public virtual void setUnitID(int num)
	{
		if ((bool) _weapon)
		{
			_weapon.setUnitID(num);
		}
		if ((bool) _subWeapon)
		{
			_subWeapon.setUnitID(num);
		}
	}

	public virtual void setSelectUnitIcon()
	{
		// Must run before setSelectUnitIconEnabled, which uses the icon created here. The icon
		// gets a scale of 1 on each axis and starts hidden.
		_selectIcon = Common.createResourcesObj("Prefab/SelectUnitIcon", gameObject);
		Vector3 scale = _selectIcon.transform.localScale;
		scale.x = 1;
		_selectIcon.transform.localScale = scale;
		scale = _selectIcon.transform.localScale;
		scale.y = 1;
		_selectIcon.transform.localScale = scale;
		scale = _selectIcon.transform.localScale;
		scale.z = 1;
		_selectIcon.transform.localScale = scale;
		_selectIcon.SetActive(false);
	}

	public virtual void setSelectUnitIconEnabled(bool flag)
	{
		_selectIcon.SetActive(flag);
	}

	public virtual void end()
	{
		// Spawns the explosion at the unit's position only when a prefab is set, then destroys the
		// unit either way.
		if ((bool) explosionObj)
		{
			GameObject explosion = Common.createResourcesObj(explosionObj);
			explosion.transform.position = transform.position;
		}
		Object.Destroy(gameObject);
	}
}
