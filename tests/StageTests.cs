using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job B12: each stage's effect (SceneBattle_0NN_Effect) through the host, from the stage scene's start.
public class StageTests
{
	// stage n chosen in the main menu (M12 sets these), then its scene loaded
	static Host Enter(int n, StringWriter output)
	{
		var host = BattleTests.Enter(output, Scene(n));
		// Stage numbers count from 1, stageID from 0: Stage_003 is stageID 2.
		Data_Stage.stageID = n - 1;
		return host;
	}

	/// <summary>
	/// Padded to three digits: 7 gives "Stage_007".
	/// </summary>
	static string Scene(int n) { return "Stage_" + n.ToString("000"); }

	static GameObject Find(string path) { return GameObject.Find(path); }

	static string Text(string path) { return Find(path).GetComponent<Text>().text; }

	// once the serif window takes taps (its touch area shown), up to `most` taps (a frame each) while it
	// takes them: a tap ends the line's animation, the next goes on to the next line; the last line shown
	static string Taps(Host host, int most)
	{
		string last = null;
		// At most 50 waits of 0.1 s. If the window never comes in, the second loop doesn't run and
		// null is returned.
		for (int i = 0; i < 50 && Find("Canvas/SerifWindow/SerifTouchArea") == null; i++) host.Do("wait 0.1");
		for (int i = 0; i < most && Find("Canvas/SerifWindow/SerifTouchArea") != null; i++)
		{
			// Read before the tap, so the text returned is the line shown at the last tap.
			last = Text("Canvas/SerifWindow/Text_Serif");
			host.Do("Canvas/SerifWindow/SerifTouchArea mouseClick");
		}
		return last;
	}

	// the start dialogue skipped once its window is in: the placing phase
	static void Skip(Host host)
	{
		host.Do("wait 2");
		host.Do("Canvas/Buttons/Button_SerifSkip mouseClick");
		host.Do("wait 3");
	}

	// two units on start markers 1 and 2, then the game started
	static void PlaceAndBegin(Host host)
	{
		host.Do("down 0 640 468");
		host.Do("up 0 640 468");
		host.Do("Canvas/Menus/Menu_Unit iconClick 0");
		host.Do("down 0 640 252");
		host.Do("up 0 640 252");
		host.Do("Canvas/Menus/Menu_Unit iconClick 1");
		host.Do("Canvas/Buttons/Button_GameStart mouseClick");
		host.Do("Canvas/Menus/Menu_YesOrNo yesClick");
	}

	// shot down through CharacterStatus.damage (an enemy's first hit leaves it in a pinch)
	static void Kill(GameObject go)
	{
		var status = go.GetComponent<CharacterStatus>();
		while (status.hp > 0) status.damage(100000);
	}

	static int Pilots(string name)
	{
		int n = 0;
		// Slots 0 to 9 are counted rather than searched, so a pilot granted twice shows as 2.
		for (int i = 0; i < 10; i++) if (Data_Pilot.getPilots_Name(i) == name) n++;
		return n;
	}

	static int Parts()
	{
		int n = 0;
		// An empty name is a free slot among the 40.
		for (int i = 0; i < 40; i++) if (Data_Parts.getParts_Name(i) != string.Empty) n++;
		return n;
	}

