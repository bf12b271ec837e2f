using System.IO;
using UnityEngine;
using Xunit;

// The whole program as a player runs it (README's example): from the splash through the main menu's
// stage select (M12) into stage 1 (B1), its dialogue skipped, units placed and started, the enemies
// shot down, the end score, and back to the main menu with the rewards kept (B9).
public class FullRunTests
{
	/// <summary>
	/// One command per line. "wait n" advances the game by n. A path or component name followed by
	/// a method calls that method. "down" and "up" press and release pointer 0 at a pixel.
	/// </summary>
	const string Input = @"wait 3
SceneStartMenu Click
wait 2
SceneMainMenu buttonClick_menuStageSelect
Menu_ButtonList buttonClick 0
wait 1
Menu_StageSelectDetails touchAreaClick
wait 1
SceneMainMenu menuStageSelectDetails_yesClick
wait 2
Canvas/Buttons/Button_SerifSkip mouseClick
wait 3
down 0 640 468
up 0 640 468
Canvas/Menus/Menu_Unit iconClick 0
down 0 640 252
up 0 640 252
Canvas/Menus/Menu_Unit iconClick 1
Canvas/Buttons/Button_GameStart mouseClick
Canvas/Menus/Menu_YesOrNo yesClick
wait 60
Canvas/Buttons/Button_SerifSkip mouseClick
Canvas/Menus/Menu_EndScore mouseClick
Canvas/Menus/Menu_EndScore mouseClick
wait 2";

	[Fact]
	public void FromTheSplashThroughStageOneBackToTheMainMenu()
	{
		Play.FreshSave();
		var output = new StringWriter();
		var host = Play.Start(output);
		foreach (var line in Input.Split('\n')) host.Do(line);
		// The output logs each scene load and each text change as "path: text".
		string shown = output.ToString();
		Assert.Contains("scene Stage_001", shown);
		Assert.Contains("Canvas/Status/Status_All/Text_StageName: [第1話]", shown);
		Assert.Contains("Canvas/Status/Status_Phase/Text_Name: 作戦開始", shown);
		Assert.Contains("Canvas/Status/Status_Phase/Text_Name: 作戦完了", shown);
		// 500 is stage 1's reward money, the same as its stageMoney.
		Assert.Contains("Canvas/Menus/Menu_EndScore/Money/Text: 500", shown);
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(Data_ClearFlag.getStageClearFlags(0));
		// This sums both pilots' experience, however it is split between them.
		Assert.Equal(10, Data_Pilot.getPilots_Exp(0) + Data_Pilot.getPilots_Exp(1));
		Assert.Empty(Engine.Errors);
	}
}
