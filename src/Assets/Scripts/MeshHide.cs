/*
 * Turns off this object's MeshRenderer on wake, so the object stays active but is not drawn.
 */
using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;
using System;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class MeshHide : MonoBehaviour {
	public void Awake(){
		//メッシュを非表示
		((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = false;
	}
}
