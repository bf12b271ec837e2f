/*
 * A money display panel. Start places it at local x -765. entryEffect sets the counter and slides
 * the panel to x -515 over 0.3 s. iTween's oncomplete message then calls complete, which resets
 * the number and runs the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_Money : MonoBehaviour
{
	private UI_NumberCountText _moneyNum;
	private int _num;
	private ICallable _func;

	public virtual void Awake () {
		_moneyNum = transform.Find ("Text").GetComponent (typeof(UI_NumberCountText)) as UI_NumberCountText;
	}
	
	public virtual void Start () {
		var _tmpPosition = transform.localPosition;
		_tmpPosition.x = -765;
		transform.localPosition = _tmpPosition;
	}

	public virtual void setNumEffect (int num) {
		_moneyNum.setNumEffect (num);
	}

	public virtual void entryEffect (int num, ICallable func) {
		_func = func;
		_num = num;
		
		_moneyNum.setNum (num);
		
		iTween.MoveTo (gameObject, iTween.Hash (
			"x", -515, 
			"time", 0.3f,
			"isLocal", true,
			"oncomplete", "complete"));
	}
	
	protected virtual void complete () {
		_moneyNum.setNum (_num);

		if (_func != null) {
			_func.Call (new object[0]);
		}
	}
}
