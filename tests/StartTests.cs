/*
 * Runs the splash and start menu scenes through the host, each test starting from a fresh save.
 * The tests check the fade image's and the blinking text's alpha over time, which scene is active,
 * and the scene names that appear in the host's output.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs M1 (splash) and M2 (start menu), from the program's start.
public class StartTests
{
	[Fact]
	public void SplashFadesInThenOutToTheStartMenu()
	{
		Play.FreshSave();
		var output = new StringWriter();
		var host = Play.Start(output);
		var fade = GameObject.Find("Canvas/FadeImage").GetComponent<Image>();
		host.Do("wait 0.6");
		// An alpha of 0 means the fade image has cleared. Two seconds later the scene is still
		// Name, and the move to StartMenu shows only in the output after a further 0.6 s.
		Assert.Equal(0f, fade.color.a, 2);
		host.Do("wait 2");
		Assert.Equal("Name", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		host.Do("wait 0.6");
		Assert.Contains("scene StartMenu", output.ToString());
	}

	[Fact]
	public void ClickSkipsTheSplash()
	{
		Play.FreshSave();
		var output = new StringWriter();
		var host = Play.Start(output);
		host.Do("wait 0.2");
		host.Do("SceneName Click");
		Assert.Equal("StartMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartMenuBlinksThenClickGoesToTheMainMenu()
	{
		Play.FreshSave();
		var output = new StringWriter();
		var host = Play.Start(output, "StartMenu");
		Assert.Equal(0, Data_Status.money);
		var text = GameObject.Find("Canvas/Text_ClickToStart").GetComponent<Text>();
		host.Do("wait 1.5");
		Assert.Equal(0.3f, text.color.a, 1);
		host.Do("wait 1.5");
		Assert.Equal(1f, text.color.a, 1);
		host.Do("SceneStartMenu Click");
		Assert.Equal(1, GameObject.Find("SceneStartMenu").GetComponent<AudioSource>().playCount);
		host.Do("wait 0.6");
		Assert.Contains("scene MainMenu", output.ToString());
	}
}
