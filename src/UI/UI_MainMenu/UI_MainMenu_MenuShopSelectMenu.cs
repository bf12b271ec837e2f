/*
 * Clears the hover state of the Ok buttons on the unit-buy, parts-buy and pilot-request panels by
 * calling mouseExit on each, finding them by scene path on every init call.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UI_MainMenu_MenuShopSelectMenu : MonoBehaviour
{
	public UI_MainMenu_MenuShopSelectMenu() {}
	/// <summary>
	/// GameObject.Find only returns active objects, so all three panels must be active when this
	/// runs or the GetComponent call fails.
	/// </summary>
	public virtual void init ()
	{
		((UI_ButtonSetting_OnMouse)GameObject.Find("BuyUnit/Button_Ok").GetComponent(typeof(UI_ButtonSetting_OnMouse))).mouseExit();
		((UI_ButtonSetting_OnMouse)GameObject.Find("BuyParts/Button_Ok").GetComponent(typeof(UI_ButtonSetting_OnMouse))).mouseExit();
		((UI_ButtonSetting_OnMouse)GameObject.Find("RequestPilot/Button_Ok").GetComponent(typeof(UI_ButtonSetting_OnMouse))).mouseExit();
	}
	
	public virtual void Main ()
	{
	}
}
