/*
 * Freezes this object's particle system, child systems included, as soon as it starts.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class BG_StarParticle : MonoBehaviour
{
	public virtual void Start()
	{
		ParticleSystem particleSystem = (ParticleSystem)GetComponent(typeof(ParticleSystem));
		particleSystem.Pause(true);
	}
}
