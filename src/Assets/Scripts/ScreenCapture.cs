/*
 * While recording, saves a numbered PNG of the screen every frame. Recording starts on activation
 * when start is set and is toggled with the q key. The object is deactivated after endFlame
 * frames.
 */
using UnityEngine; // GameObject, MonoBehaviour, ...
using System.Collections; // ArrayList, Enumerator...
using System;
using System.IO;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ScreenCapture : MonoBehaviour {
	public string directoryPath="";
	public int captureFramerate = 30;

	[System.NonSerialized]
	private int _flame = 0;
	
	[System.NonSerialized]
	private bool _recFlag=false;
	
	[System.NonSerialized]
	private bool _inputFlag=false;
	
	[System.NonSerialized]
	private string _filePath="";
	public bool start=false;
	public int endFlame=0;
	public void Start(){
		bool checkTrue=true;
		
		Application.targetFrameRate = captureFramerate;
		// Time.captureFramerate makes game time advance a fixed 1/captureFramerate per frame, so
		// the saved frames play back at that rate however slowly they are written.
		Time.captureFramerate = captureFramerate;
		
		// gameObjectが表示状態の場合開始
		if(gameObject.activeSelf==checkTrue){startCapture();}
	}
	//キャプチャ開始
	public void startCapture(){
		bool checkTrue=true;
		
		//オブジェクトを出現させてキャプチャ開始
		gameObject.SetActive(true);
		
		// ディレクトリ
		if(!Directory.Exists(directoryPath)){Directory.CreateDirectory(directoryPath);}
		// Files are named directoryPath/ScreenCapture_0.png, _1.png and so on; _flame is not reset
		// here, so restarting continues the numbering.
		_filePath = directoryPath + "/ScreenCapture_";
		// 出現して即開始
		if(start==checkTrue){_recFlag = true;}
	}

	//キャプチャ終了
	public void stopCapture(){
		gameObject.SetActive(false);
	}
	
    public void Update () {
		bool checkTrue=true;
		if(Input.GetKey("q")){
            // _inputFlag stays true while q is held, so one press toggles recording once until the
            // key is released.
            if(!_inputFlag){//trueでなかった場合trueにする
                _inputFlag = true;
                _recFlag = !_recFlag;
                if(_recFlag==checkTrue){Debug.Log("キャプチャ開始");
                }else{Debug.Log("キャプチャ停止");}
            }
        }else{
            _inputFlag = false;
        }

        if(_recFlag==checkTrue){
			UnityEngine.ScreenCapture.CaptureScreenshot(_filePath + _flame + ".png");
			_flame++;
			
			if(endFlame>0){
				// 最大フレームが何かある場合
				if(_flame>endFlame){
					stopCapture();
					Debug.Log("キャプチャ動作の完全停止");
				}
			}
		}
    }
}
