/*
 * Fires at enemies on its own each frame. Update adds frame time until shotWait seconds have
 * passed, then picks the nearest valid enemy inside the SphereCollider radius and calls shot. shot
 * spawns shotNum bullets, copies attack, nation, unit ID and range onto each bullet component, and
 * aims each at a randomly shaken point. The setters fill the state that Update and shot read, and
 * the radius serves as both targeting range and bullet range.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

// 武器 (ユニットの子。SphereCollider の半径が射程)
[System.Serializable]
public class Weapon : MonoBehaviour
{
	public string typeName;

	public float shotWait;

	public int attackNum;

	public int shotNum;

	public float shakeDir;

	public GameObject bulletObj;

	/// <summary>
	/// 0 keeps the full shakeDir spread and 1 removes it; values above 1 also end at no spread,
	/// because shot clamps the spread at zero.
	/// </summary>
	private float _techniqueCorrection;

	private bool _activeFlag;

	private CharacterMove _characterMove;

	/// <summary>
	/// 0 targets objects tagged Unit_Enemy; any other value targets objects tagged Unit.
	/// </summary>
	private int _nationType;

	private int _unitID;

	/// <summary>
	/// Keeps growing while no target is in range, so a shot follows at once when one appears.
	/// </summary>
	private float _waitTime;

	public Weapon()
	{
		shotWait = 1;
		attackNum = 1;
		shotNum = 1;
		_activeFlag = true;
	}

	public virtual float getRadius()
	{
		return ((SphereCollider) GetComponent(typeof(SphereCollider))).radius;
	}

	public virtual void setRadius(float num)
	{
		((SphereCollider) GetComponent(typeof(SphereCollider))).radius = num;
	}

	// パイロットのテクニック分、弾のぶれを小さくする
	public virtual void setTechniqueCorrection(float num)
	{
		_techniqueCorrection = num;
	}

	public virtual void setActiveFlag(bool flag)
	{
		_activeFlag = flag;
		// Resetting the timer means a full shotWait passes before the first shot after
		// reactivation.
		_waitTime = 0;
	}

	public virtual void setCharacterMove(CharacterMove characterMove)
	{
		_characterMove = characterMove;
	}

	public virtual void setNationType(int num)
	{
		_nationType = num;
	}

	public virtual void setUnitID(int num)
	{
		_unitID = num;
	}

	public virtual void addAttackNum(int num)
	{
		attackNum += num;
	}

	// 弾の爆発の攻撃力
	public virtual int getbulletExplosionAttackNum()
	{
		// Shell, missile and beam components are tried in that order, and the first one found
		// decides; no bullet, no such component or no Explosion on its explosion object gives 0.
		GameObject explosionObj = null;
		if ((bool) bulletObj)
		{
			if ((bool) bulletObj.GetComponent(typeof(Bullet_Shell)))
			{
				explosionObj = ((Bullet_Shell) bulletObj.GetComponent(typeof(Bullet_Shell))).explosionObj;
			}
			else if ((bool) bulletObj.GetComponent(typeof(Bullet_Missile)))
			{
				explosionObj = ((Bullet_Missile) bulletObj.GetComponent(typeof(Bullet_Missile))).explosionObj;
			}
			else if ((bool) bulletObj.GetComponent(typeof(Bullet_Beam)))
			{
				explosionObj = ((Bullet_Beam) bulletObj.GetComponent(typeof(Bullet_Beam))).explosionObj;
			}
		}
		if ((bool) explosionObj && (bool) explosionObj.GetComponent(typeof(Explosion)))
		{
			return ((Explosion) explosionObj.GetComponent(typeof(Explosion))).attackNum;
		}
		return 0;
	}

	// 射程内で一番近い敵 (自軍:敵ユニット、敵軍:プレイヤー側ユニット。nonTarget のユニットは狙わない)
	public virtual GameObject getTargetObj()
	{
		// Starting at the radius keeps only objects strictly inside range; with radius 10 and
		// enemies at 12, 6 and 6, the first one at 6 wins, because a tie does not replace it.
		float shortDistance = getRadius();
		GameObject targetObj = null;
		GameObject[] objs = GameObject.FindGameObjectsWithTag(_nationType == 0 ? "Unit_Enemy" : "Unit");
		for (int i = 0; i < objs.Length; i++)
		{
			float distance = (objs[i].transform.position - transform.position).magnitude;
			if (distance < shortDistance && !((CharacterStatus) objs[i].GetComponent(typeof(CharacterStatus))).nonTarget)
			{
				shortDistance = distance;
				targetObj = objs[i];
			}
		}
		return targetObj;
	}

	public virtual void Update()
	{
		if (!_activeFlag || !(bool) bulletObj)
		{
			return;
		}
		_waitTime += Time.deltaTime;
		if (_waitTime < shotWait)
		{
			return;
		}
		GameObject targetObj = getTargetObj();
		if ((bool) targetObj)
		{
			_waitTime = 0;
			shot(targetObj);
		}
	}

	// 弾を shotNum 発撃つ (ぶれはテクニックで小さくなる)
	public virtual void shot(GameObject targetObj)
	{
		Vector3 targetPosition = targetObj.transform.position;
		if ((bool) _characterMove && !_characterMove.getMoveFlag())
		{
			_characterMove.setPosition(targetPosition.x, targetPosition.z);
			_characterMove.rotateEffect();
		}
		float distance = (targetPosition - transform.position).magnitude;
		// Angle in radians on the x-z plane, measured from +x towards +z.
		float baseDir = Mathf.Atan2(targetPosition.z - transform.position.z, targetPosition.x - transform.position.x);
		float shake = shakeDir * (1 - _techniqueCorrection);
		// The negated test also turns NaN into 0; with shakeDir 10 and correction 0.3 the spread
		// is 7 degrees each way.
		if (!(shake >= 0))
		{
			shake = 0;
		}
		for (int i = 0; i < shotNum; i++)
		{
			GameObject obj = Common.createResourcesObj(bulletObj);
			obj.transform.position = transform.position;
			Bullet bullet = (Bullet) obj.GetComponent(typeof(Bullet));
			if ((bool) bullet)
			{
				bullet.attackNum = attackNum;
				bullet.nationType = _nationType;
				bullet.unitID = _unitID;
				bullet.range = getRadius();
				float dir = baseDir + Random.Range(-shake, shake) * Mathf.Deg2Rad;
				// The aim point lies at the target's distance along the shaken direction, so with
				// no spread it is the target's own x and z.
				float x = transform.position.x + Mathf.Cos(dir) * distance;
				float z = transform.position.z + Mathf.Sin(dir) * distance;
				Bullet_Missile missile = (Bullet_Missile) obj.GetComponent(typeof(Bullet_Missile));
				if ((bool) missile)
				{
					missile.move(targetObj, x, z);
				}
				else
				{
					bullet.move(x, z);
				}
			}
			// Support components are filled in even when the object has no Bullet.
			Bullet_Support support = (Bullet_Support) obj.GetComponent(typeof(Bullet_Support));
			if ((bool) support)
			{
				support.attackNum = attackNum;
				support.nationType = _nationType;
				support.unitID = _unitID;
			}
		}
	}

	public virtual void Main()
	{
	}
}
