// The first scenes: "Name" (the splash, SceneName) and "StartMenu" (SceneStartMenu).
using UnityEngine;

public static class StartScenes
{
	public static void Register()
	{
		Engine.RegisterScene("Name", () =>
		{
			Build.Canvas();
			Build.Obj("SceneName", typeof(SceneName));
		});
		Engine.RegisterScene("StartMenu", () =>
		{
			Build.Canvas();
			var scene = Build.Obj("SceneStartMenu");
			Build.Sound(scene, "決定");
			scene.AddComponent<SceneStartMenu>();
		});
	}
}
