/*
 * Runs a named effect sequence through the SceneBattle_SerifEffect component on the same
 * GameObject, and passes a parts name to both Data_Parts and SceneBattle.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

[Serializable]
public class SceneBattle_BaseEffect : MonoBehaviour
{
	public virtual void effectStart(string name, ICallable[] effectFuncs)
	{
		var serifEffect = (SceneBattle_SerifEffect)GetComponent(typeof(SceneBattle_SerifEffect));
		serifEffect.setPhaseName(name);
		serifEffect.setEffectFuncs(effectFuncs);
		// The end callback clears the function list held by the serif effect.
		serifEffect.setEffectEndFunc(new CallableAction(delegate
		{
			serifEffect.setEffectFuncs(null);
		}));
		serifEffect.effectStart();
	}

	// 処理をそのまま並べて渡す形 (それぞれ ICallable にして渡す)
	public virtual void effectStart(string name, params Action[] effectFuncs)
	{
		// Wraps each Action in a CallableAction and hands off to the ICallable overload.
		effectStart(name, Array.ConvertAll(effectFuncs, func => (ICallable)new CallableAction(func)));
	}

	public virtual void setParts(string name)
	{
		var sceneBattle = (SceneBattle)GetComponent(typeof(SceneBattle));
		Data_Parts.setPartsData(name);
		sceneBattle.setUnitPartsName(name);
	}

	public virtual void Main()
	{
	}
}
