/*
 * Drives the battle's repeating one-second tick. Each pass lets shipboard units, enemies and
 * takeoff enemies think, refreshes the kill count and HP status, may show one pilot line in the
 * status speech box, and runs the scene's special per-second hook. It then either reschedules
 * itself through TimerFunc or ends the battle. The line logic reads the parallel arrays built by
 * setPlayerUnits.
 */
using UnityEngine;

[System.Serializable] 
public class SceneBattle_OneSecondRoop : MonoBehaviour
{

	private TimerFunc _timerFunc;
	private SceneBattle _sceneBattle;
	private UI_Battle_StatusAll _statusAll;
	private UI_Battle_StatusSerif _statusSerif;
	private UI_Battle_StatusSerif _statusSerifEnemy;
	/// <summary>
	/// Starts at -1 so the first tick pushes the current kill count to the UI; later ticks push it
	/// only when it changes.
	/// </summary>
	private int _saveEnemykillNum = -1;
	private Unit_Enemy_TakeOff[] _takeOffEnemys;
	private Unit[] _playerUnits;
	private string[] _pilotsNames;
	/// <summary>
	/// initFirstStatusSerifFlag clears this; the next tick that can show a line then plays a random
	/// pilot's opening line and sets it back to true.
	/// </summary>
	private bool _firstStatusSerifFlag = true;
	/// <summary>
	/// These two arrays are indexed like _playerUnits, so each pilot's low-HP and shot-down lines
	/// fire at most once until setPlayerUnits rebuilds them.
	/// </summary>
	private bool[] _pinchStatusSerifFlags;
	private bool[] _destroyStatusSerifFlags;

	public void
	Awake()
	{
		_timerFunc = (TimerFunc)gameObject.AddComponent( typeof(TimerFunc) );
		
		_sceneBattle = (SceneBattle)GetComponent( typeof(SceneBattle) );
		
		Transform canvasTrans = GameObject.Find( "Canvas" ).transform;
		_statusAll = (UI_Battle_StatusAll)canvasTrans.Find( "Status/Status_All" ).GetComponent( typeof(UI_Battle_StatusAll) );
		_statusSerif = (UI_Battle_StatusSerif)canvasTrans.Find( "Status/Status_Serif" ).GetComponent( typeof(UI_Battle_StatusSerif) );
	}

	public void
	oneSecondRoop()
	{
		// _oneSecondRoop calls this again at its end, which is what keeps the tick repeating.
		_timerFunc.setFunc( new CallableAction( _oneSecondRoop ), (float)1 );
	}

