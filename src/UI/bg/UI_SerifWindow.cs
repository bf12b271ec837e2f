/*
 * Shows or hides a window by setting the alpha of its Image, either at once through entry and exit
 * or as half-second iTween fades. During a fade, iTween calls setAlpha by name on each update and
 * onCompleteEffect at the end, which clears the busy flag and runs the stored callback.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class UI_SerifWindow : MonoBehaviour
{
	private UnityEngine.UI.Image _image;
	private bool _effectFlag;

	private Boo.Lang.ICallable _compFunc;

	public virtual void Awake()
	{
		_image = (UnityEngine.UI.Image) GetComponent(typeof(UnityEngine.UI.Image));
	}

	public virtual void Main()
	{
	}

	public virtual void entry()
	{
		Color color = _image.color;
		color.a = 1;
		_image.color = color;
	}

	public virtual void exit()
	{
		Color color = _image.color;
		color.a = 0;
		_image.color = color;
	}

	public virtual void setImage(string name)
	{
		_image.sprite = Resources.Load<Sprite>(RuntimeServices.op_Addition("Image/", name));
	}

	public virtual void entryEffect(Boo.Lang.ICallable func)
	{
		// Any running tween is stopped first, so a new fade replaces the old one; the old callback
		// is overwritten and never fires.
		_effectFlag = true;
		_compFunc = func;
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "setAlpha", "oncomplete", "onCompleteEffect"));
	}

	public virtual void exitEffect(Boo.Lang.ICallable func)
	{
		_effectFlag = true;
		_compFunc = func;
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "onupdate", "setAlpha", "oncomplete", "onCompleteEffect"));
	}

	protected virtual void setAlpha(float alpha)
	{
		Color color = _image.color;
		color.a = alpha;
		_image.color = color;
	}

	protected virtual void onCompleteEffect()
	{
		_effectFlag = false;
		if (_compFunc != null)
		{
			_compFunc.Call(new object[0]);
		}
	}
}
