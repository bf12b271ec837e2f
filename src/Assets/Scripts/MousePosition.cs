/*
 * Projects the cursor's screen position into world space through the main camera and returns it as
 * a point on the y=0 plane.
 */
using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class MousePosition : MonoBehaviour {
	// カーソルの座標を取得
	[System.NonSerialized]
	private static Vector3 _position = new Vector3();
	public static Vector3 getPosition(){
		_position = Input.mousePosition;
		// The camera's height is used as the depth, which reaches the y=0 plane when the main
		// camera looks straight down.
		_position.z = Camera.main.transform.position.y;
		Vector3 wp = Camera.main.ScreenToWorldPoint(_position);
		_position.x = wp.x;
		_position.y = 0;
		_position.z = wp.z;
		return(_position);
	}
}
