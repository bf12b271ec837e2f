/*
 * Scripts one battle stage around escorting cargo units, with dialogue at the start and end and
 * scheduled enemy movement. Start adds the shared effect component, hands SceneBattle four
 * callbacks (start effect, end effect, game-start setup, periodic condition) and fills each
 * enemy's take-off list. SceneBattle then calls back: specialGameStart fits a part onto the
 * jellyfish, and specialCondition advances _count and sends cargo units along routes through
 * pointMove. When no cargo is left under "NPCs", the stage ends in success if at least one reached
 * its goal, otherwise in game over. Reaching the end effect also grants first-clear rewards
 * through end().
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

[Serializable]
public class SceneBattle_009_Effect : MonoBehaviour
{
	/// <summary>
	/// Cached in Start; specialCondition uses it to end the battle.
	/// </summary>
	private SceneBattle _sceneBattle;

	private SceneBattle_SerifEffect _serifEffect;

	private UI_Battle_SerifWindow _serifWindow;

	private CameraControl _camera;

	/// <summary>
	/// Parent of the cargo units; a child count of zero is the stage's end condition.
	/// </summary>
	private Transform _npcsTF;

	private GameObject[] _enemyObjs;

	/// <summary>
	/// Tick counter; specialCondition compares it with fixed values to fire each scripted event
	/// exactly once.
	/// </summary>
	public int _count;

	/// <summary>
	/// Number of cargo units whose arrival callback in pointMove has run.
	/// </summary>
	public int _goalCount;

	public virtual void Start()
	{
		// Added before anything else, so startEffect and endEffect can fetch it with GetComponent.
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		_sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
		_sceneBattle.setStartEffect(new CallableAction(startEffect));
		_sceneBattle.setEndEffect(new CallableAction(endEffect));
		_sceneBattle.setSpecialGameStartFunc(new CallableAction(specialGameStart));
		_sceneBattle.setSpecialOneSecondRoopFunc(new CallableAction(specialCondition));
		_npcsTF = GameObject.Find("NPCs").transform;
		var transform = GameObject.Find("Enemys").transform;
		var unitEnemy = default(Unit_Enemy);
		// The slot order matters: specialGameStart and specialCondition both address the jellyfish
		// as slot 1.
		_enemyObjs = new GameObject[4];
		_enemyObjs[0] = transform.Find("Unit_Enemy_GiantSquid").gameObject;
		_enemyObjs[1] = transform.Find("Unit_Enemy_SpikeJellyfish").gameObject;
		_enemyObjs[2] = transform.Find("Unit_Enemy_Squid_1").gameObject;
		_enemyObjs[3] = transform.Find("Unit_Enemy_Squid_2").gameObject;
		unitEnemy = (Unit_Enemy)_enemyObjs[0].GetComponent(typeof(Unit_Enemy));
		// Each setTakeOffEnemyArrays(n) is followed by exactly n setTakeOffEnemy calls for that
		// unit: 3, 4, 1 and 1 here.
		unitEnemy.setTakeOffEnemyArrays(3);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Ring", 1, 0, 0, 3);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Ring", 35, 0, 0, 3);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Soldier", 60, 0, 0, 15);
		unitEnemy = (Unit_Enemy)_enemyObjs[1].GetComponent(typeof(Unit_Enemy));
		unitEnemy.setTakeOffEnemyArrays(4);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Squid", 200, 0, 0, 2);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Squid", 230, 0, 0, 2);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Soldier", 295, 0, 0, 8);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Soldier", 320, 0, 0, 16);
		unitEnemy = (Unit_Enemy)_enemyObjs[2].GetComponent(typeof(Unit_Enemy));
		unitEnemy.setTakeOffEnemyArrays(1);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Soldier", 105, 0, 0, 15);
		unitEnemy = (Unit_Enemy)_enemyObjs[3].GetComponent(typeof(Unit_Enemy));
		unitEnemy.setTakeOffEnemyArrays(1);
		unitEnemy.setTakeOffEnemy("Unit_Enemy_Soldier", 165, 0, 0, 15);
	}

	public virtual void startEffect()
	{
		var sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		var serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		var serifWindow = serifEffect.getSerifWindow();
		var camera = serifEffect.getCamera();
		ICallable[] effects = new ICallable[23];
		// Both portraits enter; each name is set only once its entry finishes, and the dialogue
		// effect starts after the second entry.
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
		// Runs before the closing dialogue is queued, so rewards are granted as soon as the end
		// effect begins.
		end();
		sceneBattle_BaseEffect.effectStart("作戦完了", effects);
	}

	public virtual void specialGameStart()
	{
		Unit unit = (Unit)_enemyObjs[1].GetComponent(typeof(Unit));
		// Builds the engine part from Resources as a child of the jellyfish, and
		// partsGameStartSetting then applies it to the unit.
		unit.setParts((Unit_Parts)Common.createResourcesObj("Prefab/Parts_Engine_Subspace", _enemyObjs[1]).GetComponent(typeof(Unit_Parts)));
		// The registration is then replaced with null, so this setup belongs to a single start.
		unit.partsGameStartSetting();
		((SceneBattle)GetComponent(typeof(SceneBattle))).setSpecialGameStartFunc(null);
	}

	public virtual void specialCondition()
	{
		// Schedule: cargo 1–5 leave for point 1 every five ticks from 10 to 30, cargo 6–10 leave
		// for point 2 from 60 to 80, and the jellyfish moves at 30, 145 and 250.
		if (_count == 10)
		{
			((SceneBattle_OneSecondRoop)GetComponent(typeof(SceneBattle_OneSecondRoop))).setStatusSerif("本部隊員", "第一輸送部隊発進します！");
			pointMove(1, 1);
		}
		else if (_count == 15)
		{
			pointMove(2, 1);
		}
		else if (_count == 20)
		{
			pointMove(3, 1);
		}
		else if (_count == 25)
		{
			pointMove(4, 1);
		}
		else if (_count == 30)
		{
			pointMove(5, 1);
			((CharacterMove)_enemyObjs[1].GetComponent(typeof(CharacterMove))).move(-40f, 35f);
			((SceneBattle_OneSecondRoop)GetComponent(typeof(SceneBattle_OneSecondRoop))).setStatusSerif("本部隊員", "トゲクラゲタイプが動き始めました！\n　気を付けてください！");
		}
		else if (_count == 60)
		{
			((SceneBattle_OneSecondRoop)GetComponent(typeof(SceneBattle_OneSecondRoop))).setStatusSerif("本部隊員", "第二輸送部隊発進します！");
			pointMove(6, 2);
		}
		else if (_count == 65)
		{
			pointMove(7, 2);
		}
		else if (_count == 70)
		{
			pointMove(8, 2);
		}
		else if (_count == 75)
		{
			pointMove(9, 2);
		}
		else if (_count == 80)
		{
			pointMove(10, 2);
		}
		else if (_count == 145)
		{
			((CharacterMove)_enemyObjs[1].GetComponent(typeof(CharacterMove))).move(-17f, 50f);
			((SceneBattle_OneSecondRoop)GetComponent(typeof(SceneBattle_OneSecondRoop))).setStatusSerif("本部隊員", "トゲクラゲタイプが移動しました！\n　気を付けてください！");
		}
		else if (_count == 250)
		{
			((CharacterMove)_enemyObjs[1].GetComponent(typeof(CharacterMove))).move(25f, 25f);
			((SceneBattle_OneSecondRoop)GetComponent(typeof(SceneBattle_OneSecondRoop))).setStatusSerif("本部隊員", "トゲクラゲタイプが移動しました！\n　気を付けてください！");
		}
		// The increment comes after the checks, so the event at 10 fires on the eleventh call
		// (_count 0 through 10).
		_count++;
		// Zero children means every cargo either arrived and was destroyed in pointMove's callback
		// or was lost. For example, 4 arrivals and 6 losses give _goalCount 4, which leads to
		// endEffect.
		if (_npcsTF.childCount == 0)
		{
			if (_goalCount > 0)
			{
				_sceneBattle.endEffect();
			}
			else
			{
				((SceneBattle_OneSecondRoop)GetComponent(typeof(SceneBattle_OneSecondRoop))).setStatusSerif("本部隊員", "すべての輸送機が破壊されてしまいました…\n　作戦は失敗です。");
				_sceneBattle.gameOverMode();
			}
			// Both outcomes set the end flag and remove this callback, so the end is handled once.
			_sceneBattle.setEndFlag(true);
			((SceneBattle)GetComponent(typeof(SceneBattle))).setSpecialOneSecondRoopFunc(null);
		}
	}

	public virtual void pointMove(int id, int pointID)
	{
		// Find gives null for a cargo that is already gone, which Unity treats as false, so a
		// missing id does nothing.
		if (GameObject.Find("NPCs/Unit_Player_Cargo_" + id))
		{
			GameObject unit = GameObject.Find("NPCs/Unit_Player_Cargo_" + id).gameObject;
			((Unit_Npc)unit.GetComponent(typeof(Unit_Npc))).pointMove(pointID, new CallableAction(delegate
			{
				UnityEngine.Object.Destroy(unit);
				// Counted per arrival; specialCondition reads this to choose success or game over.
				_goalCount++;
			}));
		}
	}

	public virtual void end()
	{
		// Rewards are granted only while the current stage is not yet flagged as cleared.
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
