/*
 * Holds stage-wide state in static fields shared across the game: kill counts, stage money, pilot
 * lines keyed by pilot name, and the player's units. init resets the counters for a new stage,
 * while pilot lines and player units have their own reset methods. load, save and deleteSaveData
 * have no body.
 */
using System;
using UnityEngine;
using Boo.Lang;

// ステージの基本情報
[Serializable]
public class Data_Stage : MonoBehaviour
{
	// ステージ番号
	[NonSerialized] public static int stageID;
	// ステージ名
	[NonSerialized] public static string stageTitle;
	// ステージ経験値
	[NonSerialized] public static int stageExp;
	// ステージ報酬資金
	[NonSerialized] public static int stageMoney;
	// ステージ終了時加算資金
	[NonSerialized] public static int stageAddMoney;
	// 敵撃破数
	[NonSerialized] public static int enemykillNum;
	// 自軍ユニットの情報
	[NonSerialized] public static Unit[] _playerUnits;
	// パイロットのセリフ
	[NonSerialized] static Hash _pilotSerifs = new Hash();
	// 各ユニットによる敵撃破数
	[NonSerialized] static int[] _unitEnemykillNum = new int[12];
	
	// 初期化
	public static void init()
	{
		enemykillNum = 0;
		stageAddMoney = 0;
		
		// Zeroes all 12 per-unit slots; ids passed to addUnitEnemykillNum must be 0 to 11.
		for (var i = 0; i < _unitEnemykillNum.Length; i++) _unitEnemykillNum[i] = 0;
	}
	
	// ロード
	public static void load()
	{
	}
	
	// セーブ
	public static void save()
	{
	}
	
	// データの初期化
	public static void deleteSaveData()
	{
	}
	
	// ユニットによる敵撃破数
	public static void  addUnitEnemykillNum(int id) {
		_unitEnemykillNum[id] += 1;
	}
	/// <summary>
	/// Reads index id + 1, so getUnitEnemykillNum(0) returns _unitEnemykillNum[1], and an id of 11
	/// or more throws IndexOutOfRangeException.
	/// </summary>
	public static int getUnitEnemykillNum(int id) {return _unitEnemykillNum[id + 1];}
	
	// パイロットのセリフ管理
	public static void  initPilotSerifs() {_pilotSerifs = new Hash();}
	public static void  setPilotSerifs(string name, string serif) {_pilotSerifs[name] = serif;}
	/// <summary>
	/// Convert.ToString(object) returns an empty string when the stored value is null.
	/// </summary>
	public static string getPilotSerifs(string name) {return System.Convert.ToString(_pilotSerifs[name]);}
	
	// 自機情報の初期化
	public static void  initPlayerUnits() {_playerUnits = null;}
	// 自軍のユニット情報の設定
	public static void  setPlayerUnits(Unit[] units) {_playerUnits = units;}
	// 生存中の自軍機の数を算出
	public static int getSurvivalPlayerUnitLength()
	{
		var hitFlag = true;
		var num = 0;

		// _playerUnits must have been set by setPlayerUnits; after initPlayerUnits it is null and
		// reading Length throws.
		for (var i = 0; i < _playerUnits.Length; i++) {
			// Unity's bool conversion skips null and destroyed units, and a unit counts only while
			// its GameObject is active.
			if(_playerUnits[i] && _playerUnits[i].gameObject.activeSelf == hitFlag) num += 1;	//ユニットの生存確認。生存している場合は、カウント
		}
		
		return num;
	}
}
