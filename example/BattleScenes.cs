// The stage scenes (SceneBattle and each stage's SceneBattle_0NN_Effect).
using UnityEngine;

public static class BattleScenes
{
	public static void Register()
	{
	}
}
