// The stage scenes "Stage_001" .. "Stage_010": the object carrying SceneBattle and the stage's
// SceneBattle_0NN_Effect, "Main Camera" (with the ScreenCapture tool) and the screenshot camera, the
// placeholder roots "Canvas" and "SceneUI", the player's start markers, the enemies' routes, the enemies
// under "Enemys" and the NPCs under "NPCs" (named as the stage's effect looks them up), made from the
// prefabs of Resources, and the background; the parts that the editor's layout helpers made are made by
// calling them, as the designer's buttons did (content made up, kept small).
using System;
using UnityEngine;

public static class BattleScenes
{
	struct Placed
	{
		public string prefab, name;
		public float x, z;
		public int route;
	}

	static Placed E(string kind, string name, float x, float z, int route = 0)
	{
		return new Placed { prefab = "Prefab/Unit_Enemy_" + kind, name = name, x = x, z = z, route = route };
	}

	static Placed N(string prefab, string name, float x, float z)
	{
		return new Placed { prefab = "Prefab/" + prefab, name = name, x = x, z = z };
	}

	static Placed[] Squids(string name, int n, float distance)
	{
		var list = new Placed[n];
		for (int i = 0; i < n; i++)
		{
			float a = Mathf.PI + i * 2 * Mathf.PI / n;
			list[i] = E("Squid", name + (i + 1), Mathf.Cos(a) * distance, Mathf.Sin(a) * distance);
		}
		return list;
	}

	static Placed[] Join(params Placed[][] lists)
	{
		var all = new System.Collections.Generic.List<Placed>();
		foreach (var l in lists) all.AddRange(l);
		return all.ToArray();
	}

	static Placed[] Cargos(int n)
	{
		var list = new Placed[n];
		for (int i = 0; i < n; i++) list[i] = N("Unit_Player_Cargo", "Unit_Player_Cargo_" + (i + 1), 10 + (i % 2) * 2, -8 + i * 2);
		return list;
	}

	static GameObject _rock;

	public static void Register()
	{
		BattlePrefabs.Register();
		_rock = Build.Prefab("Rock", false, go => Build.Renderer<MeshRenderer>(go));
		Stage(1, typeof(SceneBattle_001_Effect), 1, new[] { E("TrainingCargo", "Unit_Enemy_TrainingCargo 1", -30, 0, 1) }, null, Items);
		Stage(2, typeof(SceneBattle_002_Effect), 2, new[] { E("Squid", "Unit_Enemy_Squid 1", -30, 6, 1), E("Squid", "Unit_Enemy_Squid 2", -30, -6, 2) }, null);
		Stage(3, typeof(SceneBattle_003_Effect), 0, Squids("Unit_Enemy_Squid ", 4, 30), null);
		Stage(4, typeof(SceneBattle_004_Effect), 4, Squids("Unit_Enemy_Squid ", 4, 30), Cargos(9));
		Stage(5, typeof(SceneBattle_005_Effect), 6, Join(new[] { E("GiantSquid", "Unit_Enemy_GiantSquid 1", -40, 0) }, Squids("Unit_Enemy_Squid ", 4, 30)), null);
		Stage(6, typeof(SceneBattle_006_Effect), 0, new[] { E("TrainingCargo", "Unit_Enemy_TrainingCargo 1", -30, 5), E("TrainingCargo", "Unit_Enemy_TrainingCargo 2", -30, -5), E("TrainingCargo", "Unit_Enemy_TrainingCargo 3", 30, 0) }, null);
		Stage(7, typeof(SceneBattle_007_Effect), 4, Join(new[] { E("GiantSquid", "Unit_Enemy_GiantSquid 1", -20, -20) }, Squids("Unit_Enemy_Squid ", 8, 35)),
			new[] { N("Unit_Player_Energy", "Unit_Player_Energy", -4, 12), N("Unit_Player_Carrier", "Unit_Player_Carrier", 6, 0) }, Buildings);
		Stage(8, typeof(SceneBattle_008_Effect), 7, new[] { E("GiantSquid", "Unit_Enemy_GiantSquid 1", -40, 10), E("GiantSquid", "Unit_Enemy_GiantSquid 2", 40, -10) }, null);
		var cargoStage = new[] { E("GiantSquid", "Unit_Enemy_GiantSquid", -40, 30), E("SpikeJellyfish", "Unit_Enemy_SpikeJellyfish", -30, -20), E("Squid", "Unit_Enemy_Squid_1", 30, 30), E("Squid", "Unit_Enemy_Squid_2", 30, -30) };
		Stage(9, typeof(SceneBattle_009_Effect), 2, cargoStage, Cargos(10));
		Stage(10, typeof(SceneBattle_010_Effect), 2, new[] { cargoStage[0], cargoStage[1] }, Cargos(10), Squad);
	}

