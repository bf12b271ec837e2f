/*
 * Static helpers shared across the game: start-up and save orchestration, prefab loading and
 * instantiation, small numeric and string utilities, and proximity lookups over unit lists. init
 * drives the one-time load of the Data_ classes, while dataSave has each class push its arrays
 * into DataSave before DataSave.save runs. The unit lookups read static arrays that callers must
 * register first through setEnemyUnitObjs and setPlayerUnitObjs. The scene lookups depend on fixed
 * hierarchy paths such as CharacterDatas/Pilot_<str>.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class Common : MonoBehaviour
{
    /// <summary>
    /// Guards the one-time part of init; setInitFlag(false) lets the next init call reload every
    /// data class.
    /// </summary>
    [NonSerialized]
    private static bool _initFlag;

    [NonSerialized]
    public static bool uiEnter;

    [NonSerialized]
    public static int saveID;

    [NonSerialized]
    private static GameObject[] _enemyUnitObjs;

    /// <summary>
    /// Index into _playerUnitObjs of the unit with the highest max HP; -1 means
    /// getMaxHpHighPlayerUnitObj must scan, and setPlayerUnitObjs resets it to -1.
    /// </summary>
    [NonSerialized]
    private static int _playerUnit_maxHpHighID;

    [NonSerialized]
    private static GameObject[] _playerUnitObjs;

    public static void setInitFlag(bool flag)
    {
        _initFlag = flag;
    }

    public static void init()
    {
        // Loading runs once per _initFlag cycle, and DataSave.load comes before the Data_ classes
        // because their init calls read from DataSave.
        if (!_initFlag)
        {
            _initFlag = true;
            Screen.SetResolution(1280, 720, false, 30);
            DataSave.load();
            Data_Status.init();
            Data_Formation.init();
            Data_Unit.init();
            Data_Pilot.init();
            Data_Parts.init();
            Data_ClearFlag.init();
        }

        // Data_Stage is re-initialized on every call, outside the one-time guard.
        Data_Stage.init();
    }

    public static void dataSave()
    {
        // Each class writes its arrays into DataSave first, and DataSave.save runs last so that
        // everything set above is included.
        Data_Status.save();
        Data_Formation.save();
        Data_Unit.save();
        Data_Pilot.save();
        Data_Parts.save();
        Data_ClearFlag.save();
        DataSave.save();
    }

    public static void dataAllDelete()
    {
        DataSave.deleteSaveData();
    }

    public static void dataAllDelete_OtherThanPilot()
    {
        // Data_Pilot is not re-initialized, so its in-memory arrays survive the delete and
        // dataSave writes them back together with the fresh defaults of the other classes.
        DataSave.deleteSaveData();
        Data_Status.init();
        Data_Formation.init();
        Data_Unit.init();
        Data_Parts.init();
        Data_ClearFlag.init();
        dataSave();
    }

    public static GameObject getResourcesObj(string name)
    {
        // The as cast yields null when the path has no asset or the asset is not a GameObject, so
        // callers must check the result.
        return (Resources.Load(name) as GameObject);
    }

    public static GameObject createResourcesObj(string name, GameObject parentObj)
    {
        // Assigning the parent keeps the world position, so localPosition is zeroed afterwards to
        // put the copy at the parent's origin.
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(name)) as GameObject;
        gameObject.transform.parent = parentObj.gameObject.transform;
        gameObject.transform.localPosition = Vector3.zero;
        return gameObject;
    }

    public static GameObject createResourcesObj(string name)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(name)) as GameObject;
        // Without a parent the local position is the world position, so the copy lands at the
        // world origin.
        gameObject.transform.localPosition = Vector3.zero;
        return gameObject;
    }

    public static GameObject createResourcesObj(GameObject createObj, GameObject parentObj)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(createObj) as GameObject;
        gameObject.transform.parent = parentObj.gameObject.transform;
        gameObject.transform.localPosition = Vector3.zero;
        return gameObject;
    }

    public static GameObject createResourcesObj(GameObject createObj)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(createObj) as GameObject;
        gameObject.transform.localPosition = Vector3.zero;
        return gameObject;
    }

    public static GameObject getPilotDataObj(string str)
    {
        // Finds a scene object by its full hierarchy path, for example str "3" looks up
        // CharacterDatas/Pilot_3, and returns null when it is absent.
        return GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("CharacterDatas/Pilot_", str));
    }

    public static GameObject getUnitDataObj(string str)
    {
        return GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("CharacterDatas/Unit_", str));
    }

    public static GameObject getMailDataObj(string str)
    {
        return GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("MailDatas/Mail_", str));
    }

    public static GameObject getStageDataObj(string str)
    {
        return GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("StageDatas/Stage_", str));
    }

    public static GameObject getSkillObj(string str)
    {
        return getResourcesObj(Boo.Lang.Runtime.RuntimeServices.op_Addition("Prefab/Skill_", str));
    }

    public static GameObject getPartsObj(string str)
    {
        // Loads straight from Prefab/ with no extra prefix, unlike getSkillObj, which adds Skill_.
        return getResourcesObj(Boo.Lang.Runtime.RuntimeServices.op_Addition("Prefab/", str));
    }

    public static int convertInt(object data)
    {
        // These wrappers pass through System.Convert, so a value that cannot be converted throws
        // rather than returning a default.
        return Convert.ToInt32(data);
    }

    public static double convertDouble(object data)
    {
        return Convert.ToDouble(data);
    }

    public static string convertString(object data)
    {
        return Convert.ToString(data);
    }

    public static bool convertBool(object data)
    {
        return Convert.ToBoolean(data);
    }

    public static float decimalPoint1Digit(float num)
    {
        // Floors to one decimal place: 3.47 becomes 34 and then 3.4; negative values round down as
        // well, so -1.23 becomes -13 and then -1.3.
        int floorToInt = Mathf.FloorToInt(num * 10f);
        return (float)((double)Common.convertInt(floorToInt) / 10.0);
    }

    public static float percentUp(float num, float num2)
    {
        // num2 is a percentage: percentUp(200, 15) is 200 + 30 = 230, and percentDown(200, 15) is
        // 170.
        return num + num * (num2 / 100f);
    }

    public static float percentDown(float num, float num2)
    {
        return num - num * (num2 / 100f);
    }

    public static float dirAdjust(float num)
    {
        // Only one correction is applied, so 370 becomes 10 and -30 becomes 330, while 360 stays
        // 360 because the test is strictly greater.
        if (num > 360f)
        {
            num -= 360f;
        }
        else if (num < 0f)
        {
            num += 360f;
        }
        return num;
    }

    public static string stringLengthCut(string str, int num)
    {
        if (str.Length <= num)
        {
            return str;
        }
        // Keeps num - 1 characters plus "...", so ("abcdefgh", 5) gives "abcd...". num must be at
        // least 1 here or Substring throws.
        return RuntimeServices.op_Addition(str.Substring(0, num - 1), "...");
    }

    public static void setIntArray(int[] ints, int[] inInts)
    {
        // Copies min(source length, target length) elements. A null source leaves the target
        // unchanged, and target slots past the source length keep their current values, which is
        // how defaults survive shorter saved arrays.
        if (inInts != null)
        {
            int num = Extensions.get_length(inInts);
            if (num > Extensions.get_length(ints))
            {
                num = Extensions.get_length(ints);
            }
            for (int i = 0; i < num; i++)
            {
                ints[i] = inInts[i];
            }
        }
    }

    public static void setStringArray(string[] strs, string[] inStrs)
    {
        // Same clipping and null rule as setIntArray; setBoolArray below follows it too.
        if (inStrs != null)
        {
            int num = Extensions.get_length(inStrs);
            if (num > Extensions.get_length(strs))
            {
                num = Extensions.get_length(strs);
            }
            for (int i = 0; i < num; i++)
            {
                strs[i] = inStrs[i];
            }
        }
    }

    public static void setBoolArray(bool[] bools, bool[] inBools)
    {
        if (inBools != null)
        {
            int num = Extensions.get_length(inBools);
            if (num > Extensions.get_length(bools))
            {
                num = Extensions.get_length(bools);
            }
            for (int i = 0; i < num; i++)
            {
                bools[i] = inBools[i];
            }
        }
    }

    public static void uiButtonsRaycastActive(bool flag)
    {
        // Every object tagged UI_Button must carry UI_ButtonSetting_OnMouse, or the cast yields
        // null and the call throws.
        GameObject[] buttonObjs = GameObject.FindGameObjectsWithTag("UI_Button");
        int length = Extensions.get_length(buttonObjs);
        for (int i = 0; i < length; i++)
        {
            ((UI_ButtonSetting_OnMouse)buttonObjs[i].GetComponent(typeof(UI_ButtonSetting_OnMouse))).setRaycastTarget(flag);
        }
    }

    public static void setEnemyUnitObjs(GameObject[] objs)
    {
        _enemyUnitObjs = objs;
    }

    public static GameObject getShortDistanceEnemyUnitObj(Vector3 vec3, int distance)
    {
        // -1 marks "nothing found yet" for both the distance and the index.
        float shortDistance = -1f;
        int shortID = -1;
        int length = Extensions.get_length(_enemyUnitObjs);
        for (int i = 0; i < length; i++)
        {
            // Destroyed Unity objects compare equal to null, so units that have been removed are
            // skipped.
            if (_enemyUnitObjs[i] != null)
            {
                float unitDistance = (_enemyUnitObjs[i].transform.position - vec3).magnitude;
                // Only units strictly inside distance qualify. With distances 5, 3 and 8 and a
                // limit of 4, index 1 is picked; with a limit of 3 nothing qualifies and null is
                // returned.
                if (!(unitDistance >= (float)distance) && (unitDistance < shortDistance || shortDistance == -1f))
                {
                    shortID = i;
                    shortDistance = unitDistance;
                }
            }
        }
        if (shortID == -1)
        {
            return null;
        }
        return _enemyUnitObjs[shortID].gameObject;
    }

    public static void setPlayerUnitObjs(GameObject[] objs)
    {
        _playerUnitObjs = objs;
        // A new list invalidates the cached max-HP index.
        _playerUnit_maxHpHighID = -1;
    }

    public static GameObject getShortDistancePlayerUnitObj(Vector3 vec3)
    {
        float shortDistance = -1f;
        int shortID = -1;
        int length = Extensions.get_length(_playerUnitObjs);
        for (int i = 0; i < length; i++)
        {
            if (_playerUnitObjs[i] != null)
            {
                float unitDistance = (_playerUnitObjs[i].transform.position - vec3).magnitude;
                // There is no range limit here, unlike the enemy lookup; on ties the earlier index
                // is kept.
                if (unitDistance < shortDistance || shortDistance == -1f)
                {
                    shortID = i;
                    shortDistance = unitDistance;
                }
            }
        }
        if (shortID == -1)
        {
            return null;
        }
        return _playerUnitObjs[shortID].gameObject;
    }

    public static GameObject getMaxHpHighPlayerUnitObj()
    {
        // Scans when there is no cached index or the cached unit is gone; the strict > keeps the
        // first unit on ties.
        if (_playerUnit_maxHpHighID == -1 || _playerUnitObjs[_playerUnit_maxHpHighID] == null)
        {
            float maxHp = -1f;
            int maxHpID = -1;
            int length = Extensions.get_length(_playerUnitObjs);
            for (int i = 0; i < length; i++)
            {
                if (_playerUnitObjs[i] != null)
                {
                    // Each live player unit must have a CharacterStatus component.
                    float unitMaxHp = ((CharacterStatus)_playerUnitObjs[i].GetComponent(typeof(CharacterStatus))).getMaxHp();
                    if (unitMaxHp > maxHp || maxHp == -1f)
                    {
                        maxHpID = i;
                        maxHp = unitMaxHp;
                    }
                }
            }
            if (maxHpID == -1)
            {
                return null;
            }
            return _playerUnitObjs[maxHpID].gameObject;
        }
        return _playerUnitObjs[_playerUnit_maxHpHighID].gameObject;
    }

    public static GameObject[] getMovePointMarkerObjs(int id)
    {
        GameObject[] markerObjs = null;
        // Returns null when no MovePointMarkers_<id> object exists.
        if (GameObject.Find(RuntimeServices.op_Addition("MovePointMarkers_", id) as string))
        {
            Transform transform = GameObject.Find(RuntimeServices.op_Addition("MovePointMarkers_", id) as string).transform;
            if (transform != null)
            {
                int count = 0;
                int childCount = transform.transform.childCount;
                markerObjs = new GameObject[childCount];
                for (int i = 0; i < childCount; i++)
                {
                    // Children are looked up by the names "1" to childCount, so markers must be
                    // named by their 1-based order rather than found by child position.
                    GameObject gameObject = transform.Find(RuntimeServices.op_Addition(string.Empty, i + 1)).gameObject;
                    if (gameObject != null)
                    {
                        markerObjs[count] = gameObject;
                        count++;
                    }
                }
            }
        }
        return markerObjs;
    }

    public static void setDebugText(string str)
    {
        // Requires a Canvas object with a child named DebugText that carries a Text; the child is
        // activated before its text is set.
        Transform transform = GameObject.Find("Canvas").transform;
        GameObject gameObject = transform.Find("DebugText").gameObject;
        gameObject.SetActive(true);
        ((Text)gameObject.GetComponent(typeof(Text))).text = str;
    }

    public virtual void Main()
    {
    }
}
