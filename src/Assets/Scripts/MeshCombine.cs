using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class MeshCombine : MonoBehaviour {
	public bool @lock = true;
	public Material material;
	public bool createAsset=false;
	public bool fileExportMode=false;
	public void meshCombine(){
	}
}
