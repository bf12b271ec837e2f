/*
 * Plays a scripted dialogue sequence over the battle scene. Callers first load step callbacks, a
 * phase name, a camera snap position, an end mode and an end callback. effectStart then hides the
 * status panel, locks scene updates, opens the speech window and runs the first step, and each
 * later effect() call runs the next step. When the steps run out, the window is torn down, the
 * battle UI is restored and the end callback fires, or, in end mode, the end score menu opens
 * instead. Taps and the skip button finish running animations before advancing.
 */
using UnityEngine;

[System.Serializable] 
public class SceneBattle_SerifEffect : MonoBehaviour
{

	private CameraControl _camera;
	private SceneBattle _sceneBattle;
	private UI_Battle_SerifWindow _serifWindow;
	private GameObject _touchArea;
	private GameObject _buttonSerifSkip;
	private string _phaseName;
	/// <summary>
	/// Step callbacks run one per effect() call, and _effectCount holds the index of the next one
	/// to run.
	/// </summary>
	private Boo.Lang.ICallable[] _effectFuncs;
	private int _effectCount = 0;
	private Boo.Lang.ICallable _effectEndFunc;
	/// <summary>
	/// The camera is snapped here on skip or tap if it is still moving.
	/// </summary>
	private Vector3 _endCameraPosition = new Vector3();
	private bool _endMode;

	public void
	Awake()
	{
		_camera = (CameraControl)Camera.main.GetComponent(typeof(CameraControl));
		_sceneBattle = (SceneBattle)GetComponent( typeof(SceneBattle) );
		
		Transform canvasTrans = GameObject.Find( "Canvas" ).transform;
		_serifWindow = (UI_Battle_SerifWindow)canvasTrans.Find( "SerifWindow" ).GetComponent( typeof(UI_Battle_SerifWindow) );
		_touchArea = _serifWindow.transform.Find( "SerifTouchArea" ).gameObject;
		_touchArea.SetActive( false );
		_buttonSerifSkip = canvasTrans.Find( "Buttons/Button_SerifSkip" ).gameObject;
		_buttonSerifSkip.SetActive( false );
	}

	public void
	Start()
	{
		// Updates stay locked until the fade-in finishes, and then the scene's start effect runs.
		_sceneBattle.setUpdateLockFlag( true );
		
		Transform canvasTrans = GameObject.Find( "Canvas" ).transform;
		UI_Fade fadeUI = (UI_Fade)canvasTrans.Find( "FadeImage" ).GetComponent( typeof(UI_Fade) );
		fadeUI.fadeInEffect( new CallableAction( delegate(){
			_sceneBattle.setUpdateLockFlag( false );
			_sceneBattle.startEffect();
		}));
	}

	public UI_Battle_SerifWindow
	getSerifWindow()
	{
		return _serifWindow;
	}
	
	public CameraControl
	getCamera()
	{
		return _camera;
	}

	public void
	setPhaseName( string str )
	{
		_phaseName = str;
	}
	
	public void
	setEffectFuncs( Boo.Lang.ICallable[] funcs )
	{
		_effectFuncs = funcs;
	}
	
	public void
	setEffectEndFunc( Boo.Lang.ICallable funcs )
	{
		_effectEndFunc = funcs;
	}

	public void
	setEndCameraPosition( float x, float y, float z )
	{
		_endCameraPosition.x = x;
		_endCameraPosition.y = y;
		_endCameraPosition.z = z;
	}
	
	public void
	setEndMode( bool flag )
	{
		_endMode = flag;
	}

	public void
	effectStart()
	{
		Transform canvasTrans = GameObject.Find( "Canvas" ).transform;
		canvasTrans.Find( "Status/Status_All" ).gameObject.SetActive( false );
		
		_sceneBattle.setUpdateLockFlag( true );
		_sceneBattle.setButtonActive( false );
		_sceneBattle.setStatusPhaseName( _phaseName );
		
		_serifWindow.gameObject.SetActive( true );
		_serifWindow.windowEntryEffect( new CallableAction( delegate(){
			_touchArea.SetActive( true );
			effect();
			
			_buttonSerifSkip.SetActive( true );
			((UI_ButtonSetting_OnMouse)_buttonSerifSkip.GetComponent(typeof(UI_ButtonSetting_OnMouse))).mouseExit();
		}));
	}

