/*
 * Unity component holding one stage's title, scene name, location image and text, details, exp and
 * money.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using System;


[Serializable]
public class StageData : MonoBehaviour{
	public string titleText;
	public string sceneName;
	public string locationImageName;
	public string locationText;
	public string[] detailsTexts;
	public int    exp;
	public int    money;
	
	/// <summary>
	/// Virtual and empty, so subclasses can override it.
	/// </summary>
	public virtual void Main()
	{
	}
}
