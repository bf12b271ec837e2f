/*
 * Plays the battle scenes through the host and checks what they leave behind. Each test follows
 * one order: Enter fills the static stage data and loads a scene, Skip ends the start dialogue,
 * Place puts units on start markers and Begin confirms the start. Host commands then drive the
 * game: waits, mouse down, up and move at screen pixels, or an object path with an event name.
 * Results are read from objects found by path, from the static Data_* classes and from the output
 * text, and each test ends by requiring Engine.Errors to be empty.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs B1-B7 and B9-B11 (the battle), played through the host from the stage scene's start.
public class BattleTests
{
	// the stage chosen in the main menu (M12 sets these), then its scene loaded
	public static Host Enter(StringWriter output, string scene = "Stage_001")
	{
		// A fresh save comes first, so money, pilot experience, clear flags and parts start from
		// one state in every test; B9 and B11 compare against it.
		Play.FreshSave();
		Data_Stage.stageID = 0;
		Data_Stage.stageTitle = "訓練";
		// These rewards, 100 experience and 1000 money, are the numbers B9 reads on the end score.
		Data_Stage.stageExp = 100;
		Data_Stage.stageMoney = 1000;
		Data_Stage.initPilotSerifs();
		// The key is the pilot's name followed by _開始. B7 finds this line in the status serif text
		// after the battle starts, shown in brackets under the pilot's name.
		Data_Stage.setPilotSerifs("しるびあ_開始", "いくよー");
		Data_Stage.setPilotSerifs("エイティ_開始", "了解");
		return Play.Start(output, scene);
	}

	// the start dialogue skipped: the placing phase
	internal static void Skip(Host host)
	{
		// The first wait lets the dialogue open before its skip button is clicked. The wait after
		// lets the scene reach the placing phase that B2 checks for.
		host.Do("wait 1.5");
		host.Do("Canvas/Buttons/Button_SerifSkip mouseClick");
		host.Do("wait 3");
	}

	// screen pixels of a point of the field (the camera looks down from 20 above (0, 0))
	internal static string Px(float x, float z) { return (640 + x * 36) + " " + (360 + z * 36); }

	// a click on start marker 1..4 ((0, 3), (0, -3), (4, 3), (4, -3)), then a unit chosen in Menu_Unit
	internal static void Place(Host host, int marker, int unit)
	{
		// Odd markers lie at z = 3 and markers above 2 at x = 4. For marker 4 this gives Px(4,
		// -3): 640 + 144 and 360 - 108, the string "784 252". Screen y grows with z here.
		string at = Px(marker > 2 ? 4 : 0, marker % 2 == 1 ? 3 : -3);
		host.Do("down 0 " + at);
		host.Do("up 0 " + at);
		host.Do("Canvas/Menus/Menu_Unit iconClick " + unit);
	}

	internal static void Begin(Host host)
	{
		// Two steps: the start button opens a yes-or-no question (開始しますか？ in B4) and yes confirms
		// it. With no unit placed, a warning opens instead (B4), so callers place a unit first.
		host.Do("Canvas/Buttons/Button_GameStart mouseClick");
		host.Do("Canvas/Menus/Menu_YesOrNo yesClick");
	}

	static GameObject Find(string path) { return GameObject.Find(path); }

	static string Text(string path) { return Find(path).GetComponent<Text>().text; }

	static CharacterStatus Status(string path) { return Find(path).GetComponent<CharacterStatus>(); }

	[Fact]
	public void B1_EnteringAStageBuildsTheFormationAndStartsTheDialogue()
	{
		var output = new StringWriter();
		var host = Enter(output);
		host.Do("wait 2");
		var units = Data_Stage._playerUnits;
		Assert.Equal("重装戦闘機", units[0].typeName);
		Assert.Equal("戦闘機", units[1].typeName);
		Assert.Null(units[2]);
		Assert.False(units[0].gameObject.activeSelf);
		Assert.Equal(1, units[1].GetComponent<CharacterStatus>().getPilotID());
		// Contains over the whole output checks that the text was written at some point, unlike
		// Text, which reads the current value.
		Assert.Contains("Canvas/Status/Status_Phase/Text_Name: 作戦タイム", output.ToString());
		Assert.Contains("Canvas/SerifWindow/Text_Name1: しるびあ", output.ToString());
		Assert.StartsWith("今までずーっと", Text("Canvas/SerifWindow/Text_Serif"));
		Assert.Null(Find("Canvas/Status/Status_All"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B2_TapsAdvanceTheDialogueAndSkipEndsIt()
	{
		var output = new StringWriter();
		var host = Enter(output);
		host.Do("wait 2");
		// The first tap makes the line end in 長かったー！. The second tap, with a wait, brings in the
		// other pilot in the second name slot.
		host.Do("Canvas/SerifWindow/SerifTouchArea mouseClick");
		Assert.EndsWith("長かったー！", Text("Canvas/SerifWindow/Text_Serif"));
		host.Do("Canvas/SerifWindow/SerifTouchArea mouseClick");
		host.Do("wait 2.5");
		Assert.Equal("エイティ", Text("Canvas/SerifWindow/Text_Name2"));
		Assert.StartsWith("ちょっとしるびあさん！", Text("Canvas/SerifWindow/Text_Serif"));
		host.Do("Canvas/Buttons/Button_SerifSkip mouseClick");
		host.Do("wait 3");
		Assert.Null(Find("Canvas/SerifWindow"));
		Assert.Equal("ユニットの配置", Text("Canvas/Status/Status_Phase/Text_Name"));
		Assert.Equal("[訓練]", Text("Canvas/Status/Status_All/Text_StageName"));
		Assert.NotNull(Find("Canvas/Buttons/Button_GameStart"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B3_UnitsArePlacedRemovedAndTheMenuCloses()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		Place(host, 1, 0);
		var unit = Find("Unit_1");
		Assert.Equal(new Vector3(0, 0, 3), unit.transform.position);
		// Transform.Find from Canvas/Menus is used because the menu has closed by now, and
		// GameObject.Find gives null for its path, as the next check shows.
		var num = Find("Canvas/Menus").transform.Find("Menu_Unit/Nums/Num_0").gameObject;
		Assert.Equal("1", num.GetComponent<Text>().text);
		Assert.Null(Find("Canvas/Menus/Menu_Unit"));
		Place(host, 2, 0);
		Assert.Equal(new Vector3(0, 0, -3), Find("Unit_2").transform.position);
		// A click on the unit at marker 2 opens the menu for it. After the removal, the object
		// found earlier as Unit_1 is inactive, its count Num_0 is hidden and Unit_2 can no longer
		// be found.
		host.Do("down 0 " + Px(0, -3));
		host.Do("up 0 " + Px(0, -3));
		host.Do("Canvas/Menus/Menu_Unit iconRemoveClick");
		Assert.False(unit.activeSelf);
		Assert.False(num.activeSelf);
		Assert.Null(Find("Unit_2"));
		host.Do("down 0 " + Px(4, 3));
		host.Do("up 0 " + Px(4, 3));
		Assert.NotNull(Find("Canvas/Menus/Menu_Unit"));
		host.Do("Canvas/Menus/Menu_Unit closeButtonClick");
		Assert.Null(Find("Canvas/Menus/Menu_Unit"));
		Assert.Null(Find("Unit_3"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B4_GameStartWarnsWithoutUnitsAsksThenStartsArmed()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		host.Do("Canvas/Buttons/Button_GameStart mouseClick");
		Assert.Equal("ユニットが配置されていません。", Text("Canvas/Menus/Menu_Warning/Text_Details"));
		host.Do("Canvas/Menus/Menu_Warning okButtonClick");
		Assert.Null(Find("Canvas/Menus/Menu_Warning"));
		Place(host, 1, 0);
		host.Do("Canvas/Buttons/Button_GameStart mouseClick");
		Assert.Equal("開始しますか？", Text("Canvas/Menus/Menu_YesOrNo/Text_Details"));
		host.Do("Canvas/Menus/Menu_YesOrNo noClick");
		// The cargo is put 2 units from the unit at (0, 0, 3). Its HP stays at 30 while the
		// question is open and drops only after the start.
		var cargo = Status("Enemys/Unit_Enemy_TrainingCargo 1");
		cargo.transform.position = new Vector3(-2, 0, 3);
		host.Do("wait 2");
		Assert.Equal(30, cargo.hp);
		Begin(host);
		Assert.Equal("作戦開始", Text("Canvas/Status/Status_Phase/Text_Name"));
		Assert.Null(Find("PlayerPointMarkers"));
		Assert.NotNull(Find("Canvas/Buttons/Button_GameRetire"));
		Assert.Null(Find("Canvas/Buttons/Button_GameStart"));
		host.Do("wait 2");
		Assert.True(cargo.hp < 30);
		host.Do("wait 1.5");
		Assert.Null(Find("Canvas/Status/Status_Phase"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B5_MoveOrdersForOneUnitAGroupAndCancel()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		Place(host, 1, 0);
		Place(host, 3, 1);
		Begin(host);
		var armoured = Find("Unit_1");
		// A click on the unit selects it, shown by its SelectUnitIcon clone. The move and click at
		// (0, 8) then give it a destination, which it reaches within 2.5 s.
		host.Do("down 0 " + Px(0, 3));
		host.Do("up 0 " + Px(0, 3));
		Assert.True(armoured.transform.Find("SelectUnitIcon(Clone)").gameObject.activeSelf);
		host.Do("move " + Px(0, 8));
		host.Do("down 0 " + Px(0, 8));
		host.Do("up 0 " + Px(0, 8));
		host.Do("wait 2.5");
		Assert.Equal(new Vector3(0, 0, 8), armoured.transform.position);
		Assert.Equal(94, armoured.GetComponent<Unit>().energy);
		// right-drag around both, then a click: both move by the same offset
		host.Do("down 1 " + Px(-1, 9));
		host.Do("move " + Px(2, 6));
		host.Do("move " + Px(5, 2));
		host.Do("up 1 " + Px(5, 2));
		// Both keep their places relative to each other. Each moves by (2, -5.5), which is the
		// click (4, 0) minus the midpoint (2, 5.5) of their positions (0, 8) and (4, 3).
		host.Do("down 0 " + Px(4, 0));
		host.Do("up 0 " + Px(4, 0));
		host.Do("wait 4");
		Assert.Equal(new Vector3(2, 0, 2.5f), armoured.transform.position);
		Assert.Equal(new Vector3(6, 0, -2.5f), Find("Unit_3").transform.position);
		// a right click cancels the chosen unit's order
		host.Do("down 0 " + Px(2, 2.5f));
		host.Do("up 0 " + Px(2, 2.5f));
		host.Do("down 1 " + Px(2, 2.5f));
		host.Do("up 1 " + Px(2, 2.5f));
		// After the cancel, the click at (-6, 5) gives no order: the unit stays where it was and
		// is no longer selected.
		host.Do("down 0 " + Px(-6, 5));
		host.Do("up 0 " + Px(-6, 5));
		host.Do("wait 1");
		Assert.Equal(new Vector3(2, 0, 2.5f), armoured.transform.position);
		Assert.False(armoured.transform.Find("SelectUnitIcon(Clone)").gameObject.activeSelf);
		// a move with a callback (as on an enemy's route), then a plain one: the callback runs once
		int called = 0;
		var move = armoured.GetComponent<CharacterMove>();
		move.move(2, 5, new CallableAction(() => called++));
		host.Do("wait 2");
		move.move(2, 2);
		host.Do("wait 2");
		Assert.Equal(new Vector3(2, 0, 2), armoured.transform.position);
		Assert.Equal(1, called);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B6_CameraPansZoomsJumpsAndHoverShowsTheUnit()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		Place(host, 4, 0);
		var camera = Find("Main Camera").transform;
		// Dragging by (-100, -40) pixels moves the camera by (100, 40) / 36 units, so the field
		// follows the pointer at the 36 pixels a unit used by Px.
		host.Do("down 0 900 600");
		host.Do("move 800 560");
		host.Do("up 0 800 560");
		Assert.Equal(100 / 36f, camera.position.x, 2);
		Assert.Equal(40 / 36f, camera.position.z, 2);
		host.Do("Canvas/Buttons/Button_ZoomIn mouseClick");
		Assert.Equal(10, camera.position.y);
		host.Do("Canvas/Buttons/Button_ZoomOut mouseClick");
		host.Do("Canvas/Buttons/Button_ZoomOut mouseClick");
		Assert.Equal(50, camera.position.y);
		// The icon of the unit at marker 4 moves the camera over (4, -3) within 0.6 s and keeps
		// its height of 50.
		host.Do("Canvas/Status/Status_All/UnitIcons/UnitIcon_0 iconClick 0");
		host.Do("wait 0.6");
		Assert.Equal(new Vector3(4, 50, -3), camera.position);
		host.Do("Canvas/Buttons/Button_ZoomIn mouseClick");
		// With the camera right above the unit, the screen centre points at it, so hovering there
		// shows its status and effect range. Moving away hides both.
		host.Do("move 640 360");
		Assert.Equal("重装戦闘機", Text("Canvas/Status/Status_Unit/Text_Name"));
		Assert.Equal("HP:120/120", Text("Canvas/Status/Status_Unit/Text_HP"));
		var range = Find("SceneUI/EffectRange").transform;
		Assert.Equal(new Vector3(16, 1, 16), range.localScale);
		Assert.Equal(4, range.position.x);
		host.Do("move 100 100");
		Assert.Null(Find("Canvas/Status/Status_Unit"));
		Assert.Null(Find("SceneUI/EffectRange"));
		Assert.Empty(Engine.Errors);
	}

	static Vector3 Target(GameObject unit) { return unit.GetComponent<CharacterMove>().getPosition(); }

	[Fact]
	public void B7_TheOneSecondTickMovesEnemiesLaunchesAndTalks()
	{
		var output = new StringWriter();
		var host = Enter(output, "Stage_007");
		// the ring carries parts of another kind than the subspace engine: it moves as without them
		Resources.Load<GameObject>("Prefab/Unit_Enemy_Ring").GetComponent<Unit_Enemy_AdvancedLevel>().parts = Common.getPartsObj("Parts_Armor");
		Skip(host);
		Place(host, 4, 0);
		Begin(host);
		// 4.2 s after the start gives the one-second tick time to run several times before the
		// checks.
		host.Do("wait 4.2");
		// launched on route 1: to its first marker; the NPC carrier's fighter too
		var route1 = Find("MovePointMarkers_1/1").transform.position;
		Assert.Contains(GameObject.FindGameObjectsWithTag("Unit_Enemy"), e => e.name == "Unit_Enemy_Soldier(Clone)" && Target(e) == route1);
		Assert.Equal(route1, Target(Find("Unit_Player_ShipboardFighter(Clone)")));
		// no route: chases the nearest unit of the player's side
		var squid = Find("Enemys/Unit_Enemy_Squid 3").transform.position;
		// The squid's nearest player-side unit is the one placed at marker 4. The squid's target
		// is only required to lie within 7.1 of that unit, not on it.
		Assert.Equal(new Vector3(4, 0, -3), Common.getShortDistancePlayerUnitObj(squid).transform.position);
		Assert.True((Target(Find("Enemys/Unit_Enemy_Squid 3")) - new Vector3(4, 0, -3)).magnitude < 7.1f);
		Assert.Equal("しるびあ\n「いくよー」", Text("Canvas/Status/Status_Serif/Text_Serif"));
		Assert.Equal(1f, Find("Canvas/Status/Status_All/UnitIcons/UnitIcon_0/Gauge/Bar").GetComponent<Image>().fillAmount);
		// the ring (advanced level), past its route, goes for the highest HP: the energy ship at (-4, 12)
		host.Do("wait 6");
		Assert.True(Target(Find("Unit_Enemy_Ring(Clone)")).z > 6);
		Assert.Empty(Engine.Errors);
	}

	// plays stage 1 to its end: every enemy shot down
	[Fact]
	public void B9_VictoryEndsWithRewardsAndTheEndScoreThenTheMainMenu()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		Place(host, 1, 0);
		Place(host, 2, 1);
		Begin(host);
		// 60 s is enough for the two placed units to clear the stage. The scene then shows the end
		// phase and its closing line.
		host.Do("wait 60");
		Assert.Equal("作戦完了", Text("Canvas/Status/Status_Phase/Text_Name"));
		Assert.Equal("ふうっ！何事もなく作戦完了！！", Text("Canvas/SerifWindow/Text_Serif"));
		host.Do("Canvas/Buttons/Button_SerifSkip mouseClick");
		// the dialogue over, its touch area is gone: a tap more pays nothing again
		host.Do("Canvas/SerifWindow/SerifTouchArea mouseClick");
		// The first click on the end score shows its rewards. The second click leaves it, and
		// after a wait the main menu scene is loaded.
		host.Do("Canvas/Menus/Menu_EndScore mouseClick");
		Assert.Equal("100", Text("Canvas/Menus/Menu_EndScore/Exp/Text"));
		Assert.Equal("1000", Text("Canvas/Menus/Menu_EndScore/Money/Text"));
		Assert.Equal("レアメタル(黄)", Text("Canvas/Menus/Menu_EndScore/Parts/Text"));
		Assert.Equal("エイティ", Text("Canvas/Menus/Menu_EndScore/Pilots/Pilot_1/Text_Name"));
		int kills = Data_Stage.getUnitEnemykillNum(0) + Data_Stage.getUnitEnemykillNum(1);
		Assert.True(kills > 0 && kills <= Data_Stage.enemykillNum);
		host.Do("Canvas/Menus/Menu_EndScore mouseClick");
		host.Do("wait 1");
		Assert.Contains("scene MainMenu", output.ToString());
		// The rewards are kept. Money reaches 2300 from the fresh save, the 100 experience is
		// shared across both pilots, stage 0 is marked cleared and the yellow rare metal is the
		// first part.
		Assert.Equal(2300, Data_Status.money);
		Assert.Equal(100, Data_Pilot.getPilots_Exp(0) + Data_Pilot.getPilots_Exp(1));
		Assert.True(Data_ClearFlag.getStageClearFlags(0));
		Assert.Equal("Parts_RareMetal_Yellow", Data_Parts.getParts_Name(0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B10_DefeatAsksRetryThenNoGoesBack()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		Place(host, 1, 0);
		Begin(host);
		var unit = Status("Unit_1");
		unit.damage(500);
		Assert.Equal(10, unit.hp);
		unit.damage(500);
		host.Do("wait 3.5");
		Assert.Equal("リトライしますか？", Text("Canvas/Menus/Menu_YesOrNo/Text_Details"));
		host.Do("Canvas/Menus/Menu_YesOrNo yesClick");
		host.Do("wait 1");
		// Yes reloads the same stage, so the output names Stage_001 twice, once for each load.
		Assert.Equal(2, output.ToString().Split("scene Stage_001").Length - 1);
		// stage 7 is lost with its energy ship
		host = Enter(output, "Stage_007");
		Skip(host);
		Place(host, 1, 0);
		Begin(host);
		// In stage 7, losing the NPC energy ship is enough to lose, even with the placed unit
		// unharmed.
		var ship = Status("NPCs/Unit_Player_Energy");
		ship.damage(1000);
		ship.damage(1000);
		host.Do("wait 3.5");
		Assert.Equal("リトライしますか？", Text("Canvas/Menus/Menu_YesOrNo/Text_Details"));
		host.Do("Canvas/Menus/Menu_YesOrNo noClick");
		host.Do("wait 1");
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void B11_RetreatGoesBackWithoutRewards()
	{
		var output = new StringWriter();
		var host = Enter(output);
		Skip(host);
		Place(host, 1, 0);
		// not offered before the battle starts
		host.Do("Canvas/Buttons/Button_GameRetire mouseClick");
		Assert.Null(Find("Canvas/Menus/Menu_YesOrNo"));
		Begin(host);
		host.Do("Canvas/Buttons/Button_GameRetire mouseClick");
		Assert.Equal("撤退しますか？", Text("Canvas/Menus/Menu_YesOrNo/Text_Details"));
		host.Do("Canvas/Menus/Menu_YesOrNo yesClick");
		host.Do("wait 1");
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(0, Data_Status.money);
		Assert.False(Data_ClearFlag.getStageClearFlags(0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryStageLoadsAndRunsItsStartDialogue()
	{
		for (int n = 1; n <= 10; n++)
		{
			var output = new StringWriter();
			var host = Enter(output, "Stage_" + n.ToString("000"));
			host.Do("wait 3");
			Assert.Equal("作戦タイム", Text("Canvas/Status/Status_Phase/Text_Name"));
			Assert.NotNull(Find("Canvas/SerifWindow/SerifTouchArea"));
			host.Do("Canvas/Buttons/Button_SerifSkip mouseClick");
			host.Do("wait 3");
			Assert.Equal("ユニットの配置", Text("Canvas/Status/Status_Phase/Text_Name"));
			Assert.Empty(Engine.Errors);
		}
	}
}