	public void
	effect()
	{
		// A null entry ends the sequence just as running past the last step does. For example,
		// with three steps where the second is null, only the first ever runs.
		if( _effectCount < _effectFuncs.Length && _effectFuncs[_effectCount] != null ){
			_effectFuncs[_effectCount].Call(new object[0]);
			_effectCount ++;
		}else{
			_touchArea.SetActive( false );
			_buttonSerifSkip.SetActive( false );
			
			if( !_endMode ){
				// Teardown is chained: the camera returns first, then both characters exit. Texts
				// are cleared, the step list is dropped and the window closes only after character
				// 0 finishes.
				_camera.initMovePosition( new CallableAction( delegate(){
					_serifWindow.characterExitEffect( 1, null );
					_serifWindow.characterExitEffect( 0, new CallableAction( delegate(){
						_serifWindow.nextIconEndEffect();
						_serifWindow.setWindowImageMode( string.Empty );
						_serifWindow.setSerif( string.Empty );
						_serifWindow.setName( 0, string.Empty );
						_serifWindow.setName( 1, string.Empty );
						
						// Dropping the list and counter means a new sequence needs setEffectFuncs
						// again before effectStart.
						_effectFuncs = null;
						_effectCount = 0;

						_serifWindow.windowExitEffect( new CallableAction( delegate(){
							_sceneBattle.setUpdateLockFlag( false );
							_serifWindow.gameObject.SetActive( false );
							
							Transform canvasTrans = GameObject.Find( "Canvas" ).transform;
							canvasTrans.Find( "Status/Status_All" ).gameObject.SetActive( true );
							
							_sceneBattle.setButtonActive( true );
							_sceneBattle.setStatusPhaseName( "ユニットの配置" );

							if( _effectEndFunc != null ){
								_effectEndFunc.Call(new object[0]);
								// Cleared after the call, so the callback fires once per sequence.
								_effectEndFunc = null;
							}
						}));
					}));
				}));
			}else{
				_sceneBattle.menuEndScore();
			}
		}
	}
	
	public void
	skipEffect()
	{
		((UI_ButtonSetting_OnMouse)_buttonSerifSkip.GetComponent(typeof(UI_ButtonSetting_OnMouse))).mouseExit();
		_serifWindow.nextIconEndEffect();
		
		if( _camera.getMoveFlag() == true ){
			_camera.setPosition( _endCameraPosition.x, _endCameraPosition.y, _endCameraPosition.z );
			_camera.moveEnd();
		}

		if( _serifWindow.getCharacterEffectFlag(0) == true ){
			_serifWindow.characterEndEffect(0);
		}
		
		if( _serifWindow.getCharacterEffectFlag(1) == true ){
			_serifWindow.characterEndEffect(1);
		}

		if( _serifWindow.getTextAnimationFlag() == true ){
			_serifWindow.endSerifAnimation();
		}

		// Setting the counter to the list length makes effect() take its teardown branch at once.
		_effectCount = _effectFuncs.Length;
		effect();
	}

	public void
	touchAreaClick()
	{
		// Right after effectStart has run the first step the counter is 1, and taps are ignored at
		// that point.
		if( _effectCount == 1 ){
		}else{
			bool animationFlag = false;
		
			_serifWindow.nextIconEndEffect();
		
			if( _serifWindow.getTextAnimationFlag() == true ){
				_serifWindow.endSerifAnimation();
				animationFlag = true;
			}
			
			if( _camera.getMoveFlag() == true ){
				_camera.setPosition( _endCameraPosition.x, _endCameraPosition.y, _endCameraPosition.z );
				_camera.moveEnd();
				animationFlag = true;
			}
			
			if( _serifWindow.getCharacterEffectFlag(0) == true ){
				_serifWindow.characterEndEffect(0);
				animationFlag = true;
			}
			
			if( _serifWindow.getCharacterEffectFlag(1) == true ){
				_serifWindow.characterEndEffect(1);
				animationFlag = true;
			}

			// A tap first finishes whatever is animating, and only a tap with nothing running
			// advances to the next step.
			if( !animationFlag ){
				effect();
			}
		}
	}
}
