/*
 * Fires a shell in a straight line to a point and detonates there. Awake adds Bullet and registers
 * move and end. move() aims the shell and starts one linear iTween. Arriving calls Bullet.end(),
 * which routes back to end() through the registered callback. A hit and an arrival therefore share
 * the same explosion-and-destroy path.
 */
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
		_bullet = (Bullet)gameObject.AddComponent(typeof(Bullet));
		_bullet.setMoveFunc(new CallableFunc(args => { move((float)args[0], (float)args[1]); return null; }));
		_bullet.setEndFunc(new CallableFunc(args => { end(); return null; }));
		_bullet.setHitEffect(hitEffect);
		_pointObj = transform.Find("Point").gameObject;
		_seBullet = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Start()
	{
		SoundPlay.playSE(_seBullet);
	}

	public virtual void move(float x, float z)
	{
		_position.x = x;
		_position.z = z;
		transform.LookAt(_position);
		Vector3 eulerAngles = transform.eulerAngles;
		// Keeps the yaw LookAt chose and forces X to 90 degrees so the model lies flat.
		eulerAngles.x = 90;
		transform.eulerAngles = eulerAngles;
		float time = moveTime * (transform.position - _position).magnitude;
		// Stops any earlier tween, so a second move() call redirects the shell.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", _position, "time", time, "easeType", "linear", "oncomplete", "moveComplete"));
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
			explosion.transform.position = transform.position;
			((Explosion)explosion.GetComponent(typeof(Explosion))).setNationType(_bullet.nationType);
		}
		iTween.Stop(gameObject);
		UnityEngine.Object.Destroy(gameObject);
	}
}
