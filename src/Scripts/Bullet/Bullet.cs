/*
 * Carries the combat data every projectile type shares and applies hits. Bullet_Beam,
 * Bullet_Missile and Bullet_Shell each add this component in Awake and register their own move and
 * end callbacks. move() and end() forward to those callbacks, so callers can drive any projectile
 * through this one type.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
	public int attackNum;

	public float range;

	public int nationType;

	public int unitID;

	private GameObject _hitEffect;

	private ICallable _moveFunc;

	private ICallable _endFunc;

	public virtual bool getColliderEnabled()
	{
		return ((BoxCollider)GetComponent(typeof(BoxCollider))).enabled;
	}

	public virtual void setHitEffect(GameObject obj)
	{
		_hitEffect = obj;
	}

	public virtual void setMoveFunc(ICallable func)
	{
		_moveFunc = func;
	}

	public virtual void setEndFunc(ICallable func)
	{
		_endFunc = func;
	}

	public virtual void move(float x, float z)
	{
		if (_moveFunc != null)
		{
			_moveFunc.Call(new object[] { x, z });
		}
	}

	public virtual void end()
	{
		if (_endFunc != null)
		{
			_endFunc.Call(new object[0]);
		}
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		CharacterStatus characterStatus = (CharacterStatus)collider.GetComponent(typeof(CharacterStatus));
		// Hits count only against a living character of a different nation. Anything else passes
		// through without ending the bullet.
		if (!(characterStatus == null) && characterStatus.nationType != nationType && characterStatus.hp > 0)
		{
			if (attackNum > 0)
			{
				characterStatus.damage(attackNum);
			}
			// A kill is credited only when this hit brought hp to zero or below and the bullet
			// carries a positive unitID.
			if (unitID > 0 && characterStatus.hp <= 0)
			{
				Data_Stage.addUnitEnemykillNum(unitID);
			}
			if (_hitEffect != null)
			{
				GameObject effect = Common.createResourcesObj(_hitEffect);
				effect.transform.position = transform.position;
			}
			// end() runs the owning projectile's end callback, which decides whether the bullet is
			// destroyed or keeps going.
			end();
		}
	}
}
