/*
 * Walks an NPC through its point markers on request and runs a callback when it reaches the last
 * one. Start sets the pilot ID and installs a pinch effect that fires once on damage. Destroying
 * the NPC adds its money to the stage total.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Unit_Npc : MonoBehaviour
{
	public int money;

	public int pilotID;

	private CharacterMove _characterMove;

	private GameObject[] _pointMarkers;

	private bool _pointMarkermoveFlag;

	private int _pointMarkermoveCount;

	private Boo.Lang.ICallable _pointMoveCompFunc;

	public Unit_Npc()
	{
		pilotID = 41;
	}

	public virtual void Start()
	{
		CharacterStatus characterStatus = (CharacterStatus) GetComponent(typeof(CharacterStatus));
		characterStatus.setPilotID(pilotID);
		characterStatus.setDamageSpecialFunc(new CallableAction(() => {
		    bool checkTrue = true;
		    if (characterStatus.checkPinchDamageFlag() == checkTrue)
		    {
		        characterStatus.pinchEffect();
		        characterStatus.setDamageSpecialFunc(null);
		    }
		}));
	}

	public virtual void OnDestroy()
	{
		Data_Stage.stageAddMoney = Data_Stage.stageAddMoney + money;
	}

	public virtual void pointMove(int pointMarkerID, Boo.Lang.ICallable func)
	{
		// A marker ID of zero or below does nothing, and the callback is never run.
		if (pointMarkerID > 0)
		{
			_characterMove = (CharacterMove) GetComponent(typeof(CharacterMove));
			_pointMarkers = Common.getMovePointMarkerObjs(pointMarkerID);
			_pointMoveCompFunc = func;
			thinking();
		}
	}

	public virtual void thinking()
	{
		// Each arrival clears the busy flag and calls thinking again. After the last marker the
		// array is dropped and the callback runs once, then is cleared.
		if ((bool) _characterMove && _pointMarkers != null)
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
					if (_pointMoveCompFunc != null)
					{
						_pointMoveCompFunc.Call(new object[0]);
						_pointMoveCompFunc = null;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
