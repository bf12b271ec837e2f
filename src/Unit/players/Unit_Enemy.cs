/*
 * Drives an enemy each time thinking is called: it waits out moveStartTime, walks through its
 * point markers one at a time, then hands off to a target mode. The default target mode chases the
 * nearest player unit, and other components can replace it through setTargetModeFunc. Take-off
 * spawning goes to a Unit_Enemy_TakeOff component that setTakeOffEnemyArrays finds or adds.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Unit_Enemy : MonoBehaviour
{
	public bool pinchDamageEffect;

	public int moveStartTime;

	public int pointMarkerID;

	private Unit_Enemy_TakeOff _takeOff;

	private GameObject[] _pointMarkers;

	private bool _pointMarkermoveFlag;

	private int _pointMarkermoveCount;

	private CharacterMove _characterMove;

	private int _targetCount;

	private GameObject _targetObj;

	private Boo.Lang.ICallable _targetModeFunc;

	private int _takeOffEnemySetCount;

	public virtual void Awake()
	{
		_targetModeFunc = new CallableAction(targetModeFunc);
	}

	public virtual void Start()
	{
		bool checkTrue = true;
		CharacterStatus characterStatus = null;
		_characterMove = (CharacterMove) GetComponent(typeof(CharacterMove));
		_pointMarkers = Common.getMovePointMarkerObjs(pointMarkerID);
		if (pinchDamageEffect == checkTrue)
		{
			characterStatus = (CharacterStatus) GetComponent(typeof(CharacterStatus));
			// Runs the pinch effect once, because after it fires the callback clears itself.
			characterStatus.setDamageSpecialFunc(new CallableAction(() => {
			    bool checkTrue = true;
			    if (characterStatus.checkPinchDamageFlag() == checkTrue)
			    {
			        characterStatus.pinchEffect();
			        characterStatus.setDamageSpecialFunc(null);
			    }
			}));
		}
	}

	/// <summary>
	/// Each call lowers moveStartTime by one until it reaches zero. A marker move sets the busy
	/// flag, and the arrival callback clears it and calls thinking again to start the next marker.
	/// After the last marker the array is dropped, so later calls go to target mode.
	/// </summary>
	public virtual void thinking()
	{
		if (moveStartTime == 0)
		{
			if ((bool) _characterMove)
			{
				if (_pointMarkers != null)
				{
					if (!_pointMarkermoveFlag)
					{
						if (_pointMarkers.Length > _pointMarkermoveCount)
						{
							_pointMarkermoveFlag = true;
							_characterMove.move(_pointMarkers[_pointMarkermoveCount].transform.position.x, _pointMarkers[_pointMarkermoveCount].transform.position.z, new CallableAction(() => {
							    _pointMarkermoveFlag = false;
							    thinking();
							}));
							_pointMarkermoveCount++;
						}
						else if (_pointMarkers.Length == _pointMarkermoveCount)
						{
							_pointMarkers = null;
						}
					}
				}
				else
				{
					_targetModeFunc.Call(new object[0]);
				}
			}
		}
		else
		{
			moveStartTime--;
		}
	}

	/// <summary>
	/// The nearest player unit is looked up every fourth call, when the counter resets to 3. While
	/// moving, the enemy retargets only on that call and only when the target is more than 6 away;
	/// when idle, it moves on every call. Random.Range with ints excludes its maximum, so the
	/// offset runs from -5 to 4.
	/// </summary>
	public virtual void targetModeFunc()
	{
		if (_targetCount == 0)
		{
			_targetCount = 3;
			_targetObj = Common.getShortDistancePlayerUnitObj(transform.position);
		}
		else
		{
			_targetCount--;
		}
		if ((bool) _targetObj)
		{
			if (_characterMove.getMoveFlag())
			{
				if (_targetCount != 3)
				{
					return;
				}
				if ((_targetObj.transform.position - _characterMove.getPosition()).magnitude <= 6)
				{
					return;
				}
			}
			int x = (int) (_targetObj.transform.position.x + (float) (UnityEngine.Random.Range(0, 10) - 5));
			int z = (int) (_targetObj.transform.position.z + (float) (UnityEngine.Random.Range(0, 10) - 5));
			_characterMove.move(x, z);
		}
	}

	public virtual void setTargetModeFunc(Boo.Lang.ICallable func)
	{
		_targetModeFunc = func;
	}

	public virtual void setTakeOffEnemyArrays(int length)
	{
		if ((bool) (Unit_Enemy_TakeOff) GetComponent(typeof(Unit_Enemy_TakeOff)))
		{
			_takeOff = (Unit_Enemy_TakeOff) GetComponent(typeof(Unit_Enemy_TakeOff));
		}
		else
		{
			_takeOff = (Unit_Enemy_TakeOff) gameObject.AddComponent(typeof(Unit_Enemy_TakeOff));
		}
		_takeOff.setTakeOffEnemyArrays(length);
	}

	/// <summary>
	/// setTakeOffEnemyArrays must be called first, because it sets the component this call forwards
	/// to.
	/// </summary>
	public virtual void setTakeOffEnemy(string enemyName, int startTime, int intervalTimes, int pointMarkerID, int length)
	{
		_takeOff.setTakeOffEnemy(enemyName, startTime, intervalTimes, pointMarkerID, length);
	}

	public virtual void Main()
	{
	}
}
