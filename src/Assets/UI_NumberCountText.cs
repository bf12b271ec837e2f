/*
 * A counter text. setNum jumps straight to a value, and setNumEffect counts to it over 1 s with
 * iTween ValueTo, starting from the shown value, _tmpNum.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_NumberCountText : MonoBehaviour
{
	private Text _text;
	private int _tmpNum;
	private int _num;
	private int _addNum = 21;
	private int _digitLength = 4;

	public virtual void Awake () {
		_text = GetComponent (typeof(Text)) as Text;
	}

	public virtual void setNum (int num) {
		_tmpNum = num;
		_text.text = System.Convert.ToString (num);
	}

	public virtual void setNumEffect (int num) {
		// Stopping the running tween lets a new count start from the value currently shown.
		iTween.Stop (gameObject);
		
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", _tmpNum, 
			"to", num, 
			"time", 1,
			"onupdate", "effect",
			"oncomplete", "completeEffect"
			));

		_num = num;
	}

	protected virtual void effect (float num) {
		_tmpNum = (int) num;
		_text.text = System.Convert.ToString (_tmpNum);
	}

	protected virtual void completeEffect () {
		_text.text = System.Convert.ToString (_num);
		_tmpNum = _num;
	}
}
