/*
 * Stores up to 50 pilots in parallel static arrays indexed by pilot id. Names, experience and kill
 * counts are saved; stat fields, skill names and derived level data are not. init allocates the
 * arrays, zeroes the stats, loads or seeds the names, fixes the name in slot 41, and then derives
 * level, progress and next-level cost for every named pilot from its experience. Level data is
 * recomputed only by setPilotData, setExpPilotLevel and settingPilotLevels, so other writes to
 * experience, such as setPilots_Exp, leave it unchanged until one of those runs.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Data_Pilot : MonoBehaviour
{
    [NonSerialized]
    private static string[] _pilotNames;

    [NonSerialized]
    private static int[] _pilotExps;

    [NonSerialized]
    private static int[] _pilotEnemyKillCounts;

    [NonSerialized]
    private static int[] _pilotHp;

    [NonSerialized]
    private static int[] _pilotEnergy;

    [NonSerialized]
    private static int[] _pilotSpeed;

    [NonSerialized]
    private static int[] _pilotTechnique;

    [NonSerialized]
    private static int[] _pilotWeaponReloadTime;

    [NonSerialized]
    private static int[] _pilotWeaponRange;

    [NonSerialized]
    private static string[] _pilotSkillName;

    [NonSerialized]
    private static int[] _pilotLevel;

    [NonSerialized]
    private static int[] _pilotLevelUpExp;

    [NonSerialized]
    private static int[] _pilotLevelUpNextExp;

    /// <summary>
    /// Upper bound applied by setPilots_Exp.
    /// </summary>
    [NonSerialized]
    private static int _maxExp = 2888;

    /// <summary>
    /// Highest level _settingPilotLevel assigns, and also its loop count.
    /// </summary>
    [NonSerialized]
    private static int _maxLevel = 30;

    public static void init()
    {
        int num = 50;
        _pilotNames = new string[num];
        _pilotExps = new int[num];
        _pilotEnemyKillCounts = new int[num];
        _pilotHp = new int[num];
        _pilotEnergy = new int[num];
        _pilotSpeed = new int[num];
        _pilotTechnique = new int[num];
        _pilotWeaponReloadTime = new int[num];
        _pilotWeaponRange = new int[num];
        _pilotSkillName = new string[num];
        _pilotLevel = new int[num];
        _pilotLevelUpExp = new int[num];
        _pilotLevelUpNextExp = new int[num];
        for (int i = 0; i < num; i++)
        {
            _pilotHp[i] = 0;
            _pilotEnergy[i] = 0;
            _pilotSpeed[i] = 0;
            _pilotTechnique[i] = 0;
            _pilotWeaponReloadTime[i] = 0;
            _pilotWeaponRange[i] = 0;
            _pilotSkillName[i] = string.Empty;
        }
        load();
        // Slot 41 always gets this fixed name after loading, overriding saved data. It lies
        // outside the first 40 slots that checkNullPilotData and getHeadquartersPilotLength scan.
        _pilotNames[41] = "本部隊員";
        settingPilotLevels();
    }

    public static void load()
    {
        if (!DataSave.getLoadCompFlag())
        {
            int num = Extensions.get_length(_pilotNames);
            for (int i = 0; i < num; i++)
            {
                _pilotNames[i] = string.Empty;
                _pilotExps[i] = 0;
                _pilotEnemyKillCounts[i] = 0;
            }
            // Fresh save: only slots 0 and 1 start with pilots.
            _pilotNames[0] = "しるびあ";
            _pilotNames[1] = "エイティ";
        }
        else
        {
            Common.setStringArray(_pilotNames, DataSave.getData_StringArray("PilotData_Name"));
            Common.setIntArray(_pilotExps, DataSave.getData_IntArray("PilotData_Exp"));
            Common.setIntArray(_pilotEnemyKillCounts, DataSave.getData_IntArray("PilotData_EnemyKillCount"));
        }
    }

    public static void save()
    {
        DataSave.setData("PilotData_Name", _pilotNames);
        DataSave.setData("PilotData_Exp", _pilotExps);
        DataSave.setData("PilotData_EnemyKillCount", _pilotEnemyKillCounts);
    }

    public static void deleteSaveData()
    {
        DataSave.deleteHashData("PilotData_Name");
        DataSave.deleteHashData("PilotData_Exp");
        DataSave.deleteHashData("PilotData_EnemyKillCount");
    }

    public static void setPilotData(string name)
    {
        int num = Extensions.get_length(_pilotNames);
        for (int i = 0; i < num; i++)
        {
            // Fills the first slot whose name is empty and computes its level at once; if no slot
            // is empty, the name is dropped.
            if (!(_pilotNames[i] != string.Empty))
            {
                _pilotNames[i] = name;
                _settingPilotLevel(i);
                break;
            }
        }
    }

    public static void initPilotData(int id)
    {
        _pilotNames[id] = string.Empty;
        _pilotExps[id] = 0;
        _pilotEnemyKillCounts[id] = 0;
        // Also removes the pilot from the formation, so no slot points to a freed id.
        Data_Formation.initFormationPilotID(id);
    }

    public static void setExpPilotLevel(int id, int exp)
    {
        _pilotExps[id] = exp;
        // Unlike setPilots_Exp, this does not cap exp at _maxExp.
        _settingPilotLevel(id);
    }

    public static void settingPilotLevels()
    {
        int num = Extensions.get_length(_pilotNames);
        for (int i = 0; i < num; i++)
        {
            if (_pilotNames[i] != string.Empty)
            {
                _settingPilotLevel(i);
            }
        }
    }

    private static void _settingPilotLevel(int id)
    {
        // Each level costs floor(previous cost * 1.15), starting at 10, giving 10, 11, 12, 13 and
        // so on; totalExp is the exp needed to finish the current step.
        int level = 1;
        int exp = _pilotExps[id];
        int levelUpNextExp = 0;
        int totalExp = 0;
        int levelStartExp = 0;
        for (int i = 0; i < _maxLevel; i++)
        {
            levelStartExp = totalExp;
            if (levelUpNextExp == 0)
            {
                levelUpNextExp = 10;
            }
            else
            {
                levelUpNextExp = Mathf.FloorToInt((float)(Common.convertDouble(levelUpNextExp) * 1.15f));
            }
            totalExp += levelUpNextExp;
            // With exp 25, the totals 10 and 21 are passed, so the level reaches 3. The next
            // total, 33, exceeds 25, which leaves levelStartExp at 21, progress at 4 and the next
            // cost at 12.
            if (totalExp > exp)
            {
                break;
            }
            // The level reaches 30 after 29 passed steps. The thirtieth pass only advances
            // levelStartExp and the cost, which then serve as the progress base and bar size for
            // the top level.
            if (level < _maxLevel)
            {
                level++;
            }
        }
        _pilotLevel[id] = level;
        _pilotLevelUpExp[id] = exp - levelStartExp;
        _pilotLevelUpNextExp[id] = levelUpNextExp;
        // At the top level, progress is clamped to the step cost, so getPilotLevelMaxFlag then
        // sees the two as equal.
        if (_pilotLevel[id] == _maxLevel && _pilotLevelUpExp[id] > _pilotLevelUpNextExp[id])
        {
            _pilotLevelUpExp[id] = _pilotLevelUpNextExp[id];
        }
    }

    public static int getPilotMaxExp()
    {
        return _maxExp;
    }

    public static int getPilots_EnemyKillCount(int id)
    {
        return _pilotEnemyKillCounts[id];
    }

    public static void setPilots_EnemyKillCount(int id, int num)
    {
        _pilotEnemyKillCounts[id] = num;
    }

    public static void setAddPilots_EnemyKillCount(int id, int num)
    {
        _pilotEnemyKillCounts[id] = _pilotEnemyKillCounts[id] + num;
    }

    public static string getPilots_Name(int id)
    {
        return _pilotNames[id];
    }

    public static int getPilots_Hp(int id)
    {
        return _pilotHp[id];
    }

    public static int getPilots_Energy(int id)
    {
        return _pilotEnergy[id];
    }

    public static int getPilots_Speed(int id)
    {
        return _pilotSpeed[id];
    }

    public static int getPilots_Technique(int id)
    {
        return _pilotTechnique[id];
    }

    public static int getPilots_WeaponReloadTime(int id)
    {
        return _pilotWeaponReloadTime[id];
    }

    public static int getPilots_WeaponRange(int id)
    {
        return _pilotWeaponRange[id];
    }

    public static string getPilots_SkillName(int id)
    {
        return _pilotSkillName[id];
    }

    public static void setPilots_Hp(int id, int num)
    {
        _pilotHp[id] = num;
    }

    public static void setPilots_Energy(int id, int num)
    {
        _pilotEnergy[id] = num;
    }

    public static void setPilots_Speed(int id, int num)
    {
        _pilotSpeed[id] = num;
    }

    public static void setPilots_Technique(int id, int num)
    {
        _pilotTechnique[id] = num;
    }

    public static void setPilots_WeaponReloadTime(int id, int num)
    {
        _pilotWeaponReloadTime[id] = num;
    }

    public static void setPilots_WeaponRange(int id, int num)
    {
        _pilotWeaponRange[id] = num;
    }

    public static void setPilots_SkillName(int id, string str)
    {
        _pilotSkillName[id] = str;
    }

    public static int getPilots_Exp(int id)
    {
        return _pilotExps[id];
    }

    public static void setPilots_Exp(int id, int num)
    {
        _pilotExps[id] = num;
        // Caps at _maxExp; level data is not refreshed.
        if (_pilotExps[id] > _maxExp)
        {
            _pilotExps[id] = _maxExp;
        }
    }

    public static int getPilotLevel(int id)
    {
        return _pilotLevel[id];
    }

    public static int getPilotLevelUpExp(int id)
    {
        return _pilotLevelUpExp[id];
    }

    public static int getPilotLevelUpNextExp(int id)
    {
        return _pilotLevelUpNextExp[id];
    }

    public static bool getPilotLevelMaxFlag(int id)
    {
        // True only at level 30 with progress equal to the step cost, which is the state the clamp
        // in _settingPilotLevel produces.
        if (_pilotLevel[id] == _maxLevel && _pilotLevelUpExp[id] == _pilotLevelUpNextExp[id])
        {
            return true;
        }
        return false;
    }

    public static bool checkNullPilotData()
    {
        // Scans only the first 40 of the 50 slots.
        int num = 40;
        for (int i = 0; i < num; i++)
        {
            if (_pilotNames[i] == string.Empty)
            {
                return true;
            }
        }
        return false;
    }

    public static int getHeadquartersPilotLength()
    {
        int count = 0;
        int length = 40;
        for (int i = 0; i < length; i++)
        {
            // Counts pilots carrying the same fixed name that init writes into slot 41, within the
            // first 40 slots only.
            if (_pilotNames[i] == "本部隊員")
            {
                count++;
            }
        }
        return count;
    }

    public virtual void Main()
    {
    }
}
