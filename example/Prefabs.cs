// The prefabs that the game asks Resources for, and those its prefabs refer to: the player's
// starting units with their weapons and bullets, and the effects of the battle (content made up).
using UnityEngine;

/// <summary>
/// Other builders read these prefab fields, so Register must run before them; until then every
/// field is null.
/// </summary>
public static class Prefabs
{
	public static GameObject Explosion, ExplosionUnit, Booster, Shell, Missile, Beam, Support;
	public static GameObject Gun, Launcher, BeamCannon, SupportArm;

	public static void Register()
	{
		// The order matters. Bullets reads Explosion, which Effects sets. Weapons reads the bullet
		// fields. PlayerUnit reads Gun, Launcher, ExplosionUnit and Booster, so any reordering
		// would store nulls.
		Effects();
		Bullets();
		Weapons();
		// the two units of a new game (Data_Unit's defaults)
		PlayerUnit("Unit_Player_ArmouredFighter", "重装戦闘機", "ArmouredFighter", 120, 2, 100, 0.4f, Gun, null);
		PlayerUnit("Unit_Player_Fighter", "戦闘機", "Fighter", 80, 0, 120, 0.25f, Gun, Launcher);
	}

	static void Effects()
	{
		Build.Prefab("LineMove", true, go => { go.AddComponent<LineRenderer>(); go.AddComponent<LineControl>(); });
		Build.Prefab("SelectUnitIcon", true, go => Build.Renderer<MeshRenderer>(go));
		Build.Prefab("PinchEffect", true, go => { Build.Renderer<MeshRenderer>(go); go.AddComponent<Effect>().endTime = 1; });
		Build.Prefab("Building_Rubble", true, go => Build.Renderer<MeshRenderer>(go));
		// Explosion is registered in Resources under "Prefab/Explosion". Explosion_Unit and
		// Booster are not, so they are reached only through these fields.
		Explosion = Build.Prefab("Explosion", true, go =>
		{
			go.transform.localScale = new Vector3(3, 3, 3);
			// Explosions go on the built-in Ignore Raycast layer, as Bullet_Support and every
			// weapon do, so raycasts with the default mask pass through them.
			go.layer = LayerMask.NameToLayer("Ignore Raycast");
			Build.Renderer<MeshRenderer>(go);
			Build.Sound(go, "爆発");
			go.AddComponent<SphereCollider>().radius = 0.5f;
			var e = go.AddComponent<Explosion>();
			e.initSize = 0.5f;
			e.attackNum = 2;
		});
		ExplosionUnit = Build.Prefab("Explosion_Unit", false, go => go.AddComponent<Explosion_Unit>());
		// thrusters, played while the unit moves
		Booster = Build.Prefab("Booster", false, go =>
		{
			Build.Obj("Jet_L", go, typeof(ParticleSystem));
			Build.Obj("Jet_R", go, typeof(ParticleSystem));
			go.AddComponent<Booster>();
		});
	}

	/// <summary>
	/// Bullet_Shell, Bullet_Missile and Bullet_Beam each get an empty child named "Point".
	/// Bullet_Support gets none.
	/// </summary>
	static GameObject Point(GameObject bullet) { return Build.Obj("Point", bullet); }

	static void Bullets()
	{
		Shell = Build.Prefab("Bullet_Shell", false, go =>
		{
			Point(go);
			go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			Build.Sound(go, "弾");
			go.AddComponent<Bullet_Shell>().moveTime = 0.05f;
		});
		Missile = Build.Prefab("Bullet_Missile", false, go =>
		{
			Point(go);
			Build.Obj("Booster", go, typeof(ParticleSystem));
			go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			Build.Renderer<MeshRenderer>(go);
			Build.Sound(go, "ミサイル");
			go.AddComponent<TimerFunc_Simple>();
			var m = go.AddComponent<Bullet_Missile>();
			m.moveTime = 0.1f;
			m.interval = 2;
			m.explosionObj = Explosion;
		});
		Beam = Build.Prefab("Bullet_Beam", false, go =>
		{
			Point(go);
			go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			Build.Renderer<LineRenderer>(go).startWidth = 0.3f;
			Build.Sound(go, "ビーム");
			var b = go.AddComponent<Bullet_Beam>();
			b.moveTime = 0.02f;
			b.length = 0.3f;
		});
		// the supply's effect on the unit it reaches
		var supplied = Build.Prefab("SupportEffect", false, go =>
		{
			Build.Renderer<MeshRenderer>(go);
			Build.Sound(go, "回復");
			go.AddComponent<TimerFunc_Simple>();
			go.AddComponent<SupportEffect>();
		});
		Support = Build.Prefab("Bullet_Support", false, go =>
		{
			go.transform.localScale = new Vector3(8, 1, 8);
			go.layer = LayerMask.NameToLayer("Ignore Raycast");
			Build.Renderer<MeshRenderer>(go);
			Build.Sound(go, "補給");
			go.AddComponent<SphereCollider>().radius = 0.5f;
			var b = go.AddComponent<Bullet_Support>();
			b.time = 0.5f;
			b.explosionObj = supplied;
		});
	}

	/// <summary>
	/// range becomes the sphere collider's radius. Weapon prefabs stay out of Resources, so callers
	/// must keep the returned reference.
	/// </summary>
	public static GameObject Weapon(string name, string typeName, float range, float shotWait, int attack, int shotNum, float shake, GameObject bullet)
	{
		return Build.Prefab(name, false, go =>
		{
			go.layer = LayerMask.NameToLayer("Ignore Raycast");
			go.AddComponent<SphereCollider>().radius = range;
			var w = go.AddComponent<Weapon>();
			w.typeName = typeName;
			w.shotWait = shotWait;
			w.attackNum = attack;
			w.shotNum = shotNum;
			w.shakeDir = shake;
			w.bulletObj = bullet;
		});
	}

	static void Weapons()
	{
		// The arguments are range, shotWait, attack, shotNum, shake and bullet. For example, Gun
		// has a collider radius of 8, a shotWait of 1, attack 3, shotNum 2, a shakeDir of 10, and
		// fires Bullet_Shell.
		Gun = Weapon("Weapon_Gun", "機関砲", 8, 1, 3, 2, 10, Shell);
		Launcher = Weapon("Weapon_Launcher", "ミサイル", 12, 3, 5, 1, 0, Missile);
		BeamCannon = Weapon("Weapon_BeamCannon", "ビーム砲", 10, 2, 6, 1, 0, Beam);
		// The supply arm's attack is 0.
		SupportArm = Weapon("Weapon_Support", "補給", 6, 5, 0, 1, 0, Support);
	}

	// a unit prefab "Prefab/name" (tag Unit, nation 0)
	public static GameObject PlayerUnit(string name, string typeName, string imageName, int hp, int defense, int energy, float moveTime, GameObject weapon, GameObject subWeapon)
	{
		return Build.Prefab(name, true, go =>
		{
			go.tag = "Unit";
			Build.Renderer<MeshRenderer>(go);
			Build.Sound(go, "移動");
			go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
			var status = go.AddComponent<CharacterStatus>();
			status.hp = hp;
			status.defense = defense;
			var unit = go.AddComponent<Unit>();
			unit.typeName = typeName;
			unit.imageName = imageName;
			unit.energy = energy;
			unit.energyLimit = energy;
			unit.moveTime = moveTime;
			unit.weapon = weapon;
			unit.subWeapon = subWeapon;
			unit.explosionObj = ExplosionUnit;
			unit.boosterObj = Booster;
		});
	}
}
