/*
 * Launches units made from prefabs at this carrier's x and z on a per-second countdown. The five
 * public arrays are parallel and indexed by launch slot, so each must be at least as long as
 * shipboardLengths, which drives the loop and counts the launches each slot has left.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

// プレイヤー側の艦載機を発艦させる母艦 (敵の Unit_Enemy_TakeOff と同じ)
[System.Serializable]
public class Unit_Shipboard : MonoBehaviour
{
	public string[] shipboardUnits;

	public int[] shipboardStartTimes;

	public int[] shipboardIntervalTimes;

	public int[] shipboardPointMarkerIDs;

	public int[] shipboardLengths;

	// 1秒ごとに呼ばれる
	public virtual void thinking()
	{
		int length = shipboardLengths.Length;
		for (int i = 0; i < length; i = i + 1)
		{
			if (shipboardLengths[i] > 0)
			{
				// With a start time of 2 and an interval of 3, the launches come on the 3rd call
				// and then every 4th, because the countdown must reach 0 and the launching call
				// does not count down.
				if (shipboardStartTimes[i] == 0)
				{
					shipboardLengths[i] = shipboardLengths[i] - 1;
					shipboardStartTimes[i] = shipboardIntervalTimes[i];
					Unit unit = (Unit) Common.createResourcesObj(RuntimeServices.op_Addition("Prefab/", shipboardUnits[i])).GetComponent(typeof(Unit));
					// The prefab's own height is kept; only x and z come from the carrier.
					Vector3 position = unit.transform.position;
					position.x = transform.position.x;
					position.z = transform.position.z;
					unit.transform.position = position;
					unit.setWeaponActive(true);
					if ((bool) (Unit_Npc) unit.GetComponent(typeof(Unit_Npc)))
					{
						((Unit_Npc) unit.GetComponent(typeof(Unit_Npc))).pointMove(shipboardPointMarkerIDs[i], null);
					}
				}
				else
				{
					shipboardStartTimes[i] = shipboardStartTimes[i] - 1;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
