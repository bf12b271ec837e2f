/*
 * Shows a pilot portrait on the child named Character and fades it in from transparent over 0.2
 * seconds. Closing or disabling the object stops the fade.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_MainMenu_MenuCharacterImage : MonoBehaviour {
	private Image _character;

	public void init(string pilotsName) {
		// 出力オブジェクト検索
		if(!_character) _character = transform.Find("Character").GetComponent<Image>();
		_character.sprite = Resources.Load<Sprite>("Image/パイロット_"+pilotsName);

		// Alpha is zeroed before the tween starts, so the new sprite does not appear at full
		// opacity first.
		setCharacterAlpha(0);
		iTween.Stop(this.gameObject);
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1,"time",0.2f,"onupdate","setCharacterAlpha"));
	}

	protected void setCharacterAlpha(float alpha) {
		Color _color = _character.color;
		_color.a = alpha;
		_character.color = _color;
	}

	public void close() {
		iTween.Stop(this.gameObject);
		this.gameObject.SetActive(false);
	}

	// 非アクティブになったらTween止めたい
	public void OnDisable() {iTween.Stop(this.gameObject);}
}
