// The prefabs that the game asks Resources for, and those its prefabs refer to.
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
	}
}
