/*
 * Draws a beam as a LineRenderer stretched between this object, which is the head, and a child
 * named "Point", which is the tail. move() detaches the tail and tweens the head to the target. It
 * then tweens the tail after it, while width and tint fade to zero. moveUpdate keeps both line
 * ends on the two objects on every tween update. moveComplete destroys both objects. On a hit,
 * end() spawns an explosion and, unless perforate is set, moveEnd retracts the beam to where the
 * head stopped.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Bullet_Beam : MonoBehaviour
{
	public GameObject hitEffect;

	public GameObject explosionObj;

	public float moveTime = 1f;

	public float length = 1f;

	public bool perforate;

	private Bullet _bullet;

	private LineRenderer _shipLine;

	private GameObject _endPoint;

	private Vector3 _position = default(Vector3);

	private float _totalMoveTime;

	/// <summary>
	/// Width the fade starts from. setWidth overwrites it as the fade proceeds.
	/// </summary>
	private float _saveWidth;

	private Renderer _renderer;

	private Color _color;

	private AudioSource _seBullet;

	public virtual void Awake()
	{
		_bullet = (Bullet)gameObject.AddComponent(typeof(Bullet));
		_bullet.setMoveFunc(new CallableFunc(args => { move((float)args[0], (float)args[1]); return null; }));
		_bullet.setEndFunc(new CallableFunc(args => { end(); return null; }));
		_bullet.setHitEffect(hitEffect);
		_shipLine = (LineRenderer)GetComponent(typeof(LineRenderer));
		_saveWidth = _shipLine.startWidth;
		_renderer = GetComponent<Renderer>();
		_color = GetComponent<Renderer>().material.GetColor("_TintColor");
		_endPoint = transform.Find("Point").gameObject;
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
		// Detached so the tail stays behind while the head travels. This is also why moveComplete
		// must destroy it separately.
		_endPoint.transform.parent = null;
		// Travel time scales with distance. For example, moveTime 1 and a target 5 units away
		// gives 5 seconds. _position.y is never set, so it stays 0.
		_totalMoveTime = moveTime * (transform.position - _position).magnitude;
		// Called once directly so the line is laid out before the first tween update.
		moveUpdate();
		iTween.MoveTo(gameObject, iTween.Hash("position", _position, "time", _totalMoveTime, "easeType", "linear", "onupdate", "moveUpdate"));
		// The head is already at the target here. This delayed tween keeps refreshing the line for
		// `length` seconds and then fires moveComplete.
		iTween.MoveTo(gameObject, iTween.Hash("position", _position, "time", length, "delay", _totalMoveTime, "easeType", "linear", "onupdate", "moveUpdate", "oncomplete", "moveComplete"));
		// The tail starts `length` seconds after the head, so the visible beam spans roughly
		// `length` seconds of travel.
		iTween.MoveTo(_endPoint, iTween.Hash("position", _position, "time", _totalMoveTime, "delay", length, "easeType", "linear"));
		// Width and grey level fade out over `length` seconds, starting once the head arrives.
		iTween.ValueTo(gameObject, iTween.Hash("from", _saveWidth, "to", 0, "time", length, "delay", _totalMoveTime, "easeType", "linear", "onupdate", "setWidth"));
		iTween.ValueTo(gameObject, iTween.Hash("from", _color.r, "to", 0, "time", length, "delay", _totalMoveTime, "easeType", "linear", "onupdate", "setColor"));
	}

	public virtual void moveEnd()
	{
		// Freezes the target at the head's current x and z, so the tail catches up and the beam
		// shrinks to nothing.
		_position.x = transform.position.x;
		_position.z = transform.position.z;
		// Duration comes from the tail's remaining distance, and the fades run over the same span
		// so everything finishes together.
		_totalMoveTime = moveTime * (_endPoint.transform.position - _position).magnitude;
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", _position, "time", _totalMoveTime, "easeType", "linear", "onupdate", "moveUpdate", "oncomplete", "moveComplete"));
		iTween.MoveTo(_endPoint, iTween.Hash("position", _position, "time", _totalMoveTime, "easeType", "linear"));
		iTween.ValueTo(gameObject, iTween.Hash("from", _saveWidth, "to", 0, "time", _totalMoveTime, "easeType", "linear", "onupdate", "setWidth"));
		iTween.ValueTo(gameObject, iTween.Hash("from", _color.r, "to", 0, "time", _totalMoveTime, "easeType", "linear", "onupdate", "setColor"));
	}

	public virtual void moveUpdate()
	{
		_shipLine.SetPosition(0, transform.position);
		_shipLine.SetPosition(1, _endPoint.transform.position);
	}

	public virtual void moveComplete()
	{
		iTween.Stop(gameObject);
		UnityEngine.Object.Destroy(_endPoint);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void setWidth(float num)
	{
		_saveWidth = num;
		_shipLine.startWidth = num;
		_shipLine.endWidth = num;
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
		// Runs on every hit through the Bullet end callback. The explosion inherits the bullet's
		// nation.
		if (explosionObj != null)
		{
			GameObject explosion = Common.createResourcesObj(explosionObj);
			explosion.transform.position = transform.position;
			((Explosion)explosion.GetComponent(typeof(Explosion))).setNationType(_bullet.nationType);
		}
		if (!perforate)
		{
			// Disabling the collider stops further hits while the beam retracts. A perforating
			// beam skips this and keeps hitting along its path.
			_saveWidth = _shipLine.startWidth;
			moveEnd();
			((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = false;
		}
	}
}
