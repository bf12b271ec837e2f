/*
 * Applies a pickup effect to a nation-0 unit that touches it, then destroys itself. Type 1 starts
 * the character's skill, type 2 raises both weapons' attack by 1, and other types only vanish.
 */
using System;
using UnityEngine;

// アイテム取得用クラス
[Serializable]
public class Item : MonoBehaviour
{
	public int type;
	public string typeName = string.Empty;
	
	public void OnTriggerEnter(Collider collider)
	{
		CharacterStatus character = collider.GetComponent(typeof(CharacterStatus)) as CharacterStatus;	// キャラクター情報
		
		// The collider must also carry a Unit, and units with moveLock set cannot pick the item
		// up.
		if(character && character.nationType == 0 && !(character.GetComponent(typeof(Unit)) as Unit).moveLock)	// 自軍キャラ
		{
			effect(collider.gameObject);
			Destroy(gameObject);
		}
	}
	
	public void effect(GameObject obj)
	{
		if(type == 1)	// CPアイテム
		{
			(obj.GetComponent(typeof(CharacterStatus)) as CharacterStatus).skillStartFunc();
		}
		else if(type == 2)	// 攻撃アイテム
		{
			Unit unit = obj.GetComponent(typeof(Unit)) as Unit;
			unit.getWeapon().addAttackNum(1);
			unit.getSubWeapon().addAttackNum(1);
		}
	}
}
