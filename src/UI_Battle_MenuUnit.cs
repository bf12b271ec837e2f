using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

[Serializable]
public class UI_Battle_MenuUnit : UnityEngine.MonoBehaviour
{
    private UI_Battle_MenuUnit_UnitStatus _unitStatus;
    private UnityEngine.UI.Image _pilotIcon;
    private Unit[] _units;
    private int[] _selectPointMarkerIDs;
    private UnityEngine.GameObject[] _icons;
    private UnityEngine.GameObject[] _nums;
    private UI_Gauge _gaugeExp;
    private UnityEngine.GameObject _cursor;
    private ICallable _iconClickFunc;
    private ICallable _iconRemoveClickFunc;
    private int _unitLength;
    private ICallable _closeButtonClickFunc;

    public virtual void Awake()
    {
        _unitStatus = ((UI_Battle_MenuUnit_UnitStatus)(this.transform.Find("UnitStatus").GetComponent(typeof(UI_Battle_MenuUnit_UnitStatus))));
        _cursor = this.transform.Find("Cursor").gameObject;
        _cursor.SetActive(false);
        _pilotIcon = ((UnityEngine.UI.Image)(this.transform.Find("Icon").GetComponent(typeof(UnityEngine.UI.Image))));
        _unitLength = 10;
        _nums = new UnityEngine.GameObject[_unitLength];
        _selectPointMarkerIDs = new int[_unitLength];
        int i = 0;
        for (; (i < _unitLength); i++)
        {
            _nums[i] = this.transform.Find(("Nums/Num_" + i)).gameObject;
            _selectPointMarkerIDs[i] = (-1);
            _nums[i].SetActive(false);
        }
    }

    public virtual void setIconClickFunc(ICallable func)
    {
        _iconClickFunc = func;
    }

    public virtual void setIconRemoveClickFunc(ICallable func)
    {
        _iconRemoveClickFunc = func;
    }

    public virtual void closeButtonClick()
    {
        if ((_closeButtonClickFunc != null))
        {
            _closeButtonClickFunc.Call(new object[] {});
        }
    }

    public virtual void setCloseButtonClickFunc(ICallable func)
    {
        _closeButtonClickFunc = func;
    }

    public virtual void iconEnter(int id)
    {
        _cursor.SetActive(true);
        if ((id != (-1)))
        {
            _cursor.transform.position = this.transform.Find(("Icons/Icon_" + id)).transform.position;
        }
        if (((id != (-1)) && _units[id]))
        {
            Unit unit = _units[id];
            CharacterStatus status = ((CharacterStatus)(unit.GetComponent(typeof(CharacterStatus))));
            int pilotID = status.getPilotID();
            string pilotName = Data_Pilot.getPilots_Name(pilotID);
            _pilotIcon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>((("Image/パイロット_" + pilotName) + "_250"));
            float speed = Data_Pilot.getPilots_Speed(pilotID);
            speed = (unit.moveTime - (unit.moveTime * (speed / 100)));
            if ((speed <= 0))
            {
                speed = 0.1f;
            }
            speed = Common.decimalPoint1Digit((30 / speed));
            _unitStatus.setTextName(unit.typeName);
            _unitStatus.setTextPilot(pilotName);
            _unitStatus.setTextHP(status.hp);
            _unitStatus.setTextEN(unit.energy);
            _unitStatus.setTextSpeed(speed);
            Weapon weapon = unit.getWeapon();
            if (weapon)
            {
                _unitStatus.setTextWeaponA_Name(weapon.typeName);
            }
            else
            {
                _unitStatus.setTextWeaponA_Name("なし");
            }
            weapon = unit.getSubWeapon();
            if (weapon)
            {
                _unitStatus.setTextWeaponB_Name(weapon.typeName);
            }
            else
            {
                _unitStatus.setTextWeaponB_Name("なし");
            }
            if ((Data_Formation.getFormationPartsID(id) >= 0))
            {
                UnityEngine.GameObject prefab = Common.getPartsObj(Data_Parts.getParts_Name(Data_Formation.getFormationPartsID(id)));
                if (prefab)
                {
                    _unitStatus.setTextParts(((Unit_Parts)(prefab.GetComponent(typeof(Unit_Parts)))).detailsName);
                }
                else
                {
                    _unitStatus.setTextParts("なし");
                }
            }
            else
            {
                _unitStatus.setTextParts("なし");
            }
            if ((Data_Pilot.getPilots_SkillName(pilotID) != string.Empty))
            {
                Unit_Skill skill = ((Unit_Skill)(Common.getSkillObj(Data_Pilot.getPilots_SkillName(pilotID)).GetComponent(typeof(Unit_Skill))));
                _unitStatus.setTextSkill(skill.detailsName);
                _unitStatus.setTextSkillDetails(skill.detailsText);
            }
            else
            {
                _unitStatus.setTextSkill("なし");
                _unitStatus.setTextSkillDetails("なし");
            }
            _unitStatus.setTextLevel(Data_Pilot.getPilotLevel(pilotID));
            _unitStatus.setExp(Data_Pilot.getPilotLevelUpExp(pilotID), Data_Pilot.getPilotLevelUpNextExp(pilotID));
        }
    }

    public virtual void iconExit(int id)
    {
    }

    public virtual void iconClick(int id)
    {
        if ((_iconClickFunc != null))
        {
            _iconClickFunc.Call(new object[] {id});
        }
    }

    public virtual void iconRemoveClick()
    {
        if ((_iconRemoveClickFunc != null))
        {
            _iconRemoveClickFunc.Call(new object[] {});
        }
    }

    public virtual void loadDatas(Unit[] units)
    {
        int cursor = (-1);
        _units = units;
        int i = 0;
        for (; (i < _unitLength); i++)
        {
            UnityEngine.GameObject obj = this.transform.Find(("Icons/Icon_" + i)).gameObject;
            if (_units[i])
            {
                if ((cursor == (-1)))
                {
                    cursor = i;
                }
                obj.SetActive(true);
                ((UnityEngine.UI.Image)(obj.GetComponent(typeof(UnityEngine.UI.Image)))).sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>(("Image/ユニット_" + _units[i].imageName));
            }
            else
            {
                obj.SetActive(false);
            }
        }
        this.iconEnter(cursor);
    }

    public virtual void setUnitPlayerPointMarkerID(int id, int num)
    {
        _selectPointMarkerIDs[id] = num;
        UnityEngine.GameObject obj = _nums[id];
        if ((num >= 0))
        {
            obj.SetActive(true);
            ((UnityEngine.UI.Text)(obj.GetComponent(typeof(UnityEngine.UI.Text)))).text = (string.Empty + num);
        }
        else
        {
            obj.SetActive(false);
        }
    }

    public virtual void initUnitPlayerPointMarkerID(int num)
    {
        int i = 0;
        for (; (i < _unitLength); i++)
        {
            if ((_selectPointMarkerIDs[i] == num))
            {
                _nums[i].SetActive(false);
                _selectPointMarkerIDs[i] = (-1);
            }
        }
    }

    public virtual bool checkSettingUnit()
    {
        int i = 0;
        for (; (i < _unitLength); i++)
        {
            if ((_selectPointMarkerIDs[i] >= 0))
            {
                return true;
            }
        }
        return false;
    }

    public virtual void close()
    {
        ((UI_ButtonSetting_OnMouse)(this.transform.Find("Button_Close").GetComponent(typeof(UI_ButtonSetting_OnMouse)))).mouseExit();
        this.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
