/*
 * Slides a panel in from local x 1200 to 0, or back out, over 0.5 seconds with iTween. A one-shot
 * callback runs at the end; the panel is deactivated after exit.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class UI_MainMenu_MenuMove : MonoBehaviour {
	ICallable _func;

	public virtual void Awake () {
		int posX = 1200;

		Vector3 pos = transform.localPosition;
		
		pos.x = posX;
		
		transform.localPosition = pos;
	}
	
	public virtual void entry (ICallable func) {
		gameObject.SetActive (true);

		_func = func;

		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "time", 0.5f, "isLocal", true, "oncomplete", "entryComp"));
	}
	
	public virtual void entryComp () {
		if(_func != null){
			ICallable tmp = _func;
			// Clearing _func before the call lets the callback start a new entry or exit without
			// its own callback being wiped.
			_func = null;
			tmp.Call(new object[0]);
		}
	}
	
	public virtual void exit (ICallable func) {
		_func = func;
		
		iTween.MoveTo (gameObject, iTween.Hash ("x", 1200, "time", 0.5f, "isLocal", true, "oncomplete", "exitComp"));
	}
	
	public virtual void exitComp () {
		if(_func != null){
			ICallable tmp = _func;
			_func = null;
			tmp.Call(new object[0]);
		}
		
		gameObject.SetActive (false);
	}
	
	public virtual void Main () {}
}