	protected
	void
	_oneSecondRoop()
	{
		GameObject[] unitObjs = GameObject.FindGameObjectsWithTag( "Unit" );
		GameObject[] enemyUnitObjs = GameObject.FindGameObjectsWithTag( "Unit_Enemy" );
		
		int unitObjsNum = unitObjs.Length;
		int enemyUnitObjsNum = enemyUnitObjs.Length;
		
		int unitCount = 0;
		
		Common.setPlayerUnitObjs( unitObjs );
		Common.setEnemyUnitObjs( enemyUnitObjs );
		
		for( int i=0; i<unitObjsNum; i++ ){
			// Shipboard units think here, while NPC units are only counted for the defense-mode
			// loss check below.
			if( unitObjs[i].GetComponent(typeof(Unit_Shipboard)) ){
				((Unit_Shipboard)unitObjs[i].GetComponent(typeof(Unit_Shipboard))).thinking();
			}else if( unitObjs[i].GetComponent(typeof(Unit_Npc)) ){
				unitCount++;
			}
		}
		
		for( int i=0; i<enemyUnitObjsNum; i++ ){
			((Unit_Enemy)enemyUnitObjs[i].GetComponent(typeof(Unit_Enemy))).thinking();
		}
		
		if( _takeOffEnemys != null ){
			int takeOffEnemysNum = _takeOffEnemys.Length;
			
			for( int i=0; i<takeOffEnemysNum; i++ ){
				if( _takeOffEnemys[i] ){
					_takeOffEnemys[i].thinking();
				}
			}
		}
		
		if( Data_Stage.enemykillNum != _saveEnemykillNum ){
			_saveEnemykillNum = Data_Stage.enemykillNum;
			_statusAll.setKillNum( Data_Stage.enemykillNum );
		}
		
		_sceneBattle.statusUnitHPUpdate();

		// Lines are considered only when the speech box reports its entry or exit flag.
		if( _statusSerif.entryFlag() == true || _statusSerif.exitFlag() == true ){
			string name = string.Empty;
			string str = string.Empty;
			bool noiseFlag = false;
			
			if( !_firstStatusSerifFlag ){
				_firstStatusSerifFlag = true;
				name = _pilotsNames[Random.Range(0, _playerUnits.Length)];
				str = Data_Stage.getPilotSerifs( name+"_開始" );
			}else{
				int playerUnitsNum = _playerUnits.Length;
				
				// If several pilots qualify in one tick, all of them get their flags set, but name
				// and str keep only the last one's line.
				for( int i=0; i<playerUnitsNum; i++ ){
					if( _playerUnits[i] ){
						if( !_pinchStatusSerifFlags[i] ){
							CharacterStatus status = (CharacterStatus)_playerUnits[i].GetComponent(typeof(CharacterStatus));
							// A ratio below 0.4 fires the low-HP line. For example, 30/100 = 0.3
							// fires and 40/100 = 0.4 does not; because the test is written as
							// !(>=), a NaN ratio also fires.
							float hpRatio = (float)(System.Convert.ToDouble(status.getHp()) / System.Convert.ToDouble(status.getMaxHp()));
							
							if( !_pinchStatusSerifFlags[i] && !(hpRatio >= 0.4f) ){
								_pinchStatusSerifFlags[i] = true;
								name = _pilotsNames[i];
								str = Data_Stage.getPilotSerifs( name+"_瀕死" );
							}
						}
					}else{
						// A unit that tests false here has been destroyed, so its pilot gets the
						// shot-down line with the noise effect.
						if( !_destroyStatusSerifFlags[i] ){
							_destroyStatusSerifFlags[i] = true;
							name = _pilotsNames[i];
							str = Data_Stage.getPilotSerifs( _pilotsNames[i]+"_撃墜" );
							noiseFlag = true;
						}
					}
				}
			}
			
			if( str != string.Empty ){
				_statusSerif.setNoiseEffectFlag( noiseFlag );
				// A box that has exited plays its entry animation, while an open box swaps its
				// text instead; either way it closes 5 seconds later.
				if( _statusSerif.exitFlag() == true ){
					_statusSerif.entryEffect( name, name+"\n「"+str+"」", new CallableAction( delegate(){ _statusSerif.endTimerExitEffect( (float)5, null ); } ) );
				}else{
					_statusSerif.changeEffect( name, name+"\n「"+str+"」", new CallableAction( delegate(){ _statusSerif.endTimerExitEffect( (float)5, null ); } ) );
				}
			}
		}
		
		_sceneBattle.specialOneSecondRoopFunc();
		
		// No enemies left shows the end effect at once. No player units, or no NPCs left in NPC
		// defense mode, leads to game over after 2 seconds. Only the last branch reschedules the
		// tick.
		if( !_sceneBattle.getEndFlag() ){
			if( enemyUnitObjsNum == 0 ){
				_sceneBattle.endEffect();
			}else if( unitObjsNum == 0 ){
				_timerFunc.setFunc( new CallableAction( delegate(){ _sceneBattle.gameOverMode(); } ), (float)2 );
			}else if( _sceneBattle.unitNpcDefenseMode == true && unitCount == 0 ){
				_timerFunc.setFunc( new CallableAction( delegate(){ _sceneBattle.gameOverMode(); } ), (float)2 );
			}else{
				oneSecondRoop();
			}
		}
	}
	
	public void
	setPlayerUnits( Unit[] playerUnits )
	{
		int count = 0;
		int unitsNum = playerUnits.Length;
		Unit[] units = new Unit[unitsNum];

		// Keeps the non-null, active units in order, so [A, null, inactive C, D] becomes [A, D],
		// and pilot names are stored at the same indexes.
		for( int i=0; i<unitsNum; i++ ){
			if( playerUnits[i] && playerUnits[i].gameObject.activeSelf==true ){
				units[count] = playerUnits[i];
				count++;
			}
		}
		
		_playerUnits = new Unit[count];
		_pilotsNames = new string[count];
		
		for( int i=0; i<count; i++ ){
			_playerUnits[i] = units[i];
			CharacterStatus status = (CharacterStatus)_playerUnits[i].GetComponent(typeof(CharacterStatus));
			_pilotsNames[i] = Data_Pilot.getPilots_Name( status.getPilotID() );
		}
		
		_pinchStatusSerifFlags = new bool[count];
		_destroyStatusSerifFlags = new bool[count];
	}
	
	public void
	setTakeOffEnemys( Unit_Enemy_TakeOff[] takeOffEnemys )
	{
		_takeOffEnemys = takeOffEnemys;
	}
	
	public void
	initFirstStatusSerifFlag()
	{
		_firstStatusSerifFlag = false;
	}
	
	public void
	setStatusSerif( string name, string str )
	{
		_statusSerif.changeEffect( name, name+"\n「"+str+"」", new CallableAction( delegate(){ _statusSerif.endTimerExitEffect( (float)5, null ); } ) );
	}	
}
