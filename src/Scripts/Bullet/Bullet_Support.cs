using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Bullet_Support : MonoBehaviour
{
	/// <summary>
	/// Chooses the trigger behaviour. 1 cancels missile homing, 2 retracts beams, and any other
	/// value gives energy to allied units.
	/// </summary>
	public int effectType;

	public float time = 0.5f;

	public GameObject explosionObj;

	public int nationType;

	public int attackNum;

	public int unitID;

	private Renderer _renderer;

	private Color _color;

	private AudioSource _seBullet;

	public virtual void Awake()
	{
		_renderer = (Renderer)GetComponent(typeof(Renderer));
		_color = _renderer.material.GetColor("_TintColor");
		_seBullet = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Start()
	{
		SoundPlay.playSE(_seBullet);
		// The target scale is read before x and z are zeroed below, so the ring grows from nothing
		// to its authored size.
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x, "z", transform.localScale.z, "time", time, "easeType", "easeOutQuad", "oncomplete", "expansionEnd"));
		// The tint fades from 0.8 to 0. Its completion calls end(), which destroys the object, so
		// `time` sets the object's lifetime.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.8f, "to", 0, "time", time, "onupdate", "setColor", "oncomplete", "end"));
		setAlpha(0.2f);
		Vector3 localScale = transform.localScale;
		localScale.x = 0;
		transform.localScale = localScale;
		Vector3 localScale2 = transform.localScale;
		localScale2.z = 0;
		transform.localScale = localScale2;
	}

	public virtual void expansionEnd()
	{
		// After the growth finishes, the collider is switched off, so the effect only touches what
		// it reaches while expanding.
		if ((bool)(SphereCollider)GetComponent(typeof(SphereCollider)))
		{
			((SphereCollider)GetComponent(typeof(SphereCollider))).enabled = false;
		}
	}

	public virtual void setAlpha(float alpha)
	{
		_color.a = alpha;
		_renderer.material.SetColor("_TintColor", _color);
	}

	public virtual void setColor(float num)
	{
		_color.r = num;
		_color.g = num;
		_color.b = num;
		_renderer.material.SetColor("_TintColor", _color);
	}

	public virtual void end()
	{
		iTween.Stop(gameObject);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if (effectType == 1)
		{
			Bullet_Missile bullet_Missile = (Bullet_Missile)collider.GetComponent(typeof(Bullet_Missile));
			if ((bool)bullet_Missile)
			{
				bullet_Missile.moveTarget(null);
			}
		}
		else if (effectType == 2)
		{
			Bullet_Beam bullet_Beam = (Bullet_Beam)collider.GetComponent(typeof(Bullet_Beam));
			if ((bool)bullet_Beam)
			{
				Debug.Log("@@");
				bullet_Beam.moveEnd();
			}
		}
		else
		{
			CharacterStatus characterStatus = (CharacterStatus)collider.GetComponent(typeof(CharacterStatus));
			// Only living units of the same nation are affected. Each one gets 50 energy and an
			// effect at height 0.3.
			if (!(characterStatus == null) && characterStatus.nationType == nationType && characterStatus.hp > 0)
			{
				if (explosionObj != null)
				{
					GameObject explosion = Common.createResourcesObj(explosionObj);
					explosion.transform.position = characterStatus.transform.position;
					Vector3 position = explosion.transform.position;
					position.y = 0.3f;
					explosion.transform.position = position;
				}
				((Unit)characterStatus.GetComponent(typeof(Unit))).addEnergy(50);
			}
		}
	}
}
