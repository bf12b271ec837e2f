/*
 * Scripts the second battle stage, where two squid enemies each launch soldier units. Start
 * registers an opening and a closing dialogue sequence with SceneBattle and sets each squid's
 * launch entries. Each sequence shares one state object among step objects that are wrapped as
 * callbacks and handed to SceneBattle_BaseEffect.effectStart. In the opening, one step chains a
 * three-leg camera pan through nested callbacks. Closing applies the first-clear rewards before
 * its dialogue starts.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneBattle_002_Effect : UnityEngine.MonoBehaviour
{
	public SceneBattle_002_Effect()
	{
	}

	/// <summary>
	/// Must run before SceneBattle invokes the registered callbacks. It adds the base effect
	/// component and gives each of the two squids a two-entry launch table, so the count passed to
	/// setTakeOffEnemyArrays matches the calls below it.
	/// </summary>
	public virtual void  Start()
	{
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle _SceneBattle = ((SceneBattle) GetComponent(typeof(SceneBattle)));
		
		_SceneBattle.setStartEffect(new CompilerGenerated.Callback(this.startEffect));
		_SceneBattle.setEndEffect(new CompilerGenerated.Callback(this.endEffect));
		
		UnityEngine.Transform Enemys = UnityEngine.GameObject.Find("Enemys").transform;
		Unit_Enemy _Unit_Enemy = null;
		
		// Transform.Find returns null for a missing child, so renaming either squid breaks its
		// lookup here.
		_Unit_Enemy = ((Unit_Enemy) Enemys.Find("Unit_Enemy_Squid 1").GetComponent(typeof(Unit_Enemy)));
		_Unit_Enemy.setTakeOffEnemyArrays(2);
		_Unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 1, 0, 1, 10);
		_Unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 20, 0, 0, 10);
		
		_Unit_Enemy = ((Unit_Enemy) Enemys.Find("Unit_Enemy_Squid 2").GetComponent(typeof(Unit_Enemy)));
		_Unit_Enemy.setTakeOffEnemyArrays(2);
		_Unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 10, 0, 2, 10);
		_Unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 30, 0, 2, 10);
	}

	/// <summary>
	/// Builds a nine-step opening, indexes 0 to 8 of a 20-slot array, around one StartEffectState
	/// that every step reads when invoked.
	/// </summary>
	public virtual void  startEffect()
	{
		SceneBattle_BaseEffect _SceneBattle_BaseEffect = ((SceneBattle_BaseEffect) GetComponent(typeof(SceneBattle_BaseEffect)));
		StartEffectState state = new StartEffectState();
		state._SceneBattle_SerifEffect = ((SceneBattle_SerifEffect) GetComponent(typeof(SceneBattle_SerifEffect)));
		state.serifWindow = state._SceneBattle_SerifEffect.getSerifWindow();
		state.cameraControl = state._SceneBattle_SerifEffect.getCamera();
		
		Boo.Lang.ICallable[] effects = new Boo.Lang.ICallable[20];
		effects[0] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.ShowPilots( state).Invoke);
		effects[1] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.Nervous( state).Invoke);
		effects[2] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.EightyResolve( state).Invoke);
		effects[3] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.SilviaEncourage( state).Invoke);
		effects[4] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.EightyGo( state).Invoke);
		effects[5] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.EightyJump( state).Invoke);
		effects[6] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.SquidNote( state).Invoke);
		effects[7] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.WaitStrategy( state).Invoke);
		effects[8] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.SilviaAcknowledge( state).Invoke);
		
		_SceneBattle_BaseEffect.effectStart("作戦タイム", effects);
	}

	/// <summary>
	/// Closing sequence of three steps; EndEffectState has no camera, so these steps only drive the
	/// dialogue window.
	/// </summary>
	public virtual void  endEffect()
	{
		SceneBattle_BaseEffect _SceneBattle_BaseEffect = ((SceneBattle_BaseEffect) GetComponent(typeof(SceneBattle_BaseEffect)));
		EndEffectState state = new EndEffectState();
		state._SceneBattle_SerifEffect = ((SceneBattle_SerifEffect) GetComponent(typeof(SceneBattle_SerifEffect)));
		state.serifWindow = state._SceneBattle_SerifEffect.getSerifWindow();
		CameraControl cameraControl = state._SceneBattle_SerifEffect.getCamera();
		
		Boo.Lang.ICallable[] effects = new Boo.Lang.ICallable[50];
		effects[0] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.EndShowPilots( state).Invoke);
		effects[1] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.EightyRelief( state).Invoke);
		effects[2] = new CompilerGenerated.Callback( new SceneBattle_002_Effect.SilviaPraise( state).Invoke);
		
		// Rewards are applied while the sequence is built, before effectStart runs.
		end();
		
		_SceneBattle_BaseEffect.effectStart("作戦完了", effects);
	}

	public virtual void  specialGameStart()
	{
	}

	public virtual void  specialCondition()
	{
	}

	/// <summary>
	/// First-clear rewards: mail unlock level 7 and a pilot entry, skipped once the current stage
	/// reads as cleared. Unlike stage one, it grants no parts, so it needs no base effect lookup.
	/// </summary>
	public virtual void  end()
	{
		if (!Data_ClearFlag.getStageClearFlags(Data_Stage.stageID))
		{
			Data_Status.setMailUnlockNum(7);
			
			Data_Pilot.setPilotData("ライス");
		}
	}

	public virtual void  Main()
	{
	}

	[Serializable()]
	internal class StartEffectState
	{
		public StartEffectState()
		{
		}

		internal SceneBattle_SerifEffect _SceneBattle_SerifEffect;

		internal UI_Battle_SerifWindow serifWindow;

		internal CameraControl cameraControl;
	}

	[Serializable()]
	internal class EndEffectState
	{
		public EndEffectState()
		{
		}

		internal SceneBattle_SerifEffect _SceneBattle_SerifEffect;

		internal UI_Battle_SerifWindow serifWindow;
	}

	/// <summary>
	/// Completion callback of slot 0's entry in ShowPilots; it sets the name and calls the dialogue
	/// controller's effect().
	/// </summary>
	[Serializable()]
	internal class SilviaEntered
	{
		public SilviaEntered(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setName(0, "しるびあ");
			state._SceneBattle_SerifEffect.effect();
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Slot 1's entry callback only sets the name, so no line is shown until Nervous runs.
	/// </summary>
	[Serializable()]
	internal class EightyEntered
	{
		public EightyEntered(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setName(1, "エイティ");
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Starts both entries in one step: slot 0 with its set image, then slot 1 after its image
	/// swap. Each entry has its own naming callback.
	/// </summary>
	[Serializable()]
	internal class ShowPilots
	{
		public ShowPilots(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterSetImage(0, "パイロット_しるびあ");
			
			state.serifWindow.characterEntryEffect(0, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.SilviaEntered( state).Invoke) ));
			
			state.serifWindow.characterChangeEffect(1, "パイロット_エイティ", null);
			
			state.serifWindow.characterEntryEffect(1, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.EightyEntered( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class Nervous
	{
		public Nervous(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("ドキドキ.....", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Switches to "R" for slot 1; the "L"/"R" mode follows whichever slot is speaking.
	/// </summary>
	[Serializable()]
	internal class EightyResolve
	{
		public EightyResolve(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.setSerifAnimation("よよよ...よし！\nさっさと殲滅しましょう！", null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class SilviaEncourage
	{
		public SilviaEncourage(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("がっ...がんばろ！\nでも初めては誰でも怖いよね...", null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class EightyGo
	{
		public EightyGo(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.setSerifAnimation("とにかく作戦いくわよ！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Final leg of the pan begun in TargetIntroduction; its target (-20, 20, 4) equals the end
	/// position recorded there.
	/// </summary>
	[Serializable()]
	internal class CameraToEndPosition
	{
		public CameraToEndPosition(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.cameraControl.move(-20, 20, 4, 2, null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Middle leg of the pan; its callback starts the final leg.
	/// </summary>
	[Serializable()]
	internal class CameraPanSecond
	{
		public CameraPanSecond(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.cameraControl.move(-15, 20, 15, 2, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.CameraToEndPosition( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Records (-20, 20, 4) as the end position, then pans (-30, 20, 0) → (-15, 20, 15) via
	/// CameraPanSecond → (-20, 20, 4) via CameraToEndPosition, so the recorded value matches only
	/// after the third move.
	/// </summary>
	[Serializable()]
	internal class TargetIntroduction
	{
		public TargetIntroduction(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("今回のターゲットは本物の宇宙生物２匹ね。", null);
			
			state._SceneBattle_SerifEffect.setEndCameraPosition(-20, 20, 4);
			
			state.cameraControl.move(-30, 20, 0, 2, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.CameraPanSecond( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Slot 1 jumps, and TargetIntroduction runs as its callback; it is reachable only this way.
	/// </summary>
	[Serializable()]
	internal class EightyJump
	{
		public EightyJump(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterJumpEffect(1, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.TargetIntroduction( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Sets no window mode, so it keeps the "R" set by EightyGo, as does WaitStrategy after it.
	/// </summary>
	[Serializable()]
	internal class SquidNote
	{
		public SquidNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("この２匹はイカタイプで、耐久力も高く中にいる子機をどんどん飛ばしてくるので厄介だわ！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Records and moves to the same point, (-5, 20, 4), and passes 4 rather than 2 as the fourth
	/// move argument used elsewhere.
	/// </summary>
	[Serializable()]
	internal class WaitStrategy
	{
		public WaitStrategy(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("進路予測的に見ても普通にこっちに向かってくるみたいだし、まずはこちらから攻め込まないで敵が子機を出し尽くして突撃してくるまで待つべきね！", null);
			
			state._SceneBattle_SerifEffect.setEndCameraPosition(-5, 20, 4);
			
			state.cameraControl.move(-5, 20, 4, 4, null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class SilviaAcknowledge
	{
		public SilviaAcknowledge(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("了解！！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Completion callback for slot 0's entry in EndShowPilots; it names the speaker and calls
	/// effect().
	/// </summary>
	[Serializable()]
	internal class EndSilviaEntered
	{
		public EndSilviaEntered(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setName(0, "しるびあ");
			state._SceneBattle_SerifEffect.effect();
		}

		internal EndEffectState state;
	}

	[Serializable()]
	internal class EndEightyEntered
	{
		public EndEightyEntered(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setName(1, "エイティ");
		}

		internal EndEffectState state;
	}

	/// <summary>
	/// Repeats ShowPilots for the closing, using the End-prefixed callbacks bound to
	/// EndEffectState.
	/// </summary>
	[Serializable()]
	internal class EndShowPilots
	{
		public EndShowPilots(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterSetImage(0, "パイロット_しるびあ");
			
			state.serifWindow.characterEntryEffect(0, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.EndSilviaEntered( state).Invoke) ));
			
			state.serifWindow.characterChangeEffect(1, "パイロット_エイティ", null);
			
			state.serifWindow.characterEntryEffect(1, ( new CompilerGenerated.Callback( new SceneBattle_002_Effect.EndEightyEntered( state).Invoke) ));
		}

		internal EndEffectState state;
	}

	/// <summary>
	/// Switches to "R" for slot 1's line; SilviaPraise then switches back to "L".
	/// </summary>
	[Serializable()]
	internal class EightyRelief
	{
		public EightyRelief(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.setSerifAnimation("たっ...助かった...！\nじゃなかった殲滅完了...！", null);
		}

		internal EndEffectState state;
	}

	[Serializable()]
	internal class SilviaPraise
	{
		public SilviaPraise(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("おつかれさま！ちゃんと倒せてよかったー！", null);
		}

		internal EndEffectState state;
	}
}
