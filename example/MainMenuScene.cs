// The "MainMenu" scene (SceneMainMenu and its panels), and the prefabs the main menu sells and shows:
// the shop's extra units, parts (Parts_*) and pilot skills (Skill_*), all in Resources. The scene holds
// the data objects that the menu looks up by name (pilots, units, stages, mails, the formation
// preview's DataObjs); under the placeholder "Canvas" only the lists that are counted are built.
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
	public const int IconCount = 40, ButtonCount = 4;
	static GameObject[] _shopUnits, _shopParts;
	// the picture book's enemies: the battle's enemy prefabs
	static readonly string[] Enemies = { "Soldier", "Soldier_Speed", "Ring", "Squid", "GiantSquid", "SpikeJellyfish", "TrainingCargo", "TrainingShipboardFighter" };

	public static void Register()
	{
		Assets();
		Engine.RegisterScene("MainMenu", Scene);
	}

	// ---- prefabs (Resources "Prefab/...")

	static void Assets()
	{
		_shopUnits = new GameObject[IconCount];
		_shopUnits[0] = Prefabs.PlayerUnit("Unit_Player_BeamFighter", "ビーム戦闘機", "BeamFighter", 90, 1, 120, 0.25f, Prefabs.BeamCannon, null);
		_shopUnits[10] = (GameObject)Resources.Load("Prefab/Unit_Player_Fighter");
		_shopUnits[11] = Prefabs.PlayerUnit("Unit_Player_Supporter", "支援機", "Supporter", 100, 1, 150, 0.3f, Prefabs.SupportArm, Prefabs.Gun);
		_shopUnits[12] = Prefabs.PlayerUnit("Unit_Player_Cruiser", "巡洋艦", "Cruiser", 300, 4, 200, 0.6f, Prefabs.BeamCannon, Prefabs.Launcher);
		_shopUnits[20] = (GameObject)Resources.Load("Prefab/Unit_Player_ArmouredFighter");
		_shopUnits[21] = Prefabs.PlayerUnit("Unit_Player_Bomber", "爆撃機", "Bomber", 110, 2, 100, 0.4f, Prefabs.Launcher, null);

		_shopParts = new GameObject[IconCount];
		_shopParts[0] = Parts("Parts_Armor", "装甲板", "防御力+2", 7, 2, 500);
		_shopParts[1] = Parts("Parts_Booster", "増設ブースター", "移動速度+10%", 3, 10, 800);
		Parts("Parts_RareMetal_Yellow", "レアメタル(黄)", "HP+20%", 1, 20, 1500);
		Parts("Parts_Chip_Status_All", "万能チップ", "攻撃力+1", 6, 1, 2000);
		Parts("Parts_Engine_Subspace", "亜空間エンジン", "亜空間移動", 99, 0, 3000);

		Skill("Repair", "応急修理", "HPが半分を切るとHPを30%回復", 1, 30);
		Skill("Focus", "集中砲火", "HPが半分を切ると攻撃力+2", 2, 2);
		Skill("Guard", "鉄壁", "HPが半分を切ると防御力+3", 4, 3);

	}

	static GameObject Parts(string name, string detailsName, string effect, int effectID, float effectNum, int cost)
	{
		return Build.Prefab(name, true, go =>
		{
			var p = go.AddComponent<Unit_Parts>();
			p.imageName = name.Substring(6);
			p.detailsName = detailsName;
			p.effectText = effect;
			p.detailsText = detailsName + "。" + effect + "。";
			p.partsEffectID = effectID;
			p.effectNum = effectNum;
			p.cost = cost;
		});
	}

	static void Skill(string name, string detailsName, string detailsText, int effectID, float effectNum)
	{
		Build.Prefab("Skill_" + name, true, go =>
		{
			var s = go.AddComponent<Unit_Skill>();
			s.detailsName = detailsName;
			s.detailsText = detailsText;
			s.skillEffectID = effectID;
			s.effectNum = effectNum;
		});
	}

	// ---- the scene

	static void Scene()
	{
		var canvas = Build.Canvas();
		// the lists that are counted, and the shop's buttons that are looked up by path
		for (int i = 0; i < IconCount; i++) canvas.transform.Find("Menu_IconList/Icons/Icon_" + i);
		for (int i = 0; i < ButtonCount; i++) canvas.transform.Find("Menu_ButtonList/Buttons/Button_" + i);
		foreach (var item in new[] { "BuyUnit", "BuyParts", "RequestPilot" }) canvas.transform.Find("Menu_Shop_SelectMenu/" + item + "/Button_Ok");
		// the text panels are kept inactive in the scene until opened (their OnDisable wants them loaded)
		canvas.transform.Find("Menu_MailDetails").gameObject.SetActive(false);
		canvas.transform.Find("Menu_StageSelectDetails").gameObject.SetActive(false);
		// the icons' pointer events go to the list's script (held first), which calls the open panel back
		var iconList = canvas.transform.Find("Menu_IconList").gameObject;
		iconList.AddComponent<UI_MainMenu_IconList>();
		iconList.AddComponent<UI_MainMenu_MenuShopBuyUnit>().unitDatas = _shopUnits;
		iconList.AddComponent<UI_MainMenu_MenuShopBuyParts>().partsDatas = _shopParts;
		var enemies = new GameObject[IconCount];
		for (int i = 0; i < Enemies.Length; i++) enemies[i] = (GameObject)Resources.Load("Prefab/Unit_Enemy_" + Enemies[i]);
		iconList.AddComponent<UI_MainMenu_MenuEnemy>().unitDatas = enemies;
		// the news ticker's width: as many characters as its text holds
		canvas.transform.Find("Status_MessageBar/Text").gameObject.AddComponent<Text>().text = new string('　', 24);

		var characters = Build.Obj("CharacterDatas");
		Pilot(characters, "しるびあ", new[] { "Repair", "Focus" }, 5, 5, 3, 2, 2, 5, "部隊の隊長。");
		Pilot(characters, "エイティ", new[] { "Guard" }, 8, 3, 2, 3, 1, 3, "頼れる副官。");
		Pilot(characters, "本部隊員", new string[0], 2, 2, 2, 2, 2, 2, "本部から派遣された隊員。");
		// the pilots that stages 2 and 4 add
		Pilot(characters, "ライス", new[] { "Focus" }, 4, 4, 5, 4, 3, 3, "元気な新人パイロット。");
		Pilot(characters, "しふぉ", new[] { "Guard", "Repair" }, 6, 3, 3, 3, 4, 4, "冷静な狙撃手。");
		foreach (var unit in new[] { "ArmouredFighter:重装甲で前線を支える。:1000", "Fighter:軽快な主力機。:800", "BeamFighter:ビーム砲を積んだ戦闘機。:1500",
			"Supporter:味方を補給する。:1200", "Cruiser:重武装の巡洋艦。:3000", "Bomber:ミサイルで爆撃する。:2000",
			"Enemy_Soldier:敵の兵隊。:0", "Enemy_Soldier_Speed:足の速い兵隊。:0", "Enemy_Ring:輪の形の敵。:0", "Enemy_Squid:大きなイカ。:0",
			"Enemy_GiantSquid:敵を送り出す巨大なイカ。:0", "Enemy_SpikeJellyfish:トゲを持つクラゲ。:0", "Enemy_TrainingCargo:訓練用の輸送機。:0", "Enemy_TrainingShipboardFighter:訓練用の艦載機。:0" })
		{
			var f = unit.Split(':');
			var data = Build.Obj("Unit_" + f[0], characters, typeof(UnitData)).GetComponent<UnitData>();
			data.detailsText = f[1];
			data.cost = int.Parse(f[2]);
		}

		var stages = Build.Obj("StageDatas");
		for (int i = 1; i <= 10; i++)
		{
			var s = Build.Obj("Stage_" + i, stages, typeof(StageData)).GetComponent<StageData>();
			s.titleText = "第" + i + "話";
			s.sceneName = "Stage_" + i.ToString("000");
			s.locationImageName = "宙域" + i;
			s.locationText = "第" + i + "宙域";
			s.detailsTexts = i == 1 ? new[] { "敵の偵察部隊を迎え撃て。", "部隊を編成して出撃せよ。" } : new[] { "第" + i + "宙域の敵を撃破せよ。" };
			s.exp = 10 * i;
			s.money = 500 * i;
		}

		var mails = Build.Obj("MailDatas");
		// up to No.19, the last that a stage unlocks
		for (int i = 1; i <= 19; i++)
		{
			var m = Build.Obj("Mail_" + i, mails, typeof(MailData)).GetComponent<MailData>();
			m.iconImageName = i % 2 == 1 ? "しるびあ" : string.Empty;
			m.titleText = "メール" + i;
			m.detailsTexts = new[] { "メール" + i + "の本文。", "メール" + i + "の続き。" };
		}

		var dataObjs = Build.Obj("DataObjs");
		Build.Obj("Unit", dataObjs, typeof(CharacterStatus), typeof(Unit));
		Build.Obj("Weapon", dataObjs, typeof(SphereCollider), typeof(Weapon));
		Build.Obj("SubWeapon", dataObjs, typeof(SphereCollider), typeof(Weapon));

		// the background: a scrolling nebula, frozen stars, stardust drifting across, a unit flying by
		var bg = Build.Obj("BG");
		var nebula = Build.Obj("Nebula", bg);
		Build.Renderer<MeshRenderer>(nebula);
		var scroll = nebula.AddComponent<Action_Roop_UvScroll>();
		scroll.actionStart = true;
		scroll.xMove = true;
		scroll.speed = 0.02f;
		Build.Obj("Stars", bg, typeof(ParticleSystem), typeof(BG_StarParticle));
		for (int i = 0; i < 2; i++)
		{
			var dust = Build.Obj("Stardust_" + i, bg);
			Build.Renderer<MeshRenderer>(dust);
			var drift = dust.AddComponent<MainMenu_BGStardust>();
			drift.x = -40;
			drift.time = 60 + 30 * i;
			dust.AddComponent<StardustEffect>();
		}
		var flyer = Build.Obj("BgUnit", bg);
		flyer.transform.localPosition = new Vector3(-15, 2, 10);
		Build.Renderer<MeshRenderer>(flyer);
		flyer.AddComponent<MainMenu_BgUnitMove>().delay = 3;

		var scene = Build.Obj("SceneMainMenu");
		Build.Sound(scene, "決定");
		scene.AddComponent<SceneMainMenu>();
	}

	static void Pilot(GameObject parent, string name, string[] skills, float hp, float energy, float speed, float reload, float range, float technique, string details)
	{
		var p = Build.Obj("Pilot_" + name, parent, typeof(PilotData)).GetComponent<PilotData>();
		p.hp = hp; p.energy = energy; p.speed = speed; p.weaponReloadTime = reload; p.weaponRange = range; p.technique = technique;
		p.skillNames = skills;
		p.battleSerifs = new[] { name + "、出撃します！", name + "、被弾しました！", name + "、撃墜しました！" };
		p.detailsText = details;
	}
}
