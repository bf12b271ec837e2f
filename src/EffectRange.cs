/*
 * Places a range marker at a weapon's x and z, keeping its own height, and scales it to the
 * weapon's radius.
 */
using System;
using UnityEngine;

// 攻撃範囲
[Serializable]
public class EffectRange : MonoBehaviour
{
	public void setPosition(Vector3 vec3)
	{
		var position = transform.position;
		position.x = vec3.x;
		position.z = vec3.z;
		transform.position = position;
	}
	// サイズ変更
	public void setRadius(float num) 
	{
		var scale = transform.localScale;
		// Scale is a diameter, so radius 3 gives an x and z scale of 6; y is kept.
		scale.x = num * 2;
		scale.z = scale.x;
		transform.localScale = scale;
	}
	
	// 各武器の情報をセット
	public void setWeaponData(Weapon weapon)
	{
		if(weapon != null)
		{
			if(!gameObject.activeSelf) gameObject.SetActive(true);
			
			setPosition(weapon.transform.position);
			setRadius(weapon.getRadius());
		}
	}
}
