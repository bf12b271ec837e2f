/*
 * Changes an enemy's targeting by installing its own targetModeFunc into Unit_Enemy at Start. The
 * target comes from Common.getMaxHpHighPlayerUnitObj. While idle, the enemy either moves to a
 * random point near the target or, when the parts prefab's partsEffectID is 99, stays just inside
 * weapon range and circles the target.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Unit_Enemy_AdvancedLevel : MonoBehaviour
{
	public int mode;

	public GameObject parts;

	private float _weaponRange;

	private int _targetCount;

	private GameObject _targetObj;

	private float _saveDir;

	private Boo.Lang.ICallable _targetModeFunc;

	private Boo.Lang.ICallable _moveFunc;

	private CharacterStatus _characterStatus;

	private CharacterMove _characterMove;

	public virtual void Start()
	{
		_characterStatus = (CharacterStatus) GetComponent(typeof(CharacterStatus));
		_characterMove = (CharacterMove) GetComponent(typeof(CharacterMove));
		Unit unit = (Unit) GetComponent(typeof(Unit));
		// Weapon range is the larger of the two weapon radii, or 0 when there are no weapons.
		if ((bool) unit.getWeapon())
		{
			_weaponRange = unit.getWeapon().getRadius();
		}
		if ((bool) unit.getSubWeapon() && !(unit.getSubWeapon().getRadius() <= _weaponRange))
		{
			_weaponRange = unit.getSubWeapon().getRadius();
		}
		if ((bool) parts)
		{
			unit.setParts((Unit_Parts) Common.createResourcesObj(parts, gameObject).GetComponent(typeof(Unit_Parts)));
			unit.partsGameStartSetting();
			// Reads the ID from the prefab, not from the created instance.
			if (((Unit_Parts) parts.GetComponent(typeof(Unit_Parts))).partsEffectID == 99)
			{
				_moveFunc = new CallableAction(moveSubspace);
			}
			else
			{
				_moveFunc = new CallableAction(moveNormal);
			}
		}
		else
		{
			_moveFunc = new CallableAction(moveNormal);
		}
		((Unit_Enemy) GetComponent(typeof(Unit_Enemy))).setTargetModeFunc(new CallableAction(targetModeFunc));
	}

	public virtual void targetModeFunc()
	{
		// The first call only finds a target. Moves start on later calls, and only when the mover
		// is idle.
		if (!_targetObj)
		{
			_targetObj = Common.getMaxHpHighPlayerUnitObj();
		}
		else if (!_characterMove.getMoveFlag())
		{
			_moveFunc.Call(new object[0]);
		}
	}

	public virtual void moveNormal()
	{
		int x = (int) (_targetObj.transform.position.x + (float) (UnityEngine.Random.Range(0, 10) - 5));
		int z = (int) (_targetObj.transform.position.z + (float) (UnityEngine.Random.Range(0, 10) - 5));
		_characterMove.move(x, z);
	}

	/// <summary>
	/// Outside weapon range, the enemy moves in subspace mode to a point one unit inside range, on
	/// its own side of the target. Inside range, every tenth call turns the saved angle by 0.785
	/// radians, about 45 degrees, so eight turns make a full circle, and the enemy moves there in
	/// normal mode.
	/// </summary>
	public virtual void moveSubspace()
	{
		float dir;
		float distance;
		int x;
		int z;
		if (!((_targetObj.transform.position - transform.position).magnitude <= _weaponRange))
		{
			dir = Mathf.Atan2(transform.position.z - _targetObj.transform.position.z, transform.position.x - _targetObj.transform.position.x);
			distance = _weaponRange - 1;
			x = (int) (_targetObj.transform.position.x + Mathf.Cos(dir) * distance);
			z = (int) (_targetObj.transform.position.z + Mathf.Sin(dir) * distance);
			_characterMove.moveSubspaceMode();
			_characterMove.move(x, z);
			_saveDir = dir;
			_targetCount = 0;
		}
		else
		{
			if (_targetCount == 10)
			{
				_targetCount = 0;
				_saveDir += 0.7853982f;
				distance = _weaponRange - 1;
				x = (int) (_targetObj.transform.position.x + Mathf.Cos(_saveDir) * distance);
				z = (int) (_targetObj.transform.position.z + Mathf.Sin(_saveDir) * distance);
				_characterMove.moveNormalMode();
				_characterMove.move(x, z);
			}
			_targetCount++;
		}
	}

	public virtual void Main()
	{
	}
}
