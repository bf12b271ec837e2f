using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Bullet_Shell : MonoBehaviour
{
	public GameObject hitEffect;

	public GameObject explosionObj;

	public float moveTime = 0.3f;

	private Bullet _bullet;

	private GameObject _pointObj;

	private Vector3 _position = default(Vector3);

	private AudioSource _seBullet;

	public virtual void Awake()
	{
		_bullet = (Bullet)((object)((Component)this).gameObject.AddComponent(typeof(Bullet)));
		_bullet.setMoveFunc(new CallableFunc(args => { move((float)args[0], (float)args[1]); return null; }));
		_bullet.setEndFunc(new CallableFunc(args => { end(); return null; }));
		_bullet.setHitEffect(hitEffect);
		_pointObj = ((Component)((Component)this).transform.Find("Point")).gameObject;
		_seBullet = (AudioSource)((Component)this).GetComponent(typeof(AudioSource));
	}

	public virtual void Start()
	{
		SoundPlay.playSE(_seBullet);
	}

	public virtual void move(float x, float z)
	{
		_position.x = x;
		_position.z = z;
		((Component)this).transform.LookAt(_position);
		int x2 = 90;
		Vector3 eulerAngles = ((Component)this).transform.eulerAngles;
		eulerAngles.x = x2;
		((Component)this).transform.eulerAngles = eulerAngles;
		float time = moveTime * (((Component)this).transform.position - _position).magnitude;
		iTween.Stop(((Component)this).gameObject);
		iTween.MoveTo(((Component)this).gameObject, iTween.Hash("position", (object)_position, "time", time, "easeType", "linear", "oncomplete", "moveComplete"));
	}

	public virtual void moveComplete()
	{
		_bullet.end();
	}

	public virtual void end()
	{
		if (explosionObj != null)
		{
			GameObject explosion = Common.createResourcesObj(explosionObj);
			explosion.transform.position = ((Component)this).transform.position;
			((Explosion)explosion.GetComponent(typeof(Explosion))).setNationType(_bullet.nationType);
		}
		iTween.Stop(((Component)this).gameObject);
		UnityEngine.Object.Destroy((UnityEngine.Object)((Component)this).gameObject);
	}
}
