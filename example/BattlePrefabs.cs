// The prefabs of the battle that Resources holds besides the shared ones (Prefabs.cs): the enemy
// units that the stages place and their carriers launch, the NPC units, and the enemies' weapons
// (content made up and kept small).
using System;
using UnityEngine;

public static class BattlePrefabs
{
	public static GameObject EnemyGun, EnemyBeam, EnemyMissile;

	public static void Register()
	{
		EnemyGun = Prefabs.Weapon("Weapon_EnemyGun", "機銃", 5, 1.5f, 2, 1, 15, Prefabs.Shell);
		EnemyBeam = Prefabs.Weapon("Weapon_EnemyBeam", "触手ビーム", 9, 3, 5, 1, 0, Prefabs.Beam);
		EnemyMissile = Prefabs.Weapon("Weapon_EnemyMissile", "追尾弾", 10, 4, 4, 1, 0, Prefabs.Missile);

		Enemy("TrainingCargo", "訓練用輸送機", 30, 0, 0.5f, null, null, null);
		Enemy("TrainingShipboardFighter", "訓練用艦載機", 6, 0, 0.3f, EnemyGun, null, null);
		Enemy("Soldier", "ソルジャータイプ", 8, 0, 0.3f, EnemyGun, null, null);
		Enemy("Soldier_Speed", "ソルジャータイプ改", 8, 0, 0.15f, EnemyGun, null, null);
		Enemy("Squid", "イカタイプ", 60, 1, 0.6f, EnemyBeam, null, null);
		Enemy("GiantSquid", "ダイオウイカタイプ", 200, 3, 0.8f, EnemyBeam, EnemyMissile, null);
		Enemy("SpikeJellyfish", "トゲクラゲタイプ", 80, 2, 0.6f, EnemyMissile, null, null);
		// リングタイプは最大HPの一番高いユニットを狙う
		Enemy("Ring", "リングタイプ", 40, 2, 0.2f, EnemyMissile, null, go => go.AddComponent<Unit_Enemy_AdvancedLevel>());

		Npc("Unit_Player_Energy", "エネルギー輸送艦", 300, 3, true, null, 500, null);
		Npc("Unit_Player_Cargo", "輸送機", 50, 0, false, null, 200, null);
		Npc("Unit_Player_ShipboardFighter", "艦載機", 20, 0, false, Prefabs.Gun, 0, null);
		Npc("Unit_Player_Carrier", "母艦", 200, 2, true, Prefabs.Gun, 0, go =>
		{
			var s = go.AddComponent<Unit_Shipboard>();
			s.shipboardUnits = new[] { "Unit_Player_ShipboardFighter" };
			s.shipboardStartTimes = new[] { 2 };
			s.shipboardIntervalTimes = new[] { 3 };
			s.shipboardPointMarkerIDs = new[] { 1 };
			s.shipboardLengths = new[] { 2 };
		});
	}

	// a unit prefab as the player's (Prefabs.PlayerUnit), that needs no energy to move
	static GameObject Body(string name, string typeName, int hp, int defense, float moveTime, GameObject weapon, GameObject subWeapon)
	{
		var go = Prefabs.PlayerUnit(name, typeName, name.Replace("Unit_", ""), hp, defense, 1, moveTime, weapon, subWeapon);
		go.GetComponent<Unit>().energyInfinite = true;
		return go;
	}

	// "Prefab/Unit_Enemy_kind" (tag Unit_Enemy, nation 1; a layer of its own, out of the cursor's raycast)
	static void Enemy(string kind, string typeName, int hp, int defense, float moveTime, GameObject weapon, GameObject subWeapon, Action<GameObject> more)
	{
		var go = Body("Unit_Enemy_" + kind, typeName, hp, defense, moveTime, weapon, subWeapon);
		go.tag = "Unit_Enemy";
		go.layer = LayerMask.NameToLayer("Unit_Enemy");
		go.GetComponent<CharacterStatus>().nationType = 1;
		go.AddComponent<Unit_Enemy>().pinchDamageEffect = true;
		if (more != null) more(go);
	}

	// an NPC of the player's side (tag Unit, nation 0), moved by the stage, not by the player
	static void Npc(string name, string typeName, int hp, int defense, bool moveLock, GameObject weapon, int money, Action<GameObject> more)
	{
		var go = Body(name, typeName, hp, defense, 0.4f, weapon, null);
		go.GetComponent<Unit>().moveLock = moveLock;
		go.AddComponent<Unit_Npc>().money = money;
		if (more != null) more(go);
	}
}
