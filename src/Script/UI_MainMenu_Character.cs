/*
 * Shows the portrait of the pilot in formation slot 0, or hides it when that slot is empty.
 * changeImage swaps the sprite at once. changeImageEffect fades the current image out over one
 * second, then changeImageEffect_2 loads the new sprite and fades it back in.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_MainMenu_Character : MonoBehaviour {
	private string _name;
	private Image _image;

	#region 初期化
	public void Awake() {
		_image = GetComponent<Image>();
	}
	#endregion

	#region イメージ処理
	public void changeImage() {
		// A negative pilot ID means slot 0 is empty, so the image is made fully transparent
		// instead of loading a sprite.
		if(!(Data_Formation.getFormationPilotID(0) < 0)) {
			setAlpha(1);
			_image.sprite = Resources.Load<Sprite>("Image/パイロット_"+Data_Pilot.getPilots_Name(Data_Formation.getFormationPilotID(0)));
		}
		else setAlpha(0);
	}

	public void changeImageEffect() {
		// Stopping running tweens first keeps an earlier fade from overwriting alpha
		// mid-transition.
		iTween.Stop(this.gameObject);
		// iTween calls setAlpha and changeImageEffect_2 by name on this object, so renaming them
		// silently breaks the fade.
		if(_image.color.a > 0) iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to",0,"time",1,"onupdate","setAlpha","oncomplete","changeImageEffect_2"));
		else changeImageEffect_2();
	}

	protected void changeImageEffect_2() {

		if(Data_Formation.getFormationPilotID(0) >= 0) {
			_image.sprite = Resources.Load<Sprite>("Image/パイロット_"+Data_Pilot.getPilots_Name(Data_Formation.getFormationPilotID(0)));
			iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1,"time",1,"onupdate","setAlpha"));
		}
	}

	protected void setAlpha(float alpha) {
		Color _color = _image.color;
		_color.a = alpha;
		_image.color = _color;
	}
	#endregion
}
