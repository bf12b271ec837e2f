/*
 * Holds progress flags as static arrays for cleared stages, claimed stage rewards, read mails, and
 * released shop units and parts, plus a set of released enemy unit names. init allocates fixed
 * sizes, and load then either writes starter defaults, when DataSave reports no completed load, or
 * copies the saved arrays in. save writes each array back under the same keys that load reads,
 * turning the name set into a string array, and deleteSaveData removes those keys. Ids are not
 * range-checked, so they must fall within the allocated sizes.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Data_ClearFlag : MonoBehaviour
{
    [NonSerialized]
    private static bool[] _stageClearFlags;

    [NonSerialized]
    private static bool[] _stageRemunerationFlags;

    [NonSerialized]
    private static bool[] _mailClearFlags;

    [NonSerialized]
    private static bool[] _shopUnitReleaseFlags;

    [NonSerialized]
    private static bool[] _shopPartsReleaseFlags;

    /// <summary>
    /// Used as a set: a name counts as released once it is present with value 1.
    /// </summary>
    [NonSerialized]
    private static Boo.Lang.Hash _enemyUnitReleaseNames = new Boo.Lang.Hash();

    public static void init()
    {
        // Sizes are 50 stages, 50 reward flags, 50 mails, 40 shop units and 40 shop parts.
        _stageClearFlags = new bool[50];
        _stageRemunerationFlags = new bool[50];
        _mailClearFlags = new bool[50];
        _shopUnitReleaseFlags = new bool[40];
        _shopPartsReleaseFlags = new bool[40];
        load();
    }

    public static void load()
    {
        if (!DataSave.getLoadCompFlag())
        {
            // Fresh-save defaults: shop units 10 and 20 and shop parts 0 and 1 start released.
            _shopUnitReleaseFlags[10] = true;
            _shopUnitReleaseFlags[20] = true;
            _shopPartsReleaseFlags[0] = true;
            _shopPartsReleaseFlags[1] = true;
            _enemyUnitReleaseNames = new Boo.Lang.Hash();
        }
        else
        {
            // A saved array shorter than the allocated one leaves the remaining flags false.
            Common.setBoolArray(_stageClearFlags, DataSave.getData_BoolArray("StageClearFlag"));
            Common.setBoolArray(_stageRemunerationFlags, DataSave.getData_BoolArray("StageRemunerationFlag"));
            Common.setBoolArray(_mailClearFlags, DataSave.getData_BoolArray("MailClearFlag"));
            Common.setBoolArray(_shopUnitReleaseFlags, DataSave.getData_BoolArray("ShopUnitReleaseFlag"));
            Common.setBoolArray(_shopPartsReleaseFlags, DataSave.getData_BoolArray("ShopPartsReleaseFlag"));
            string[] names = DataSave.getData_StringArray("EnemyUnitReleaseNames");
            // Loaded names are merged into the existing hash; only the fresh-save branch replaces
            // it.
            if (names != null)
            {
                int length = Extensions.get_length(names);
                for (int i = 0; i < length; i++)
                {
                    _enemyUnitReleaseNames[names[i]] = 1;
                }
            }
            // Shop parts 0 and 1 are forced back to released even when the save says otherwise.
            if (!_shopPartsReleaseFlags[0] || !_shopPartsReleaseFlags[1])
            {
                _shopPartsReleaseFlags[0] = true;
                _shopPartsReleaseFlags[1] = true;
            }
        }
    }

    public static void save()
    {
        DataSave.setData("StageClearFlag", _stageClearFlags);
        DataSave.setData("StageRemunerationFlag", _stageRemunerationFlags);
        DataSave.setData("MailClearFlag", _mailClearFlags);
        DataSave.setData("ShopUnitReleaseFlag", _shopUnitReleaseFlags);
        DataSave.setData("ShopPartsReleaseFlag", _shopPartsReleaseFlags);
        int i = 0;
        // The array is sized from Count and filled in key order; load only uses the names as keys,
        // so their order does not matter.
        string[] names = new string[_enemyUnitReleaseNames.Count];
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(_enemyUnitReleaseNames.Keys);
        while (enumerator.MoveNext())
        {
            object key = enumerator.Current;
            names[i] = Convert.ToString(key);
            UnityRuntimeServices.Update(enumerator, key);
            i++;
        }
        DataSave.setData("EnemyUnitReleaseNames", names);
    }

    public static void deleteSaveData()
    {
        DataSave.deleteHashData("StageClearFlag");
        DataSave.deleteHashData("StageRemunerationFlag");
        DataSave.deleteHashData("MailClearFlag");
        DataSave.deleteHashData("ShopUnitReleaseFlag");
        DataSave.deleteHashData("ShopPartsReleaseFlag");
        DataSave.deleteHashData("EnemyUnitReleaseNames");
    }

    public static void setStageClearFlags(int id, bool flag)
    {
        _stageClearFlags[id] = flag;
    }

    public static bool getStageClearFlags(int id)
    {
        return _stageClearFlags[id];
    }

    /// <summary>
    /// Marks the stage cleared and returns true only on its first clear: the first call for stage 3
    /// returns true, and a second call returns false.
    /// </summary>
    public static bool checkStageClearFlags(int id)
    {
        bool result;
        if (!_stageClearFlags[id])
        {
            _stageClearFlags[id] = true;
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    public static void setStageRemunerationFlags(int id, bool flag)
    {
        _stageRemunerationFlags[id] = flag;
    }

    public static bool getStageRemunerationFlags(int id)
    {
        return _stageRemunerationFlags[id];
    }

    public static void setMailClearFlags(int id, bool flag)
    {
        _mailClearFlags[id] = flag;
    }

    public static bool getMailClearFlags(int id)
    {
        return _mailClearFlags[id];
    }

    /// <summary>
    /// Returns true if any of the first length mails is not yet cleared; length must not exceed 50.
    /// </summary>
    public static bool getUnreadMailClearFlag(int length)
    {
        for (int i = 0; i < length; i++)
        {
            if (!_mailClearFlags[i])
            {
                return true;
            }
        }
        return false;
    }

    public static void setShopUnitReleaseFlags(int id, bool flag)
    {
        _shopUnitReleaseFlags[id] = flag;
    }

    public static bool getShopUnitReleaseFlags(int id)
    {
        return _shopUnitReleaseFlags[id];
    }

    public static void setShopPartsReleaseFlags(int id, bool flag)
    {
        _shopPartsReleaseFlags[id] = flag;
    }

    public static bool getShopPartsReleaseFlags(int id)
    {
        return _shopPartsReleaseFlags[id];
    }

    public static void setEnemyUnitRelease(string name)
    {
        // A name that was never stored reads as false and is added with value 1; names already
        // present are left as they are.
        if (!RuntimeServices.ToBool(_enemyUnitReleaseNames[name]))
        {
            _enemyUnitReleaseNames[name] = 1;
        }
    }

    public static bool getEnemyUnitReleaseFlags(string name)
    {
        return RuntimeServices.ToBool(_enemyUnitReleaseNames[name]);
    }

    public virtual void Main()
    {
    }
}
