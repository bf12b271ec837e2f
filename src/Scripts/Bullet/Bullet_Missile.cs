/*
 * Flies a missile in fixed-length hops. Each hop is an iTween move whose completion callback
 * schedules the next hop until a time budget runs out, and then end() is called. With a target
 * object, the heading turns by dirMove radians toward it on every hop. Without one, the heading
 * stays fixed. Calls through Bullet always pass no target, so they take the straight path.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Bullet_Missile : MonoBehaviour
{
	public GameObject hitEffect;

	public GameObject explosionObj;

	public float moveTime = 0.3f;

	public float dirMove = 0.1f;

	public float interval = 2f;

	private Bullet _bullet;

	private float _dir;

	private GameObject _pointObj;

	private float _endTime;

	private Vector3 _position = default(Vector3);

	private GameObject _targetObj;

	private AudioSource _seBullet;

	public virtual void Awake()
	{
		_bullet = (Bullet)gameObject.AddComponent(typeof(Bullet));
		_bullet.setMoveFunc(new CallableFunc(args => { move(null, (float)args[0], (float)args[1]); return null; }));
		_bullet.setEndFunc(new CallableFunc(args => { end(); return null; }));
		_bullet.setHitEffect(hitEffect);
		_pointObj = transform.Find("Point").gameObject;
		_seBullet = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Start()
	{
		SoundPlay.playSE(_seBullet);
	}

	public virtual void move(GameObject obj, float x, float z)
	{
		// The budget drops by moveTime per hop, so the missile makes about `range` hops. For
		// example, moveTime 0.3 and range 5 gives 1.5 seconds, which is roughly five hops.
		_endTime = moveTime * _bullet.range;
		if (!(obj != null))
		{
			moveNoTarget(x, z);
		}
		else
		{
			moveTarget(obj);
		}
	}

	public virtual void moveTarget(GameObject obj)
	{
		if (obj != null)
		{
			_targetObj = obj;
			_dir = Mathf.Atan2(_targetObj.transform.position.z - transform.position.z, _targetObj.transform.position.x - transform.position.x);
			_move(_targetObj.transform.position.x, _targetObj.transform.position.z);
		}
		else
		{
			// Clearing the target does not stop the running hop chain. Later hops simply keep the
			// current heading, so this call acts as a homing cancel.
			_targetObj = null;
		}
	}

	public virtual void moveNoTarget(float x, float z)
	{
		_dir = Mathf.Atan2(z - transform.position.z, x - transform.position.x);
		_move(x, z);
	}

	private void _move(float x, float z)
	{
		if ((bool)_targetObj)
		{
			// Atan2 gives radians. The factor converts to degrees because Mathf.DeltaAngle works
			// in degrees and returns the signed shortest turn.
			float targetAngle = Mathf.Atan2(_targetObj.transform.position.z - transform.position.z, _targetObj.transform.position.x - transform.position.x) * 57.29578f;
			float deltaAngle = Mathf.DeltaAngle(_dir * 57.29578f, targetAngle);
			// A positive difference means the target lies counterclockwise, so _dir grows.
			// Otherwise it shrinks by the same fixed step.
			if (!(deltaAngle <= 0f))
			{
				_dir += dirMove;
			}
			else
			{
				_dir -= dirMove;
			}
		}
		// Each hop covers `interval` units along the current heading on the XZ plane.
		_position.x = transform.position.x + Mathf.Cos(_dir) * interval;
		_position.z = transform.position.z + Mathf.Sin(_dir) * interval;
		transform.LookAt(_position);
		Vector3 eulerAngles = transform.eulerAngles;
		// LookAt sets the yaw. X is then forced to 90 degrees so the model lies flat along its
		// travel direction.
		eulerAngles.x = 90;
		transform.eulerAngles = eulerAngles;
		// Hop time scales with hop length, so the speed is constant.
		float time = moveTime * (transform.position - _position).magnitude;
		iTween.MoveTo(gameObject, iTween.Hash("position", _position, "time", time, "easeType", "linear", "oncomplete", "_moveComplete"));
	}

	protected virtual void _moveComplete()
	{
		// The hop chain stops once the budget reaches zero.
		_endTime -= moveTime;
		if (!(_endTime <= 0f))
		{
			if ((bool)_targetObj)
			{
				_move(_targetObj.transform.position.x, _targetObj.transform.position.z);
			}
			else
			{
				_move(_position.x, _position.z);
			}
		}
		else
		{
			end();
		}
	}

	public virtual void end()
	{
		if (explosionObj != null)
		{
			GameObject explosion = Common.createResourcesObj(explosionObj);
			explosion.transform.position = transform.position;
			((Explosion)explosion.GetComponent(typeof(Explosion))).setNationType(_bullet.nationType);
		}
		// Collider and mesh are hidden right away. The object lingers for 2 seconds so the booster
		// trail can fade, then the timer destroys it. A TimerFunc_Simple must already be on the
		// object.
		iTween.Stop(gameObject);
		((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = false;
		((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = false;
		((ParticleSystem)transform.Find("Booster").gameObject.GetComponent(typeof(ParticleSystem))).Stop(true);
		TimerFunc_Simple timerFunc_Simple = (TimerFunc_Simple)GetComponent(typeof(TimerFunc_Simple));
		timerFunc_Simple.setFunc(new CallableFunc(args => { UnityEngine.Object.Destroy(gameObject); return null; }), 2f);
	}
}
