/*
 * Tests the static Data_* classes directly, with no scene driven. Each test calls Engine.Reset,
 * Play.FreshSave and Common.init in that order before it reads or changes any values. The save
 * test then round-trips the values through Common.dataSave, PlayerPrefs and a second Common.init.
 */
using UnityEngine;
using Xunit;

// The game's data layer on the stand-in: new-game defaults and the encoded save (job M14's rule).
public class DataTests
{
	[Fact]
	public void NewGameDefaults()
	{
		Engine.Reset();
		Play.FreshSave();
		Common.init();
		Assert.Equal(0, Data_Status.money);
		Assert.Equal(3, Data_Status.mailUnlockNum);
		Assert.Equal("Unit_Player_ArmouredFighter", Data_Unit.getUnits_Name(0));
		Assert.Equal("Unit_Player_Fighter", Data_Unit.getUnits_Name(1));
		Assert.Equal("しるびあ", Data_Pilot.getPilots_Name(0));
		Assert.Equal("エイティ", Data_Pilot.getPilots_Name(1));
		Assert.Equal(1, Data_Formation.getFormationUnitID(1));
		Assert.Equal(1, Data_Formation.getFormationPilotID(1));
		Assert.Equal(-1, Data_Formation.getFormationUnitID(2));
	}

	[Fact]
	public void SaveAndLoadThroughTheEncodedString()
	{
		Engine.Reset();
		Play.FreshSave();
		Common.init();
		Data_Status.money = 4321;
		Data_Formation.setFormationUnitID(2, 1);
		Data_Pilot.setPilotData("本部隊員");
		Common.dataSave();
		string saved = PlayerPrefs.GetString(Common.saveID + "data");
		// The saved money must not appear as plain digits in the stored string, yet the asserts
		// below read 4321 back, so the save is stored in an encoded form.
		Assert.DoesNotContain("4321", saved);

		Data_Status.money = 0;
		Data_Formation.initFormationUnitID(2);
		// Clearing the init flag lets the second Common.init read the save again, which is what
		// restores the values zeroed just above.
		Common.setInitFlag(false);
		Common.init();
		Assert.Equal(4321, Data_Status.money);
		Assert.Equal(1, Data_Formation.getFormationUnitID(2));
		Assert.Equal("本部隊員", Data_Pilot.getPilots_Name(2));
	}

	// experience raised past the cap: the last level with its bar full, the max-level flag set
	[Fact]
	public void PilotExperienceCappedIsTheLastLevelFull()
	{
		Engine.Reset();
		Play.FreshSave();
		Common.init();
		Data_Pilot.setPilots_Exp(0, 99999);
		// Setting the experience alone does not set the level; settingPilotLevels recomputes it
		// from the experience.
		Data_Pilot.settingPilotLevels();
		Assert.Equal(30, Data_Pilot.getPilotLevel(0));
		Assert.Equal(Data_Pilot.getPilotLevelUpNextExp(0), Data_Pilot.getPilotLevelUpExp(0));
		Assert.True(Data_Pilot.getPilotLevelMaxFlag(0));
	}
}
