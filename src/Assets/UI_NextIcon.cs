/*
 * Makes an Image bob up and down. startEffect returns it to the y recorded on its first call and
 * starts the loop. Each timer tick moves the image down or back up by moveNum, then hands the next
 * tick to the TimerFunc with changeTime. endEffect stops the timer.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_NextIcon : MonoBehaviour
{
	public int moveNum = 2;
	public float changeTime = 1.0f;
	
	private Image _image;
	private TimerFunc _timerFunc;
	private bool _flag;
	/// <summary>
	/// -1 marks that the base height has not been recorded yet; it is stored once, so every restart
	/// returns to the same base.
	/// </summary>
	private float _y = -1;

	public virtual void Awake () {
		_image = GetComponent (typeof(Image)) as Image;
		_timerFunc = gameObject.AddComponent (typeof(TimerFunc)) as TimerFunc;
	}

	public virtual void startEffect () {
		_flag = false;
		
		if (_y == -1) {
			_y = _image.transform.position.y;
		}
		
		var _tmpPos = _image.transform.position;
		_tmpPos.y = _y;
		_image.transform.position = _tmpPos;
		
		oneSecondRoop ();
	}
	
	public virtual void endEffect () {
		_timerFunc.stopAllFunc ();
	}
	
	public virtual void oneSecondRoop () {
		_timerFunc.setFunc (new CallableAction (_oneSecondRoop), changeTime);
	}
	
	/// <summary>
	/// _flag alternates the direction, so with moveNum 2 and base y the icon goes to y-2, then y,
	/// then y-2 again.
	/// </summary>
	protected virtual void _oneSecondRoop () {
		if (!_flag) {
			_flag = true;
			var _tmpPos = _image.transform.position;
			_tmpPos.y -= moveNum;
			_image.transform.position = _tmpPos;
		} else {
			_flag = false;
			var _tmpPos = _image.transform.position;
			_tmpPos.y += moveNum;
			_image.transform.position = _tmpPos;
		}
		
		oneSecondRoop ();
	}
}
