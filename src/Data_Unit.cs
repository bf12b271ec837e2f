/*
 * Stores the names of up to 40 owned units in a static array, where an empty string marks a free
 * slot. init allocates the array and then loads it, either with two starting units or from
 * DataSave. setUnitData fills the first free slot, and initUnitData frees a slot and clears that
 * id in the formation.
 */
using System;
using UnityEngine;
using Boo.Lang;

// ユニットの情報
[Serializable]
public class Data_Unit : MonoBehaviour
{
	[NonSerialized] static string[] _unitNames;
	
	// 初期化
	public static void init()
	{
		_unitNames = new string[40];
		load();
	}
	
	// ロード
	public static void load()
	{
		// ロードの確認
		if(!DataSave.getLoadCompFlag())
		{
			// Every slot starts empty so that setUnitData and checkNullUnitData can find free
			// ones.
			for (var i = 0; i < _unitNames.Length; i++) _unitNames[i] = string.Empty;
			
			_unitNames[0] = "Unit_Player_ArmouredFighter";
			_unitNames[1] = "Unit_Player_Fighter";
		}
		// ロードの完了
		else
		{
			Common.setStringArray(_unitNames, DataSave.getData_StringArray("UnitData_Name"));
		}
	}
	
	// セーブ
	public static void save()
	{
	    DataSave.setData("UnitData_Name", _unitNames);
	}
	
	// データの初期化
	public static void deleteSaveData()
	{
		DataSave.deleteHashData("UnitData_Name");
	}
	
	// ユニットの初期化
	public static void initUnitData(int id)
	{
		_unitNames[id] = string.Empty;
		Data_Formation.initFormationUnitID(id);
	}
	// ユニットの登録
	public static void setUnitData(string name)
	{
	    var len = 40;
	    
	    // When no slot is empty, the name is not stored.
	    for (var i = 0; i < len; i++) {if(_unitNames[i] == string.Empty) {_unitNames[i] = name; break;}}
	}
	// ユニットの取得
	public static string getUnits_Name(int id) {return _unitNames[id];}
	
	// ユニットの空数算出
	public static bool checkNullUnitData()
	{
	    var len = 40;
	    
	    for (var i = 0; i < len; i++) {if(_unitNames[i] == string.Empty) return true;}
	    
	    return false;
	}
}
