/*
 * Runs the start and end dialogue for a battle stage and fits the jellyfish enemy with a part at
 * game start. Start adds the shared effect component and registers three callbacks on SceneBattle.
 * SceneBattle then calls specialGameStart once and plays the dialogue queues. The end effect
 * grants first-clear rewards through end().
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

[Serializable]
public class SceneBattle_010_Effect : MonoBehaviour
{
	private SceneBattle _sceneBattle;

	private SceneBattle_SerifEffect _serifEffect;

	private UI_Battle_SerifWindow _serifWindow;

	private CameraControl _camera;

	private Transform _npcsTF;

	/// <summary>
	/// Only slot 1, the jellyfish, is filled; it is the slot specialGameStart reads.
	/// </summary>
	private GameObject[] _enemyObjs;

	/// <summary>
	/// Advanced nowhere in this class.
	/// </summary>
	public int _count;

	public int _goalCount;

	public virtual void Start()
	{
		// Added first so the effect methods can fetch it with GetComponent.
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		_sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
		_sceneBattle.setStartEffect(new CallableAction(startEffect));
		_sceneBattle.setEndEffect(new CallableAction(endEffect));
		// No periodic callback is registered here, so specialCondition is not handed to
		// SceneBattle.
		_sceneBattle.setSpecialGameStartFunc(new CallableAction(specialGameStart));
		var transform = GameObject.Find("Enemys").transform;
		_enemyObjs = new GameObject[4];
		_enemyObjs[1] = transform.Find("Unit_Enemy_SpikeJellyfish").gameObject;
	}

	public virtual void startEffect()
	{
		var sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		var serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		var serifWindow = serifEffect.getSerifWindow();
		var camera = serifEffect.getCamera();
		ICallable[] effects = new ICallable[23];
		// Both portraits enter; names appear after each entry, and the dialogue effect starts
		// after the second.
		effects[0] = new CallableAction(delegate
		{
			serifWindow.characterSetImage(0, "パイロット_しるびあ");
			serifWindow.characterEntryEffect(0, new CallableAction(delegate
			{
				serifWindow.setName(0, "しるびあ");
			}));
			serifWindow.characterSetImage(1, "パイロット_エイティ_バスタオル");
			serifWindow.characterEntryEffect(1, new CallableAction(delegate
			{
				serifWindow.setName(1, "エイティ");
				serifEffect.effect();
			}));
		});
		effects[1] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("いやー！最近いろんなところに行きっぱなしだったけど、やっと休憩出来るね！！", null);
		});
		sceneBattle_BaseEffect.effectStart("作戦タイム", effects);
	}

	public virtual void endEffect()
	{
		var sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		var serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		var serifWindow = serifEffect.getSerifWindow();
		var camera = serifEffect.getCamera();
		ICallable[] effects = new ICallable[50];
		effects[0] = new CallableAction(delegate
		{
			serifWindow.characterSetImage(0, "パイロット_しるびあ");
			serifWindow.characterEntryEffect(0, new CallableAction(delegate
			{
				serifWindow.setName(0, "しるびあ");
			}));
			serifWindow.characterSetImage(1, "パイロット_エイティ");
			serifWindow.characterEntryEffect(1, new CallableAction(delegate
			{
				serifWindow.setName(1, "エイティ");
				serifEffect.effect();
			}));
		});
		effects[1] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("まったく！\n休暇中なんだから宇宙生物もちゃんとわたしたちのスケジュールに合わせて来ないでほしいな！", null);
		});
		// Rewards are granted before the closing dialogue is queued.
		end();
		sceneBattle_BaseEffect.effectStart("作戦完了", effects);
	}

	public virtual void specialGameStart()
	{
		Unit unit = (Unit)_enemyObjs[1].GetComponent(typeof(Unit));
		// The engine prefab is created as a child of the jellyfish, then partsGameStartSetting
		// applies it.
		unit.setParts((Unit_Parts)Common.createResourcesObj("Prefab/Parts_Engine_Subspace", _enemyObjs[1]).GetComponent(typeof(Unit_Parts)));
		// Afterwards the registration is cleared to null, so the part is fitted for one start
		// only.
		unit.partsGameStartSetting();
		((SceneBattle)GetComponent(typeof(SceneBattle))).setSpecialGameStartFunc(null);
	}

	public virtual void specialCondition()
	{
	}

	public virtual void pointMove(int id, int pointID)
	{
		// If the cargo is missing, Find gives null and nothing happens; on arrival the unit is
		// destroyed and counted.
		if (GameObject.Find("NPCs/Unit_Player_Cargo_" + id))
		{
			GameObject unit = GameObject.Find("NPCs/Unit_Player_Cargo_" + id).gameObject;
			((Unit_Npc)unit.GetComponent(typeof(Unit_Npc))).pointMove(pointID, new CallableAction(delegate
			{
				UnityEngine.Object.Destroy(unit);
				_goalCount++;
			}));
		}
	}

	public virtual void end()
	{
		// Rewards are given only when the current stage has no clear flag yet.
		if (!Data_ClearFlag.getStageClearFlags(Data_Stage.stageID))
		{
			Data_Status.setMailUnlockNum(19);
			Data_Status.setShopUnitReleaseFlag(12, true);
		}
	}

	public virtual void Main()
	{
	}
}
