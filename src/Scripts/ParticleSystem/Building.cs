/*
 * Turns this object into rubble when a collider carrying an Explosion enters its trigger. Rubble
 * and an explosion spawn under the same parent, at the same position. Other colliders are ignored.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Building : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider collider)
	{
		Explosion explosion = (Explosion)collider.GetComponent(typeof(Explosion));
		if (explosion == null)
		{
			return;
		}
		GameObject rubble = Common.createResourcesObj("Prefab/Building_Rubble", transform.parent.gameObject);
		rubble.transform.position = transform.position;
		GameObject explosionObj = Common.createResourcesObj("Prefab/Explosion", transform.parent.gameObject);
		explosionObj.transform.position = transform.position;
		UnityEngine.Object.Destroy(gameObject);
	}
}
