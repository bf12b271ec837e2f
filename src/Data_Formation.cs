/*
 * Stores the squad formation as three parallel arrays of ten slots holding unit, pilot and parts
 * ids, with -1 marking an empty entry. init fills every slot with -1, and load then either places
 * the two starter unit and pilot pairs or copies the saved arrays over them. The setters check an
 * id against the names held by Data_Unit, Data_Pilot and Data_Parts and remove the id from any
 * other slot, so an id set through them occupies a single slot. The init*ID methods clear an id
 * when its owner is removed.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Data_Formation : MonoBehaviour
{
    [NonSerialized]
    private static int[] _formationUnitIDs;

    [NonSerialized]
    private static int[] _formationPilotIDs;

    [NonSerialized]
    private static int[] _formationPartsIDs;

    public static void init()
    {
        // Ten formation slots; checkFormationData relies on this same count.
        int num = 10;
        _formationUnitIDs = new int[num];
        _formationPilotIDs = new int[num];
        _formationPartsIDs = new int[num];
        for (int i = 0; i < num; i++)
        {
            _formationUnitIDs[i] = -1;
            _formationPilotIDs[i] = -1;
            _formationPartsIDs[i] = -1;
        }
        load();
    }

    public static void load()
    {
        if (!DataSave.getLoadCompFlag())
        {
            // Fresh save: slot 0 gets unit 0 with pilot 0, and slot 1 gets unit 1 with pilot 1;
            // parts stay empty.
            _formationUnitIDs[0] = 0;
            _formationPilotIDs[0] = 0;
            _formationUnitIDs[1] = 1;
            _formationPilotIDs[1] = 1;
        }
        else
        {
            Common.setIntArray(_formationUnitIDs, DataSave.getData_IntArray("FormationData_UnitID"));
            Common.setIntArray(_formationPilotIDs, DataSave.getData_IntArray("FormationData_PilotID"));
            Common.setIntArray(_formationPartsIDs, DataSave.getData_IntArray("FormationData_PartsID"));
        }
    }

    public static void save()
    {
        DataSave.setData("FormationData_UnitID", _formationUnitIDs);
        DataSave.setData("FormationData_PilotID", _formationPilotIDs);
        DataSave.setData("FormationData_PartsID", _formationPartsIDs);
    }

    public static void deleteSaveData()
    {
        DataSave.deleteHashData("FormationData_UnitID");
        DataSave.deleteHashData("FormationData_PilotID");
        DataSave.deleteHashData("FormationData_PartsID");
    }

    public static int getFormationUnitID(int id)
    {
        return _formationUnitIDs[id];
    }

    public static int getFormationPilotID(int id)
    {
        return _formationPilotIDs[id];
    }

    public static int getFormationPartsID(int id)
    {
        return _formationPartsIDs[id];
    }

    public static int getFormationLength()
    {
        return Extensions.get_length(_formationUnitIDs);
    }

    public static void setFormationPilotID(int id, int num)
    {
        // A pilot with an empty name counts as absent and the slot is cleared instead. num must
        // still be a valid index into Data_Pilot's names, so -1 cannot be passed here.
        if (!RuntimeServices.EqualityOperator(Data_Pilot.getPilots_Name(num), string.Empty))
        {
            int length = Extensions.get_length(_formationPilotIDs);
            for (int i = 0; i < length; i++)
            {
                // Removes num from every other slot first, so pilots [3, 5, -1] become [-1, 5, 3]
                // after set(2, 3).
                if (_formationPilotIDs[i] == num)
                {
                    _formationPilotIDs[i] = -1;
                }
            }
            _formationPilotIDs[id] = num;
        }
        else
        {
            _formationPilotIDs[id] = -1;
        }
    }

    public static void setFormationUnitID(int id, int num)
    {
        // Same placement rule as for pilots, checked against Data_Unit names.
        if (!RuntimeServices.EqualityOperator(Data_Unit.getUnits_Name(num), string.Empty))
        {
            int length = Extensions.get_length(_formationUnitIDs);
            for (int i = 0; i < length; i++)
            {
                if (_formationUnitIDs[i] == num)
                {
                    _formationUnitIDs[i] = -1;
                }
            }
            _formationUnitIDs[id] = num;
        }
        else
        {
            _formationUnitIDs[id] = -1;
        }
    }

    public static void setFormationPartsID(int id, int num)
    {
        // Same placement rule, checked against Data_Parts names.
        if (!RuntimeServices.EqualityOperator(Data_Parts.getParts_Name(num), string.Empty))
        {
            int length = Extensions.get_length(_formationPartsIDs);
            for (int i = 0; i < length; i++)
            {
                if (_formationPartsIDs[i] == num)
                {
                    _formationPartsIDs[i] = -1;
                }
            }
            _formationPartsIDs[id] = num;
        }
        else
        {
            _formationPartsIDs[id] = -1;
        }
    }

    /// <summary>
    /// Clears only the first slot holding id, which is enough while each id sits in one slot.
    /// </summary>
    public static void initFormationUnitID(int id)
    {
        int num = Extensions.get_length(_formationUnitIDs);
        for (int i = 0; i < num; i++)
        {
            if (_formationUnitIDs[i] == id)
            {
                _formationUnitIDs[i] = -1;
                break;
            }
        }
    }

    public static void initFormationPilotID(int id)
    {
        int num = Extensions.get_length(_formationPilotIDs);
        for (int i = 0; i < num; i++)
        {
            if (_formationPilotIDs[i] == id)
            {
                _formationPilotIDs[i] = -1;
                break;
            }
        }
    }

    public static void initFormationPartsID(int id)
    {
        int num = Extensions.get_length(_formationPartsIDs);
        for (int i = 0; i < num; i++)
        {
            if (_formationPartsIDs[i] == id)
            {
                _formationPartsIDs[i] = -1;
                break;
            }
        }
    }

    public static bool checkFormationData()
    {
        int num = 10;
        for (int i = 0; i < num; i++)
        {
            // A slot is valid when its unit and pilot are both set or both empty; parts are not
            // checked. Units [0, -1] with pilots [0, 2] fail at slot 1.
            if (_formationUnitIDs[i] != -1 && _formationPilotIDs[i] == -1 || _formationUnitIDs[i] == -1 && _formationPilotIDs[i] != -1)
            {
                return false;
            }
        }
        return true;
    }

    public virtual void Main()
    {
    }
}
