/*
 * A parts detail panel. Awake caches child Text components by their hierarchy path, and the
 * setters write the ID, name, effect text and a labelled cost line into them.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_PartsStatus : MonoBehaviour
{
	private Text _textID;
	private Text _textName;
	private Text _textCost;
	private Text _textEffect;
	
	public virtual void Awake () {
		_textID = getText ("Text_ID");
		_textName = getText ("Text_Name");
		_textEffect = getText ("Effect/Text");
		_textCost = getText ("Text_Cost");
	}

	public virtual void setTextID (int num) {
		_textID.text = System.Convert.ToString (num);
	}

	public virtual void setTextName (string str) {
		_textName.text = str;
	}

	public virtual void setTextEffect (string str) {
		_textEffect.text = str;
	}

	public virtual void setTextCost (int num) {
		_textCost.text = "値段:" + System.Convert.ToString (num);
	}

	public virtual void setTextCostActive (bool flag) {
		_textCost.gameObject.SetActive (flag);
	}
	
	public virtual Text getText (string name) {
		// Returns null when no child exists at the path, or when the child has no Text.
		if (transform.Find (name)) {
			return transform.Find (name).GetComponent (typeof(Text)) as Text;
		} else {
			return null;
		}
	}
}
