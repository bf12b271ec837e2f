using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

[Serializable]
public class UI_Battle_StatusAll : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Text _textStageName;
    private UnityEngine.UI.Text _textKillNum;
    private UnityEngine.UI.Text _textPoint;
    private UI_Battle_StatusAll_UnitIcon[] _unitIcons;

    public virtual void Awake()
    {
        _textStageName = this.transform.Find("Text_StageName").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textKillNum = this.transform.Find("Text_KillNum").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textPoint = this.transform.Find("Text_Point").gameObject.GetComponent<UnityEngine.UI.Text>();
        var length = this.transform.Find("UnitIcons").childCount;
        _unitIcons = new UI_Battle_StatusAll_UnitIcon[length];
        int i = 0;
        for (; (i < length); i++)
        {
            _unitIcons[i] = ((UI_Battle_StatusAll_UnitIcon)(this.transform.Find(("UnitIcons/UnitIcon_" + i)).GetComponent(typeof(UI_Battle_StatusAll_UnitIcon))));
        }
    }

    public virtual void setStageName(string str)
    {
        _textStageName.text = str;
    }

    public virtual void setKillNum(int num)
    {
        _textKillNum.text = ("撃墜数:" + string.Format(("{0:D" + 5 + "}"), num));
    }

    public virtual void setPoint(float x, float z)
    {
        int pointX = UnityBuiltins.parseInt(x);
        int pointZ = UnityBuiltins.parseInt(z);
        _textPoint.text = ((("X:" + pointX) + "  Z:") + pointZ);
    }

    public virtual void setUnitIconsClickFunc(ICallable func)
    {
        int length = _unitIcons.Length;
        int i = 0;
        for (; (i < length); i++)
        {
            _unitIcons[i].setIconClickFunc(func);
        }
    }

    public virtual void setUnitIconImage(int id, string imageName)
    {
        _unitIcons[id].setImage(imageName);
    }

    public virtual void setUnitIconActive(int id, bool flag)
    {
        _unitIcons[id].setActive(flag);
    }

    public virtual void setUnitIconHpGauge(int id, float num, float max)
    {
        _unitIcons[id].setGaugeValue(num, max);
    }

    public virtual void setUnitIconEnGauge(int id, float num, float max)
    {
        _unitIcons[id].setGaugeEnValue(num, max);
    }

    public virtual bool getUnitIconActive(int id)
    {
        return _unitIcons[id].getActive();
    }

    public virtual void Main()
    {
    }
}
