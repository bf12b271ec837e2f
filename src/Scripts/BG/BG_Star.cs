/*
 * Unity component whose Start is empty, so attaching it adds no startup behavior.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class BG_Star : MonoBehaviour
{
	public virtual void Start()
	{
	}
}
