/*
 * Scripts one battle stage's opening briefing, its closing conversation and the setup of which
 * enemies come out of the squid-type units. Start adds the shared base effect component, hands
 * this component's startEffect and endEffect to SceneBattle as callbacks, then loads each squid
 * unit's release table. When SceneBattle calls either callback, it looks up the dialogue
 * components, caches them in fields, and builds an ordered array of steps. Each step is a lambda
 * that the base effect runs under a title. endEffect also calls end first, which may record a mail
 * unlock if the stage has not been cleared yet.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class SceneBattle_005_Effect : MonoBehaviour
{

    SceneBattle_SerifEffect _serifEffect;
    UI_Battle_SerifWindow _serifWindow;
    CameraControl _camera;

    /// <summary>
    /// Wraps a plain Action so it can be passed where Boo's ICallable is expected. Call ignores its
    /// arguments and always returns null, so callers only get the side effect.
    /// </summary>
    class CallableAction : ICallable
    {
        readonly Action _action;

        public CallableAction(Action action)
        {
            _action = action;
        }

        public object Call(object[] args)
        {
            _action();
            return null;
        }
    }

    public virtual void Start()
    {
        // Added before anything else so that startEffect and endEffect can find it with
        // GetComponent when SceneBattle later fires them.
        gameObject.AddComponent(typeof(SceneBattle_BaseEffect));
        SceneBattle sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
        // Only the callbacks are registered here; the dialogue components are not looked up until
        // a callback runs.
        sceneBattle.setStartEffect(new CallableAction(() =>
        {
            startEffect();
        }));
        sceneBattle.setEndEffect(new CallableAction(() =>
        {
            endEffect();
        }));

        // Throws a NullReferenceException if no "Enemys" object exists in the scene, or if any
        // child named below is missing.
        Transform enemyGroup = GameObject.Find("Enemys").transform;

        Unit_Enemy unit_enemy = null;
        unit_enemy = (Unit_Enemy)enemyGroup.Find("Unit_Enemy_GiantSquid 1").GetComponent(typeof(Unit_Enemy));
        // The array size passed first matches the number of setTakeOffEnemy calls that follow for
        // the same unit: seven here, then four, four, two and two.
        unit_enemy.setTakeOffEnemyArrays(7);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 1, 0, 1, 10);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Ring", 11, 0, 1, 1);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 21, 0, 2, 10);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Ring", 31, 0, 2, 1);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Ring", 70, 5, 4, 2);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Ring", 90, 5, 5, 2);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Ring", 220, 0, 6, 4);

        unit_enemy = (Unit_Enemy)enemyGroup.Find("Unit_Enemy_Squid 1").GetComponent(typeof(Unit_Enemy));
        unit_enemy.setTakeOffEnemyArrays(4);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 00, 00, 3, 10);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 60, 00, 0, 5);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 82, 10, 0, 50);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 170, 0, 0, 10);

        unit_enemy = (Unit_Enemy)enemyGroup.Find("Unit_Enemy_Squid 2").GetComponent(typeof(Unit_Enemy));
        unit_enemy.setTakeOffEnemyArrays(4);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 10, 00, 3, 10);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 60, 00, 0, 5);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 87, 10, 0, 50);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 190, 0, 0, 10);

        unit_enemy = (Unit_Enemy)enemyGroup.Find("Unit_Enemy_Squid 3").GetComponent(typeof(Unit_Enemy));
        unit_enemy.setTakeOffEnemyArrays(2);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 70, 10, 0, 5);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 140, 0, 4, 10);

        unit_enemy = (Unit_Enemy)enemyGroup.Find("Unit_Enemy_Squid 4").GetComponent(typeof(Unit_Enemy));
        unit_enemy.setTakeOffEnemyArrays(2);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier_Speed", 75, 10, 0, 5);
        unit_enemy.setTakeOffEnemy("Unit_Enemy_Soldier", 140, 0, 5, 10);
    }

    /// <summary>
    /// Looks up the components and stores them in fields at call time rather than in Start. The
    /// step lambdas read those fields only when they run, so they see the values set here.
    /// </summary>
    public virtual void startEffect()
    {
        // Only indexes 0 to 14 are filled below, so slots 15 to 19 stay null.
        ICallable[] callableArray = new ICallable[20];

        SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
        _serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
        _serifWindow = _serifEffect.getSerifWindow();
        _camera = _serifEffect.getCamera();

        // The name and _serifEffect.effect() are deferred to the entry-effect callback. They run
        // only after character slot 1 has finished entering, not at the same time as the image is
        // set.
        callableArray[0] = new CallableAction(()=> {
            _serifWindow.characterSetImage(1, "パイロット_しふぉ");
            _serifWindow.characterEntryEffect(1, new CallableAction(()=>{
                _serifWindow.setName(1, "しふぉ");
                _serifEffect.effect();
            }));
        });

        callableArray[1] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("はじめまして...今日からその...あの...", null);
        });

        // Brings a second character into slot 0 and starts its line only inside the entry
        // callback, so that line waits for the entrance.
        callableArray[2] = new CallableAction(()=> {
            _serifWindow.characterSetImage(0, "パイロット_しるびあ");
            _serifWindow.characterEntryEffect(0, new CallableAction(()=>{
                _serifWindow.setName(0, "しるびあ");
                _serifWindow.setWindowImageMode("R");
                _serifWindow.setSerifAnimation("うむむ...わかったわかった！とりあえず今は作戦中だからあとでね！", null);
            }));
        });

        callableArray[3] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("あ...はい、とりあえずよろしくお願いします", null);
        });

        callableArray[4] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("じゃ...じゃあ作戦よろしく！", null);
        });

        callableArray[5] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("はい", null);
        });

        // The same coordinates go to setEndCameraPosition and to the camera move, so the recorded
        // end position matches where the camera is sent. Steps 9 and 10 follow the same pattern.
        callableArray[6] = new CallableAction(()=> {
            _serifEffect.setEndCameraPosition(0,20,30);
            _camera.move(0,20,30,2,null);
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("えっと...今回の敵は従来から確認されているイカタイプ4体と"
                    + "未確認の宇宙生物1体です、"
                    + "とりあえずおっきいのはダイオウイカタイプとしておきましょう", null);
        });

        callableArray[7] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("宇宙生物側は現在子機を外に出していないので全体の敵の数は把握できませんが、"
                    + "イカタイプやダイオウイカタイプ内にかなりの数の敵が内蔵されていると思われますので、"
                    + "無謀に突っ込んでいくのは危ないです", null);
        });

        callableArray[8] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("あと現状目視できませんが、"
                    + "耐久力の高そうなバクテリアタイプの上位種かと思われるリングタイプも確認されているので、"
                    + "気を付けてください", null);
        });

        callableArray[9] = new CallableAction(()=> {
            _serifEffect.setEndCameraPosition(0,20,-2);
            _camera.move(0,20,-2,7,null);
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("敵の進路についてですが、"
                    + "こちらにまっすぐ来るものについては問題ないですが、"
                    + "ダイオウイカタイプの左右に伸びている進路は回り込んでからこちらの真横に来るので、"
                    + "確実に対処できるようにしないと危ないですね", null);
        });

        callableArray[10] = new CallableAction(()=> {
            _serifEffect.setEndCameraPosition(0,20,-13);
            _camera.move(0,20,-13,7,null);
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("最後に、私的に一点気がかりなポイントがあるのですが、"
                    + "一つだけ大回りで後ろに来る進路があるので、"
                    + "もしかしたら後で刺客を送り込んでくるかもしれないです", null);
        });

        callableArray[11] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("それでは油断しないで慎重にｼｭｯｼｭとやっつけて行きましょう", null);
        });

        callableArray[12] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("L");
            _serifWindow.setSerifAnimation("ｼｭｯｼｭ...？変わった子だな", null);
        });

        callableArray[13] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("室内で虫とか見たらｼｭｯｼｭしますよね？", null);
        });

        callableArray[14] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("L");
            _serifWindow.setSerifAnimation("あぁ！そういうことね！", null);
        });

        // Hands the whole step array to the base effect under this title; the order of the indexes
        // above is the order the steps are laid out.
        baseEffect.effectStart("作戦タイム", callableArray);
    }

    /// <summary>
    /// Follows the same pattern as startEffect but builds the closing conversation; the array holds
    /// 50 slots and only indexes 0 to 7 are filled.
    /// </summary>
    public virtual void endEffect()
    {
        ICallable[] callableArray = new ICallable[50];

        SceneBattle_BaseEffect baseEffect = (SceneBattle_BaseEffect)GetComponent(typeof(SceneBattle_BaseEffect));
        _serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
        _serifWindow = _serifEffect.getSerifWindow();
        _camera = _serifEffect.getCamera();

        // Runs before any step is built, so the clear-flag check in end happens as soon as the end
        // sequence is triggered, whatever happens to the dialogue afterwards.
        end();

        // Both characters are set up in one step. Only slot 1's entry callback calls
        // _serifEffect.effect(); slot 0's callback just sets the name.
        callableArray[0] = new CallableAction(()=> {
            _serifWindow.characterSetImage(0, "パイロット_しるびあ");
            _serifWindow.characterEntryEffect(0, new CallableAction(()=>{
                _serifWindow.setName(0, "しるびあ");
            }));
            _serifWindow.characterSetImage(1, "パイロット_しふぉ");
            _serifWindow.characterEntryEffect(1, new CallableAction(()=>{
                _serifWindow.setName(1, "しふぉ");
                _serifEffect.effect();
            }));
        });

        callableArray[1] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("やった！やりましたね！", null);
        });

        callableArray[2] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("L");
            _serifWindow.setSerifAnimation("ダイオウイカタイプとか見たときは今度こそ終わりかと思ったけど、今回もなんだかんだでなんとかなってよかったぁ", null);
        });

        callableArray[3] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("L");
            _serifWindow.setSerifAnimation("あっ！もしかしてわたしだんだんと凄いパイロットになってきてるんじゃない！？", null);
        });

        callableArray[4] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("しるびあさん...宇宙生物も毎日どんどん進化していってるので、日々のトレーニングサボってるとそろそろあぶないですよ", null);
        });

        callableArray[5] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("L");
            _serifWindow.setSerifAnimation("うえー！しふぉちゃんはふわふわ系かと思ったけど結構現実的だね", null);
        });

        callableArray[6] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("R");
            _serifWindow.setSerifAnimation("そうですよ！ちゃんとご飯も食べるしちゃんときっちり睡眠をとるので、ちゃんとしっかりしてます！", null);
        });

        callableArray[7] = new CallableAction(()=> {
            _serifWindow.setWindowImageMode("L");
            _serifWindow.setSerifAnimation("うむむっ、やっぱりふわふわ系かな？", null);
        });

        baseEffect.effectStart("作戦完了", callableArray);
    }

    /// <summary>
    /// Empty virtual hook; a subclass can override it to add behaviour.
    /// </summary>
    public virtual void specialGameStart()
    {

    }

    /// <summary>
    /// Empty virtual hook, like specialGameStart.
    /// </summary>
    public virtual void specialCondition()
    {
    }

    /// <summary>
    /// Calls setMailUnlockNum(13) only while the clear flag for the current Data_Stage.stageID is
    /// false. Once that flag is true, this method does nothing.
    /// </summary>
    public virtual void end()
    {
        if (Data_ClearFlag.getStageClearFlags(Data_Stage.stageID) == false)
        {
            Data_Status.setMailUnlockNum(13);
        }
    }
}
