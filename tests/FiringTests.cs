using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Job B8 (firing, damage, explosions) through Weapon, the bullets, CharacterStatus, Explosion and
// Building, with units from the host's prefabs set on an empty field; the items of stage 1.
public class FiringTests
{
	/// <summary>
	/// A fresh save and the start menu scene give a field with no units of its own.
	/// </summary>
	static void Field()
	{
		Play.FreshSave();
		Play.Start(new StringWriter(), "StartMenu");
	}

	static Unit Spawn(string prefab, float x, float z)
	{
		var go = (GameObject)Object.Instantiate(Resources.Load("Prefab/" + prefab));
		go.transform.position = new Vector3(x, 0, z);
		return go.GetComponent<Unit>();
	}

	/// <summary>
	/// Only root objects with exactly this name match, so clones are looked up with "(Clone)".
	/// </summary>
	static List<GameObject> Roots(string name)
	{
		var list = new List<GameObject>();
		foreach (var go in Engine.Roots) if (go.name == name) list.Add(go);
		return list;
	}

	[Fact]
	public void B8_BulletsHitKillAndExplodeBuildingsBreakAndSupplyWorks()
	{
		Field();
		var fighter = Spawn("Unit_Player_Fighter", 0, 0);   // gun and missile launcher
		var status = fighter.GetComponent<CharacterStatus>();
		status.setPilotID(1);
		fighter.pilotStatusSetting();
		fighter.setUnitID(2);
		Data_Stage.setPlayerUnits(new[] { fighter });
		// Energy is set low so the supply shows: 10 + 50 = 60.
		fighter.energy = 10;
		Prefabs.PlayerUnit("Unit_Supporter", "補給機", "Supporter", 60, 0, 100, 0.3f, Prefabs.SupportArm, null);
		Spawn("Unit_Supporter", 0, 1.5f);
		var squid = Spawn("Unit_Enemy_Squid", 5, 0).GetComponent<CharacterStatus>();   // hp 60, defence 1, beam
		var building = new GameObject("Building", typeof(BoxCollider), typeof(Building));
		// The building goes under "Buildings", where its rubble is looked for once it breaks.
		building.transform.SetParent(new GameObject("Buildings").transform, false);
		building.transform.position = new Vector3(5.5f, 0, 1);

		Engine.Run(1.1f);
		Assert.NotEmpty(Roots("Bullet_Shell(Clone)"));
		Engine.Run(4.5f);
		// The fighter starts at 80 HP, so anything less means the beam hit.
		Assert.True(status.hp < 80);   // the squid's beam
		Assert.Equal(60, fighter.energy);   // the supply bullet: +50
		Assert.NotNull(GameObject.Find("Buildings/Building_Rubble(Clone)"));
		Assert.Null(GameObject.Find("Buildings/Building"));
		// This steps until the squid is low, capped at 600 steps so a stalled fight still ends the
		// loop.
		for (int i = 0; i < 600 && squid.hp > 10; i++) Engine.Step();
		Assert.True(squid.hp > 0);
		Assert.NotNull(squid.transform.Find("PinchEffect(Clone)"));
		// A destroyed Unity object compares as false, so this runs until the squid is gone.
		for (int i = 0; i < 600 && squid; i++) Engine.Step();
		Assert.False(squid);
		Assert.Equal(1, Data_Stage.enemykillNum);
		Assert.NotEmpty(Roots("Explosion_Unit(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	// units moved onto stage 1's items: type 1 starts the pilot's skill (しるびあ's repair, at half HP),
	// type 2 raises the attack of both weapons; each item is gone once taken
	[Fact]
	public void B8_UnitsMovedOntoTheItemsOfStage1TakeThem()
	{
		var host = MainMenuTests.Menu(new StringWriter());   // the pilots' skills set from their data
		UnityEngine.SceneManagement.SceneManager.LoadScene("Stage_001");
		BattleTests.Skip(host);
		BattleTests.Place(host, 1, 0);
		BattleTests.Place(host, 2, 1);
		BattleTests.Begin(host);
		var armoured = GameObject.Find("Unit_1").GetComponent<CharacterStatus>();
		var fighter = GameObject.Find("Unit_2").GetComponent<Unit>();
		Assert.Equal(2, GameObject.Find("Items").transform.childCount);
		armoured.hp = armoured.getSkillStartHp();
		// Each unit is chosen by a press and release on its pixel, then moved, then ordered by a
		// second press and release at the target.
		foreach (var (from, to) in new[] { (BattleTests.Px(0, 3), BattleTests.Px(-5, 6)), (BattleTests.Px(0, -3), BattleTests.Px(-5, -6)) })
			foreach (var line in new[] { "down 0 " + from, "up 0 " + from, "move " + to, "down 0 " + to, "up 0 " + to }) host.Do(line);
		host.Do("wait 3");
		Assert.Null(GameObject.Find("Items/Item_1"));
		Assert.Null(GameObject.Find("Items/Item_2"));
		// Multiplying before dividing keeps an integer 30% share. The 3 is a margin.
		Assert.True(armoured.hp >= armoured.getSkillStartHp() + armoured.getMaxHp() * 3 / 10 - 3, armoured.hp.ToString());
		Assert.Equal((4, 6), (fighter.getWeapon().attackNum, fighter.getSubWeapon().attackNum));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WeaponsKeepRangeAndReloadAndHitOnlyTheOtherSideWithAtLeastOne()
	{
		Field();
		var armoured = Spawn("Unit_Player_ArmouredFighter", 0, 0);   // gun: range 8, 2 shells a second, attack 3
		armoured.getWeapon().setTechniqueCorrection(1);
		var ally = Spawn("Unit_Player_Fighter", 3, 0).GetComponent<CharacterStatus>();
		ally.GetComponent<Unit>().setWeaponActive(false);
		var soldier = Spawn("Unit_Enemy_Soldier", 8.5f, 0);
		soldier.setWeaponActive(false);
		var enemy = soldier.GetComponent<CharacterStatus>();
		// Attack 3 against defence 10 would come to under 1, so each hit deals the minimum of 1.
		enemy.defense = 10;
		// out of range, and the ally in range is no target; nor is an enemy marked nonTarget
		Engine.Run(2);
		enemy.nonTarget = true;
		soldier.transform.position = new Vector3(7, 0, 0);
		Engine.Run(2);
		Assert.Empty(Roots("Bullet_Shell(Clone)"));
		enemy.nonTarget = false;
		// in range: a volley of 2 at once, the next after shotWait; each hit 1 at least, the ally passed through
		soldier.transform.position = new Vector3(7, 0, 0);
		var shells = new HashSet<GameObject>();
		// Shells are destroyed as they hit, so each one is gathered once into a set. Four shells
		// make two volleys of 2.
		for (int i = 0; i < 45; i++) { Engine.Step(); shells.UnionWith(Roots("Bullet_Shell(Clone)")); }
		Assert.Equal(4, shells.Count);
		// The soldier's 8 HP, less 4 hits of 1.
		Assert.Equal(8 - 4, enemy.hp);
		Assert.Equal(80, ally.hp);
		// a missile's explosion is of the missile's side: the enemy takes it, the ally beside does not
		armoured.setWeaponActive(false);
		ally.transform.position = new Vector3(7.5f, 0, 2);
		var missile = Object.Instantiate(Prefabs.Missile);
		missile.transform.position = new Vector3(7, 0, 1);
		var bullet = missile.GetComponent<Bullet>();
		bullet.range = 5;
		bullet.move(7, 5);
		// end() sets off the explosion at once, without the missile's flight.
		missile.GetComponent<Bullet_Missile>().end();
		Assert.Equal(0, Roots("Explosion(Clone)")[0].GetComponent<Explosion>().getNationType());
		Engine.Step();
		// One more point comes off the 4 that were left.
		Assert.Equal(3, enemy.hp);
		Assert.Equal(80, ally.hp);
		Assert.Empty(Engine.Errors);
	}
}
