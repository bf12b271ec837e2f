using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

[Serializable]
public class UI_Battle_MenuUnit_UnitStatus : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Text _textName;
    private UnityEngine.UI.Text _textPilot;
    private UnityEngine.UI.Text _textHP;
    private UnityEngine.UI.Text _textEN;
    private UnityEngine.UI.Text _textSpeed;
    private UnityEngine.UI.Text _textParts;
    private UnityEngine.UI.Text _textWeaponA_Name;
    private UnityEngine.UI.Text _textWeaponA_Range;
    private UnityEngine.UI.Text _textWeaponA_Reload;
    private UnityEngine.UI.Text _textWeaponA_Attack;
    private UnityEngine.UI.Text _textWeaponA_ShotNum;
    private UnityEngine.UI.Text _textWeaponB_Name;
    private UnityEngine.UI.Text _textWeaponB_Range;
    private UnityEngine.UI.Text _textWeaponB_Reload;
    private UnityEngine.UI.Text _textWeaponB_Attack;
    private UnityEngine.UI.Text _textWeaponB_ShotNum;
    private UnityEngine.UI.Text _textSkill;
    private UnityEngine.UI.Text _textSkillDetails;
    private UnityEngine.UI.Text _textLevel;
    private UnityEngine.UI.Text _textExp;
    private UI_Gauge _gaugeExp;

    public virtual void Awake()
    {
        _textName = getText("Text_Name");
        _textPilot = getText("Pilot/Text");
        _textHP = getText("HP/Text");
        _textEN = getText("EN/Text");
        _textSpeed = getText("Speed/Text");
        _textParts = getText("Parts/Text");
        _textWeaponA_Name = getText("WeaponA/Text");
        _textWeaponA_Range = getText("WeaponA_Details/Range/Text");
        _textWeaponA_Reload = getText("WeaponA_Details/Reload/Text");
        _textWeaponA_Attack = getText("WeaponA_Details/Attack/Text");
        _textWeaponA_ShotNum = getText("WeaponA_Details/ShotNum/Text");
        _textWeaponB_Name = getText("WeaponB/Text");
        _textWeaponB_Range = getText("WeaponB_Details/Range/Text");
        _textWeaponB_Reload = getText("WeaponB_Details/Reload/Text");
        _textWeaponB_Attack = getText("WeaponB_Details/Attack/Text");
        _textWeaponB_ShotNum = getText("WeaponB_Details/ShotNum/Text");
        _textSkill = getText("Skill/Text");
        _textSkillDetails = getText("Skill_Details/Text");
        _textLevel = getText("Level/Text");
        _textExp = getText("Text_Exp");
        if (this.transform.Find("Gauge_Exp"))
        {
            _gaugeExp = ((UI_Gauge)(this.transform.Find("Gauge_Exp").GetComponent(typeof(UI_Gauge))));
        }
    }

    public virtual void setTextName(string str)
    {
        _textName.text = str;
    }

    public virtual void setTextPilot(string str)
    {
        _textPilot.text = str;
    }

    public virtual void setTextHP(int num)
    {
        _textHP.text = Convert.ToString(num);
    }

    public virtual void setTextEN(int num)
    {
        _textEN.text = Convert.ToString(num);
    }

    public virtual void setTextSpeed(float num)
    {
        _textSpeed.text = Convert.ToString(num);
    }

    public virtual void setTextParts(string str)
    {
        if ((_textParts != null))
        {
            _textParts.text = str;
        }
    }

    public virtual void setTextWeaponA_Name(string str)
    {
        _textWeaponA_Name.text = str;
    }

    public virtual void setTextWeaponA_Range(float num)
    {
        _textWeaponA_Range.text = Convert.ToString(num);
    }

    public virtual void setTextWeaponA_Reload(float num)
    {
        _textWeaponA_Reload.text = Convert.ToString(num);
    }

    public virtual void setTextWeaponA_Attack(int num)
    {
        if ((_textWeaponA_Attack != null))
        {
            _textWeaponA_Attack.text = Convert.ToString(num);
        }
    }

    public virtual void setTextWeaponA_ShotNum(int num)
    {
        if ((_textWeaponA_ShotNum != null))
        {
            _textWeaponA_ShotNum.text = Convert.ToString(num);
        }
    }

    public virtual void setTextWeaponB_Name(string str)
    {
        _textWeaponB_Name.text = str;
    }

    public virtual void setTextWeaponB_Range(float num)
    {
        _textWeaponB_Range.text = Convert.ToString(num);
    }

    public virtual void setTextWeaponB_Reload(float num)
    {
        _textWeaponB_Reload.text = Convert.ToString(num);
    }

    public virtual void setTextWeaponB_Attack(int num)
    {
        if ((_textWeaponB_Attack != null))
        {
            _textWeaponB_Attack.text = Convert.ToString(num);
        }
    }

    public virtual void setTextWeaponB_ShotNum(int num)
    {
        if ((_textWeaponB_ShotNum != null))
        {
            _textWeaponB_ShotNum.text = Convert.ToString(num);
        }
    }

    public virtual void setTextSkill(string str)
    {
        _textSkill.text = str;
    }

    public virtual void setTextSkillDetails(string str)
    {
        _textSkillDetails.text = str;
    }

    public virtual void setTextLevel(int num)
    {
        _textLevel.text = Convert.ToString(num);
    }

    public virtual void setExp(int exp, int nextExp)
    {
        _textExp.text = ((("EXP:" + exp) + "/") + nextExp);
        _gaugeExp.setValue(exp, nextExp);
    }

    public virtual UnityEngine.UI.Text getText(string name)
    {
        return !this.transform.Find(name) ? null : ((UnityEngine.UI.Text)(this.transform.Find(name).GetComponent(typeof(UnityEngine.UI.Text))));
    }

    public virtual void Main()
    {
    }
}
