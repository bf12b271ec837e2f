/*
 * Keeps game data in a static hash of string keys and values and stores it in PlayerPrefs under
 * Common.saveID plus "data". The setData overloads turn ints, strings, bools and their 1-D and 2-D
 * arrays into strings, with commas between elements, underscores between rows, and bools as "1" or
 * empty. save() joins the entries as "key:value|", writes each UTF-8 byte as a decimal number
 * followed by a space, and rewrites the result through the getRStrs table; load() reverses these
 * steps and replaces the hash. The getData methods parse values back and return a default when
 * Boo's ToBool judges an entry false, as it does for a missing key. Every method shares the one
 * hash, so call load before reading stored data and save after writing it.
 */
using UnityEngine; // GameObject, MonoBehaviour, ...
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class DataSave : MonoBehaviour {
	// 暗号化している為、プレイヤーが書き換え等不正な事が出来ないようにしている為です。
	// その代わり改変や解析が出来るような方を防ぐことが出来ないですが。
	public static string[] getRStrs(){
		// Each comma-separated entry is a pair split on ':'. save replaces the left part with the
		// right part, walking the table in order, and load replaces right with left, walking it
		// backwards, so the order of entries matters. The trailing comma leaves an empty last
		// element, which both loops stop before.
		return(" 44 :@,@48@:#,@44@:$,#48#:ぬ,0:あ,1:a,2:か,3:b,4:さ,5:c,6:た,7:d,8:な,9:e, :の,".Split(new char[] {','}));
	}

	// データロード
	public static void load(){
		// Built fresh, so a successful load replaces the shared hash rather than merging into it.
		Hash hash = new Hash();
		string strSave = string.Empty;

		try{
			// When the key is missing, strSave stays empty, and the hash and the flag keep their
			// previous values.
			if(PlayerPrefs.HasKey(Common.saveID+"data")==true){strSave = PlayerPrefs.GetString(Common.saveID+"data");_loadFlag = true;}
		}catch(Exception ex){
			// A PlayerPrefs failure is handled as if no data existed.
			strSave = string.Empty;
			_loadFlag = false;
		}

		// 空でない場合は復号を行いハッシュデータを作成
		if(strSave != string.Empty){
			string[] rStrs = getRStrs();
			// The substitutions are undone in reverse of save's order, starting below the empty
			// last element.
			int rStrs_len = rStrs.Length-2;
			for(int i = rStrs_len;i>=0;i--){
				string[] ary = rStrs[i].Split(new char[]{':'});
				strSave = strSave.Replace(ary[1],ary[0]);
			}
			// Once the substitutions are reversed, only digits and spaces should remain; anything
			// else is removed so the split yields decimal byte values.
			strSave = System.Text.RegularExpressions.Regex.Replace(strSave, @"[^0-9 ]", string.Empty);
			// save ends every number with a space, so "104 105 " splits into "104", "105" and a
			// final empty element.
			string[] tstrary = strSave.Split(new char[]{' '});
			byte[] tStr = new byte[tstrary.Length];
			rStrs_len = tStr.Length-1;
			// The last slot belongs to that empty element, so it is never parsed and keeps its
			// default value of 0.
			for(int i = 0;i<rStrs_len;i++){
				tStr[i] = Convert.ToByte(tstrary[i]);
			}
			strSave = System.Text.Encoding.UTF8.GetString(tStr);
			
			string[] saveAll = strSave.Split(new char[]{'|'});
			// Every entry ends with '|', so the last piece is only the leftover tail and is
			// skipped.
			rStrs_len = saveAll.Length-1;
			for(int i = 0;i<rStrs_len;i++){
				string[] saveOne = saveAll[i].Split(new char[]{':'});
				// Only the text between the first and second ':' becomes the value, so keys and
				// values must not contain ':' or '|'. For example, "hp:10" gives hash["hp"] =
				// "10".
				hash[saveOne[0]] = saveOne[1];
			}
			_hash = hash;
		}
	}
	// データをセーブ
	public static void save(){
		string strSave = string.Empty;

		// ハッシュ情報を文字列化
		foreach(object k in _hash.Keys){
			// For example, key "hp" with value 10 adds "hp:10|".
			strSave = strSave + Convert.ToString(k) + ":" + Convert.ToString(_hash[k]) + "|";
		}


		// 文字列の所々書き換え
		byte[] tStr = System.Text.Encoding.UTF8.GetBytes(strSave);
		int tStr_len = tStr.Length;
		strSave = "";
		for(int i = 0;i<tStr_len;i++){
			// For example, "h" becomes "104 ".
			strSave = strSave + tStr[i] + " ";
		}

		string[] rStrs = getRStrs();
		tStr_len = rStrs.Length-1;
		// The last table element is the empty one after the trailing comma, so it is excluded.
		for(int i = 0;i<tStr_len;i++){
			string[] rStr = rStrs[i].Split(new char[]{':'});
			strSave = strSave.Replace(rStr[0],rStr[1]);//文字列を直接置換
		}
		//　何が入っているか考えるのが難しい状態に置換

		PlayerPrefs.SetString(Common.saveID + "data",strSave);
	}

	// 保存データ削除
	public static void deleteSaveData(){
		_hash = new Hash();
		_loadFlag = false;
		// DeleteAll removes every PlayerPrefs key, not only this save slot's entry.
		PlayerPrefs.DeleteAll();
	}
	public static bool getLoadCompFlag(){return(_loadFlag);}
	/// <summary>
	/// The key stays in the hash with an empty value and is still written by save.
	/// </summary>
	public static void deleteHashData(string name){_hash[name] = string.Empty;}
	public static void allDeleteHashData(){_hash = new Hash();}
	public static int getData_Int(string name){Hash hash = _hash;return(!(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name]))?(0):(Convert.ToInt32(hash[name])));}
	public static int[] getData_IntArray(string name){
		Hash hash = _hash;
		int[] tInts = null;
		// Returns null, not an empty array, when the entry is absent or judged false.
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name])){
			string[] tstrary = Convert.ToString(hash[name]).Split(new char[]{','});
			int tstrary_len = tstrary.Length;
			int[] returnValue = new int[tstrary_len];
			for(int i = 0;i<tstrary_len;i++){
				returnValue[i] = Convert.ToInt32(tstrary[i]);
			}
			tInts = returnValue;
		}
		hash = null;
		return(tInts);
	}
	public static string getData_String(string name){Hash hash = _hash;return(!(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name]))?(string.Empty):(Convert.ToString(hash[name])));}
	public static string[] getData_StringArray(string name){Hash hash = _hash;return(!(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name]))?(null):(Convert.ToString(hash[name]).Split(new char[]{','})));}
	/// <summary>
	/// A stored "1" reads as true; any other text is parsed as an integer, and a nonzero value
	/// gives true.
	/// </summary>
	public static bool getData_Bool(string name){Hash hash = _hash;return(!(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name]))?(false):(Convert.ToBoolean(Convert.ToInt32(hash[name]))));}
	public static bool[] getData_BoolArray(string name){
		Hash hash = _hash;
		bool[] tBool = null;
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name])){
			string[] tstrary = Convert.ToString(hash[name]).Split(new char[]{','});
			int tstrary_len = tstrary.Length;
			bool[] returnValue = new bool[tstrary_len];
			for(int i = 0;i<tstrary_len;i++){
				// false is saved as an empty slot, so "1,,1" reads back as true, false, true.
				if(tstrary[i] != string.Empty){
					returnValue[i] = Convert.ToBoolean(Convert.ToInt32(tstrary[i]));
				}else{
					returnValue[i] = false;
				}
			}
			tBool = returnValue;
		}
		hash = null;
		return(tBool);
	}
	public static bool[,] getData_BoolArrays(string name){
		Hash hash = _hash;
		bool[,] tBools = null;
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(hash[name])){
			// Rows are split on '_' and columns on ','. The column count comes from the first row,
			// so "1,_,1" becomes a 2x2 array of [true,false] and [false,true].
			string[] tstrary = Convert.ToString(hash[name]).Split(new char[]{'_'});

			string[] tstrary2 = Convert.ToString(tstrary[0]).Split(new char[]{','});
			int tstrary_len = tstrary.Length;
			int tstrary2_len = tstrary2.Length;
			bool[,] returnValues = ((bool[,])(System.Array.CreateInstance(typeof(bool), new int[]{tstrary_len,tstrary2_len})));
			for(int i = 0;i<tstrary_len;i++){
				tstrary2 = Convert.ToString(tstrary[i]).Split(new char[]{','});
				// Every row is expected to have at least as many columns as the first row.
				for(int j = 0;j<tstrary2_len;j++){
					if(tstrary2[j] != string.Empty){
						returnValues[i,j] = Convert.ToBoolean(Convert.ToInt32(tstrary2[j]));
					}else{
						returnValues[i,j] = false;
					}
				}
			}
			tBools = returnValues;
		}
		hash = null;
		return(tBools);
	}
	public static void setData(string name,int num){_hash[name] = Convert.ToString(num);}
	public static void setData(string name,int[] intArray){
		string tStr = string.Empty;
		int intArray_len = intArray.Length;
		int intArray_len2 = intArray_len-1;
		for(int i = 0;i<intArray_len;i++){
			tStr = tStr + Convert.ToString(intArray[i]);
			// Commas go only between elements, so an empty array stores an empty string.
			if(i!=intArray_len2){tStr = tStr + ",";}
		}
		_hash[name] = tStr;
	}
	public static void setData(string name,int[,] intArray){
		string tStr = string.Empty;
		int intArray_len = intArray.GetLength(0);
		int intArray_len2 = intArray.GetLength(1);
		int intArray_len3 = intArray_len-1;
		int intArray_len4 = intArray_len2-1;
		for(int i = 0;i<intArray_len;i++){
			for(int j = 0;j<intArray_len2;j++){
				tStr = tStr + Convert.ToString(intArray[i,j]);
				if(j!=intArray_len4){tStr = tStr + ",";}
			}
			// For example, {{1,2},{3,4}} is stored as "1,2_3,4".
			if(i!=intArray_len3){tStr = tStr + "_";}
		}
		_hash[name] = tStr;
	}
	public static void setData(string name,string str){_hash[name] = str;}
	public static void setData(string name,string[] stringArray){
		string tStr = string.Empty;
		int stringArray_len = stringArray.Length;
		int stringArray_len2 = stringArray_len-1;
		for(int i = 0;i<stringArray_len;i++){
			// An element that itself contains ',' would come back as extra elements when read.
			tStr = tStr + stringArray[i];
			if(i!=stringArray_len2){tStr = tStr + ",";}
		}
		_hash[name] = tStr;
	}
	public static void setData(string name,string[,] stringArray){
		string tStr = string.Empty;
		int stringArray_len = stringArray.GetLength(0);
		int stringArray_len2 = stringArray.GetLength(1);
		int stringArray_len3 = stringArray_len-1;
		int stringArray_len4 = stringArray_len2-1;
		for(int i = 0;i<stringArray_len;i++){
			for(int j = 0;j<stringArray_len2;j++){
				tStr = tStr + stringArray[i,j];
				if(j!=stringArray_len4){tStr = tStr + ",";}
			}
			if(i!=stringArray_len3){tStr = tStr + "_";}
		}
		_hash[name] = tStr;
	}
	public static void setData(string name,bool @bool){
		int tInt = Convert.ToInt32(@bool);
		// false is stored as an empty string, which getData_Bool reads back as false.
		if(tInt == 1){_hash[name] = Convert.ToString(tInt);}
		else{_hash[name] = string.Empty;}
	}
	public static void setData(string name,bool[] boolArray){
		string tStr = string.Empty;
		int boolArray_len = boolArray.Length;
		int boolArray_len2 = boolArray_len-1;
		for(int i = 0;i<boolArray_len;i++){
			int tInt = Convert.ToInt32(boolArray[i]);
			// false contributes nothing, so [true,false,true] becomes "1,,1".
			if(tInt == 1){tStr = tStr + Convert.ToString(tInt);}
			if(i!=boolArray_len2){tStr = tStr + ",";}
		}
		_hash[name] = tStr;
	}
	public static void setData(string name,bool[,] boolArray){
		string tStr = string.Empty;
		int boolArray_len = boolArray.GetLength(0);
		int boolArray_len2 = boolArray.GetLength(1);
		int boolArray_len3 = boolArray_len-1;
		int boolArray_len4 = boolArray_len2-1;
		for(int i = 0;i<boolArray_len;i++){
			for(int j = 0;j<boolArray_len2;j++){
				int tInt = Convert.ToInt32(boolArray[i,j]);
				// Uses the same encoding as the 1-D overload, with rows joined by '_'.
				if(tInt == 1){tStr = tStr + Convert.ToString(tInt);}
				if(j!=boolArray_len4){tStr = tStr + ",";}
			}
			if(i!=boolArray_len3){tStr = tStr + "_";}
		}
		_hash[name] = tStr;
	}

	/// <summary>
	/// The fields are static and excluded from Unity serialization, so every caller shares a single
	/// hash and flag.
	/// </summary>
	[System.NonSerialized]
	private static bool _loadFlag=false;
	[System.NonSerialized]
	private static Hash _hash = new Hash();
}
