/*
 * Animates a gauge bar that shrinks from a given fill to empty and then runs a stored callback.
 * startEffect starts from full, while restartEffect starts from a given scale, such as one read by
 * getScale. Both show the mesh, and completeEffect hides it before the callback runs.
 */
using System;
using UnityEngine;
using Boo.Lang;

// ゲージ用エフェクト
[Serializable]
public class Gauge_WaitEffect : MonoBehaviour
{
	// 完了後の処理
	private ICallable _completeFunc;
	
	// 初期化
	public void Awake() {(GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = false;}
	
	// エフェクト
	public void startEffect(int time, ICallable func)
	{
		(GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = true;
		
		_completeFunc = func;
		
		setValueTo(1);
		iTween.ValueTo(gameObject, iTween.Hash("from",1, "to",0, "time",time, "onupdate","setValueTo", "oncomplete","completeEffect"));
	}
	// リスタート
	public void restartEffect(float scale, float time, ICallable func)
	{
		(GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = true;
		
		_completeFunc = func;
		
		setValueTo(scale);
		iTween.ValueTo(gameObject, iTween.Hash("from",scale, "to",0, "time",time, "onupdate","setValueTo", "oncomplete","completeEffect"));
	}
	// スケール値を変更
	protected void setValueTo(float num)
	{
		var scale = transform.localScale;
		scale.x = num;				//X
		transform.localScale = scale;
		var position = transform.localPosition;
		// Keeps the bar's left edge fixed for a mesh one unit wide: scale 1 sits at x 0, and scale
		// 0.5 shifts to -0.25.
		position.x = transform.localScale.x * 0.5f - 0.5f;
		transform.localPosition = position;
	}
	// エフェクトの終了
	public void completeEffect()
	{
		(GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = false;
		
		// A null callback is allowed; the bar is then only hidden.
		if(_completeFunc != null) _completeFunc.Call(new object[0]);
	}
	
	// スケール値を取得
	public float getScale() {return transform.localScale.x;}
}
