/*
 * Scripts one training battle stage. On Start it attaches the shared base effect component,
 * registers the opening and closing dialogue routines with the SceneBattle on the same GameObject,
 * and gives each of three named cargo enemies one launch entry of the same fighter type. The
 * opening and closing routines each fill an ICallable array with dialogue steps and pass it, with
 * a title, to SceneBattle_BaseEffect.effectStart. Both routines fetch the serif window and camera
 * through a SceneBattle_SerifEffect component on the same GameObject, so that component must
 * already be present. end applies the stage's first-clear unlocks and a once-only parts reward
 * before the closing dialogue is handed off.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SceneBattle_006_Effect : MonoBehaviour
{
	private SceneBattle_SerifEffect _serifEffect;

	private UI_Battle_SerifWindow _serifWindow;

	private CameraControl _camera;

	public virtual void Start()
	{
		// Added first because startEffect, endEffect and end all look this component up with
		// GetComponent on this GameObject. Without it those lookups return null and the calls made
		// on them throw.
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
		// Only SceneBattle triggers startEffect and endEffect through these callbacks, because
		// this class never calls them itself.
		sceneBattle.setStartEffect(new EffectCallback(startEffect));
		sceneBattle.setEndEffect(new EffectCallback(endEffect));
		// Each cargo is found by its exact child name under the Enemys object. If a child is
		// renamed, Find returns null and the GetComponent call on it throws.
		Transform transform = GameObject.Find("Enemys").transform;
		Unit_Enemy unit_Enemy = null;
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_TrainingCargo 1").GetComponent(typeof(Unit_Enemy));
		// Sizes the launch list to one entry before the next line fills it. The three cargos
		// differ only in the second argument, which is 0, 1 and 2.
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_TrainingShipboardFighter", 0, 1, 0, 100);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_TrainingCargo 2").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_TrainingShipboardFighter", 1, 1, 0, 100);
		unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_TrainingCargo 3").GetComponent(typeof(Unit_Enemy));
		unit_Enemy.setTakeOffEnemyArrays(1);
		unit_Enemy.setTakeOffEnemy("Unit_Enemy_TrainingShipboardFighter", 2, 1, 0, 100);
	}

	public virtual void startEffect()
	{
		SceneBattle_BaseEffect sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect _serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		UI_Battle_SerifWindow _serifWindow = _serifEffect.getSerifWindow();
		CameraControl _camera = _serifEffect.getCamera();
		// Twenty slots are allocated but only indices 0 to 10 are filled, so slots 11 to 19 stay
		// null.
		ICallable[] effects = new ICallable[20];
		// Step 0 brings both portraits in. Each name is set only when that character's entry
		// animation calls back. The serif effect starts from the second character's callback, so
		// it waits for that entry to finish.
		effects[0] = new EffectCallback(delegate
		{
			_serifWindow.characterSetImage(0, "パイロット_ライス");
			_serifWindow.characterEntryEffect(0, new EffectCallback(delegate
			{
				_serifWindow.setName(0, "ライス");
			}));
			_serifWindow.characterSetImage(1, "パイロット_しふぉ");
			_serifWindow.characterEntryEffect(1, new EffectCallback(delegate
			{
				_serifWindow.setName(1, "しふぉ");
				_serifEffect.effect();
			}));
		});
		effects[1] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("おぉ！奪われた機体と戦うなんてすごく良いシチュエーションだな！", null);
		});
		effects[2] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("そんでもって敵方のライバルとか居ればなお良いんだが...\nまあそこはしょうがないな！", null);
		});
		effects[3] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("R");
			_serifWindow.setSerifAnimation("あっ...あの作戦を...", null);
		});
		effects[4] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("おっとすまない！では作戦会議！", null);
		});
		effects[5] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("今回のターゲットは、訓練などでよく使用する輸送機3機だな", null);
			// The end camera position (0, 20, 0) matches the last waypoint below. Each move starts
			// only from the previous move's completion callback, so the camera visits (-30,20,30),
			// (-40,20,0), (-30,20,-30) and then (0,20,0), with 2 as the last argument of every
			// leg. The final move passes null, which ends the chain.
			_serifEffect.setEndCameraPosition(0f, 20f, 0f);
			_camera.move(-30f, 20f, 30f, 2f, new EffectCallback(delegate
			{
				_camera.move(-40f, 20f, 0f, 2f, new EffectCallback(delegate
				{
					_camera.move(-30f, 20f, -30f, 2f, new EffectCallback(delegate
					{
						_camera.move(0f, 20f, 0f, 2f, null);
					}));
				}));
			}));
		});
		effects[6] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("当然輸送機なので、内部には子機がたんまり格納されているが、その数は各輸送機内に100機ほどだそうだ", null);
		});
		effects[7] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("R");
			_serifWindow.setSerifAnimation("ひゃ...！？ひっく！！\n合計300機も居るなんて物量に押されちゃいますよ！", null);
		});
		effects[8] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("そこは大丈夫だ！そもそも子機の訓練機は雑魚にも等しいし、速射性の高い武器で迎撃すれば押されることはない！", null);
		});
		effects[9] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("これは自分の希望なのだが、全部出てくる前に輸送機を破壊してみたいのだがそこはリーダーの采配に任せる！", null);
		});
		effects[10] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("R");
			_serifWindow.setSerifAnimation("...ライスさんいっぱいがんばってね！", null);
		});
		// This method only builds the steps. No step runs until effectStart or
		// SceneBattle_BaseEffect invokes it.
		sceneBattle_BaseEffect.effectStart("作戦タイム", effects);
	}

	public virtual void endEffect()
	{
		SceneBattle_BaseEffect sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect _serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		UI_Battle_SerifWindow _serifWindow = _serifEffect.getSerifWindow();
		CameraControl _camera = _serifEffect.getCamera();
		// Fifty slots are allocated and only indices 0 to 6 are filled.
		ICallable[] effects = new ICallable[50];
		effects[0] = new EffectCallback(delegate
		{
			_serifWindow.characterSetImage(0, "パイロット_ライス");
			_serifWindow.characterEntryEffect(0, new EffectCallback(delegate
			{
				_serifWindow.setName(0, "ライス");
			}));
			_serifWindow.characterSetImage(1, "パイロット_しふぉ");
			_serifWindow.characterEntryEffect(1, new EffectCallback(delegate
			{
				_serifWindow.setName(1, "しふぉ");
				_serifEffect.effect();
			}));
		});
		effects[1] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("作戦完了！！撃滅！！！！", null);
		});
		effects[2] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("少しばかり張り合いがないと思ったが、たまには雑魚を蹴散らすのも悪くないな！", null);
		});
		effects[3] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("しかしいったい誰がこんな事したんだろうな、まったく迷惑な犯人だな...", null);
		});
		effects[4] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("R");
			_serifWindow.setSerifAnimation("今回の犯人は遠隔操作で輸送機と子機を操ってたっぽいですね...", null);
		});
		effects[5] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("R");
			_serifWindow.setSerifAnimation("あっ！！っという事はもしかしてこの事件の犯人はライスさん...\n自作自演でこの舞台を用意して...", null);
		});
		effects[6] = new EffectCallback(delegate
		{
			_serifWindow.setWindowImageMode("L");
			_serifWindow.setSerifAnimation("違うからな！！", null);
		});
		// end is called before effectStart, so the unlocks and the reward part are recorded before
		// the closing dialogue is handed off.
		end();
		sceneBattle_BaseEffect.effectStart("作戦完了", effects);
	}

	public virtual void specialGameStart()
	{
	}

	public virtual void specialCondition()
	{
	}

	public virtual void end()
	{
		// The mail unlock count of 15 and the release of shop unit 21 are applied only while this
		// stage's clear flag is still unset.
		if (!Data_ClearFlag.getStageClearFlags(Data_Stage.stageID))
		{
			Data_Status.setMailUnlockNum(15);
			Data_Status.setShopUnitReleaseFlag(21, true);
		}
		// The reward needs an unset remuneration flag and a kill count below 303. For example, 302
		// kills qualifies and 303 does not. Setting the flag makes the part a one-time grant per
		// stage across later clears.
		if (!Data_ClearFlag.getStageRemunerationFlags(Data_Stage.stageID) && Data_Stage.enemykillNum < 303)
		{
			Data_ClearFlag.setStageRemunerationFlags(Data_Stage.stageID, true);
			SceneBattle_BaseEffect sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
			sceneBattle_BaseEffect.setParts("Parts_Chip_Status_All");
		}
	}

	/// <summary>
	/// Adapts a parameterless Action to ICallable so that anonymous dialogue steps can be stored in
	/// ICallable arrays. Call ignores its arguments, runs the action and always returns null.
	/// </summary>
	private class EffectCallback : ICallable
	{
		private readonly Action _action;

		public EffectCallback(Action action)
		{
			_action = action;
		}

		public object Call(object[] args)
		{
			_action();
			return null;
		}
	}
}