	[Theory]
	[InlineData(1, "うまく逃げたな...まったく！", "TrainingShipboardFighter", 4, 1300, "Parts_RareMetal_Yellow", null, "")]
	[InlineData(2, "了解！！", "Soldier", 7, 0, null, "ライス", "")]
	[InlineData(3, "よし！なんかやる気出てきたぞ！！", "Soldier", 8, 0, null, null, "")]
	[InlineData(4, "パーフェクトを目指すわよ！", "Soldier", 12, 0, "Parts_RareMetal_Yellow", "しふぉ", "0 11")]
	[InlineData(5, "あぁ！そういうことね！", "Soldier_Speed", 13, 0, null, null, "")]
	[InlineData(6, "...ライスさんいっぱいがんばってね！", "TrainingShipboardFighter", 15, 0, "Parts_Chip_Status_All", null, "21")]
	[InlineData(7, "あんまり信用しすぎないようにいきましょうね", "Ring", 3, 0, null, null, "")]
	[InlineData(8, "なるべく被弾しないように注意してね！", "Soldier_Speed", 3, 0, null, null, "")]
	[InlineData(9, "やっと休憩出来るね！！", "Ring", 19, 0, null, null, "12")]
	[InlineData(10, "やっと休憩出来るね！！", null, 19, 0, null, null, "12")]
	public void B12_StageDialogueCarriersAndFirstClearRewards(int n, string lastLine, string launched, int mail, int money, string parts, string pilot, string shop)
	{
		var output = new StringWriter();
		var host = Enter(n, output);
		// Two taps per line, so 400 leaves room for 200 lines.
		Assert.EndsWith(lastLine, Taps(host, 400));
		host.Do("wait 3");
		Assert.Equal("ユニットの配置", Text("Canvas/Status/Status_Phase/Text_Name"));
		PlaceAndBegin(host);
		// stage 8's carriers are set to launch after 160 s: brought forward
		if (n == 8) foreach (var go in GameObject.FindGameObjectsWithTag("Unit_Enemy")) go.GetComponent<Unit_Enemy_TakeOff>().takeOffEnemyStartTimes[0] = 1;
		host.Do("wait 2.5");
		if (launched != null) Assert.NotNull(Find("Unit_Enemy_" + launched + "(Clone)"));
		if (n >= 9) Assert.NotNull(Find("Enemys/Unit_Enemy_SpikeJellyfish/Parts_Engine_Subspace(Clone)"));
		Win(host);
		// the end dialogue: rewards at its start, then two taps and skip to the end score
		Assert.Equal("作戦完了", Text("Canvas/Status/Status_Phase/Text_Name"));
		Assert.Equal(mail, Data_Status.mailUnlockNum);
		Assert.Equal(money, Data_Status.money);
		// At most one part is given, and it is expected in slot 0.
		Assert.Equal(parts == null ? 0 : 1, Parts());
		if (parts != null) Assert.Equal(parts, Data_Parts.getParts_Name(0));
		if (pilot != null) Assert.Equal(1, Pilots(pilot));
		// An empty string gives no ids. "0 11" checks shop units 0 and 11.
		foreach (var id in shop.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) Assert.True(Data_ClearFlag.getShopUnitReleaseFlags(int.Parse(id)));
		// Not null only if the end dialogue's window came in.
		Assert.NotNull(Taps(host, 2));
		host.Do("Canvas/Buttons/Button_SerifSkip mouseClick");
		host.Do("Canvas/Menus/Menu_EndScore mouseClick");
		Assert.Equal("1000", Text("Canvas/Menus/Menu_EndScore/Money/Text"));
		if (parts != null) Assert.Equal(Common.getPartsObj(parts).GetComponent<Unit_Parts>().detailsName, Text("Canvas/Menus/Menu_EndScore/Parts/Text"));
		// First-clear money, plus the end score's 1000, plus the stage's addition. Stage 1: 1300 +
		// 1000 + stageAddMoney.
		Assert.Equal(money + 1000 + Data_Stage.stageAddMoney, Data_Status.money);
		Assert.True(Data_ClearFlag.getStageClearFlags(n - 1));
		// a second clear (the stage chosen again): no rewards again
		int before = Data_Status.money;
		// stageID is not set again: the reload keeps the one Enter set.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scene(n));
		Skip(host);
		PlaceAndBegin(host);
		Win(host);
		Assert.Equal("作戦完了", Text("Canvas/Status/Status_Phase/Text_Name"));
		// Read at the end dialogue's start, before any end score is clicked.
		Assert.Equal(before, Data_Status.money);
		Assert.Equal(parts == null ? 0 : 1, Parts());
		if (pilot != null) Assert.Equal(1, Pilots(pilot));
		Assert.Empty(Engine.Errors);
	}

