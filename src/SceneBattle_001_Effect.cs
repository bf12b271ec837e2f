/*
 * Scripts the first battle stage: at Start it registers an opening and a closing dialogue sequence
 * with the SceneBattle component and configures which units the training cargo enemy launches.
 * Each sequence builds one shared state object, holding the dialogue controller, its window and,
 * for the opening, the camera. It then wraps small step objects as callbacks in an array handed to
 * SceneBattle_BaseEffect.effectStart with a title label. Some steps finish by chaining another
 * step object as a callback, so parts of the dialogue are reached only through their predecessor.
 * Closing first applies the first-clear rewards, then starts its dialogue.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneBattle_001_Effect : UnityEngine.MonoBehaviour
{
	public SceneBattle_001_Effect()
	{
	}

	/// <summary>
	/// Runs once when the component starts and must run before SceneBattle invokes either
	/// registered callback, since both look up components added or wired here.
	/// </summary>
	public virtual void  Start()
	{
		// Adding SceneBattle_BaseEffect here is what lets startEffect, endEffect and end find it
		// later with GetComponent on the same object.
		gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
		SceneBattle _SceneBattle = ((SceneBattle) GetComponent(typeof(SceneBattle)));
		
		// Hands this object's methods to SceneBattle, which decides when the opening and closing
		// sequences run.
		_SceneBattle.setStartEffect(new CompilerGenerated.Callback(this.startEffect));
		_SceneBattle.setEndEffect(new CompilerGenerated.Callback(this.endEffect));
		
		// GameObject.Find and Transform.Find return null when no object matches, so a renamed
		// Enemys root or enemy child fails here with a null reference.
		UnityEngine.Transform Enemys = UnityEngine.GameObject.Find("Enemys").transform;
		Unit_Enemy _Unit_Enemy = null;
		
		_Unit_Enemy = ((Unit_Enemy) Enemys.Find("Unit_Enemy_TrainingCargo 1").GetComponent(typeof(Unit_Enemy)));
		// The array count of 2 matches the two setTakeOffEnemy calls that follow; adding a launch
		// entry means raising this count with it.
		_Unit_Enemy.setTakeOffEnemyArrays(2);
		_Unit_Enemy.setTakeOffEnemy("Unit_Enemy_TrainingShipboardFighter", 1, 0, 1, 6);
		_Unit_Enemy.setTakeOffEnemy("Unit_Enemy_TrainingShipboardFighter", 15, 0, 0, 6);
	}

	/// <summary>
	/// Builds the opening sequence: it fills one StartEffectState, wraps each step's Invoke in a
	/// Callback and hands the list to the base effect.
	/// </summary>
	public virtual void  startEffect()
	{
		SceneBattle_BaseEffect _SceneBattle_BaseEffect = ((SceneBattle_BaseEffect) GetComponent(typeof(SceneBattle_BaseEffect)));
		// Every step built below keeps a reference to this one object, so the fields must be
		// filled before the steps are created and invoked.
		StartEffectState state = new StartEffectState();
		state._SceneBattle_SerifEffect = ((SceneBattle_SerifEffect) GetComponent(typeof(SceneBattle_SerifEffect)));
		state.serifWindow = state._SceneBattle_SerifEffect.getSerifWindow();
		state.cameraControl = state._SceneBattle_SerifEffect.getCamera();
		
		// Only indexes 0 to 13 are filled, so the last six entries of this 20-slot array stay
		// null.
		Boo.Lang.ICallable[] effects = new Boo.Lang.ICallable[20];
		effects[0] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.ShowSilvia( state).Invoke);
		effects[1] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.SilviaLongWait( state).Invoke);
		effects[2] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.ShowEighty( state).Invoke);
		effects[3] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.SilviaApologize( state).Invoke);
		effects[4] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.SilviaJump( state).Invoke);
		effects[5] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.ChildUnitsNote( state).Invoke);
		effects[6] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.VictoryConditionNote( state).Invoke);
		effects[7] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.RouteLineNote( state).Invoke);
		effects[8] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.IrregularRouteNote( state).Invoke);
		effects[9] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.ImportantNote( state).Invoke);
		effects[10] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.InitialPositionNote( state).Invoke);
		effects[11] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.MoveEnergyNote( state).Invoke);
		effects[12] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.RemainderNote( state).Invoke);
		effects[13] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.EightyRetort( state).Invoke);
		
		// The string is the sequence title passed to effectStart, alongside the step array.
		_SceneBattle_BaseEffect.effectStart("作戦タイム", effects);
	}

	/// <summary>
	/// Builds the closing sequence the same way as startEffect, but with EndEffectState, which
	/// carries no camera, so no closing step can move the camera.
	/// </summary>
	public virtual void  endEffect()
	{
		SceneBattle_BaseEffect _SceneBattle_BaseEffect = ((SceneBattle_BaseEffect) GetComponent(typeof(SceneBattle_BaseEffect)));
		EndEffectState state = new EndEffectState();
		state._SceneBattle_SerifEffect = ((SceneBattle_SerifEffect) GetComponent(typeof(SceneBattle_SerifEffect)));
		state.serifWindow = state._SceneBattle_SerifEffect.getSerifWindow();
		CameraControl cameraControl = state._SceneBattle_SerifEffect.getCamera();
		
		Boo.Lang.ICallable[] effects = new Boo.Lang.ICallable[50];
		effects[0] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.EndShowSilvia( state).Invoke);
		effects[1] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.MissionCompleteNote( state).Invoke);
		effects[2] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.EndShowEighty( state).Invoke);
		effects[3] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.SilviaProtest( state).Invoke);
		effects[4] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.CurryPromise( state).Invoke);
		effects[5] = new CompilerGenerated.Callback( new SceneBattle_001_Effect.SilviaCheer( state).Invoke);
		
		// Rewards are applied while the sequence is being built, before effectStart is called, not
		// after the dialogue finishes.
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
	/// Grants first-clear rewards: mail unlock level 4, 1300 money and one parts item through the
	/// base effect, all skipped once getStageClearFlags reports the current Data_Stage.stageID as
	/// cleared.
	/// </summary>
	public virtual void  end()
	{
		SceneBattle_BaseEffect _SceneBattle_BaseEffect = ((SceneBattle_BaseEffect) GetComponent(typeof(SceneBattle_BaseEffect)));
		
		if (!Data_ClearFlag.getStageClearFlags(Data_Stage.stageID))
		{
			Data_Status.setMailUnlockNum(4);
			
			Data_Status.addMoney(1300);
			
			_SceneBattle_BaseEffect.setParts("Parts_RareMetal_Yellow");
		}
	}

	public virtual void  Main()
	{
	}

	/// <summary>
	/// Shared context for the opening steps; one instance is created per startEffect call and read
	/// by every step when it is invoked.
	/// </summary>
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

	/// <summary>
	/// Shared context for the closing steps; it omits the camera that StartEffectState has.
	/// </summary>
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
	/// Runs as the completion callback of slot 0's entry effect in ShowSilvia, so the speaker name
	/// is set and the dialogue controller's effect() is called only after that entry is triggered.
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
	/// The slot 0 image is set before its entry effect starts, so the character enters with that
	/// image; the name is applied later by SilviaEntered.
	/// </summary>
	[Serializable()]
	internal class ShowSilvia
	{
		public ShowSilvia(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterSetImage(0, "パイロット_しるびあ");
			
			state.serifWindow.characterEntryEffect(0, ( new CompilerGenerated.Callback( new SceneBattle_001_Effect.SilviaEntered( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Window mode "L" is paired with slot 0 speakers throughout; steps that set no mode keep
	/// whatever mode the last step set.
	/// </summary>
	[Serializable()]
	internal class SilviaLongWait
	{
		public SilviaLongWait(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("今までずーっと新米隊員用の模擬戦闘ばかりだったけど、これが終わったらやっとちゃんとした作戦が出来るんだよねー。\n長かったー！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Completion callback for slot 1's entry in ShowEighty; it names slot 1 and shows that
	/// character's first line.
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
			
			state.serifWindow.setSerifAnimation("ちょっとしるびあさん！\nせっかくいい調子でここまで来たのに、そんなたるんだこと言ってると不合格になっちゃいますよ！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Swaps the slot 1 image, switches the window to "R", then starts the entry effect that leads
	/// into EightyEntered.
	/// </summary>
	[Serializable()]
	internal class ShowEighty
	{
		public ShowEighty(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterChangeEffect(1, "パイロット_エイティ", null);
			
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.characterEntryEffect(1, ( new CompilerGenerated.Callback( new SceneBattle_001_Effect.EightyEntered( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Switches back to "L" after ShowEighty set "R"; steps 4 to 12 set no mode, so they all stay
	/// on "L" until EightyRetort.
	/// </summary>
	[Serializable()]
	internal class SilviaApologize
	{
		public SilviaApologize(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("おっとごめんね！\nでは改めて気を引き締めて...\nわたしが今まで学んできた事を作戦タイムにおさらいしますね。", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Reached only through SilviaJump's callback. The recorded end camera position and the move
	/// target use the same coordinates, (-30, 20, 0), so the stored end position matches where the
	/// camera goes.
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
			state.serifWindow.setSerifAnimation("えーっと\n今回の演習ではこちらの輸送機がターゲットです。", null);
			
			state._SceneBattle_SerifEffect.setEndCameraPosition(-30, 20, 0);
			
			state.cameraControl.move(-30, 20, 0, 2, null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Makes slot 0 jump and passes TargetIntroduction as its callback, so the target line and the
	/// camera move follow the jump.
	/// </summary>
	[Serializable()]
	internal class SilviaJump
	{
		public SilviaJump(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterJumpEffect(0, ( new CompilerGenerated.Callback( new SceneBattle_001_Effect.TargetIntroduction( state).Invoke) ));
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class ChildUnitsNote
	{
		public ChildUnitsNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("輸送機からは子機がどんどん発進してくるので、自軍のユニットを上手に使って撃破して行ってください。", null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class VictoryConditionNote
	{
		public VictoryConditionNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("戦場の進行度合いにかかわらず、すべてのターゲットを撃破した時点で勝利になるので頑張って行きましょう！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Second camera stop: x moves from -30 to -20 while y stays 20 and z stays 0, with the end
	/// position updated to match.
	/// </summary>
	[Serializable()]
	internal class RouteLineNote
	{
		public RouteLineNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("この赤いラインはターゲットが進む進路の目安なので、このラインの終点付近にユニットを配置していくといいですね。", null);
			
			state._SceneBattle_SerifEffect.setEndCameraPosition(-20, 20, 0);
			
			state.cameraControl.move(-20, 20, 0, 2, null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class IrregularRouteNote
	{
		public IrregularRouteNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("ただしまれに予定の進路を進まないターゲットもいるので、そこは臨機応変に対応してね。", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Third camera stop at x 0, again recorded as the end position; across the opening the camera
	/// steps x = -30, -20, 0.
	/// </summary>
	[Serializable()]
	internal class ImportantNote
	{
		public ImportantNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("そしてここが一番重要ですが！", null);
			
			state._SceneBattle_SerifEffect.setEndCameraPosition(0, 20, 0);
			
			state.cameraControl.move(0, 20, 0, 2, null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class InitialPositionNote
	{
		public InitialPositionNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("この数字の描いてあるマスは、自軍のユニットを配置できる初期位置になります。", null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class MoveEnergyNote
	{
		public MoveEnergyNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("作戦が開始してしまえば、初期位置からの移動はたやすいですが、移動にはエネルギーを使うのでそこそこちゃんと考えておいた方がいいと思います。", null);
		}

		internal StartEffectState state;
	}

	[Serializable()]
	internal class RemainderNote
	{
		public RemainderNote(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("えーっと...後はやりながら思い出して行きましょう。", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Last opening step; it restores "R" mode for slot 1's closing line.
	/// </summary>
	[Serializable()]
	internal class EightyRetort
	{
		public EightyRetort(StartEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.setSerifAnimation("うまく逃げたな...まったく！", null);
		}

		internal StartEffectState state;
	}

	/// <summary>
	/// Completion callback of EndShowSilvia's entry effect; it names slot 0 and calls effect() on
	/// the dialogue controller.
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

	/// <summary>
	/// Unlike ShowSilvia, it sets "L" mode itself before the entry effect, so the next step can
	/// print without touching the mode.
	/// </summary>
	[Serializable()]
	internal class EndShowSilvia
	{
		public EndShowSilvia(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterSetImage(0, "パイロット_しるびあ");
			
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.characterEntryEffect(0, ( new CompilerGenerated.Callback( new SceneBattle_001_Effect.EndSilviaEntered( state).Invoke) ));
		}

		internal EndEffectState state;
	}

	[Serializable()]
	internal class MissionCompleteNote
	{
		public MissionCompleteNote(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setSerifAnimation("ふうっ！何事もなく作戦完了！！", null);
		}

		internal EndEffectState state;
	}

	/// <summary>
	/// Completion callback of EndShowEighty's slot 1 entry; it names the speaker and shows that
	/// slot's closing line.
	/// </summary>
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
			
			state.serifWindow.setSerifAnimation("リーダーも、しるびあも、私の足引っ張らなくてよかったわ。", null);
		}

		internal EndEffectState state;
	}

	/// <summary>
	/// Mirrors ShowEighty: image swap, "R" mode, then an entry effect that chains EndEightyEntered.
	/// </summary>
	[Serializable()]
	internal class EndShowEighty
	{
		public EndShowEighty(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.characterChangeEffect(1, "パイロット_エイティ", null);
			
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.characterEntryEffect(1, ( new CompilerGenerated.Callback( new SceneBattle_001_Effect.EndEightyEntered( state).Invoke) ));
		}

		internal EndEffectState state;
	}

	[Serializable()]
	internal class SilviaProtest
	{
		public SilviaProtest(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("ちょっと！それどういう事よ！", null);
		}

		internal EndEffectState state;
	}

	/// <summary>
	/// Sets "R" again after SilviaProtest switched to "L", keeping the mode aligned with the
	/// speaker.
	/// </summary>
	[Serializable()]
	internal class CurryPromise
	{
		public CurryPromise(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("R");
			
			state.serifWindow.setSerifAnimation("あっ！.....\nそうだ！合格記念に今晩はカレーにしましょうね！", null);
		}

		internal EndEffectState state;
	}

	/// <summary>
	/// Final closing step; it switches back to "L" for slot 0's last line.
	/// </summary>
	[Serializable()]
	internal class SilviaCheer
	{
		public SilviaCheer(EndEffectState _state_)
		{
			this.state = _state_;
		}

		public virtual void  Invoke()
		{
			state.serifWindow.setWindowImageMode("L");
			
			state.serifWindow.setSerifAnimation("やったー！", null);
		}

		internal EndEffectState state;
	}
}
