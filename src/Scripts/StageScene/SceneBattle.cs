/*
 * Runs a battle stage in two phases. In deployment, clicking a numbered point marker opens the
 * unit menu, and picking a formation unit places it on that marker. After a confirmed start,
 * weapons are switched on, enemy names are recorded and timing is handed to the
 * SceneBattle_OneSecondRoop component; the mouse then selects and moves player units, singly or as
 * a right-drag group. Awake caches scene objects and wires UI callbacks through small ICallable
 * adapters, and Start builds up to ten player units from formation data. Update is gated by
 * _updateLockFlag, Common.uiEnter and _inputFlag, and the start, game-over and retire flags decide
 * what the shared yes/no dialog does.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;

[System.Serializable]
public class SceneBattle : MonoBehaviour
{
	public bool unitNpcDefenseMode = false;

	/// <summary>
	/// When true, Update skips all input; sceneChange sets it and it also makes
	/// statusAllUnitIconClick return early.
	/// </summary>
	private bool _updateLockFlag = false;
	/// <summary>
	/// Cleared by menuMode(true) while a dialog or menu is open, so Update ignores the mouse until
	/// menuMode(false).
	/// </summary>
	private bool _inputFlag = false;
	/// <summary>
	/// True while a single unit or a group waits for a move target; set by moveObjMode and by a
	/// right-button release that produced a group.
	/// </summary>
	private bool _moveFlag = false;
	/// <summary>
	/// Kept between button-down and button-up so the camera drag and the line selection run on
	/// every frame the button is held.
	/// </summary>
	private bool _mouseButtonLeftDownFlag = false;
	private bool _mouseButtonRightDownFlag = false;
	private bool _endFlag = false;
	/// <summary>
	/// False during deployment and set once in _gameStart; it switches left click from picking
	/// point markers to selecting units.
	/// </summary>
	private bool _gameStartFlag = false;
	/// <summary>
	/// The game-over and retire flags are checked by menuYesOrNo_yes and menuYesOrNo_no to choose
	/// what the shared dialog's buttons do.
	/// </summary>
	private bool _gameOverFlag = false;
	private bool _gameRetireFlag = false;

	/// <summary>
	/// Index into _playerUnits of the unit most recently placed on a marker.
	/// </summary>
	private int _selectUnitID = 0;
	/// <summary>
	/// Marker number parsed from a clicked object named "Unit_&lt;n&gt;"; the icon-click handlers
	/// use it to find the marker and the unit on it.
	/// </summary>
	private int _selectPointMarkerID = 0;
	private int _objID = 0;

	/// <summary>
	/// Single unit in move mode, set only through moveObjMode; Update and pointSelectLeft declare
	/// locals of the same name that hide this field.
	/// </summary>
	GameObject _selectObj = null;
	/// <summary>
	/// Group from a right-drag; read up to getSelectUnitCount entries, and entries may be null, so
	/// each one is checked before use.
	/// </summary>
	GameObject[] _selectObjs = null;

	CameraControl _camera = null;
	SelectCursor _selectCursor = null;
	UI_Battle_StatusAll _statusAll = null;
	UI_Battle_StatusUnit _statusUnit = null;
	UI_Battle_MenuUnit _menuUnit = null;
	EffectRange _effectRange = null;
	EffectRange _effectRangeSub = null;
	SelectLine _selectLine = null;
	UI_MainMenu_MenuYesOrNo _menuYesOrNo = null;
	UI_MainMenu_Warning _menuWarning = null;
	UI_Battle_MenuEndScore _menuEndScore = null;
	UI_Battle_StatusPhase _statusPhase = null;
	SceneBattle_SerifEffect _sceneBattleSerifEffect = null;

	/// <summary>
	/// Optional stage hooks, called through specialGameStartFunc and specialOneSecondRoopFunc only
	/// when set.
	/// </summary>
	Boo.Lang.ICallable _specialGameStartFunc = null;
	Boo.Lang.ICallable _specialOneSecondRoopFunc = null;

	AudioSource _audioSource = null;

	/// <summary>
	/// Ten slots indexed by formation slot; a slot stays null when the formation has no unit there,
	/// and a unit's ID is its slot plus one.
	/// </summary>
	Unit[] _playerUnits = null;
	/// <summary>
	/// Filled in _gameStart with each deployed unit's pilot ID, or -1 for slots with no active
	/// unit.
	/// </summary>
	int[] _playerUnitPilotIDs = null;

	Boo.Lang.ICallable _startEffect = null;
	Boo.Lang.ICallable _endEffect = null;

	/// <summary>
	/// Handed to the end score menu together with the pilot IDs and units.
	/// </summary>
	string _unitPartsName = string.Empty;

	/// <summary>
	/// Last mouse position, compared each frame to detect movement so move lines are only
	/// repositioned when the mouse moved.
	/// </summary>
	Vector2 _saveMousePosition = new Vector2();
	/// <summary>
	/// Used as a set of enemy names: keys are names and every value is 1; endEffect marks each key
	/// as released.
	/// </summary>
	Boo.Lang.Hash _settingEnemyNames = new Boo.Lang.Hash();

	/// <summary>
	/// Wraps a parameterless Action as an ICallable so UI components can call back; any arguments
	/// passed are ignored.
	/// </summary>
	private class CallableAction : Boo.Lang.ICallable
	{
		Action _func;
		public CallableAction(Action func) { _func = func; }
		public object Call(object[] args) { _func(); return null; }
	}

	/// <summary>
	/// Wraps an Action&lt;int&gt;; Call converts args[0] to int, so callers must pass at least one
	/// argument convertible to an integer.
	/// </summary>
	private class CallableIntFunc : Boo.Lang.ICallable
	{
		Action<int> _func;
		public CallableIntFunc(Action<int> func) { _func = func; }
		public object Call(object[] args) { _func(Convert.ToInt32(args[0])); return null; }
	}

	/// <summary>
	/// Looks up every scene object by fixed hierarchy path; Find returns null for a missing path,
	/// so a renamed object makes the following GetComponent call throw.
	/// </summary>
	public virtual void Awake()
	{
		Common.init();

		SoundPlay.resetPlaySEData();

		_audioSource = (AudioSource)this.GetComponent(typeof(AudioSource));

		// Adds the once-per-second component here, so _gameStart can fetch it with GetComponent
		// later.
		this.gameObject.AddComponent(typeof(SceneBattle_OneSecondRoop));
		_sceneBattleSerifEffect = (SceneBattle_SerifEffect)this.gameObject.AddComponent(typeof(SceneBattle_SerifEffect));

		_camera = (CameraControl)Camera.main.GetComponent(typeof(CameraControl));

		Transform trans = GameObject.Find("Canvas").transform;
		_statusAll = (UI_Battle_StatusAll)trans.Find("Status/Status_All").GetComponent(typeof(UI_Battle_StatusAll));
		// These panels are switched on here and switched off again at the end of Start, so they
		// begin the scene hidden whatever state the scene saved them in.
		_statusAll.gameObject.SetActive(true);
		_statusUnit = (UI_Battle_StatusUnit)trans.Find("Status/Status_Unit").GetComponent(typeof(UI_Battle_StatusUnit));
		_statusPhase = (UI_Battle_StatusPhase)trans.Find("Status/Status_Phase").GetComponent(typeof(UI_Battle_StatusPhase));
		_selectCursor = (SelectCursor)GameObject.Find("SceneUI/Select_Cursor").GetComponent(typeof(SelectCursor));
		_effectRange = (EffectRange)GameObject.Find("SceneUI/EffectRange").GetComponent(typeof(EffectRange));
		_effectRangeSub = (EffectRange)GameObject.Find("SceneUI/EffectRangeSub").GetComponent(typeof(EffectRange));
		_selectLine = (SelectLine)GameObject.Find("SceneUI/SelectLine").GetComponent(typeof(SelectLine));

		_menuUnit = (UI_Battle_MenuUnit)trans.Find("Menus/Menu_Unit").GetComponent(typeof(UI_Battle_MenuUnit));
		// The unit menu reports the clicked icon as a slot index, which settingUnitIconClick uses
		// to index _playerUnits.
		_menuUnit.setIconClickFunc(new CallableIntFunc(settingUnitIconClick));
		_menuUnit.setIconRemoveClickFunc(new CallableAction(settingUnitIconRemoveClick));
		_menuUnit.gameObject.SetActive(true);
		_menuYesOrNo = (UI_MainMenu_MenuYesOrNo)trans.Find("Menus/Menu_YesOrNo").GetComponent(typeof(UI_MainMenu_MenuYesOrNo));
		_menuYesOrNo.gameObject.SetActive(true);
		_menuWarning = (UI_MainMenu_Warning)trans.Find("Menus/Menu_Warning").GetComponent(typeof(UI_MainMenu_Warning));
		_menuWarning.gameObject.SetActive(true);
		_menuEndScore = (UI_Battle_MenuEndScore)trans.Find("Menus/Menu_EndScore").GetComponent(typeof(UI_Battle_MenuEndScore));
		_menuEndScore.gameObject.SetActive(true);

		UI_Battle_SerifWindow _serifWindow = (UI_Battle_SerifWindow)trans.Find("SerifWindow").GetComponent(typeof(UI_Battle_SerifWindow));
		_serifWindow.setMouseClickFunc(new CallableAction(touchAreaClick));

		UI_ButtonSetting_OnMouse _zoomIn = (UI_ButtonSetting_OnMouse)trans.Find("Buttons/Button_ZoomIn").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		_zoomIn.setMouseClickFunc(new CallableAction(buttonClick_zoomIn));

		UI_ButtonSetting_OnMouse _zoomOut = (UI_ButtonSetting_OnMouse)trans.Find("Buttons/Button_ZoomOut").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		_zoomOut.setMouseClickFunc(new CallableAction(buttonClick_zoomOut));

		UI_ButtonSetting_OnMouse _gameRetire = (UI_ButtonSetting_OnMouse)trans.Find("Buttons/Button_GameRetire").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		_gameRetire.setMouseClickFunc(new CallableAction(gameRetireMode));

		UI_ButtonSetting_OnMouse _gameStart = (UI_ButtonSetting_OnMouse)trans.Find("Buttons/Button_GameStart").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		_gameStart.setMouseClickFunc(new CallableAction(gameStart));

		UI_ButtonSetting_OnMouse _serifSkip = (UI_ButtonSetting_OnMouse)trans.Find("Buttons/Button_SerifSkip").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		_serifSkip.setMouseClickFunc(new CallableAction(skipSerifEffect));

		_menuEndScore.setMouseClickFunc(new CallableAction(menuEndScoreClick));

		_menuUnit.setCloseButtonClickFunc(new CallableAction(menuUnit_close));
		_menuYesOrNo.setYesClickFunc(new CallableAction(menuYesOrNo_yes));
		_menuYesOrNo.setNoClickFunc(new CallableAction(menuYesOrNo_no));
		_menuWarning.setOkButtonClickFunc(new CallableAction(menuWarning_ok));
	}

	/// <summary>
	/// Builds the player units, quiets every unit's weapons until the battle starts, and hides the
	/// menus and panels Awake switched on.
	/// </summary>
	public virtual void Start()
	{
		_inputFlag = true;
		Transform trans = GameObject.Find("Canvas").transform;

		// Fixed number of formation slots; the arrays and the loop below all use it.
		int _num = 10;
		_playerUnits = new Unit[_num];
		_playerUnitPilotIDs = new int[_num];

		for(int _i = 0; _i < _num; _i++){
			// A negative unit ID marks an empty formation slot, which stays null in _playerUnits.
			if(Data_Formation.getFormationUnitID(_i) < 0) continue;

			_playerUnits[_i] = (Unit)Common.createResourcesObj("Prefab/" + Data_Unit.getUnits_Name(Data_Formation.getFormationUnitID(_i))).GetComponent(typeof(Unit));

			// Created units stay inactive until settingUnitIconClick places them on a marker.
			_playerUnits[_i].gameObject.SetActive(false);
			((CharacterStatus)_playerUnits[_i].GetComponent(typeof(CharacterStatus))).setPilotID(Data_Formation.getFormationPilotID(_i));
			((CharacterStatus)_playerUnits[_i].GetComponent(typeof(CharacterStatus))).setPartsID(Data_Formation.getFormationPartsID(_i));

			// Runs after the pilot and parts IDs are set on CharacterStatus, since those are what
			// the pilot settings come from.
			_playerUnits[_i].pilotStatusSetting();

			_playerUnits[_i].setUnitID(_i + 1);

			// Weapons stay off during deployment; _gameStart turns them on.
			_playerUnits[_i].setWeaponActive(false);

			// プレイヤーユニット設定
			_playerUnits[_i].playerUnit = true;

			_playerUnits[_i].setSelectUnitIcon();

			// パーツ初期セット
			_playerUnits[_i].partsSetting();

			// スキル名
			if(string.IsNullOrEmpty( Data_Pilot.getPilots_SkillName(Data_Formation.getFormationPilotID(_i)) ) == false){
				((CharacterStatus)_playerUnits[_i].GetComponent(typeof(CharacterStatus))).setSkillName( ((Unit_Skill)Common.getSkillObj( Data_Pilot.getPilots_SkillName(Data_Formation.getFormationPilotID(_i)) ).GetComponent(typeof(Unit_Skill))).detailsName);
			}else{
				((CharacterStatus)_playerUnits[_i].GetComponent(typeof(CharacterStatus))).setSkillName("なし");
			}

			_statusAll.setUnitIconImage(_i, Data_Pilot.getPilots_Name( Data_Formation.getFormationPilotID(_i) ));
		}
		// The menu and Data_Stage receive the whole ten-slot array, null slots included.
		_menuUnit.loadDatas(_playerUnits);
		Data_Stage.setPlayerUnits(_playerUnits);

		GameObject[] _objs;

		// FindGameObjectsWithTag returns only active objects, so the inactive units created above
		// are not included; this loop covers units already placed in the scene.
		_objs = GameObject.FindGameObjectsWithTag("Unit");

		int _length = _objs.Length;
		for(var _i = 0; _i < _length; _i++){
			Unit _unit = (Unit)_objs[_i].GetComponent(typeof(Unit));

			_unit.setWeaponActive(false);

			// プレイヤーユニットカーソルを設定
			if(_unit.playerUnit == true){
				_unit.setSelectUnitIcon();
			}
		}

		// Enemy weapons are also held off until _gameStart.
		_objs = GameObject.FindGameObjectsWithTag("Unit_Enemy");

		_length = _objs.Length;
		for(var _i = 0; _i < _length; _i++){
			((Unit)_objs[_i].GetComponent(typeof(Unit))).setWeaponActive(false);
		}

		_statusAll.gameObject.SetActive(false);
		_statusUnit.gameObject.SetActive(false);
		_effectRange.gameObject.SetActive(false);
		_effectRangeSub.gameObject.SetActive(false);

		_menuUnit.gameObject.SetActive(false);
		_menuYesOrNo.gameObject.SetActive(false);
		_menuWarning.gameObject.SetActive(false);
		_menuEndScore.gameObject.SetActive(false);

		// Hides the zoom and start buttons.
		setButtonActive(false);

		_statusAll.setStageName("[" + Data_Stage.stageTitle + "]");
		_statusAll.setUnitIconsClickFunc(new CallableIntFunc(statusAllUnitIconClick));
	}

	/// <summary>
	/// Handles the mouse each frame: left button drags the camera and selects, right button builds
	/// or cancels a group selection, and the status panel follows the hovered unit.
	/// </summary>
	public virtual void Update()
	{
		// Resets the sound-effect play record every frame, whether or not input is processed.
		SoundPlay.resetPlaySEData();

		if(!_updateLockFlag && !Common.uiEnter){
			_selectCursor.hitCheck();

			if(_inputFlag == true){
				bool _mouseMove = false;
				if(Input.mousePosition.x != _saveMousePosition.x || Input.mousePosition.y != _saveMousePosition.y){
					_saveMousePosition.x = Input.mousePosition.x;
					_saveMousePosition.y = Input.mousePosition.y;
					_mouseMove = true;
				}

				// ポイント選択
				if(Input.GetMouseButtonDown(0)){
					_mouseButtonLeftDownFlag = true;

					// UI raycasts are disabled while the left button is held and turned back on at
					// button-up, so a camera drag is not taken as a UI click.
					Common.uiButtonsRaycastActive(false);
					_camera.startPosition(Input.mousePosition.x, Input.mousePosition.y);

					pointSelectLeft();
				}
				if(Input.GetMouseButtonUp(0)){
					_mouseButtonLeftDownFlag = false;
					Common.uiButtonsRaycastActive(true);

					_camera.savePosition();
				}

				// ポイント右選択
				if(Input.GetMouseButtonDown(1)){
					_mouseButtonRightDownFlag = true;

					pointSelectRight();
				}
				if(Input.GetMouseButtonUp(1)){
					_mouseButtonRightDownFlag = false;

					// Right-button release ends the line selection; if it caught any units, the
					// game enters group move mode and hides the status panels.
					if(_gameStartFlag == true && !_moveFlag){
						_selectObjs = _selectLine.getSelectUnits();

						if(_selectObjs != null){
							_selectLine.setMoveLineEnabled(true);

							_statusUnit.gameObject.SetActive(false);
							_effectRange.gameObject.SetActive(false);
							_effectRangeSub.gameObject.SetActive(false);

							_moveFlag = true;
							// Forces the move lines to be positioned in the same frame instead of
							// waiting for the next mouse movement.
							_mouseMove = true;
						}
						_selectLine.selectEnd();
					}
				}

				// カメラ移動
				if(_mouseButtonLeftDownFlag == true){
					_camera.endPosition(Input.mousePosition.x, Input.mousePosition.y);
					_statusAll.setPoint(_camera.transform.position.x, _camera.transform.position.z); 
				}


				// 右クリック中の選択ユニットを設定
				if(_mouseButtonRightDownFlag == true && _gameStartFlag == true && !_moveFlag){
					// Extends the selection to the current world point under the mouse while the
					// right button is held.
					_selectLine.selectMove(MousePosition.getPosition());
				}

				// ステータス更新
				if(!_moveFlag){
					GameObject _selectObj = _selectCursor.getSelectObj();
					
					if(_selectObj != null){
						// Only objects tagged "Unit" refresh the status panel; hovering anything
						// else leaves the panels as they were.
						if(_selectObj.tag == "Unit"){
							Unit _unit = (Unit)_selectObj.GetComponent(typeof(Unit));
							
							_statusUnit.setUnitData(_unit);
							
							_effectRange.setWeaponData(_unit.getWeapon());
							_effectRangeSub.setWeaponData(_unit.getSubWeapon());
						}
					}else{
						_statusUnit.gameObject.SetActive(false);
						_effectRange.gameObject.SetActive(false);
						_effectRangeSub.gameObject.SetActive(false);
					}
				// ユニット移動
				}else{
					// In group move mode the move line follows the mouse, updated once per
					// non-null entry.
					if(_selectObjs != null){
						if(_mouseMove == true){
							int _num = _selectLine.getSelectUnitCount();
							for(int _i = 0; _i < _num; _i++){
								if(_selectObjs[_i]) _selectLine.setMoveLinePosition(MousePosition.getPosition());
							}
						}
					}else if(_selectObj){
						if(_mouseMove == true){
							Vector3 _pos = MousePosition.getPosition();
							((CharacterMove)_selectObj.GetComponent(typeof(CharacterMove))).setLinePosition(_pos.x, _pos.z);
						}
					}else{
						// Move mode with neither a group nor a single unit is cleared here.
						_moveFlag = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Left click in move mode issues the move; otherwise it selects a player unit after the start
	/// or opens the unit menu for a point marker before it.
	/// </summary>
	public virtual void pointSelectLeft()
	{
		if(_moveFlag == true){
			if(_selectObjs != null){
				int _num = _selectLine.getSelectUnitCount();

				for(int _i = 0; _i < _num; _i++){
					if(_selectObjs[_i]){
						CharacterMove _move = (CharacterMove)_selectObjs[_i].GetComponent(typeof(CharacterMove));

						((Unit)_selectObjs[_i].GetComponent(typeof(Unit))).setSelectUnitIconEnabled(false);

						// getMovePosition gives each unit its own target from its current position
						// and the clicked point.
						Vector3 _pos = _selectLine.getMovePosition(_selectObjs[_i].transform.position, MousePosition.getPosition());
						_move.setLinePosition(_pos.x, _pos.z);
						_move.move(_pos.x, _pos.z);
					}
				}
				_selectObjs = null;
				_selectLine.setMoveLineEnabled(false);
				// Clears _selectObj and _moveFlag after the group has been ordered.
				moveObjMode(null);
			}else if(_selectObj){
				((Unit)_selectObj.GetComponent(typeof(Unit))).setSelectUnitIconEnabled(false);

				Vector3 _pos = MousePosition.getPosition();
				((CharacterMove)_selectObj.GetComponent(typeof(CharacterMove))).move(_pos.x, _pos.z);
				moveObjMode(null);
			}
		}else{
			// ユニット選択
			if(_gameStartFlag == true){
				GameObject _selectObj = _selectCursor.getSelectObj();
				if(_selectObj != null){
					Unit _unit = (Unit)_selectObj.GetComponent(typeof(Unit));
					if(_unit && _unit.playerUnit == true){
						_statusUnit.gameObject.SetActive(false);
						_effectRange.gameObject.SetActive(false);
						_effectRangeSub.gameObject.SetActive(false);

						_unit.setSelectUnitIconEnabled(true);
						moveObjMode(_selectObj);
					}
				}
			}else{
				GameObject _selectObj = _selectCursor.getSelectObj();
				if(_selectObj != null){
					// Strips the prefix and accepts only digits, so "Unit_3" selects marker 3
					// while a name such as "Unit_A" is ignored; placed units are renamed
					// "Unit_<marker>", so clicking one reopens the menu for its marker.
					string _num = _selectObj.name.Replace("Unit_", string.Empty);

					if(Regex.IsMatch(_num, "^[0-9]+$")){
						playSe();

						_selectPointMarkerID = Convert.ToInt32(_num);

						_menuUnit.gameObject.SetActive(true);

						// Blocks scene input while the unit menu is open; the menu's callbacks
						// call menuMode(false).
						menuMode(true);
					}
				}
			}
		}
	}
	/// <summary>
	/// Right click in move mode cancels it: every selected unit gets moveComplete, its selection
	/// icon is hidden, and both selection fields are cleared.
	/// </summary>
	public virtual void pointSelectRight()
	{
		if(_moveFlag == true){
			if(_selectObjs != null){
				int _num = _selectLine.getSelectUnitCount();
				for(int _i = 0; _i < _num; _i++){
					if(_selectObjs[_i]){
						((CharacterMove)_selectObjs[_i].GetComponent(typeof(CharacterMove))).moveComplete();
						((Unit)_selectObjs[_i].GetComponent(typeof(Unit))).setSelectUnitIconEnabled(false);
					}
				}
				_selectObjs = null;
				_selectLine.setMoveLineEnabled(false);
			}
			if(_selectObj != null){
				// Skips the single-unit cancel when the object has no CharacterMove.
				if((CharacterMove)_selectObj.GetComponent(typeof(CharacterMove))){
					((CharacterMove)_selectObj.GetComponent(typeof(CharacterMove))).moveComplete();
					((Unit)_selectObj.GetComponent(typeof(Unit))).setSelectUnitIconEnabled(false);
				}
			}
			moveObjMode(null);
		}
	}

	/// <summary>
	/// Locking hides the cursor and the status panels; unlocking only clears the flag and turns
	/// nothing back on.
	/// </summary>
	public virtual void setUpdateLockFlag(bool flag)
	{
		_updateLockFlag = flag;
		if(flag == true){
			_selectCursor.setEnabled(false);

			_statusUnit.gameObject.SetActive(false);
			_effectRange.gameObject.SetActive(false);
			_effectRangeSub.gameObject.SetActive(false);
		}
	}

	public virtual void moveObjMode(GameObject obj)
	{
		if(obj != null){
			_moveFlag = true;
			_selectObj = obj;
		}else{
			_moveFlag = false;
			_selectObj = null;
		}
	}

	/// <summary>
	/// Update does not run while _inputFlag is false, so a left-button release during the menu is
	/// never handled; raycasts are enabled here so menu buttons respond anyway.
	/// </summary>
	public virtual void menuMode(bool flag)
	{
		if(flag == true){
			_inputFlag = false;
			_selectCursor.gameObject.SetActive(false);

			Common.uiButtonsRaycastActive(true);
		}else{
			_inputFlag = true;
			_selectCursor.gameObject.SetActive(true);

			// Resets the camera drag origin to the current mouse position so the view does not
			// jump when input resumes.
			_camera.startPosition(Input.mousePosition.x, Input.mousePosition.y);
		}
	}

	/// <summary>
	/// Places the formation unit in slot id on the marker _selectPointMarkerID, first hiding any
	/// unit already there.
	/// </summary>
	public virtual void settingUnitIconClick(int id)
	{
		playSe();

		GameObject _idxObj = GameObject.Find("Unit_"+_selectPointMarkerID);
		if(_idxObj){
			// Renaming to "Unit" frees the "Unit_<n>" name for the new unit, and the digit check
			// in pointSelectLeft no longer matches the hidden one.
			_idxObj.name = "Unit";

			_idxObj.SetActive(false);

			_menuUnit.initUnitPlayerPointMarkerID(_selectPointMarkerID);
		}

		// Path lookup: the child named by the marker number under PlayerPointMarkers.
		GameObject _newObj = GameObject.Find("PlayerPointMarkers/"+_selectPointMarkerID).transform.gameObject;

		_playerUnits[id].gameObject.SetActive(true);
		_playerUnits[id].gameObject.name = "Unit_"+_selectPointMarkerID;

		float _x = _newObj.transform.position.x;
		// Copies only x and z from the marker; the unit keeps its own height.
		Vector3 _playerUnitPos = _playerUnits[id].transform.position; _playerUnitPos.x = _x; _playerUnits[id].transform.position = _playerUnitPos;

		float _z = _newObj.transform.position.z;
		_playerUnitPos = _playerUnits[id].transform.position; _playerUnitPos.z = _z; _playerUnits[id].transform.position = _playerUnitPos;

		((CharacterMove)_playerUnits[id].GetComponent(typeof(CharacterMove))).moveComplete();

		_selectUnitID = id;
		_menuUnit.setUnitPlayerPointMarkerID(_selectUnitID, _selectPointMarkerID);

		_menuUnit.close();
		menuMode(false);
	}

	/// <summary>
	/// Clears marker _selectPointMarkerID: hides the unit on it and resets the menu's record for
	/// that marker.
	/// </summary>
	public virtual void settingUnitIconRemoveClick()
	{
		playSe();

		GameObject _idxObj = GameObject.Find("Unit_"+_selectPointMarkerID);
		if(_idxObj){
			_idxObj.name = "Unit";

			_idxObj.SetActive(false);
		}

		GameObject _newObj = GameObject.Find("PlayerPointMarkers/"+_selectPointMarkerID).transform.gameObject;

		_menuUnit.initUnitPlayerPointMarkerID(_selectPointMarkerID);
		_menuUnit.iconEnter(0);

		_menuUnit.close();
		menuMode(false);
	}
	/// <summary>
	/// Moves the camera over the chosen unit over 0.5, keeping the camera's own height; inactive or
	/// null slots are ignored.
	/// </summary>
	public virtual void statusAllUnitIconClick(int id)
	{
		playSe();

		// The sound plays even when the lock makes the click do nothing.
		if(_updateLockFlag) return;

		if(_playerUnits[id] && _playerUnits[id].gameObject.activeSelf == true) _camera.move(_playerUnits[id].transform.position.x, _camera.transform.position.y, _playerUnits[id].transform.position.z, 0.5f, null);
	}

	/// <summary>
	/// Opens the start confirmation when the menu reports a placed unit, otherwise a warning; the
	/// actual start happens in _gameStart when the dialog's yes is pressed.
	/// </summary>
	public virtual void gameStart()
	{
		playSe();

		if(_menuUnit.checkSettingUnit() == true){
			menuMode(true);
			_menuYesOrNo.setText("開始しますか？");
			_menuYesOrNo.gameObject.SetActive(true);
		}else{
			menuMode(true);
			_menuWarning.setText("ユニットが配置されていません。");
			_menuWarning.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Switches the stage from deployment to battle and must run only once, since it destroys the
	/// deployment UI and _gameStartFlag keeps menuYesOrNo_yes from calling it again.
	/// </summary>
	private void _gameStart(){
		int _i = 0;

		_gameStartFlag = true;

		// The unit menu, the warning and the point markers are destroyed because deployment is
		// over; the fields keep references to destroyed objects afterwards.
		Destroy(_menuWarning.gameObject);
		Destroy(_menuUnit.gameObject);
		Destroy(GameObject.Find("PlayerPointMarkers").transform.gameObject);

		// Markers are looked up as MovePointMarkers_1, _2 and so on, up to 100, stopping at the
		// first missing number: with _1 and _2 present and _3 missing, _4 is never checked.
		for(_i = 0; _i < 100; _i++){
			int _num = _i + 1;
			GameObject _obj = GameObject.Find("MovePointMarkers_" + _num);
			if(_obj){
				((MovePointMarkers)_obj.GetComponent(typeof(MovePointMarkers))).allHide();
			}else{
				break;
			}
		}

		int _length = _playerUnits.Length;
		for(_i = 0; _i < _length; _i++){
			// Only active placed units take part; their pilot IDs are saved for the end score, and
			// every other slot gets -1 and an inactive icon.
			if(_playerUnits[_i] && _playerUnits[_i].gameObject.activeSelf == true){
				_playerUnitPilotIDs[_i] = ((CharacterStatus)_playerUnits[_i].GetComponent(typeof(CharacterStatus))).getPilotID();

				_statusAll.setUnitIconActive(_i ,true);

				// スキル設定
				_playerUnits[_i].skillSetting();

				// ゲーム開始時パーツ設定
				_playerUnits[_i].partsGameStartSetting();

				// 気力自動回復
				_playerUnits[_i].energyAutoCharge();

				// Units with a Unit_SpecialWeapon component keep their weapons off here.
				if(! (Unit_SpecialWeapon)_playerUnits[_i].GetComponent(typeof(Unit_SpecialWeapon))){
					_playerUnits[_i].setWeaponActive(true);
				}
			}else{
				_playerUnitPilotIDs[_i] = -1;

				_statusAll.setUnitIconActive(_i ,false);
			}
		}

		// Counts player-side NPC units that are not move-locked to size the line selection below.
		int _unitNumber = 0;
		GameObject[] _objs;

		_objs = GameObject.FindGameObjectsWithTag("Unit");

		_length = _objs.Length;
		for(_i = 0; _i < _length; _i++){
			if((Unit_Npc)_objs[_i].GetComponent(typeof(Unit_Npc))){

				Unit_SpecialWeapon _specialWeapon = (Unit_SpecialWeapon)_objs[_i].GetComponent(typeof(Unit_SpecialWeapon));

				Unit _unit = (Unit)_objs[_i].GetComponent(typeof(Unit));

				if(!_specialWeapon){
					_unit.setWeaponActive(true);
				}

				// NPCs with a special weapon charge energy only when that component's
				// energyAutoCharge is set.
				if(_unit.playerUnit == true && !_unit.moveLock){
					if(!_specialWeapon){
						_unit.energyAutoCharge();
					}else{
						if(_specialWeapon.energyAutoCharge == true) _unit.energyAutoCharge();
					}
					_unitNumber++;
				}
			}
		}
		// Capacity is ten player slots plus the NPCs counted above: three NPCs give 13.
		if(_unitNumber > 0) _selectLine.intSelectUnits(10 + _unitNumber);


		_objs = GameObject.FindGameObjectsWithTag("Unit_Enemy");
		int _takeOffEnemyNum = 0;
		SceneBattle_OneSecondRoop _oneSecondRoop = (SceneBattle_OneSecondRoop)this.GetComponent(typeof(SceneBattle_OneSecondRoop));

		_length = _objs.Length;
		for(_i = 0; _i < _length; _i++){
			((Unit)_objs[_i].GetComponent(typeof(Unit))).setWeaponActive(true);

			// Removes the first space and everything after it, so "Tank (2)" is recorded as
			// "Tank".
			setSettingEnemyNames(Regex.Replace(_objs[_i].name, " .*", string.Empty));

			if((Unit_Enemy_TakeOff)_objs[_i].GetComponent(typeof(Unit_Enemy_TakeOff))){
				_takeOffEnemyNum++;

				Unit_Enemy_TakeOff _takeOff = (Unit_Enemy_TakeOff)_objs[_i].GetComponent(typeof(Unit_Enemy_TakeOff));

				int _takeOffEnemyLength = _takeOff.takeOffEnemys.Length;
				// Enemies that launch other enemies also register the names they launch.
				for(int _j = 0; _j < _takeOffEnemyLength; _j++) setSettingEnemyNames(_takeOff.takeOffEnemys[_j]);
			}
		}
		// A second pass fills an array of exactly the counted size.
		if(_takeOffEnemyNum > 0){
			Unit_Enemy_TakeOff[] _takeOffEnemies = new Unit_Enemy_TakeOff[_takeOffEnemyNum];
			int _idx = 0;
			for(_i = 0; _i < _length; _i++){
				Unit_Enemy_TakeOff _takeOff = (Unit_Enemy_TakeOff)_objs[_i].GetComponent(typeof(Unit_Enemy_TakeOff));
				if(_takeOff){
					_takeOffEnemies[_idx] = _takeOff;
					_idx++;
				}
			}
			_oneSecondRoop.setTakeOffEnemys(_takeOffEnemies);
		}


		Transform trans = GameObject.Find("Canvas").transform;

		trans.Find("Buttons/Button_GameStart").gameObject.SetActive(false);
		trans.Find("Buttons/Button_GameRetire").gameObject.SetActive(true);

		// Shows the phase name, closes it through endTimerExitEffect with 2, then resets the serif
		// flag of the one-second loop.
		setEndTimerStatusPhaseName("作戦開始", 2, new CallableAction(delegate(){_oneSecondRoop.initFirstStatusSerifFlag();}));

		_oneSecondRoop.setPlayerUnits(_playerUnits);

		// The stage hook runs after all units are set up and before the first loop tick.
		specialGameStartFunc();

		_oneSecondRoop.oneSecondRoop();
	}

	public virtual void touchAreaClick() { _sceneBattleSerifEffect.touchAreaClick(); }

	public virtual void buttonClick_zoomIn()
	{
		playSe();
		_camera.zoomIn();
	}

	public virtual void buttonClick_zoomOut()
	{
		playSe();
		_camera.zoomOut();
	}

	public virtual void menuYesOrNo_yes()
	{
		playSe();

		// One dialog serves three cases: before the start yes starts the battle, after game over
		// it reloads the current scene, and on retire it disables the player units and returns to
		// the main menu.
		if(!_gameStartFlag) _gameStart();
		else if(_gameOverFlag == true) sceneChange(SceneManager.GetActiveScene().name);
		else if(_gameRetireFlag == true){
			playerUnits_EndMode();
			sceneChange("MainMenu");
		}

		menuMode(false);
		_menuYesOrNo.close();
	}
	/// <summary>
	/// After game over, no returns to the main menu; in every other case it only closes the dialog.
	/// </summary>
	public virtual void menuYesOrNo_no()
	{
		playSe();

		if(_gameOverFlag == true) sceneChange("MainMenu");

		menuMode(false);
		_menuYesOrNo.close();
	}

	public virtual void menuWarning_ok()
	{
		playSe();

		menuMode(false);
		_menuWarning.close();
	}

	public virtual void menuUnit_close()
	{
		playSe();

		menuMode(false);
		_menuUnit.close();
	}

	/// <summary>
	/// Switches the zoom-in, zoom-out and start buttons together.
	/// </summary>
	public virtual void setButtonActive(bool flag)
	{
		Transform trans = GameObject.Find("Canvas").transform;
		trans.Find("Buttons/Button_ZoomIn").gameObject.SetActive(flag);
		trans.Find("Buttons/Button_ZoomOut").gameObject.SetActive(flag);
		trans.Find("Buttons/Button_GameStart").gameObject.SetActive(flag);
	}

	/// <summary>
	/// Refreshes HP and energy gauges for active units; a slot whose unit is gone or inactive has
	/// its icon switched off once.
	/// </summary>
	public virtual void statusUnitHPUpdate()
	{
		int _num = _playerUnits.Length;
		for(int _i = 0; _i < _num; _i++){
			if(_playerUnits[_i] && _playerUnits[_i].gameObject.activeSelf == true){
				CharacterStatus _status = (CharacterStatus)_playerUnits[_i].GetComponent(typeof(CharacterStatus));

				_statusAll.setUnitIconHpGauge(_i, _status.hp, _status.getMaxHp());
				_statusAll.setUnitIconEnGauge(_i, _playerUnits[_i].energy, _playerUnits[_i].energyLimit);
			}else{
				if(_statusAll.getUnitIconActive(_i)) _statusAll.setUnitIconActive(_i, false);
			}
		}
	}
	public virtual void setStatusPhaseName(string name) { _statusPhase.changeEffect(name, null); }
	/// <summary>
	/// num is passed to endTimerExitEffect and func runs through it after the phase effect
	/// finishes.
	/// </summary>
	public virtual void setEndTimerStatusPhaseName(string name, int num, Boo.Lang.ICallable func)
	{
		_statusPhase.changeEffect(name, new CallableAction(delegate(){_statusPhase.endTimerExitEffect(num, func);}));
	}

	/// <summary>
	/// Sets the game-over flag so the dialog's yes retries and no leaves.
	/// </summary>
	public virtual void gameOverMode()
	{
		_gameOverFlag = true;
		menuMode(true);
		_menuYesOrNo.setText("リトライしますか？");
		_menuYesOrNo.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sets the retire flag so the dialog's yes disables the player units and returns to the main
	/// menu.
	/// </summary>
	public virtual void gameRetireMode()
	{
		playSe();

		_gameRetireFlag = true;
		menuMode(true);
		_menuYesOrNo.setText("撤退しますか？");
		_menuYesOrNo.gameObject.SetActive(true);
	}

	public virtual void skipSerifEffect()
	{
		playSe();
		_sceneBattleSerifEffect.skipEffect();
	}

	// 開始エフェクト
	public virtual void setStartEffect(Boo.Lang.ICallable func) { _startEffect = func; }
	public virtual Boo.Lang.ICallable getStartEffect() { return _startEffect; }
	public virtual void startEffect() { if(_startEffect != null) _startEffect.Call(new object[0]); }

	// 終了エフェクト
	public virtual void setEndEffect(Boo.Lang.ICallable func) { _endEffect = func; }
	public virtual Boo.Lang.ICallable getEndEffect() { return _endEffect; }
	/// <summary>
	/// Ends the battle: hides retire, disables player units, marks every recorded enemy name as
	/// released, then runs the end effect if one is set or opens the score menu directly.
	/// </summary>
	public virtual void endEffect()
	{
		Transform trans = GameObject.Find("Canvas").transform;
		trans.Find("Buttons/Button_GameRetire").gameObject.SetActive(false);

		playerUnits_EndMode();

		foreach(object Key in _settingEnemyNames.Keys) Data_ClearFlag.setEnemyUnitRelease(Convert.ToString(Key));


		if(_endEffect != null){
			// End mode is set on the serif component before the end effect runs.
			_sceneBattleSerifEffect.setEndMode(true);
			_endEffect.Call(new object[0]);
		}else{
			menuEndScore();
		}
	}

	/// <summary>
	/// Disables each player unit's BoxCollider and weapons; null slots are skipped.
	/// </summary>
	public virtual void playerUnits_EndMode()
	{
		int _num = _playerUnits.Length;
		for(int _i = 0; _i < _num; _i++){
			if(_playerUnits[_i]){
				((BoxCollider)_playerUnits[_i].GetComponent(typeof(BoxCollider))).enabled = false;
				_playerUnits[_i].setWeaponActive(false);
			}
		}
	}

	public virtual void setUnitPartsName(string str) { _unitPartsName = str; }

	/// <summary>
	/// Before loading the score, slots whose unit object is now null but that had a pilot are
	/// checked, and a pilot with that particular name has its data reset and is passed on as -1.
	/// </summary>
	public virtual void menuEndScore()
	{
		_menuEndScore.gameObject.SetActive(true);

		int _num = _playerUnits.Length;
		for(int _i = 0; _i < _num; _i++){
			// Unity's equality treats a destroyed unit as null, so this matches units lost during
			// the battle as well as never-created slots that were given a pilot ID.
			if(_playerUnits[_i] == null && _playerUnitPilotIDs[_i] != -1){
				if(Data_Pilot.getPilots_Name(_playerUnitPilotIDs[_i]) == "本部隊員"){
					Data_Pilot.initPilotData(_playerUnitPilotIDs[_i]);
					_playerUnitPilotIDs[_i] = -1;
				}
			}
		}

		_menuEndScore.loadDatas(_unitPartsName, _playerUnitPilotIDs, _playerUnits);
	}

	/// <summary>
	/// The first click while the score effect plays finishes it; a later click leaves for the main
	/// menu.
	/// </summary>
	public virtual void menuEndScoreClick()
	{
		if(_menuEndScore.checkEffectActive() == true) _menuEndScore.endEffect();
		else sceneChange("MainMenu");
	}

	/// <summary>
	/// Locks input, sets the end flag, clears the player units held by Data_Stage, and loads the
	/// scene only after the fade-out finishes.
	/// </summary>
	public virtual void sceneChange(string name)
	{
		_endFlag = true;
		_updateLockFlag = true;

		Data_Stage.initPlayerUnits();

		Transform trans = GameObject.Find("Canvas").transform;
		UI_Fade _fade = (UI_Fade)trans.Find("FadeImage").GetComponent(typeof(UI_Fade));
		_fade.fadeOutEffect(new CallableAction(delegate(){SceneManager.LoadScene(name);}));
	}

	/// <summary>
	/// The name parameter is ignored; the whole set is returned.
	/// </summary>
	public virtual Boo.Lang.Hash getSettingEnemyNames(string name) { return _settingEnemyNames; }
	/// <summary>
	/// Adds the name only when it is absent or falsy, so duplicates keep the value 1.
	/// </summary>
	public virtual void setSettingEnemyNames(string name) { if(! Boo.Lang.Runtime.RuntimeServices.ToBool(_settingEnemyNames[name])) _settingEnemyNames[name] = 1; }

	public virtual bool getEndFlag() { return _endFlag; }
	public virtual void setEndFlag(bool flag) { _endFlag = flag; }

	public virtual void setSpecialGameStartFunc(Boo.Lang.ICallable func) {_specialGameStartFunc = func;}
	/// <summary>
	/// Runs the stored start hook with no arguments, or does nothing when none is set.
	/// </summary>
	public virtual void specialGameStartFunc() {if(_specialGameStartFunc != null) _specialGameStartFunc.Call(new object[0]);}

	public virtual void setSpecialOneSecondRoopFunc(Boo.Lang.ICallable func) {_specialOneSecondRoopFunc = func;}
	public virtual void specialOneSecondRoopFunc() {if(_specialOneSecondRoopFunc != null) _specialOneSecondRoopFunc.Call(new object[0]);}

	/// <summary>
	/// Plays the AudioSource found on this object in Awake, if there is one.
	/// </summary>
	public virtual void playSe()
	{
		if(_audioSource) _audioSource.Play();
	}
}
