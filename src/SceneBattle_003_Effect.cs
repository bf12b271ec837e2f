/*
 * Scripts the briefing and debriefing dialogue for one battle stage and sets how four squid
 * enemies launch soldier units. Start adds a SceneBattle_BaseEffect, hands startEffect and
 * endEffect to SceneBattle as callables, and fills the squids' launch tables. Each effect method
 * builds an ordered array of CallableAction steps that drive the shared serif window, then passes
 * it to baseEffect.effectStart under a title. endEffect calls end first, which raises the mail
 * unlock count only while the stage has no clear flag.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;
using UnityEngine.Scripting;
using UnityScript.Lang;

[Serializable]
public class SceneBattle_003_Effect : MonoBehaviour
{
	private SceneBattle_SerifEffect _serifEffect;

	private UI_Battle_SerifWindow _serifWindow;

	private CameraControl _camera;

	/// <summary>
	/// Relies on SceneBattle and SceneBattle_SerifEffect already being on this GameObject, and on
	/// an "Enemys" object whose children carry these exact names; a missing child makes
	/// Transform.Find return null and the GetComponent call throws.
	/// </summary>
	public virtual void Start()
	{
		// Added here so the GetComponent lookups in startEffect and endEffect find it later.
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
		sceneBattle.setStartEffect(new CallableAction(startEffect));
		sceneBattle.setEndEffect(new CallableAction(endEffect));
		Transform transform = GameObject.Find("Enemys").transform;
		Unit_Enemy unit_Enemy = null;
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 1").GetComponent(typeof(Unit_Enemy));
		// Each squid first gets a table size of 1 and then exactly one setTakeOffEnemy entry; the
		// size and the number of entries go together.
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 5, 5, 0, 20);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 2").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 140, 0, 0, 5);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 3").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 1, 5, 0, 20);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_Squid 4").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 140, 0, 0, 5);
	}

	/// <summary>
	/// Looks up the components on every call instead of caching them, then builds the step list
	/// that effectStart plays in index order.
	/// </summary>
	public virtual void startEffect()
	{
		SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		UI_Battle_SerifWindow serifWindow = serifEffect.getSerifWindow();
		CameraControl camera = serifEffect.getCamera();
		// Only slots 0 to 8 are filled; the rest stay null.
		ICallable[] effects = new ICallable[20];
		// Slot 0 shows a portrait in slot 1 and passes a callback to characterEntryEffect; the
		// name and serifEffect.effect() run from inside that callback.
		effects[0] = new CallableAction(delegate
		{
			serifWindow.characterSetImage(1, "パイロット_ライス");
			serifWindow.characterEntryEffect(1, new CallableAction(delegate
			{
				serifWindow.setName(1, "ライス");
				serifEffect.effect();
			}));
		});
		effects[1] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("うおぉお！いっぱいいるなぁ！！", null);
		});
		// The line is set inside the entry callback, so the text follows the character's entrance
		// in the same step.
		effects[2] = new CallableAction(delegate
		{
			serifWindow.characterChangeEffect(0, "パイロット_しるびあ", null);
			serifWindow.characterEntryEffect(0, new CallableAction(delegate
			{
				serifWindow.setName(0, "しるびあ");
				serifWindow.setWindowImageMode("L");
				serifWindow.setSerifAnimation("うえぇぇ！あんなにいるけどだいじょうぶかなぁ...", null);
			}));
		});
		effects[3] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("おいおい！しっかりしろよ！\nてなわけで作戦を伝えるぜ！", null);
		});
		effects[4] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("今回のターゲットは宇宙生物集団！！", null);
		});
		effects[5] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("ほとんどは雑魚だが各集団の中心にイカタイプが居るので、うかつに突っ込むと痛い目見そうだな", null);
		});
		effects[6] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("とりあえずイカタイプの射程に入らないよう端から徐々に削っていくのがよさそうなので、まずは射程の長いやつに先陣を切ってもらおう！", null);
		});
		effects[7] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("ただしあんまり時間かけると本格的に動き出される可能性があるのでそこのところ要注意だ！", null);
		});
		effects[8] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("よし！なんかやる気出てきたぞ！！", null);
		});
		baseEffect.effectStart("作戦タイム", effects);
	}

	/// <summary>
	/// Slot 0 brings in both portraits at once, and only the slot 0 callback calls
	/// serifEffect.effect().
	/// </summary>
	public virtual void endEffect()
	{
		SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		UI_Battle_SerifWindow serifWindow = serifEffect.getSerifWindow();
		CameraControl camera = serifEffect.getCamera();
		ICallable[] effects = new ICallable[50];
		effects[0] = new CallableAction(delegate
		{
			serifWindow.characterSetImage(0, "パイロット_しるびあ");
			serifWindow.characterEntryEffect(0, new CallableAction(delegate
			{
				serifWindow.setName(0, "しるびあ");
				serifEffect.effect();
			}));
			serifWindow.characterSetImage(1, "パイロット_ライス");
			serifWindow.characterEntryEffect(1, new CallableAction(delegate
			{
				serifWindow.setName(1, "ライス");
			}));
		});
		effects[1] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("よし！デストロイ！！", null);
		});
		effects[2] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("いままでは待ち受けるのばかりだったけど、意外に内部に切り込んでく戦い方も面白いものだね", null);
		});
		effects[3] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("R");
			serifWindow.setSerifAnimation("だろう？受けるのも良いけど攻めるの良いだろ？", null);
		});
		effects[4] = new CallableAction(delegate
		{
			serifWindow.setWindowImageMode("L");
			serifWindow.setSerifAnimation("うっ...なんとなく違う意味に感じるような気も...", null);
		});
		// end() runs before effectStart, so the unlock is recorded whether or not the closing
		// dialogue is played through.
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
	/// Acts only when getStageClearFlags returns false for the current Data_Stage.stageID; once the
	/// stage is flagged as cleared, setMailUnlockNum(8) is skipped.
	/// </summary>
	public virtual void end()
	{
		if (!Data_ClearFlag.getStageClearFlags(Data_Stage.stageID))
		{
			Data_Status.setMailUnlockNum(8);
		}
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Wraps a parameterless Action so it can be handed to APIs that take ICallable.
	/// </summary>
	[Serializable]
	private class CallableAction : ICallable
	{
		private readonly Action _action;

		public CallableAction(Action action)
		{
			_action = action;
		}

		/// <summary>
		/// Ignores args and always returns null; any exception from the action reaches the caller.
		/// </summary>
		public object Call(object[] args)
		{
			_action();
			return null;
		}
	}
}
