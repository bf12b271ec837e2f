// The "MainMenu" scene (SceneMainMenu and its panels).
using UnityEngine;

public static class MainMenuScene
{
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", () =>
		{
			Build.Canvas();
			Build.Obj("SceneMainMenu");
		});
	}
}
