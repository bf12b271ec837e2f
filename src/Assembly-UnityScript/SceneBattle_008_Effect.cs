/*
 * Runs the opening and closing dialogue of one battle scene and sets which units two boss enemies
 * launch. Start adds a SceneBattle_BaseEffect component, registers startEffect and endEffect with
 * the SceneBattle component as callables, and fills the launch tables of two GiantSquid units.
 * When startEffect or endEffect runs, it builds one shared context holding the dialogue window and
 * the SerifEffect component, plus the camera for the opening. It then wraps small step objects
 * into an ordered ICallable array for effectStart. Some steps do their work through completion
 * callbacks, so a single array entry can play a character exit, a new entry and a line in order.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SceneBattle_008_Effect : MonoBehaviour
{
    /// <summary>
    /// Adapts a plain Action to Boo's ICallable, so C# step methods can be passed wherever
    /// SceneBattle, the dialogue window and BaseEffect take callables.
    /// </summary>
    [Serializable]
    internal class ActionCallable : ICallable
    {
        private readonly Action action;

        public ActionCallable(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// Ignores args and always returns null, and any exception from the wrapped action reaches
        /// the caller unchanged. A null action given to the constructor is only noticed here, on
        /// Call, as a NullReferenceException.
        /// </summary>
        public object Call(object[] args)
        {
            action();
            return null;
        }
    }

    /// <summary>
    /// Shared state for every opening step. Each step holds a reference to this same instance and
    /// reads its fields only when invoked, so startEffect must fill all three fields before any
    /// step can run.
    /// </summary>
    [Serializable]
    internal class StartEffectContext
    {
        internal SceneBattle_SerifEffect serifEffect;

        internal UI_Battle_SerifWindow serifWindow;

        internal CameraControl camera;

        public StartEffectContext()
        {
        }
    }

    /// <summary>
    /// Shared state for the closing steps. Unlike the opening context it has no camera field, and
    /// no closing step moves the camera.
    /// </summary>
    [Serializable]
    internal class EndEffectContext
    {
        internal SceneBattle_SerifEffect serifEffect;

        internal UI_Battle_SerifWindow serifWindow;

        public EndEffectContext()
        {
        }
    }

    /// <summary>
    /// Completion callback for the slot 0 entry started in StartCharactersEnter, so the name
    /// appears only after that entry finishes.
    /// </summary>
    [Serializable]
    internal class StartSilviaName
    {
        internal StartEffectContext context;

        public StartSilviaName(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(0, "しるびあ");
        }
    }

    /// <summary>
    /// Completion callback for the slot 1 entry. Besides the name it fires serifEffect.effect(),
    /// which ties that call to the slot 1 entry finishing, not the slot 0 one.
    /// </summary>
    [Serializable]
    internal class StartEityName
    {
        internal StartEffectContext context;

        public StartEityName(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(1, "エイティ");
            context.serifEffect.effect();
        }
    }

    /// <summary>
    /// Array entry 0. Each slot gets its image first and then its entry effect, and the two entries
    /// are started one after the other within this call. Each entry reports back through its own
    /// name-setting callback.
    /// </summary>
    [Serializable]
    internal class StartCharactersEnter
    {
        internal StartEffectContext context;

        public StartCharactersEnter(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterSetImage(0, "パイロット_しるびあ");
            context.serifWindow.characterEntryEffect(0, new ActionCallable(new StartSilviaName(context).Invoke));
            context.serifWindow.characterSetImage(1, "パイロット_エイティ_バスタオル");
            context.serifWindow.characterEntryEffect(1, new ActionCallable(new StartEityName(context).Invoke));
        }
    }

    /// <summary>
    /// StartLine steps share one shape: pick the window layout with setWindowImageMode, then
    /// animate one line with a null completion callback, so nothing is chained after the text.
    /// </summary>
    [Serializable]
    internal class StartLine1
    {
        internal StartEffectContext context;

        public StartLine1(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            // "L" and "R" are the two layout modes the dialogue steps use. Only StartAlert passes
            // an empty string instead.
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("いやー！最近いろんなところに行きっぱなしだったけど、やっと休憩出来るね！！", null);
        }
    }

    [Serializable]
    internal class StartLine2
    {
        internal StartEffectContext context;

        public StartLine2(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("......建設中でガラガラの宇宙ステーションだけど", null);
        }
    }

    [Serializable]
    internal class StartLine3
    {
        internal StartEffectContext context;

        public StartLine3(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("うわーん！地球の目の前まで来てるんだから、どうせなら地球で息抜きしたかったよう！", null);
        }
    }

    [Serializable]
    internal class StartLine4
    {
        internal StartEffectContext context;

        public StartLine4(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("ほんと、久々に地球で熱々の温泉とか入りたかったわ...", null);
        }
    }

    [Serializable]
    internal class StartLine5
    {
        internal StartEffectContext context;

        public StartLine5(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("宇宙に居ると何かと水は節約しないといけないし、シャワーしか浴びれないからちょっと物足りないのよね", null);
        }
    }

    [Serializable]
    internal class StartLine6
    {
        internal StartEffectContext context;

        public StartLine6(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("あっ！なんでそんな格好してるの！？", null);
        }
    }

    [Serializable]
    internal class StartLine7
    {
        internal StartEffectContext context;

        public StartLine7(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("気分だけでも温泉っぽくよ♪\n中にちゃんと着てるし特に恥ずかしくないわ", null);
        }
    }

    /// <summary>
    /// Array entry 8, the announcement between the character lines. It is the only step here that
    /// sets an empty layout mode.
    /// </summary>
    [Serializable]
    internal class StartAlert
    {
        internal StartEffectContext context;

        public StartAlert(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            // string.Empty is passed instead of "L" or "R"; the next step sets its own mode again,
            // so this choice does not carry over.
            context.serifWindow.setWindowImageMode(string.Empty);
            context.serifWindow.setSerifAnimation("<<宇宙生物が現れました！！隊員の方々は至急駆除をお願いします！！>>", null);
        }
    }

    [Serializable]
    internal class StartLine8
    {
        internal StartEffectContext context;

        public StartLine8(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("えっ！ウソ！！こんな時に！？", null);
        }
    }

    [Serializable]
    internal class StartLine9
    {
        internal StartEffectContext context;

        public StartLine9(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("時間無いし、恥ずかしくないんならそのまま行っちゃえば？", null);
        }
    }

    [Serializable]
    internal class StartLine10
    {
        internal StartEffectContext context;

        public StartLine10(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("いやよ！！", null);
        }
    }

    [Serializable]
    internal class StartLine11
    {
        internal StartEffectContext context;

        public StartLine11(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("そっ！そんなことより作戦よ！", null);
        }
    }

    /// <summary>
    /// Reached only as the exit callback of StartEityChangeExit. Slot 1 gets a new image and enters
    /// again, and StartLine11 plays only when that entry completes, which is why StartLine11 has no
    /// entry of its own in the effects array.
    /// </summary>
    [Serializable]
    internal class StartEityChangeEnter
    {
        internal StartEffectContext context;

        public StartEityChangeEnter(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterSetImage(1, "パイロット_エイティ");
            context.serifWindow.characterEntryEffect(1, new ActionCallable(new StartLine11(context).Invoke));
        }
    }

    /// <summary>
    /// Array entry 12. It starts the slot 1 exit and leaves the rest of the swap to
    /// StartEityChangeEnter, so the image change waits for the exit to complete and the next line
    /// waits for the new entry.
    /// </summary>
    [Serializable]
    internal class StartEityChangeExit
    {
        internal StartEffectContext context;

        public StartEityChangeExit(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterExitEffect(1, new ActionCallable(new StartEityChangeEnter(context).Invoke));
        }
    }

    /// <summary>
    /// Array entry 13. The same coordinates (-20, 65, 10) go to setEndCameraPosition and to
    /// camera.move, so changing one without the other would leave the stored end position different
    /// from where this step moves the camera.
    /// </summary>
    [Serializable]
    internal class StartCameraLine
    {
        internal StartEffectContext context;

        public StartCameraLine(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("見たところ宇宙生物はもうすで展開しているようね\n奇襲をかけてきたんだから当然だけど、まさに準備万端ってところね", null);
            context.serifEffect.setEndCameraPosition(-20f, 65f, 10f);
            context.camera.move(-20f, 65f, 10f, 2f, null);
        }
    }

    /// <summary>
    /// StartLine12 to StartLine15 follow the plain line pattern; all four use layout "R".
    /// </summary>
    [Serializable]
    internal class StartLine12
    {
        internal StartEffectContext context;

        public StartLine12(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("敵の陣形を見るにかなりの防御線を敷いてるので、こちらからダイオウイカタイプまで切り込んでいくのは無謀っぽいわ", null);
        }
    }

    [Serializable]
    internal class StartLine13
    {
        internal StartEffectContext context;

        public StartLine13(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("ここはおとなしく守りを固めて、じわりじわりと反撃していった方がよさそうだけど...", null);
        }
    }

    [Serializable]
    internal class StartLine14
    {
        internal StartEffectContext context;

        public StartLine14(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("気がかりなのは12時と9時の方向に居る2列の集団で、どっちもこちらにまっすぐくるみたいなので押し切られないようになるべくささっとやっつけちゃいましょ", null);
        }
    }

    [Serializable]
    internal class StartLine15
    {
        internal StartEffectContext context;

        public StartLine15(StartEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("とりあえずイカタイプもダイオウイカタイプは結構居るので、なるべく被弾しないように注意してね！", null);
        }
    }

    /// <summary>
    /// Closing counterpart of StartSilviaName. It sets the slot 0 name once the slot 0 entry from
    /// EndCharactersEnter finishes.
    /// </summary>
    [Serializable]
    internal class EndSilviaName
    {
        internal EndEffectContext context;

        public EndSilviaName(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(0, "しるびあ");
        }
    }

    /// <summary>
    /// Closing counterpart of StartEityName. It sets the slot 1 name and then calls
    /// serifEffect.effect() after the slot 1 entry finishes.
    /// </summary>
    [Serializable]
    internal class EndEityName
    {
        internal EndEffectContext context;

        public EndEityName(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(1, "エイティ");
            context.serifEffect.effect();
        }
    }

    /// <summary>
    /// Array entry 0 of the closing. It has the same shape as StartCharactersEnter, but it gives
    /// slot 1 a different image from the one the opening starts with.
    /// </summary>
    [Serializable]
    internal class EndCharactersEnter
    {
        internal EndEffectContext context;

        public EndCharactersEnter(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterSetImage(0, "パイロット_しるびあ");
            context.serifWindow.characterEntryEffect(0, new ActionCallable(new EndSilviaName(context).Invoke));
            context.serifWindow.characterSetImage(1, "パイロット_エイティ");
            context.serifWindow.characterEntryEffect(1, new ActionCallable(new EndEityName(context).Invoke));
        }
    }

    /// <summary>
    /// EndLine1 to EndLine5 follow the same pattern as the opening lines: a layout mode, then one
    /// line with no completion callback.
    /// </summary>
    [Serializable]
    internal class EndLine1
    {
        internal EndEffectContext context;

        public EndLine1(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("まったく！\n休暇中なんだから宇宙生物もちゃんとわたしたちのスケジュールに合わせて来ないでほしいな！", null);
        }
    }

    [Serializable]
    internal class EndLine2
    {
        internal EndEffectContext context;

        public EndLine2(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("まったくね！\nでも、逆に休暇中だからこそ攻め時っぽい感じもあるにはあるわよね", null);
        }
    }

    [Serializable]
    internal class EndLine3
    {
        internal EndEffectContext context;

        public EndLine3(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("あんまり考えたことなかったけど...お風呂とかご飯の時に来たらやだよね～", null);
        }
    }

    [Serializable]
    internal class EndLine4
    {
        internal EndEffectContext context;

        public EndLine4(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("わかるわー、お風呂の時に来たら髪乾かせないし湿度高くなっちゃうし、蒸れたらやぁね...", null);
        }
    }

    /// <summary>
    /// Last link of the EndShifoExit chain. setName runs after the new image has entered, so the
    /// slot 0 nameplate changes together with the speaker.
    /// </summary>
    [Serializable]
    internal class EndShifoLine
    {
        internal EndEffectContext context;

        public EndShifoLine(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(0, "しふぉ");
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("蒸れ蒸れ？", null);
        }
    }

    /// <summary>
    /// Called from the slot 0 exit callback. It swaps the image only after the previous character
    /// has left, then chains EndShifoLine to the new entry.
    /// </summary>
    [Serializable]
    internal class EndShifoEnter
    {
        internal EndEffectContext context;

        public EndShifoEnter(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterSetImage(0, "パイロット_しふぉ");
            context.serifWindow.characterEntryEffect(0, new ActionCallable(new EndShifoLine(context).Invoke));
        }
    }

    /// <summary>
    /// Array entry 5. Slot 0 exits, EndShifoEnter swaps the image and enters again, and
    /// EndShifoLine renames slot 0 and speaks. The slot keeps that name until a later step calls
    /// setName on slot 0.
    /// </summary>
    [Serializable]
    internal class EndShifoExit
    {
        internal EndEffectContext context;

        public EndShifoExit(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterExitEffect(0, new ActionCallable(new EndShifoEnter(context).Invoke));
        }
    }

    /// <summary>
    /// Array entry 6. It only changes the text, and the slot 0 character from the previous chain
    /// stays in place.
    /// </summary>
    [Serializable]
    internal class EndLine5
    {
        internal EndEffectContext context;

        public EndLine5(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("R");
            context.serifWindow.setSerifAnimation("もー！すぐそういうのに反応する！", null);
        }
    }

    /// <summary>
    /// Renames slot 0 back because EndShifoLine replaced that name. Without this call, the restored
    /// image would show under the previous name.
    /// </summary>
    [Serializable]
    internal class EndSilviaLine
    {
        internal EndEffectContext context;

        public EndSilviaLine(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(0, "しるびあ");
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("しふぉちゃんは、ふわふわ系だけどちょっとそういうのが好きな子なのかな？", null);
        }
    }

    /// <summary>
    /// Called from EndSilviaExit's exit callback. It restores the first slot 0 image and plays
    /// EndSilviaLine once the entry completes.
    /// </summary>
    [Serializable]
    internal class EndSilviaEnter
    {
        internal EndEffectContext context;

        public EndSilviaEnter(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterSetImage(0, "パイロット_しるびあ");
            context.serifWindow.characterEntryEffect(0, new ActionCallable(new EndSilviaLine(context).Invoke));
        }
    }

    /// <summary>
    /// Started from the text callback of EndOops rather than from the effects array, so slot 0
    /// exits only after the "おっと！" line finishes animating.
    /// </summary>
    [Serializable]
    internal class EndSilviaExit
    {
        internal EndEffectContext context;

        public EndSilviaExit(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterExitEffect(0, new ActionCallable(new EndSilviaEnter(context).Invoke));
        }
    }

    /// <summary>
    /// Array entry 7, and the only step that passes a completion callback to setSerifAnimation.
    /// This single entry plays a line, an exit, a new entry and a second line in order.
    /// </summary>
    [Serializable]
    internal class EndOops
    {
        internal EndEffectContext context;

        public EndOops(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("おっと！", new ActionCallable(new EndSilviaExit(context).Invoke));
        }
    }

    /// <summary>
    /// End of the last closing chain. Slot 0 takes its fourth name in this sequence, and no later
    /// step renames it.
    /// </summary>
    [Serializable]
    internal class EndRiceLine
    {
        internal EndEffectContext context;

        public EndRiceLine(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.setName(0, "ライス");
            context.serifWindow.setWindowImageMode("L");
            context.serifWindow.setSerifAnimation("素直だな！", null);
        }
    }

    [Serializable]
    internal class EndRiceEnter
    {
        internal EndEffectContext context;

        public EndRiceEnter(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterSetImage(0, "パイロット_ライス");
            context.serifWindow.characterEntryEffect(0, new ActionCallable(new EndRiceLine(context).Invoke));
        }
    }

    /// <summary>
    /// Array entry 8, the last filled closing step. It uses the same exit, swap, enter and speak
    /// chain as EndShifoExit, again in slot 0.
    /// </summary>
    [Serializable]
    internal class EndRiceExit
    {
        internal EndEffectContext context;

        public EndRiceExit(EndEffectContext context)
        {
            this.context = context;
        }

        public void Invoke()
        {
            context.serifWindow.characterExitEffect(0, new ActionCallable(new EndRiceEnter(context).Invoke));
        }
    }

    private SceneBattle_SerifEffect _serifEffect;

    private UI_Battle_SerifWindow _serifWindow;

    private CameraControl _camera;

    public SceneBattle_008_Effect()
    {
    }

    /// <summary>
    /// Adds SceneBattle_BaseEffect first, so the GetComponent lookups in startEffect and endEffect
    /// find it on this GameObject.
    /// </summary>
    public virtual void Start()
    {
        gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
        // The cast needs a SceneBattle on the same GameObject. If there is none, GetComponent
        // returns null and the setStartEffect call throws.
        SceneBattle sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
        // Registers the methods themselves, so the dialogue steps and their context are built each
        // time SceneBattle invokes these callbacks, not here.
        sceneBattle.setStartEffect(new ActionCallable(startEffect));
        sceneBattle.setEndEffect(new ActionCallable(endEffect));
        // The local named transform hides the inherited Component.transform for the rest of Start
        // and refers to the "Enemys" object. GameObject.Find returns null if no active object has
        // that name, and then .transform throws.
        Transform transform = GameObject.Find("Enemys").transform;
        Unit_Enemy unit_Enemy = null;
        // transform.Find matches a child by exact name, including the space and digit. A renamed
        // child makes Find return null, and the GetComponent call on it throws.
        unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_GiantSquid 1").GetComponent(typeof(Unit_Enemy));
        // The size passed to setTakeOffEnemyArrays equals the number of setTakeOffEnemy calls that
        // follow: 5 for this unit and 4 for the second. The code keeps that count in step with the
        // calls.
        unit_Enemy.setTakeOffEnemyArrays(5);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 160, 1, 5, 30);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 160, 1, 6, 30);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 220, 1, 7, 20);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Ring", 290, 0, 0, 2);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Ring", 300, 0, 0, 2);
        // The same local is reused for the second unit; from here on the first unit is no longer
        // referenced in Start.
        unit_Enemy = (Unit_Enemy)transform.Find("Unit_Enemy_GiantSquid 2").GetComponent(typeof(Unit_Enemy));
        unit_Enemy.setTakeOffEnemyArrays(4);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 360, 0, 0, 5);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 370, 0, 0, 5);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Ring", 375, 0, 0, 2);
        unit_Enemy.setTakeOffEnemy("Unit_Enemy_Ring", 375, 0, 0, 2);
    }

    /// <summary>
    /// Builds the opening dialogue. It fills one StartEffectContext, wraps each step object in an
    /// ActionCallable, and hands the ordered array to BaseEffect.
    /// </summary>
    public virtual void startEffect()
    {
        SceneBattle_BaseEffect sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
        StartEffectContext context = new StartEffectContext();
        // All context fields are set before any step object is created. The window and camera both
        // come from the SerifEffect component, so that component must sit on this GameObject.
        context.serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
        context.serifWindow = context.serifEffect.getSerifWindow();
        context.camera = context.serifEffect.getCamera();
        // The array has 23 slots, but only indices 0 to 17 are filled and the rest stay null.
        // StartLine11 and the name callbacks are not listed because they run from completion
        // callbacks.
        ICallable[] effects = new ICallable[23];
        effects[0] = new ActionCallable(new StartCharactersEnter(context).Invoke);
        effects[1] = new ActionCallable(new StartLine1(context).Invoke);
        effects[2] = new ActionCallable(new StartLine2(context).Invoke);
        effects[3] = new ActionCallable(new StartLine3(context).Invoke);
        effects[4] = new ActionCallable(new StartLine4(context).Invoke);
        effects[5] = new ActionCallable(new StartLine5(context).Invoke);
        effects[6] = new ActionCallable(new StartLine6(context).Invoke);
        effects[7] = new ActionCallable(new StartLine7(context).Invoke);
        effects[8] = new ActionCallable(new StartAlert(context).Invoke);
        effects[9] = new ActionCallable(new StartLine8(context).Invoke);
        effects[10] = new ActionCallable(new StartLine9(context).Invoke);
        effects[11] = new ActionCallable(new StartLine10(context).Invoke);
        effects[12] = new ActionCallable(new StartEityChangeExit(context).Invoke);
        effects[13] = new ActionCallable(new StartCameraLine(context).Invoke);
        effects[14] = new ActionCallable(new StartLine12(context).Invoke);
        effects[15] = new ActionCallable(new StartLine13(context).Invoke);
        effects[16] = new ActionCallable(new StartLine14(context).Invoke);
        effects[17] = new ActionCallable(new StartLine15(context).Invoke);
        // The title string and the array go to effectStart together, and the index order above is
        // the order of the steps.
        sceneBattle_BaseEffect.effectStart("作戦タイム", effects);
    }

    /// <summary>
    /// Builds the closing dialogue the same way as startEffect, using an EndEffectContext, which
    /// has no camera field.
    /// </summary>
    public virtual void endEffect()
    {
        SceneBattle_BaseEffect sceneBattle_BaseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
        EndEffectContext context = new EndEffectContext();
        context.serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
        context.serifWindow = context.serifEffect.getSerifWindow();
        CameraControl camera = context.serifEffect.getCamera();
        // The array has 50 slots, with indices 0 to 8 filled and the rest null. The name callbacks
        // and the inner links of the exit chains are not entries.
        ICallable[] effects = new ICallable[50];
        effects[0] = new ActionCallable(new EndCharactersEnter(context).Invoke);
        effects[1] = new ActionCallable(new EndLine1(context).Invoke);
        effects[2] = new ActionCallable(new EndLine2(context).Invoke);
        effects[3] = new ActionCallable(new EndLine3(context).Invoke);
        effects[4] = new ActionCallable(new EndLine4(context).Invoke);
        effects[5] = new ActionCallable(new EndShifoExit(context).Invoke);
        effects[6] = new ActionCallable(new EndLine5(context).Invoke);
        effects[7] = new ActionCallable(new EndOops(context).Invoke);
        effects[8] = new ActionCallable(new EndRiceExit(context).Invoke);
        // end() runs before effectStart, so an override in a subclass runs before the closing
        // dialogue is handed over. In this class its body is empty.
        end();
        sceneBattle_BaseEffect.effectStart("作戦完了", effects);
    }

    /// <summary>
    /// Empty virtual hooks. A subclass can override them, and they do nothing here.
    /// </summary>
    public virtual void specialGameStart()
    {
    }

    public virtual void specialCondition()
    {
    }

    /// <summary>
    /// Called by endEffect just before the closing steps are handed to effectStart.
    /// </summary>
    public virtual void end()
    {
    }
}
