/*
 * Drives the main menu the way a player would, by sending text commands to the Host that
 * Play.Start returns, then checks the Data_* values, the Text components found by path and the
 * lines written to the output writer. Menu builds the common start: a fresh save holding the
 * chosen money and extra setup, written with Common.dataSave, then the MainMenu scene started and
 * given one second. Shown reads a Text by scene path, and Do sends several commands in order.
 * Every test but the formation-rule test ends by asserting that Engine.Errors is empty; the last
 * group tests the data rules the menus rest on.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs M3-M15 (the main menu), each from the start as a player clicks.
public class MainMenuTests
{
	// a new game's main menu (with the money and what `save` sets saved before), opened and its buttons slid in
	internal static Host Menu(StringWriter output, int money = 0, System.Action save = null)
	{
		Play.FreshSave();
		Common.init();
		Data_Status.money = money;
		// The callback runs after the money is set but before dataSave, so whatever it adds is in
		// the save that Play.Start loads.
		if (save != null) save();
		Common.dataSave();
		var host = Play.Start(output, "MainMenu");
		host.Do("wait 1");
		return host;
	}

	/// <summary>
	/// GameObject.Find returns null for a missing path, so a missing object makes GetComponent
	/// throw and the test fails with an exception, not a failed assert.
	/// </summary>
	internal static string Shown(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

	/// <summary>
	/// The params array lets a test pass clicks and waits inline, or a prepared array such as
	/// buyUnit further down.
	/// </summary>
	internal static void Do(Host host, params string[] lines) { foreach (var line in lines) host.Do(line); }

	[Fact]
	public void OpeningSetsPilotStatsFromLevelShowsNewsAndMoneyAndSlidesTheButtonsIn()
	{
		// Starts from the splash scene rather than through Menu, so the start-menu click into the
		// main menu is covered too.
		Play.FreshSave();
		Common.init();
		Data_Status.money = 2500;
		// With 25 experience, pilot 0 reaches level 3, as the assert below checks after the menu
		// opens.
		Data_Pilot.setPilots_Exp(0, 25);
		Common.dataSave();
		var output = new StringWriter();
		var host = Play.Start(output);
		Do(host, "wait 3", "SceneStartMenu Click", "wait 2");
		Assert.Equal(3, Data_Pilot.getPilotLevel(0));
		Assert.Equal(20, Data_Pilot.getPilots_Hp(0));
		Assert.Equal(16, Data_Pilot.getPilots_Hp(1));
		Assert.Equal("応急修理", Common.getSkillObj(Data_Pilot.getPilots_SkillName(0)).GetComponent<Unit_Skill>().detailsName);
		Assert.Equal("2500", Shown("Status_Money/Text"));
		Assert.Contains("Canvas/Character: [Image/パイロット_しるびあ]", output.ToString());
		// The third argument is the precision in decimal places, so x must round to -550.0 after
		// five seconds in all.
		Assert.Equal(-550f, GameObject.Find("Canvas/Buttons").transform.localPosition.x, 1);
		// The news lines appear on the message bar over time: one three seconds later, the other
		// ten seconds after that.
		host.Do("wait 3");
		Assert.Contains("Canvas/Status_MessageBar/Text: 新着メールが届いています！", output.ToString());
		host.Do("wait 10");
		Assert.Contains("Canvas/Status_MessageBar/Text: ショップのユニットに商品が追加されました！", output.ToString());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FormationTakesAUnitFromAnotherSlotAPilotAndPartsAndPreviewsTheStats()
	{
		var output = new StringWriter();
		var host = Menu(output);
		// The parts are added after the save was written, so they exist only in memory for this
		// run.
		Data_Parts.setPartsData("Parts_RareMetal_Yellow");
		Do(host, "SceneMainMenu buttonClick_menuFormation",
			"SceneMainMenu menuFormation_unitIconClick 2", "Menu_IconList iconClick 0",
			"SceneMainMenu menuFormation_pilotIconClick 2", "Menu_IconList iconClick 0",
			"SceneMainMenu menuFormation_partsIconClick 2", "Menu_IconList iconClick 0",
			"Menu_Formation unitIconEnter 2");
		// Picking unit 0 and pilot 0 for slot 2 takes both of them out of slot 0, which ends up
		// empty.
		Assert.Equal(new[] { -1, 0, 0 }, new[] { Data_Formation.getFormationUnitID(0), Data_Formation.getFormationUnitID(2), Data_Formation.getFormationPilotID(2) });
		Assert.Equal(-1, Data_Formation.getFormationPilotID(0));
		Assert.Equal(0, Data_Formation.getFormationPartsID(2));
		// 120 HP, +10% from しるびあ (level 1), then +20% from the parts
		Assert.Equal("158", Shown("MenuBase_Status/UnitStatus/HP/Text"));
		// Hovering slot 2 shows its unit's picture in that slot's icon, as written to the output.
		Assert.Contains("Menu_Formation/IconUnits/Icon_2: [Image/ユニット_ArmouredFighter]", output.ToString());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UnitDetailsThenSellGivesTheMoneyBackAndClearsTheUnitAndItsSlot()
	{
		var output = new StringWriter();
		var host = Menu(output);
		// The click on icon 1 opens the details of unit 1, the second unit a new game has.
		Do(host, "SceneMainMenu buttonClick_menuUnit", "Menu_IconList iconClick 1");
		Assert.Equal("値段:800", Shown("Menu_UnitDetails/Text_Cost"));
		Assert.Equal("戦闘機", Shown("Menu_UnitDetails/UnitStatus/Text_Name"));
		// The wait of 1.2 seconds lets the shown money finish changing before the output is
		// checked: starting from 0, the sale of 800 leaves 800.
		Do(host, "SceneMainMenu menuUnit_sale", "Menu_YesOrNo yesClick", "wait 1.2");
		Assert.Equal(800, Data_Status.money);
		Assert.Contains("Canvas/Status_Money/Text: 800", output.ToString());
		Assert.Equal(string.Empty, Data_Unit.getUnits_Name(1));
		// Selling unit 1 also clears slot 1, which held it in a new game.
		Assert.Equal(-1, Data_Formation.getFormationUnitID(1));
		// An emptied icon shows the cursor sprite instead of a unit picture.
		Assert.Equal("Image/カーソル", GameObject.Find("Menu_IconList/Icons/Icon_1").GetComponent<Image>().sprite.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PilotDetailsFullImageAndDischargeOfAHeadquartersPilot()
	{
		var output = new StringWriter();
		var host = Menu(output);
		Data_Pilot.setPilotData("本部隊員");
		Data_Pilot.setExpPilotLevel(2, 25);
		// The added pilot lands at index 2, after the two a new game has, and is placed in slot 3
		// so the sale can be seen to clear it.
		Data_Formation.setFormationPilotID(3, 2);
		Do(host, "SceneMainMenu buttonClick_menuPilot", "Menu_IconList iconClick 0");
		// The first pilot's details have no sale button, while the added pilot's details below do.
		Assert.Null(GameObject.Find("Menu_PilotDetails/Button_Sale"));
		Do(host, "SceneMainMenu menuClose", "Menu_IconList iconClick 2", "Menu_PilotDetails iconClick");
		Assert.Equal("Image/パイロット_本部隊員", GameObject.Find("Menu_CharacterImage/Character").GetComponent<Image>().sprite.name);
		Assert.NotNull(GameObject.Find("Menu_PilotDetails/Button_Sale"));
		Do(host, "SceneMainMenu menuPilot_sale");
		// level 3: 1200 and 40 a level above the first, shown then paid
		Assert.Equal("除隊させますか？\n除隊による獲得資金:1280", Shown("Menu_YesOrNo/Text_Details"));
		Do(host, "Menu_YesOrNo yesClick");
		// The money starts at 0, so it ends at exactly the 1280 shown.
		Assert.Equal(1280, Data_Status.money);
		Assert.Equal(string.Empty, Data_Pilot.getPilots_Name(2));
		Assert.Equal(-1, Data_Formation.getFormationPilotID(3));
		Assert.Empty(Engine.Errors);
	}

	// the pilots that stages 2 and 4 add, in the save: the menu opens in full, ライス's details show, she flies a stage
	[Fact]
	public void PilotsWonInStagesOpenTheMenuShowTheirDetailsAndFlyAStage()
	{
		var output = new StringWriter();
		var host = Menu(output, 1500, () =>
		{
			// The two pilots land at indexes 2 and 3, and pilot 2 goes into slot 0 before the save
			// is written.
			Data_Pilot.setPilotData("ライス");
			Data_Pilot.setPilotData("しふぉ");
			Data_Formation.setFormationPilotID(0, 2);
		});
		Do(host, "wait 3");
		Assert.Equal("1500", Shown("Status_Money/Text"));
		// Only the prefix is checked, so the image of any pilot passes.
		Assert.Contains("Canvas/Character: [Image/パイロット_", output.ToString());
		Assert.Contains("Canvas/Status_MessageBar/Text: 新着メールが届いています！", output.ToString());
		Do(host, "SceneMainMenu buttonClick_menuPilot", "Menu_IconList iconClick 2");
		Assert.Equal("元気な新人パイロット。", Shown("Menu_PilotDetails/Text_Details"));
		Do(host, "SceneMainMenu menuClose", "SceneMainMenu buttonClick_menuStageSelect", "Menu_ButtonList buttonClick 0", "Menu_StageSelectDetails touchAreaClick",
			"Menu_StageSelectDetails touchAreaClick", "SceneMainMenu menuStageSelectDetails_yesClick", "wait 1");
		Assert.Contains("scene Stage_001", output.ToString());
		// The loaded stage's lines include one for the pilot put in slot 0, read by the key built
		// from her name.
		Assert.Equal("ライス、出撃します！", Data_Stage.getPilotSerifs("ライス_開始"));
		Assert.Empty(Engine.Errors);
	}

	// a hover on an icon previews the item of the list that is open: shop units and parts, the unit list, the picture book
	[Fact]
	public void HoverInEachIconListPreviewsItsOwnItem()
	{
		var host = Menu(new StringWriter());
		// Released before the picture book opens, so its icon 2 shows this enemy.
		Data_ClearFlag.setEnemyUnitRelease("Unit_Enemy_Ring");
		// Shop icon 10 is the unit that the buy tests below purchase for 800.
		Do(host, "SceneMainMenu buttonClick_menuShop", "SceneMainMenu buttonClick_menuShop_BuyUnit", "Menu_IconList iconEnter 10");
		Assert.Equal(new[] { "戦闘機", "80", "値段:800" }, new[] { Shown("MenuBase_Status/UnitStatus/Text_Name"), Shown("MenuBase_Status/UnitStatus/HP/Text"), Shown("MenuBase_Status/UnitStatus/Text_Cost") });
		Do(host, "SceneMainMenu menuClose", "SceneMainMenu buttonClick_menuShop_BuyParts", "Menu_IconList iconEnter 1");
		Assert.Equal("増設ブースター", Shown("MenuBase_Status/PartsStatus/Text_Name"));
		// Two closes leave the parts shop and then the shop menu before the unit list opens.
		Do(host, "SceneMainMenu menuClose", "SceneMainMenu menuClose", "SceneMainMenu buttonClick_menuUnit", "Menu_IconList iconEnter 0");
		Assert.Equal("重装戦闘機", Shown("MenuBase_Status/UnitStatus/Text_Name"));
		Do(host, "SceneMainMenu menuClose", "SceneMainMenu buttonClick_menuEnemy", "Menu_IconList iconEnter 2");
		Assert.Equal(new[] { "リングタイプ", "∞" }, new[] { Shown("MenuBase_Status/UnitStatus/Text_Name"), Shown("MenuBase_Status/UnitStatus/EN/Text") });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PartsDetailsThenSell()
	{
		var output = new StringWriter();
		var host = Menu(output);
		Data_Parts.setPartsData("Parts_Armor");
		// The armour lands at parts index 0 and is fitted in slot 0, so the sale must also clear
		// the slot.
		Data_Formation.setFormationPartsID(0, 0);
		Do(host, "SceneMainMenu buttonClick_menuParts", "Menu_IconList iconClick 0");
		Assert.Equal("装甲板。防御力+2。", Shown("Menu_PartsDetails/Text_Details"));
		Do(host, "SceneMainMenu menuParts_sale", "Menu_YesOrNo yesClick");
		// The sale pays 500 from 0, the same price the shop test below charges for these parts
		// (600 becomes 100).
		Assert.Equal(500, Data_Status.money);
		Assert.Equal(string.Empty, Data_Parts.getParts_Name(0));
		Assert.Equal(-1, Data_Formation.getFormationPartsID(0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopSellsAUnitThatJoinsTheUnitList()
	{
		var output = new StringWriter();
		var host = Menu(output, 1000);
		Do(host, "SceneMainMenu buttonClick_menuShop", "SceneMainMenu buttonClick_menuShop_BuyUnit", "Menu_IconList iconClick 10",
			"SceneMainMenu menuShopBuyUnitDetails_buy", "Menu_YesOrNo yesClick", "wait 0.2");
		// Two tenths of a second in, the shown money is still between the old 1000 and the new
		// 200.
		Assert.InRange(int.Parse(Shown("Status_Money/Text")), 201, 999);
		host.Do("wait 1");
		Assert.Equal(200, Data_Status.money);
		Assert.Contains("Canvas/Status_Money/Text: 200", output.ToString());
		// The bought unit takes index 2, the first free one after the two units a new game has.
		Assert.Equal("Unit_Player_Fighter", Data_Unit.getUnits_Name(2));
		Do(host, "SceneMainMenu buttonClick_menuUnit");
		Assert.Equal("Image/ユニット_Fighter", GameObject.Find("Menu_IconList/Icons/Icon_2").GetComponent<Image>().sprite.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopSellsParts()
	{
		var output = new StringWriter();
		var host = Menu(output, 600);
		Do(host, "SceneMainMenu buttonClick_menuShop", "SceneMainMenu buttonClick_menuShop_BuyParts", "Menu_IconList iconClick 0",
			"SceneMainMenu menuShopBuyPartsDetails_buy", "Menu_YesOrNo yesClick");
		// 600 less the 500 price leaves 100, and the parts take index 0 because a new game has
		// none.
		Assert.Equal(100, Data_Status.money);
		Assert.Equal("Parts_Armor", Data_Parts.getParts_Name(0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopSendsAHeadquartersPilot()
	{
		var output = new StringWriter();
		var host = Menu(output, 1500);
		Do(host, "SceneMainMenu buttonClick_menuShop", "SceneMainMenu buttonClick_menuShop_RequestPilot", "Menu_YesOrNo yesClick");
		// 1500 less 1200 leaves 300; the limit test below shows that 1199 is not enough.
		Assert.Equal(300, Data_Status.money);
		Assert.Equal("本部隊員", Data_Pilot.getPilots_Name(2));
		Assert.StartsWith("パイロット一覧に「本部隊員」が追加されました。", Shown("Menu_Warning/Text_Details"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailListPagesUnreadMarkAndReading()
	{
		var output = new StringWriter();
		var host = Menu(output);
		Data_Status.setMailUnlockNum(6);
		Do(host, "SceneMainMenu buttonClick_menuMail");
		// The list shows the newest mail first, four buttons a page: with 6 mails, page 0 holds
		// mails 6 to 3 and page 1 holds 2 and 1.
		Assert.Equal("メール6", Shown("Menu_ButtonList/Buttons/Button_0/Text_Title"));
		Assert.Equal("未読", Shown("Menu_ButtonList/Buttons/Button_0/Text_Flag"));
		// Page 0 has no back button, and the last page has no next button.
		Assert.Null(GameObject.Find("Menu_ButtonList/Button_Back"));
		Do(host, "Menu_ButtonList pageNext");
		Assert.Equal("No.2", Shown("Menu_ButtonList/Buttons/Button_0/Text_ID"));
		Assert.Null(GameObject.Find("Menu_ButtonList/Buttons/Button_2"));
		Assert.Null(GameObject.Find("Menu_ButtonList/Button_Next"));
		// Button 0 on page 1 is mail 2, whose read flag is index 1, one below its number.
		Do(host, "Menu_ButtonList buttonClick 0", "wait 1");
		Assert.Equal("メール2の本文。", Shown("Menu_MailDetails/Text_Details"));
		Assert.True(Data_ClearFlag.getMailClearFlags(1));
		// The first touch shows the rest of the mail, and the second touch closes it.
		Do(host, "SceneMainMenu menuMailDetails_touchAreaClick", "wait 1");
		Assert.Equal("メール2の続き。", Shown("Menu_MailDetails/Text_Details"));
		Do(host, "SceneMainMenu menuMailDetails_touchAreaClick");
		Assert.Null(GameObject.Find("Menu_MailDetails"));
		// Once read, the mail's list entry shows no unread flag.
		Assert.Equal(string.Empty, Shown("Menu_ButtonList/Buttons/Button_0/Text_Flag"));
		Do(host, "Menu_ButtonList pageBack");
		Assert.Equal("メール6", Shown("Menu_ButtonList/Buttons/Button_0/Text_Title"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageSelectChecksTheFormationThenLoadsTheStage()
	{
		var output = new StringWriter();
		var host = Menu(output);
		// Putting unit 0 into slot 2 leaves slot 0 with a pilot but no unit and slot 2 with a unit
		// but no pilot, so the formation check below fails.
		Do(host, "SceneMainMenu buttonClick_menuFormation", "SceneMainMenu menuFormation_unitIconClick 2", "Menu_IconList iconClick 0",
			"SceneMainMenu buttonClick_menuStageSelect", "Menu_ButtonList buttonClick 0", "wait 1");
		Assert.Equal("敵の偵察部隊を迎え撃て。", Shown("Menu_StageSelectDetails/Text_Details"));
		// The yes button only appears after the details area is touched.
		Assert.Null(GameObject.Find("Menu_StageSelectDetails/Button_Yes"));
		Do(host, "Menu_StageSelectDetails touchAreaClick", "wait 1");
		Assert.NotNull(GameObject.Find("Menu_StageSelectDetails/Button_Yes"));
		Do(host, "SceneMainMenu menuStageSelectDetails_yesClick");
		Assert.Equal("部隊編成に不備があります。", Shown("Menu_Warning/Text_Details"));
		// Moving pilot 0 into slot 2 as well leaves slot 0 empty and slot 2 complete, so the stage
		// loads.
		Do(host, "SceneMainMenu menuWarning_ok", "SceneMainMenu buttonClick_menuFormation",
			"SceneMainMenu menuFormation_pilotIconClick 2", "Menu_IconList iconClick 0",
			"SceneMainMenu buttonClick_menuStageSelect", "Menu_ButtonList buttonClick 0", "Menu_StageSelectDetails touchAreaClick",
			"Menu_StageSelectDetails touchAreaClick", "SceneMainMenu menuStageSelectDetails_yesClick", "wait 1");
		Assert.Contains("scene Stage_001", output.ToString());
		Assert.Equal(0, Data_Stage.stageID);
		Assert.Equal("第1話", Data_Stage.stageTitle);
		// This is the 500 shown on the end-score menu in the full-run test.
		Assert.Equal(500, Data_Stage.stageMoney);
		Assert.Equal("しるびあ、出撃します！", Data_Stage.getPilotSerifs("しるびあ_開始"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PictureBookShowsReleasedEnemiesAndTheirDetails()
	{
		var output = new StringWriter();
		var host = Menu(output);
		Data_ClearFlag.setEnemyUnitRelease("Unit_Enemy_Ring");
		Do(host, "SceneMainMenu buttonClick_menuEnemy");
		// Icon 0 is not released, so it shows the cursor and, below, opens no details when
		// clicked.
		Assert.Equal("Image/カーソル", GameObject.Find("Menu_IconList/Icons/Icon_0").GetComponent<Image>().sprite.name);
		Assert.Equal("Image/ユニット_Enemy_Ring", GameObject.Find("Menu_IconList/Icons/Icon_2").GetComponent<Image>().sprite.name);
		Do(host, "Menu_IconList iconClick 0");
		Assert.Null(GameObject.Find("Menu_EnemyDetails"));
		Do(host, "Menu_IconList iconClick 2");
		Assert.Equal("リングタイプ", Shown("Menu_EnemyDetails/UnitStatus/Text_Name"));
		Assert.Equal("∞", Shown("Menu_EnemyDetails/UnitStatus/EN/Text"));
		Assert.Equal("輪の形の敵。", Shown("Menu_EnemyDetails/Text_Details"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SaveByButtonAndOnQuitIsLoadedOnTheNextRun()
	{
		var host = Menu(new StringWriter());
		Data_Status.money = 700;
		// The save button writes 700; the restart below loads it back even though the money was
		// set to 0 in between.
		Do(host, "SceneMainMenu buttonClick_menuSave", "Menu_YesOrNo yesClick");
		Assert.Equal("セーブ完了しました。", Shown("Menu_Warning/Text_Details"));
		Data_Status.money = 0;
		host = Play.Start(new StringWriter(), "MainMenu");
		Assert.Equal(700, Data_Status.money);
		Data_Status.money = 900;
		// Quitting writes the 900 to the save, which the next start shows on the money text.
		host.Quit();
		var output = new StringWriter();
		host = Play.Start(output, "MainMenu");
		host.Do("wait 1");
		Assert.Contains("Canvas/Status_Money/Text: 900", output.ToString());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OptionsToggleFullscreenAndDeleteTheSaveWithOrWithoutThePilots()
	{
		var output = new StringWriter();
		var host = Menu(output);
		Do(host, "SceneMainMenu buttonClick_menuOption", "SceneMainMenu menuOption_fullscreenButtonClick");
		// Each click toggles full screen, starting from windowed.
		Assert.True(Screen.fullScreen);
		Do(host, "SceneMainMenu menuOption_fullscreenButtonClick");
		Assert.False(Screen.fullScreen);
		Data_Status.money = 700;
		Data_Pilot.setPilots_Exp(1, 25);
		Data_Unit.initUnitData(1);
		// This delete resets the money to 0 and gives unit 1 back its new-game unit but keeps the
		// pilot's 25 experience; the full delete after it clears that too.
		Do(host, "SceneMainMenu menuOption_otherThanPilotDeleteButtonClick", "Menu_YesOrNo yesClick", "wait 1");
		Assert.Equal("StartMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(0, Data_Status.money);
		Assert.Equal("Unit_Player_Fighter", Data_Unit.getUnits_Name(1));
		Assert.Equal(25, Data_Pilot.getPilots_Exp(1));
		// Back on the start menu, a click and a wait reopen the main menu before the full delete.
		Do(host, "SceneStartMenu Click", "wait 1", "SceneMainMenu buttonClick_menuOption",
			"SceneMainMenu menuOption_allDeleteButtonClick", "Menu_YesOrNo yesClick", "wait 1");
		Assert.Equal("StartMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(0, Data_Pilot.getPilots_Exp(1));
		Assert.Empty(Engine.Errors);
	}

	// ---- the rules the jobs rest on

	[Fact]
	public void FormationIsReadyWhenEachSlotHasBothAUnitAndAPilotOrNeither()
	{
		Engine.Reset();
		Play.FreshSave();
		Common.init();
		Assert.True(Data_Formation.checkFormationData());
		// Removing pilot 1 also clears slot 1's pilot, leaving unit 1 alone there, so the check
		// fails until unit 1 is removed as well.
		Data_Pilot.initPilotData(1);
		Assert.Equal(-1, Data_Formation.getFormationPilotID(1));
		Assert.False(Data_Formation.checkFormationData());
		Data_Unit.initUnitData(1);
		Assert.True(Data_Formation.checkFormationData());
		// Slot 5 with only a pilot fails the check, and adding unit 0 there makes it pass again.
		Data_Formation.setFormationPilotID(5, 0);
		Assert.False(Data_Formation.checkFormationData());
		Data_Formation.setFormationUnitID(5, 0);
		Assert.True(Data_Formation.checkFormationData());
		// an empty icon picked: the slot is emptied
		Data_Formation.setFormationUnitID(5, 7);
		Assert.Equal(-1, Data_Formation.getFormationUnitID(5));
	}

	[Fact]
	public void SalesAddTheCataloguePriceUpToTheMoneyLimit()
	{
		var host = Menu(new StringWriter());
		// 99999000 plus the unit's price would pass 99999999, so the money stops at that limit.
		Data_Status.money = 99999000;
		Do(host, "SceneMainMenu buttonClick_menuUnit", "Menu_IconList iconClick 0", "SceneMainMenu menuUnit_sale", "Menu_YesOrNo yesClick");
		Assert.Equal(99999999, Data_Status.money);
		Data_Status.money = 0;
		// Sold from 0 money, these parts bring exactly their price of 3000.
		Data_Parts.setPartsData("Parts_Engine_Subspace");
		Do(host, "SceneMainMenu buttonClick_menuParts", "Menu_IconList iconClick 0", "SceneMainMenu menuParts_sale", "Menu_YesOrNo yesClick");
		Assert.Equal(3000, Data_Status.money);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Opens the named shop section, runs the given clicks, reads the warning text, then dismisses
	/// the warning so the next call can open the shop again.
	/// </summary>
	static string ShopWarning(Host host, string item, params string[] lines)
	{
		Do(host, "SceneMainMenu buttonClick_menuShop", "SceneMainMenu buttonClick_menuShop_" + item);
		Do(host, lines);
		string text = Shown("Menu_Warning/Text_Details");
		host.Do("SceneMainMenu menuWarning_ok");
		return text;
	}

	[Fact]
	public void ShopChecksTheMoneyThenAFreeSlotAndTheHeadquartersPilotLimit()
	{
		var host = Menu(new StringWriter());
		string[] buyUnit = { "Menu_IconList iconClick 10", "SceneMainMenu menuShopBuyUnitDetails_buy" };
		string[] buyParts = { "Menu_IconList iconClick 0", "SceneMainMenu menuShopBuyPartsDetails_buy" };
		// 800 buys the 800 unit and leaves 0, while 799 below gets the money warning, so exactly
		// the price is enough.
		Data_Status.money = 800;
		Do(host, "SceneMainMenu buttonClick_menuShop", "SceneMainMenu buttonClick_menuShop_BuyUnit");
		Do(host, buyUnit);
		host.Do("Menu_YesOrNo yesClick");
		Assert.Equal(0, Data_Status.money);
		Assert.Equal("Unit_Player_Fighter", Data_Unit.getUnits_Name(2));
		Data_Status.money = 799;
		Assert.Equal("資金が足りません。", ShopWarning(host, "BuyUnit", buyUnit));
		Data_Status.money = 499;
		Assert.Equal("資金が足りません。", ShopWarning(host, "BuyParts", buyParts));
		Data_Status.money = 1199;
		Assert.Equal("資金が足りません。", ShopWarning(host, "RequestPilot", "Menu_YesOrNo yesClick"));
		// With money to spare, the warnings that follow come from the slot and pilot limits rather
		// than the money.
		Data_Status.money = 99999;
		// Forty more units and parts leave no free slot in either list.
		for (int i = 0; i < 40; i++) { Data_Unit.setUnitData("Unit_Player_Fighter"); Data_Parts.setPartsData("Parts_Armor"); }
		Assert.Equal("ユニットに空きがありません。", ShopWarning(host, "BuyUnit", buyUnit));
		Assert.Equal("パーツに空きがありません。", ShopWarning(host, "BuyParts", buyParts));
		// Ten added pilots of this kind reach the request limit, whose warning comes before any
		// slot check.
		for (int i = 0; i < 10; i++) Data_Pilot.setPilotData("本部隊員");
		Assert.Equal("要請できる「本部隊員」は10人までです。", ShopWarning(host, "RequestPilot", "Menu_YesOrNo yesClick"));
		// Removing the first such pilot at index 2 drops that count below the limit, so the forty
		// further pilots make the full-list warning the one reached.
		Data_Pilot.initPilotData(2);
		for (int i = 0; i < 40; i++) Data_Pilot.setPilotData("エイティ");
		Assert.Equal("パイロットに空きがありません。", ShopWarning(host, "RequestPilot", "Menu_YesOrNo yesClick"));
		// None of the warned attempts charged anything, so the money stays at 99999.
		Assert.Equal(99999, Data_Status.money);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ListsArePagedByTheirButtonsShowingUnlockedMailsAndClearedStagesWithTheNext()
	{
		// the mails up to No.19 that stages 9 and 10 unlock, in the save: all kept and listed when the menu opens
		var host = Menu(new StringWriter(), 0, () => Data_Status.setMailUnlockNum(19));
		Do(host, "SceneMainMenu buttonClick_menuMail");
		// All 19 unlocked mails are kept when the menu opens.
		Assert.Equal(19, Data_Status.mailUnlockNum);
		Assert.Equal("No.19", Shown("Menu_ButtonList/Buttons/Button_0/Text_ID"));
		// With four a page, page 4 holds mails 3, 2 and 1, so mail 1 is on button 2 and there is
		// no next button.
		Do(host, "Menu_ButtonList pageNext", "Menu_ButtonList pageNext", "Menu_ButtonList pageNext", "Menu_ButtonList pageNext");
		var list = GameObject.Find("Menu_ButtonList").GetComponent<UI_MainMenu_ButtonList>();
		Assert.Equal(4, list.getPageNum());
		Assert.Equal("No.1", Shown("Menu_ButtonList/Buttons/Button_2/Text_ID"));
		Assert.Null(GameObject.Find("Menu_ButtonList/Button_Next"));
		for (int i = 0; i < 5; i++) Data_ClearFlag.setStageClearFlags(i, true);
		Do(host, "SceneMainMenu buttonClick_menuStageSelect");
		// Opening the stage list starts it again from page 0.
		Assert.Equal(0, list.getPageNum());
		// With stages 1 to 5 cleared, the top entry is stage 6, not yet cleared, and page 0 holds
		// 6 to 3.
		Assert.Equal("No.6", Shown("Menu_ButtonList/Buttons/Button_0/Text_ID"));
		Assert.Equal(string.Empty, Shown("Menu_ButtonList/Buttons/Button_0/Text_Flag"));
		Assert.Equal("クリア", Shown("Menu_ButtonList/Buttons/Button_1/Text_Flag"));
		Do(host, "Menu_ButtonList pageNext");
		Assert.Equal("No.1", Shown("Menu_ButtonList/Buttons/Button_1/Text_ID"));
		Assert.Null(GameObject.Find("Menu_ButtonList/Buttons/Button_2"));
		Assert.Null(GameObject.Find("Menu_ButtonList/Button_Next"));
		// With stages 1 to 10 cleared, the top entry is 10, and pages hold 10 to 7, 6 to 3, then 2
		// and 1, so two next clicks show stage 2 first.
		for (int i = 5; i < 10; i++) Data_ClearFlag.setStageClearFlags(i, true);
		Do(host, "SceneMainMenu buttonClick_menuStageSelect", "SceneMainMenu buttonClick_menuStageSelect");
		Assert.Equal("No.10", Shown("Menu_ButtonList/Buttons/Button_0/Text_ID"));
		Do(host, "Menu_ButtonList pageNext", "Menu_ButtonList pageNext");
		Assert.Equal("No.2", Shown("Menu_ButtonList/Buttons/Button_0/Text_ID"));
		Assert.Empty(Engine.Errors);
	}
}
