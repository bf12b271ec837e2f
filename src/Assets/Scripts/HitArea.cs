/*
 * Forwards trigger enter and exit events on this object to the callbacks given to setFunc and
 * setExitFunc, passing the Collider as the only argument. It also exposes the radius and enabled
 * state of the SphereCollider found in Awake.
 */
using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;
using System;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class HitArea : MonoBehaviour {
	private ICallable _func;
	private ICallable _exitFunc;
	private SphereCollider _sphereCollider;
	public void Awake() {
		_sphereCollider = GetComponent(typeof(SphereCollider)) as SphereCollider;
	}
	
	public void setFunc(ICallable func) {
		_func = func;
	}
	
	public void setExitFunc(ICallable func) {
		_exitFunc = func;
	}
	
	public void OnTriggerEnter(Collider collider) {
		// An event with no callback set is ignored.
		if (!object.ReferenceEquals( _func, null )){_func.Call(new object[]{collider});}
	}
	
	public void OnTriggerExit(Collider collider) {
		if (!object.ReferenceEquals( _exitFunc, null )){_exitFunc.Call(new object[]{collider});}
	}

	/// <summary>
	/// Needs a SphereCollider on this object; Awake sets _sphereCollider from it.
	/// </summary>
	public float getRadius() {
		return _sphereCollider.radius;
	}
	
	public void setEnabled(bool flag) {
		_sphereCollider.enabled = flag;
	}
	
}//public class HitArea :MonoBehaviour{
