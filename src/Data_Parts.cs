/*
 * Keeps an inventory of up to 40 parts names, where an empty string marks a free slot, and saves
 * it under PartsData_Name. New parts go into the first free slot, and removing one also clears it
 * from the formation through Data_Formation.
 */
using System;

[Serializable]
public class Data_Parts : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    private static string[] _partsNames;

    public static void init()
    {
        _partsNames = new string[40];
        load();
    }

    public static void load()
    {
        if (!DataSave.getLoadCompFlag())
        {
            int num = UnityScript.Lang.Extensions.get_length(_partsNames);
            for (int i = 0; i < num; i++)
            {
                // Fresh save: every slot starts empty.
                _partsNames[i] = string.Empty;
            }
        }
        else
        {
            Common.setStringArray(_partsNames, DataSave.getData_StringArray("PartsData_Name"));
        }
    }

    public static void save()
    {
        DataSave.setData("PartsData_Name", _partsNames);
    }

    public static void deleteSaveData()
    {
        DataSave.deleteHashData("PartsData_Name");
    }

    public static void initPartsData(int id)
    {
        _partsNames[id] = string.Empty;
        Data_Formation.initFormationPartsID(id);
    }

    public static void setPartsData(string name)
    {
        int num = 40;
        for (int i = 0; i < num; i++)
        {
            // Takes the first empty slot; when all 40 are filled, the name is not stored.
            if (!(_partsNames[i] != string.Empty))
            {
                _partsNames[i] = name;
                break;
            }
        }
    }

    public static string getParts_Name(int id)
    {
        return _partsNames[id];
    }

    public static bool checkNullPartsData()
    {
        int num = 40;
        for (int i = 0; i < num; i++)
        {
            // True when at least one slot is free for setPartsData.
            if (!(_partsNames[i] != string.Empty))
            {
                return true;
            }
        }
        return false;
    }

    public virtual void Main()
    {
    }
}
