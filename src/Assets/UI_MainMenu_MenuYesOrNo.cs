/*
 * A yes/no dialog component. Callers store callbacks with setYesClickFunc and setNoClickFunc. Each
 * click handler runs its callback, if one is set, with an empty argument array and then closes the
 * dialog. setText looks up the detail Text child on first use and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_MenuYesOrNo : MonoBehaviour
{
	private Image _icon;
	private Text _textDetails;

	private ICallable _yesClickFunc;
	private ICallable _noClickFunc;

	public virtual void setYesClickFunc (ICallable func) {
		_yesClickFunc = func;
	}

	public virtual void setNoClickFunc (ICallable func) {
		_noClickFunc = func;
	}

	public virtual void yesClick () {
		if (_yesClickFunc != null) {
			_yesClickFunc.Call (new object[0]);
		}
	
		close ();
	}

	public virtual void noClick () {
		if (_noClickFunc != null) {
			_noClickFunc.Call (new object[0]);
		}

		close ();
	}

	public virtual void setText (string str) {
		if (!_textDetails) {
			_textDetails = transform.Find ("Text_Details").GetComponent (typeof(Text)) as Text;
		}
	
		_textDetails.text = str;
	}
	
	public virtual void close () {
		(transform.Find ("Button_Yes").GetComponent (typeof(UI_ButtonSetting_OnMouse)) as UI_ButtonSetting_OnMouse).mouseExit ();
		(transform.Find ("Button_No").GetComponent (typeof(UI_ButtonSetting_OnMouse)) as UI_ButtonSetting_OnMouse).mouseExit ();
		// close does not clear either callback, so a dialog that is shown again reuses the last
		// ones stored.
		gameObject.SetActive (false);
	}
}