	// the stage's scene: routes 1..routes come in from around the field (route 1 from -x) towards the start markers
	static void Stage(int n, Type effect, int routes, Placed[] enemies, Placed[] npcs, Action more = null)
	{
		Engine.RegisterScene("Stage_" + n.ToString("000"), () =>
		{
			var canvas = Build.Canvas();
			for (int i = 0; i < 10; i++)
			{
				canvas.transform.Find("Status/Status_All/UnitIcons/UnitIcon_" + i);
				canvas.transform.Find("Menus/Menu_EndScore/Pilots/Pilot_" + i);
			}
			// the retreat button: shown when the battle starts
			canvas.transform.Find("Buttons/Button_GameRetire").gameObject.SetActive(false);
			Engine.MarkPlaceholderRoot(Build.Obj("SceneUI"));
			var camera = Build.Obj("Main Camera", typeof(Camera), typeof(CameraControl));
			camera.transform.position = Build.At(0, 20, 0);
			// Q starts and stops saving every frame beside the data folder (start off)
			Build.Obj("ScreenCapture", camera, typeof(ScreenCapture)).GetComponent<ScreenCapture>().directoryPath = Application.dataPath + "/../ScreenCapture";
			// a second camera renders the screen into a texture: its save() writes SavedScreen.png
			var shot = Build.Obj("ScreenshotCamera", typeof(Camera), typeof(CameraScreenshot));
			shot.transform.position = camera.transform.position;
			shot.GetComponent<Camera>().targetTexture = new RenderTexture(Screen.width, Screen.height, 24);

			var markers = Build.Obj("PlayerPointMarkers", typeof(PlayerPointMarkers));
			float[,] points = { { 0, 3 }, { 0, -3 }, { 4, 3 }, { 4, -3 } };
			for (int i = 0; i < 4; i++)
			{
				var m = Build.Obj((i + 1).ToString(), markers, typeof(PlayerPointMarker), typeof(MeshRenderer));
				m.AddComponent<BoxCollider>().size = new Vector3(2, 0.1f, 2);
				m.transform.position = Build.At(points[i, 0], 0, points[i, 1]);
			}
			for (int r = 1; r <= routes; r++)
			{
				var route = Build.Obj("MovePointMarkers_" + r, typeof(MovePointMarkers));
				float a = Mathf.PI + (r - 1) * Mathf.PI / 4;
				for (int i = 1; i <= 2; i++)
				{
					var p = Build.Obj(i.ToString(), route, typeof(LineRenderer), typeof(MeshRenderer));
					p.transform.position = Build.At(Mathf.Cos(a) * 30 / (i + 1), 0, Mathf.Sin(a) * 30 / (i + 1));
				}
			}
			Background();
			Place("Enemys", enemies);
			if (npcs != null) Place("NPCs", npcs);
			if (more != null) more();

			var scene = Build.Obj("SceneBattle");
			Build.Sound(scene, "決定");
			scene.AddComponent<SceneBattle>();
			scene.AddComponent(effect);
		});
	}

