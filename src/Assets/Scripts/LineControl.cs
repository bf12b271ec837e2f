/*
 * Drives the LineRenderer on this object, which stays hidden from Awake until setLineEnabled turns
 * it on. It sets the line's two end points and keeps copies of them so they can be read back
 * later.
 */
using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class LineControl : MonoBehaviour {
	// ライン要素
	private LineRenderer _line;
	// 開始座標
	private Vector3 _startPosition;
	// 終了座標
	private Vector3 _endPosition;
	// 開始色
	public Color colorStart = new Color(1, 1, 1, 1);
	//終了色
	public Color colorEnd = new Color(1, 1, 1, 1);

	public void Awake(){
		_line = GetComponent(typeof( LineRenderer )) as LineRenderer;// LineRendererを初期化
		_line.enabled = false;// LineRendererを非表示
	}
	// ラインの開始位置を設定する
	public void setStartLinePosition(float x,float y,float z){
		_startPosition.x = x;
		_startPosition.y = y;
		_startPosition.z = z;
		// Point index 0 is the start of the line; the end uses index 1.
		_line.SetPosition(0,_startPosition);
	}
	// ラインの終了位置を設定する
	public void setEndLinePosition(float x,float y,float z){
		_endPosition.x = x;
		_endPosition.y = y;
		_endPosition.z = z;
		// The cached _endPosition is what getEndPosition returns, whatever the renderer holds.
		_line.SetPosition(1,_endPosition);
	}
	// ラインの表示/非表示を設定
	public void setLineEnabled(bool flag){_line.enabled = flag;}
	// ラインの表示/非表示を取得
	public bool getLineEnabled(){return(_line.enabled);}
	
	// ラインの開始位置を取得
	public Vector3 getStartPosition(){return(_startPosition);}
	// ラインの終了位置を取得
	public Vector3 getEndPosition(){return(_endPosition);}
}