	// to the victory: every enemy shot down, then the one-second tick's end check
	static void Win(Host host)
	{
		foreach (var go in GameObject.FindGameObjectsWithTag("Unit_Enemy")) Kill(go);
		// More than a second, so the one-second tick runs at least once after the kills.
		host.Do("wait 1.5");
	}

	// stage 7: losing the NPC carrier goes on, losing the energy ship ends the battle
	[Fact]
	public void Stage7_LosingTheEnergyShipEndsTheBattle()
	{
		var host = Enter(7, new StringWriter());
		Skip(host);
		PlaceAndBegin(host);
		host.Do("wait 3.5");
		Assert.NotNull(Find("Unit_Player_ShipboardFighter(Clone)"));
		Kill(Find("NPCs/Unit_Player_Carrier"));
		host.Do("wait 3");
		// No retry question while the energy ship stands.
		Assert.Null(Find("Canvas/Menus/Menu_YesOrNo"));
		Kill(Find("NPCs/Unit_Player_Energy"));
		host.Do("wait 1");
		// The end flag is set within a second; the retry menu comes later.
		Assert.True(Find("SceneBattle").GetComponent<SceneBattle>().getEndFlag());
		host.Do("wait 2");
		Assert.Equal("リトライしますか？", Text("Canvas/Menus/Menu_YesOrNo/Text_Details"));
		Assert.Empty(Engine.Errors);
	}

	// stage 9: every cargo ship lost ends it lost; one at its goal and the others lost ends it won
	[Fact]
	public void Stage9_LosingEveryCargoShipLosesTheBattleAndOneAtItsGoalWinsIt()
	{
		var host = Enter(9, new StringWriter());
		Skip(host);
		PlaceAndBegin(host);
		// Every child of NPCs, so every cargo ship.
		foreach (Transform cargo in Find("NPCs").transform) Kill(cargo.gameObject);
		host.Do("wait 1.5");
		Assert.StartsWith("本部隊員\n「すべての輸送機が破壊されてしまいました", Text("Canvas/Status/Status_Serif/Text_Serif"));
		Assert.Equal("リトライしますか？", Text("Canvas/Menus/Menu_YesOrNo/Text_Details"));
		Assert.Empty(Engine.Errors);

		host = Enter(9, new StringWriter());
		Skip(host);
		PlaceAndBegin(host);
		// the first cargo ship sent off at once (the stage's count of seconds set to its first departure)
		Find("SceneBattle").GetComponent<SceneBattle_009_Effect>()._count = 10;
		// Only Unit_Player_Cargo_1 is kept.
		for (int i = 2; i <= 10; i++) Kill(Find("NPCs/Unit_Player_Cargo_" + i));
		host.Do("wait 2");
		Assert.StartsWith("本部隊員\n「第一輸送部隊発進", Text("Canvas/Status/Status_Serif/Text_Serif"));
		// Find gives null once the ship is gone, which ends the loop; the wait is at most 30 s.
		for (int i = 0; i < 30 && Find("NPCs/Unit_Player_Cargo_1"); i++) host.Do("wait 1");
		host.Do("wait 1");
		Assert.Equal("作戦完了", Text("Canvas/Status/Status_Phase/Text_Name"));
		// The win comes with enemies still in the field.
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Unit_Enemy"));
		Assert.Equal(19, Data_Status.mailUnlockNum);
		// the victory alone: the units lost after it bring no game over
		foreach (var go in GameObject.FindGameObjectsWithTag("Unit")) Kill(go);
		host.Do("wait 3");
		Assert.Null(Find("Canvas/Menus/Menu_YesOrNo"));
		Assert.Empty(Engine.Errors);
	}
}
