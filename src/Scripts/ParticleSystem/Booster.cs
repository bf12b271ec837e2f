/*
 * Collects the ParticleSystems on this object's direct children and starts them all stopped.
 * play() and stop() then switch them as one group, each call including the systems' own children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Booster : MonoBehaviour
{
	private ParticleSystem[] _particles;

	private int _length;

	public virtual void Awake()
	{
		_length = transform.childCount;
		_particles = new ParticleSystem[_length];
		int count = 0;
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			ParticleSystem particleSystem = (ParticleSystem)(current as Transform).GetComponent(typeof(ParticleSystem));
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, current);
			if (!(particleSystem == null))
			{
				_particles[count] = particleSystem;
				_particles[count].Stop(true);
				count++;
			}
		}
		// _length shrinks to the number of children that actually had a ParticleSystem. For
		// example, 3 children with 2 systems gives 2, so the loops skip the unfilled array slots.
		_length = count;
	}

	public virtual void play()
	{
		for (int i = 0; i < _length; i++)
		{
			_particles[i].Play(true);
		}
	}

	public virtual void stop()
	{
		for (int i = 0; i < _length; i++)
		{
			_particles[i].Stop(true);
		}
	}
}