	static void Place(string parentName, Placed[] list)
	{
		var parent = Build.Obj(parentName);
		foreach (var p in list)
		{
			var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(p.prefab), parent.transform);
			go.name = p.name;
			go.transform.position = Build.At(p.x, 0, p.z);
			var enemy = Engine.FindComponent<Unit_Enemy>(go);
			if (enemy != null) enemy.pointMarkerID = p.route;
		}
	}

	// the field's background: frozen stars, twinkling stardust (StardustTest's quads in one mesh by MeshCombine),
	// rocks scattered on the bottom of their box (RandomSetting), a planet shown by one tile of its sheet
	// (MeshTest), a wait gauge (hidden until used) and a hit area (its mesh hidden in play by MeshHide)
	static void Background()
	{
		var bg = Build.Obj("BG");
		Build.Obj("Stars", bg, typeof(ParticleSystem), typeof(BG_StarParticle));
		var dust = Build.Obj("Stardust", bg);
		dust.transform.localPosition = Build.At(0, -6, 0);
		dust.transform.localScale = Build.At(60, 2, 40);
		var material = Build.Renderer<MeshRenderer>(dust).sharedMaterial;
		var stardust = dust.AddComponent<StardustTest>();
		stardust.length = 30;
		stardust.sizeMin = 0.1f;
		stardust.sizeMax = 0.3f;
		stardust.material = material;
		stardust.meshCombine();
		var combine = dust.AddComponent<MeshCombine>();
		combine.material = material;
		combine.meshCombine();
		dust.AddComponent<StardustEffect>();
		var rocks = Build.Obj("Rocks", bg, typeof(RandomSetting));
		rocks.transform.localPosition = Build.At(0, -4, 0);
		rocks.transform.localScale = Build.At(70, 2, 40);
		var scatter = rocks.GetComponent<RandomSetting>();
		scatter.obj = _rock;
		scatter.length = 12;
		scatter.bottomTop = true;
		scatter.meshCombine();
		var planet = GameObject.CreatePrimitive(PrimitiveType.Quad);
		planet.name = "Planet";
		planet.transform.SetParent(bg.transform, false);
		planet.transform.localPosition = Build.At(25, -8, 15);
		planet.transform.localScale = Build.At(12, 12, 12);
		var tile = planet.AddComponent<MeshTest>();
		tile.x = 1;
		tile.xLength = 2;
		tile.yLength = 2;
		tile.meshCombine();
		Build.Obj("WaitGauge", bg, typeof(MeshRenderer), typeof(Gauge_WaitEffect));
		Build.Obj("HitArea", bg, typeof(SphereCollider), typeof(MeshRenderer), typeof(MeshHide), typeof(HitArea)).transform.position = Build.At(0, -10, 0);
	}

	// stage 10's squid squad: copies of the prefab laid out by EnemySetting in every other cell of its 1 x 4 grid
	static void Squad()
	{
		var setting = Build.Obj("Squad", GameObject.Find("Enemys"), typeof(EnemySetting)).GetComponent<EnemySetting>();
		setting.transform.localPosition = Build.At(30, 0, 0);
		setting.obj = (GameObject)Resources.Load("Prefab/Unit_Enemy_Squid");
		setting.xLength = 1;
		setting.zLength = 4;
		setting.alternateMode = true;
		setting.meshCombine();
	}

	// stage 1's items, off the start markers: type 1 starts the pilot's skill, type 2 raises both weapons' attack
	static void Items()
	{
		var parent = Build.Obj("Items");
		for (int type = 1; type <= 2; type++)
		{
			var item = Build.Obj("Item_" + type, parent, typeof(MeshRenderer), typeof(BoxCollider), typeof(Item));
			item.GetComponent<Item>().type = type;
			item.transform.position = Build.At(-5, 0, type == 1 ? 6 : -6);
		}
	}

	// buildings of the city (stage 7): an explosion turns them to rubble
	static void Buildings()
	{
		var parent = Build.Obj("Buildings");
		for (int i = 0; i < 2; i++)
		{
			var b = Build.Obj("Building", parent, typeof(MeshRenderer), typeof(BoxCollider), typeof(Building));
			b.layer = LayerMask.NameToLayer("Building");
			b.transform.position = Build.At(-8, 0, i == 0 ? 6 : -6);
		}
	}
}
