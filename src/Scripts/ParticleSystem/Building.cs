using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Building : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider collider)
	{
		Explosion explosion = (Explosion)((Component)collider).GetComponent(typeof(Explosion));
		if (explosion == null)
		{
			return;
		}
		GameObject rubble = Common.createResourcesObj("Prefab/Building_Rubble", ((Component)((Component)this).transform.parent).gameObject);
		rubble.transform.position = ((Component)this).transform.position;
		GameObject explosionObj = Common.createResourcesObj("Prefab/Explosion", ((Component)((Component)this).transform.parent).gameObject);
		explosionObj.transform.position = ((Component)this).transform.position;
		UnityEngine.Object.Destroy((UnityEngine.Object)((Component)this).gameObject);
	}
}
