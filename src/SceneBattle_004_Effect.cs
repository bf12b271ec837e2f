/*
 * Scripts the briefing and debriefing dialogue for a second battle stage, with two launch entries
 * for each of four squid enemies and a camera move during the briefing. Start wires startEffect
 * and endEffect into SceneBattle, and each builds an ordered array of CallableAction steps for
 * baseEffect.effectStart. endEffect calls end before playing its sequence. On a stage without a
 * clear flag, end unlocks mail, two shop units and a pilot. A separate remuneration flag grants a
 * parts reward once, and only if at least six tagged units with a Unit_Npc component remain.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;
using UnityEngine.Scripting;
using UnityScript.Lang;

[Serializable]
public class SceneBattle_004_Effect : MonoBehaviour
{
	private SceneBattle_SerifEffect _serifEffect;

	private UI_Battle_SerifWindow _serifWindow;

	private CameraControl _camera;

	/// <summary>
	/// Needs SceneBattle and SceneBattle_SerifEffect on this GameObject and the named squid
	/// children under "Enemys"; a missing child name leads to a null reference.
	/// </summary>
	public virtual void Start()
	{
		// Added before any effect runs so later GetComponent calls for SceneBattle_BaseEffect
		// succeed.
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
		sceneBattle.setStartEffect(new CallableAction(startEffect));
		sceneBattle.setEndEffect(new CallableAction(endEffect));
		Transform transform = GameObject.Find("Enemys").transform;
		Unit_Enemy unit_Enemy = null;
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 1").GetComponent(typeof(Unit_Enemy));
		// The table size 2 matches the two setTakeOffEnemy calls that follow for each squid.
		unit_Enemy.setTakeOffEnemyArrays(2);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 1, 0, 1, 5);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 25, 0, 0, 5);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 2").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(2);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 5, 0, 1, 5);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 20, 0, 2, 5);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 3").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(2);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 10, 0, 1, 5);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 20, 0, 3, 5);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 4").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(2);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 50, 0, 4, 3);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 100, 0, 4, 3);
	}

	public virtual void startEffect()
	{
		SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		UI_Battle_SerifWindow serifWindow = serifEffect.getSerifWindow();
		CameraControl camera = serifEffect.getCamera();
		// Slots 0 to 10 are filled; slots 11 to 19 stay null.
		ICallable[] effects = new ICallable[20];
		// The name and serifEffect.effect() run inside the callback passed to
		// characterEntryEffect, not right after the portrait is set.
		effects[0] = new CallableAction(delegate
		{
			serifWindow.characterSetImage(0, "パイロット_しるびあ");
			serifWindow.characterEntryEffect(0, new CallableAction(delegate
			{
				serifWindow.setName(0, "しるびあ");
				serifEffect.effect();
			}));
		});
		effects[1] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("うっ...やっぱりあんなことしちゃいけなかったんだー！\n宇宙生物の復讐だー！！", null);
		});
		effects[2] = new CallableAction(delegate
		{
			// The second character joins partway through, so its portrait, name and first line all
			// come from this step's entry callback.
			serifWindow.characterSetImage(1, "パイロット_エイティ");
			serifWindow.characterEntryEffect(1, new CallableAction(delegate
			{
				serifWindow.setName(1, "エイティ");
				serifWindow.setWindowImageMode("R");
				serifWindow.setSerifAnimation("しるびあ静かに！！", null);
			}));
		});
		effects[3] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("はっ！！絶望的な状況にちょっと取り乱してしまった...ごめんね", null);
		});
		effects[4] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("じゃあ作戦行くわね！", null);
		});
		effects[5] = new CallableAction(delegate
		{
			// No setWindowImageMode call here, so the mode set by the previous step, "R", carries
			// over through step 8.
			serifWindow.setSerifAnimation("まずは、9つある緑色の輸送機が今回の防衛対象で、敵のほうは大小2つの群れでいるみたいね", null);
			// The same coordinates (-15, 50, -1) go to setEndCameraPosition and to camera.move,
			// along with 2f and a null callback.
			serifEffect.setEndCameraPosition(-15f, 50f, -1f);
			camera.move(-15f, 50f, -1f, 2f, null);
		});
		effects[6] = new CallableAction(delegate
		{
			serifWindow.setSerifAnimation("たぶん9時の方向の数の多いほうが主力っぽいけど、進路的にこちらにまっすぐ来そうだし今まで通りの戦い方で問題なさそうね", null);
		});
		effects[7] = new CallableAction(delegate
		{
			serifWindow.setSerifAnimation("問題は11時の方向にいる群れだけど、進路が主力の部隊とは異なるうえにいやらしい感じの進路なので、うかつにほっとけないし油断ならないわね", null);
		});
		effects[8] = new CallableAction(delegate
		{
			serifWindow.setSerifAnimation("敵の主力ばかりに集中して、別の方向からやられないように注意しましょうね", null);
		});
		effects[9] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("輸送機壊したら高いもんね...！気を付けよう", null);
		});
		effects[10] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("パーフェクトを目指すわよ！", null);
		});
		baseEffect.effectStart("作戦タイム", effects);
	}

	public virtual void endEffect()
	{
		SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		UI_Battle_SerifWindow serifWindow = serifEffect.getSerifWindow();
		CameraControl camera = serifEffect.getCamera();
		ICallable[] effects = new ICallable[50];
		// Both portraits enter in one step, and serifEffect.effect() runs only from the slot 0
		// callback.
		effects[0] = new CallableAction(delegate
		{
			serifWindow.characterSetImage(0, "パイロット_しるびあ");
			serifWindow.characterEntryEffect(0, new CallableAction(delegate
			{
				serifWindow.setName(0, "しるびあ");
				serifEffect.effect();
			}));
			serifWindow.characterSetImage(1, "パイロット_エイティ");
			serifWindow.characterEntryEffect(1, new CallableAction(delegate
			{
				serifWindow.setName(1, "エイティ");
			}));
		});
		effects[1] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("ふぅ...なんとか片付いたわね！", null);
		});
		effects[2] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("さすがに今回ばかりは死ぬかと思ったぁー...", null);
		});
		effects[3] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("もうちょっと楽に戦いたいしそろそろ新しい隊員さん来ないかなぁ", null);
		});
		effects[4] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("まったくこの子は...シャキッとしなさい！", null);
		});
		effects[5] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("はい！", null);
		});
		// Runs before effectStart, so flags, unlocks and any parts reward are already set when the
		// closing dialogue starts.
		end();
		baseEffect.effectStart("作戦完了", effects);
	}

	public virtual void specialGameStart()
	{
	}

	public virtual void specialCondition()
	{
	}

	/// <summary>
	/// The first block depends on the clear flag and the reward on the remuneration flag, so the
	/// two can differ; for example, a cleared stage whose reward was never earned still runs the
	/// NPC count.
	/// </summary>
	public virtual void end()
	{
		if (!Data_ClearFlag.getStageClearFlags(Data_Stage.stageID))
		{
			Data_Status.setMailUnlockNum(12);
			Data_Status.setShopUnitReleaseFlag(0, true);
			Data_Status.setShopUnitReleaseFlag(11, true);
			Data_Pilot.setPilotData("しふぉ");
		}
		// Once the remuneration flag is set, the reward check is skipped on every later call.
		if (Data_ClearFlag.getStageRemunerationFlags(Data_Stage.stageID))
		{
			return;
		}
		SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		int npcCount = 0;
		// Counts only objects tagged "Unit" that also have a Unit_Npc component; the cast result
		// is tested with Unity's object-to-bool conversion, so a missing component is skipped.
		GameObject[] unitObjs = GameObject.FindGameObjectsWithTag("Unit");
		int length = Extensions.get_length(unitObjs);
		for (int i = 0; i < length; i++)
		{
			if (!((Unit_Npc)unitObjs[i].GetComponent(typeof(Unit_Npc))))
			{
				continue;
			}
			npcCount++;
			// The reward is given the moment the sixth NPC is counted. With 9 tagged units and 5
			// NPCs, npcCount stops at 5, no parts are set and the flag stays false, so a later
			// clear can try again.
			if (npcCount == 6)
			{
				baseEffect.setParts("Parts_RareMetal_Yellow");
				// Setting the flag before the break means this reward is granted once per stage
				// ID.
				Data_ClearFlag.setStageRemunerationFlags(Data_Stage.stageID, true);
				break;
			}
		}
	}

	public virtual void Main()
	{
	}

	[Serializable]
	private class CallableAction : ICallable
	{
		private readonly Action _action;

		public CallableAction(Action action)
		{
			_action = action;
		}

		/// <summary>
		/// Discards args and returns null after running the wrapped action.
		/// </summary>
		public object Call(object[] args)
		{
			_action();
			return null;
		}
	}
}
