/*
 * Holds one mail entry's Inspector-set data: an icon image name, a title, and lines of detail
 * text.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class MailData : MonoBehaviour
{
	public	string		iconImageName;			//アイコン画像の名前
	public	string		titleText;				//タイトル文
	public	string[]	detailsTexts;			//詳細文
}
