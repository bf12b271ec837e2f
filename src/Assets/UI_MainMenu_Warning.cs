/*
 * A single-button warning dialog. setText caches the detail Text on first use. okButtonClick runs
 * the stored callback without hiding the dialog. close clears the hover state of the OK button and
 * deactivates the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_Warning : MonoBehaviour
{
	private Image _icon;
	private Text _textDetails;
	
	private ICallable _okButtonClickFunc;
	
	public virtual void setText (string str) {
		if (!_textDetails) {
			_textDetails = transform.Find ("Text_Details").GetComponent (typeof(Text)) as Text;
		}
	
		_textDetails.text = str;
	}

	public virtual void okButtonClick () {
		if (_okButtonClickFunc != null) {
			_okButtonClickFunc.Call (new object[0]);
		}
	}
	
	public virtual void setOkButtonClickFunc (ICallable func) {
		_okButtonClickFunc = func;
	}

	public virtual void close () {
		(transform.Find ("Button_Ok").GetComponent (typeof(UI_ButtonSetting_OnMouse)) as UI_ButtonSetting_OnMouse).mouseExit ();
		gameObject.SetActive (false);
	}
}
