/*
 * Spawns enemies from several parallel slots, advancing one tick per thinking call. Each slot
 * counts its start time down to zero, spawns one prefab at this object's x and z, then restarts
 * from its interval until its count runs out. Once no slot has a count left, the component
 * destroys itself.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Unit_Enemy_TakeOff : MonoBehaviour
{
	public string[] takeOffEnemys;

	public int[] takeOffEnemyStartTimes;

	public int[] takeOffEnemyIntervalTimes;

	public int[] takeOffEnemyPointMarkerIDs;

	public int[] takeOffEnemyLengths;

	private int _takeOffEnemySetCount;

	public virtual void thinking()
	{
		bool takeOffLeft = false;
		int length = takeOffEnemyLengths.Length;
		// Example: a slot with start 2, interval 1 and count 2 spawns on the third and fifth
		// calls, and the sixth call destroys the component.
		for (int i = 0; i < length; i = i + 1)
		{
			if (takeOffEnemyLengths[i] > 0)
			{
				takeOffLeft = true;
				if (takeOffEnemyStartTimes[i] == 0)
				{
					takeOffEnemyLengths[i] = takeOffEnemyLengths[i] - 1;
					takeOffEnemyStartTimes[i] = takeOffEnemyIntervalTimes[i];
					Unit_Enemy unit_Enemy = (Unit_Enemy) Common.createResourcesObj(RuntimeServices.op_Addition("Prefab/", takeOffEnemys[i])).GetComponent(typeof(Unit_Enemy));
					Vector3 position = unit_Enemy.transform.position;
					position.x = transform.position.x;
					unit_Enemy.transform.position = position;
					position = unit_Enemy.transform.position;
					position.z = transform.position.z;
					unit_Enemy.transform.position = position;
					// Set right after creation, before the spawned enemy's Start reads it.
					unit_Enemy.pointMarkerID = takeOffEnemyPointMarkerIDs[i];
				}
				else
				{
					takeOffEnemyStartTimes[i] = takeOffEnemyStartTimes[i] - 1;
				}
			}
		}
		if (!takeOffLeft)
		{
			Destroy(this);
		}
	}

	public virtual void setTakeOffEnemyArrays(int length)
	{
		_takeOffEnemySetCount = 0;
		takeOffEnemys = new string[length];
		takeOffEnemyStartTimes = new int[length];
		takeOffEnemyIntervalTimes = new int[length];
		takeOffEnemyPointMarkerIDs = new int[length];
		takeOffEnemyLengths = new int[length];
	}

	/// <summary>
	/// Fills the next free slot, so only as many calls fit as the length given to
	/// setTakeOffEnemyArrays.
	/// </summary>
	public virtual void setTakeOffEnemy(string enemyName, int startTime, int intervalTimes, int pointMarkerID, int length)
	{
		takeOffEnemys[_takeOffEnemySetCount] = enemyName;
		takeOffEnemyStartTimes[_takeOffEnemySetCount] = startTime;
		takeOffEnemyIntervalTimes[_takeOffEnemySetCount] = intervalTimes;
		takeOffEnemyPointMarkerIDs[_takeOffEnemySetCount] = pointMarkerID;
		takeOffEnemyLengths[_takeOffEnemySetCount] = length;
		_takeOffEnemySetCount++;
	}

	public virtual void Main()
	{
	}
}
