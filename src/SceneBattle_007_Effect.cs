/*
 * Sets up one battle stage. Start adds a base effect component, caches an NPC unit, registers
 * start, end and one-second callbacks with the SceneBattle on the same object, and fills the spawn
 * tables of named enemies under "Enemys". The start and end callbacks play scripted dialogue
 * through the window and camera that SceneBattle_SerifEffect supplies, and the briefing pans the
 * camera to two positions. The one-second callback watches for the NPC being destroyed; once it
 * is, it schedules game over and unregisters itself. Start must run before the scene calls any of
 * these callbacks, because it both registers them and sets _npc.
 */
using UnityEngine;

[System.Serializable]
public class SceneBattle_007_Effect : MonoBehaviour
{

	SceneBattle_SerifEffect _serifEffect;
	UI_Battle_SerifWindow _serifWindow;
	CameraControl _camera;
	/// <summary>
	/// Set in Start. specialCondition treats this comparing equal to null as the loss condition,
	/// which Unity's overloaded == also reports once the object has been destroyed.
	/// </summary>
	GameObject _npc;

	public virtual void Start ()
	{
		// startEffect and endEffect look this component up with GetComponent, so it has to be
		// added before either callback fires.
		gameObject.AddComponent (typeof(SceneBattle_BaseEffect));
		// If no active object exists at this path, Find returns null and the .gameObject access
		// throws, so the NPC must be present and active when Start runs.
		_npc = GameObject.Find ("NPCs/Unit_Player_Energy").gameObject;

		SceneBattle scene = (SceneBattle)GetComponent (typeof(SceneBattle));
		scene.setStartEffect (new CallableAction (startEffect));
		scene.setEndEffect (new CallableAction (endEffect));
		// This is the registration that specialCondition later clears by passing null, which is
		// how its polling stops.
		scene.setSpecialOneSecondRoopFunc (new CallableAction (specialCondition));

		//イカ
		Transform enemys = GameObject.Find ("Enemys").transform;
		Unit_Enemy enemy = null;

		// In every block below, the count given to setTakeOffEnemyArrays equals the number of
		// setTakeOffEnemy calls that follow for that enemy. For example, this giant squid gets 2
		// ring entries plus 3 soldier entries, which is 5. Keep the two in step when adding or
		// removing entries.
		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_GiantSquid 1").GetComponent (typeof(Unit_Enemy));

		int takeOffArrays = 5;
		enemy.setTakeOffEnemyArrays (takeOffArrays);

		// The two ring entries pass takeOffArrays, which is 5 here, as their last argument, while
		// the soldier entries pass literal values.
		enemy.setTakeOffEnemy ("Unit_Enemy_Ring", 0, 20, 3, takeOffArrays);
		enemy.setTakeOffEnemy ("Unit_Enemy_Ring", 10, 20, 4, takeOffArrays);

		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", 180, 2, 3, 10);
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", 180, 2, 4, 10);
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", 180, 2, 0, 5);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 1").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 1;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		// angle1 and hukaku1 are reused for every squid and reassigned before each call, so a
		// block never inherits the previous squid's values.
		int angle1 = 0;
		int hukaku1 = 0;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 1, 15);


		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 2").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 1;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 40;
		hukaku1 = 0;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 0, 5);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 3").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 1;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 0;
		hukaku1 = 0;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 2, 15);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 4").GetComponent (typeof(Unit_Enemy));
		// Squid 4 and Squid 5 each get two soldier entries with matching angles (60 and 145) and
		// differ only in the fourth argument.
		takeOffArrays = 2;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 60;
		hukaku1 = 0;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 1, 15);
		angle1 = 145;
		hukaku1 = 2;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 1, 4);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 5").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 2;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 60;
		hukaku1 = 0;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 2, 15);
		angle1 = 145;
		hukaku1 = 2;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier", angle1, hukaku1, 2, 4);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 6").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 1;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 70;
		hukaku1 = 12;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier_Speed", angle1, hukaku1, 0, 14);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 7").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 1;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 230;
		hukaku1 = 0;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier_Speed", angle1, hukaku1, 0, 9);

		enemy = (Unit_Enemy)enemys.Find ("Unit_Enemy_Squid 8").GetComponent (typeof(Unit_Enemy));
		takeOffArrays = 1;
		enemy.setTakeOffEnemyArrays (takeOffArrays);
		angle1 = 70;
		hukaku1 = 12;
		enemy.setTakeOffEnemy ("Unit_Enemy_Soldier_Speed", angle1, hukaku1, 0, 14);
	
	}

	/// <summary>
	/// Registered as the scene's start effect. The first delegate passed to effectStart brings in
	/// portrait slot 0 and then slot 1. Each later delegate picks the window side ("L" or "R") and
	/// sets one dialogue line, and two of them also pan the camera.
	/// </summary>
	public virtual void startEffect ()
	{
		SceneBattle_BaseEffect effect = (SceneBattle_BaseEffect)GetComponent (typeof(SceneBattle_BaseEffect));
		// This local hides the field of the same name. If no SceneBattle_SerifEffect is attached,
		// GetComponent returns null and the next line throws.
		SceneBattle_SerifEffect _serifEffect = (SceneBattle_SerifEffect)GetComponent (typeof(SceneBattle_SerifEffect));
		var serifWindow = _serifEffect.getSerifWindow ();
		CameraControl camera = _serifEffect.getCamera ();

		effect.effectStart ("作戦タイム", delegate {
			serifWindow.characterSetImage (0, "パイロット_エイティ");
			serifWindow.characterEntryEffect (0, new CallableAction (delegate {
				serifWindow.setName (0, "エイティ");
			}));
			serifWindow.characterSetImage (1, "パイロット_ライス");
			serifWindow.characterEntryEffect (1, new CallableAction (delegate {
				serifWindow.setName (1, "ライス");
				// The serif sequence is started only from slot 1's entry callback, so it waits
				// until the second portrait has finished entering.
				_serifEffect.effect ();
			}));

		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("新兵器！あぁ～実に良いわね！！これでやっと仕事が楽になるわぁ！！！", null);
		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("あの真ん中にあるソーラーパネルみたいなのがそうなのよね？", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("そのとおり！\nあれは光からエネルギーを高効率で生み出せる、次世代型発電ユニットを贅沢に使ったスゴイビーム砲だ！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("何といっても、我々の使っているユニットに搭載されているビーム砲とは桁違いにすごいウェーブビームを照射できるのが強みなので、それにかかればさすがの宇宙生物もイチコロだな！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("えっ！？それすごくない？\nっていうかそんなのがあるんなら私たちサボってもいいんじゃない？", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("そこのところ残念なのだが、現状のウェーブビームはあくまで対象に当て続けて焼くためのビームなので一発一発は大したダメージにならないんだ", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("えー！ぜんぜん使えないじゃん！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("こういうのは新しい技術につきものなので仕方ない、今後の改良に期待だな", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("そうね、とりあえず宇宙生物も来たことだし一発撃ってもいいのよね？", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("ああ！一応使用方法を説明しておくが「移動操作で決定した移動先が攻撃先になるので」そこの所気を付けて使ってくれ", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("あと補足だが、この出力のウェーブビームであれば味方への誘爆はまずないので気兼ねなく打ってもいいぞ！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("適当なタイミングでリーダーに撃ってもらいましょ！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("ってなわけで作戦いくわよ！", null);
		}, 

			delegate {
			// The stored end position is updated together with each camera.move, so it always
			// matches the latest pan. Here that is (-32, 20, -3), with 2 as the move's fourth
			// argument and no completion callback.
			_serifEffect.setEndCameraPosition (-32, 20, -3);
			camera.move (-32, 20, -3, 2, null);

			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("今回は左右挟まれる形になる感じね、まずはとりあえず宇宙生物の本隊の方から説明行くわ！", null);
		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("今回は敵さんも本気っぽく、高レベルなタイプをいっぱい引き連れてるわね", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("幸い進路予想はまっすぐなので防衛向きとは言えるけど、あれだけの数のイカタイプとダイオウイカタイプが居るので、出てくるバクテリアタイプの数が多そうだわ", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("ダイオウイカタイプの側面から伸びてる進路から大量に敵を送り込んでくる可能性もあるので、この進路から来る敵には注意しましょ", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("あとは大量のリングタイプも控えてるし、押し切られそうな感じにやばそうになったら例の新兵器をぶっ放して行きましょう", null);
		}, 
			delegate {
			// This is the last pan in the briefing, so (35, 20, -3) is the end camera position
			// that remains once the dialogue finishes.
			_serifEffect.setEndCameraPosition (35, 20, -3);
			camera.move (35, 20, -3, 2, null);

			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("次は後方ね", null);
		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("イカタイプが3匹いるけど進路予測がないので対策するのは難しいわね", null);
		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("これは勘なんだけど、おそらく中盤以降に攻めてくる可能性があるので、初めから警戒する必要はないと思うわ、勘だけど...", null);
		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("最後に、いちおう今回は4機ほど本部から援護機体が派遣されているけど、攻撃力は大したことないのであんまり信用しすぎないようにいきましょうね", null);
		});

	}


	/// <summary>
	/// Registered as the scene's end effect. It calls end() before building the debrief, so
	/// anything an override of end does runs first. The dialogue setup mirrors startEffect but has
	/// no camera moves.
	/// </summary>
	public virtual void endEffect ()
	{
		SceneBattle_BaseEffect effect = (SceneBattle_BaseEffect)GetComponent (typeof(SceneBattle_BaseEffect));
		SceneBattle_SerifEffect _serifEffect = (SceneBattle_SerifEffect)GetComponent (typeof(SceneBattle_SerifEffect));
		var serifWindow = _serifEffect.getSerifWindow ();
		CameraControl camera = _serifEffect.getCamera ();

		end ();

		effect.effectStart ("作戦完了", delegate {
			serifWindow.characterSetImage (0, "パイロット_エイティ");
			serifWindow.characterEntryEffect (0, new CallableAction (delegate {
				serifWindow.setName (0, "エイティ");
			}));
			serifWindow.characterSetImage (1, "パイロット_ライス");
			serifWindow.characterEntryEffect (1, new CallableAction (delegate {
				serifWindow.setName (1, "ライス");
				// As in the briefing, the debrief lines start only after slot 1's entry callback
				// runs.
				_serifEffect.effect ();
			}));

		}, 
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("リングタイプやダイオウイカタイプ、初めて見たときはこれはヤバイと思ったけど慣れてくるとまあそんな怖くないわね", null);
		}, 
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("そんなこと言ってるとそろそろドカーンしちゃうんじゃないか？", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("ひっ！？\n怖いこと言わないでよ！！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("おっと失礼！\nしかし新兵器、うちにも一機欲しい所だな", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("うちの部隊に新兵器がどんどんくれば安心できるんだけど、ほんと譲ってくれないかしらね", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("R");
			serifWindow.setSerifAnimation ("とりあえずあれ使って「回路のチェック！エネルギー〇〇％！！ビーム砲発射ー！！！」って絶対したいよな！", null);
		},
			delegate {
			serifWindow.setWindowImageMode ("L");
			serifWindow.setSerifAnimation ("おもちゃにする気ね！まったく！！", null);
		});


	}

	/// <summary>
	/// An empty virtual hook in this class; a subclass can override it.
	/// </summary>
	public virtual void specialGameStart ()
	{
	}


	/// <summary>
	/// Runs on the scene's one-second loop. It does nothing while the NPC still exists.
	/// </summary>
	public virtual void specialCondition ()
	{
		if (_npc == null) {
			TimerFunc timerFunc = (TimerFunc)GetComponent (typeof(TimerFunc));
			SceneBattle scene = (SceneBattle)GetComponent (typeof(SceneBattle));
			// Game over is deferred through TimerFunc with 2 as the delay argument rather than
			// triggered on the spot.
			timerFunc.setFunc (new CallableAction (delegate {
				scene.gameOverMode ();
			}), 2);

			// The end flag is set at once, and the loop callback is cleared, so later ticks do not
			// schedule a second game-over timer.
			scene.setEndFlag (true);
			scene.setSpecialOneSecondRoopFunc (null);
		}

	}

	/// <summary>
	/// Called at the start of endEffect. It is empty here, so by default the debrief begins without
	/// any extra step.
	/// </summary>
	public virtual void end ()
	{
	}

	/// <summary>
	/// An empty virtual method in this class; overriding it adds behaviour without changing the
	/// rest of the stage logic.
	/// </summary>
	public virtual void Main ()
	{
	}
}
