/*
 * Plays an explosion that grows, lingers and fades, and damages characters that touch it while its
 * collider is on. Start plays the sound and queues iTween tweens. The object grows to its prefab
 * scale over time, then grows another 10% while its tint fades over endTime. expansionEnd turns
 * off the sphere collider when growth ends, and end destroys the object when the fade finishes.
 */
using System;
using UnityEngine;

// 爆発エフェクト
[Serializable]
public class Explosion : MonoBehaviour
{
	// 初期大きさ
	public float initSize;
	// 爆発時間
	public float time = 0.5f;
	public float endTime = 1;
	// 爆発のダメージ量
	public int attackNum = 1;
	public bool genocideFlag;
	
	private int _nationType = -1;
	private Renderer _renderer;
	private Color _color;
	private AudioSource _seExplosion;
	
	// 初期化
	public void Awake()
	{
		_renderer = GetComponent<Renderer>();
		_color = GetComponent<Renderer>().material.GetColor("_TintColor");
		_seExplosion = GetComponent(typeof(AudioSource)) as AudioSource;
	}
	
	// 経過
	public void Start()
	{
		SoundPlay.playSE(_seExplosion);	// SE再生
		
		// Targets are read before the scale is reset below, so the object grows from initSize to
		// its prefab scale; a prefab x of 4 with initSize 1 goes 1, 4, then 4.4.
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x, "y", transform.localScale.y, "time",time,         "easeType","easeOutQuad", "oncomplete","expansionEnd"));	//スケール変化
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 1.1f, "y", transform.localScale.y * 1.1f, "time",time,"delay",time,"easeType","linear"));	//スケール変化
		// setColor writes the same value to r, g and b, so the tint darkens toward black while
		// alpha stays unchanged.
		iTween.ValueTo(gameObject, iTween.Hash("from",_color.r,                                 "to",0,            "time",endTime,"delay",time,"onupdate","setColor","oncomplete","end"));	//アルファ変化
		
		// サイズの初期化
		var scale = transform.localScale;
		scale.x = initSize;
		scale.y = initSize;
		transform.localScale = scale;
	}
	// 爆発の終了
	public void expansionEnd()
	{
		if(GetComponent(typeof(SphereCollider))) (GetComponent(typeof(SphereCollider)) as SphereCollider).enabled = false;	// 当たり判定の終了
	}
	
	// 透明度の設定
	public void setAlpha(float alpha)
	{
		_color.a = alpha;
		_renderer.material.SetColor("_TintColor", _color);
	}
	
	// 色の変化
	public void setColor(float num)
	{
		_color.r = num;
		_color.g = num;
		_color.b = num;
		_renderer.material.SetColor("_TintColor", _color);
	}
	
	// 爆発エフェクトの終了
	public void end()
	{
		iTween.Stop(gameObject);
		Destroy(gameObject);
	}
	
	// 陣営種類セット
	public void setNationType(int nationType) {_nationType = nationType;}
	// 陣営種類取得
	public int getNationType() {return _nationType;}
	
	// 当たり判定
	public void OnTriggerEnter(Collider collider)
	{
		var checkTrue = true;
		CharacterStatus character = collider.gameObject.GetComponent(typeof(CharacterStatus)) as CharacterStatus;	//キャラクターのスクリプト
		
		if(character)
		{
			// Damages characters of another nation, or any character when genocideFlag is set; a
			// character at 0 hp takes no damage.
			if (genocideFlag == checkTrue || character.nationType != _nationType)	//同じ陣営の無差別爆発フラグのついていないオブジェクトに触れたとき無視する
			{
				if(character.hp > 0)	//体力がゼロより大きいなら
				{
					character.damage(attackNum);
				}
			}
		}
	}
}
