using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

[Serializable]
public class UI_Battle_MenuEndScore_PilotData : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Image _pilotIcon;
    private UnityEngine.UI.Text _textName;
    private UnityEngine.UI.Text _textLevel;
    private UnityEngine.UI.Text _textExp;
    private UI_Gauge _gauge;
    private int _pilotID;
    private ICallable _onCompleteFunc;
    private bool _levelUpFlag;
    private bool _effectFlag;
    private int _baseExp;
    private int _allExp;
    private int _currentExp;
    private int _nextExp;
    private bool _endFlag;
    private int _percentNum;
    private int _nextPercentNum;
    private float _tmpPercent;
    private int _getExp;
    private int _endExp;
    private int _expEffectCount;

    public virtual void Awake()
    {
        _pilotIcon = this.transform.Find("Icon").gameObject.GetComponent<UnityEngine.UI.Image>();
        _textName = this.transform.Find("Text_Name").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textLevel = this.transform.Find("Text_Level").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textExp = this.transform.Find("Text_Exp").gameObject.GetComponent<UnityEngine.UI.Text>();
        _gauge = this.transform.Find("Gauge_Exp").gameObject.GetComponent<UI_Gauge>();
    }

    public virtual void setPilotData(int pilotID)
    {
        _pilotID = pilotID;
        string pilotName = Data_Pilot.getPilots_Name(_pilotID);
        this.setName(pilotName);
        this.setPilotIcon(pilotName);
        _currentExp = Data_Pilot.getPilotLevelUpExp(_pilotID);
        _nextExp = Data_Pilot.getPilotLevelUpNextExp(_pilotID);
        this.setTextLevel(Data_Pilot.getPilotLevel(_pilotID));
        this.setExpNum(_currentExp);
    }

    public virtual void setPilotIcon(string str)
    {
        var pilotIconSprite = UnityEngine.Resources.Load<UnityEngine.Sprite>((("Image/パイロット_" + str) + "_アイコン"));
        if (pilotIconSprite != null)
        {
            _pilotIcon.enabled = true;
            _pilotIcon.sprite = pilotIconSprite;
        }
        else
        {
            _pilotIcon.enabled = false;
        }
    }

    public virtual void setName(string str)
    {
        _textName.text = str;
    }

    public virtual void setTextLevel(int num)
    {
        _textLevel.text = Convert.ToString(num);
    }

    public virtual void setTextExp(int exp, int nextExp)
    {
        _textExp.text = ((("EXP:" + exp) + "/") + nextExp);
    }

    public virtual void setGaugeExp(float num, float length)
    {
        _gauge.setValue(num, length);
    }

    public virtual bool getEffectFlag()
    {
        return _effectFlag;
    }

    public virtual void effectUpdate()
    {
        if ((_effectFlag == true))
        {
            bool loopEnd = false;
            _percentNum += 3;
            if ((_percentNum >= 100))
            {
                _percentNum = 0;
                loopEnd = true;
            }
            float percent = Convert.ToSingle((Convert.ToDouble(_percentNum) * 0.01f));
            int exp = Convert.ToInt32((Convert.ToDouble(_nextExp) * percent));
            if ((_endFlag == true))
            {
                if ((exp >= _endExp))
                {
                    exp = _endExp;
                    this.endEffect();
                    _effectFlag = false;
                }
            }
            else if ((loopEnd == true))
            {
                if ((Data_Pilot.getPilotLevelMaxFlag(_pilotID) == true))
                {
                    exp = _nextExp;
                    _effectFlag = false;
                }
                _baseExp += _nextExp;
                Data_Pilot.setExpPilotLevel(_pilotID, _baseExp);
                _nextExp = Data_Pilot.getPilotLevelUpNextExp(_pilotID);
                this.setTextLevel(Data_Pilot.getPilotLevel(_pilotID));
                this.settingNextPercent();
            }
            this.setExpNum(exp, _percentNum);
        }
    }

    public virtual void setExp(int num)
    {
        if ((Data_Pilot.getPilotLevelMaxFlag(_pilotID) == false))
        {
            _effectFlag = true;
            _baseExp = (Data_Pilot.getPilots_Exp(_pilotID) - _currentExp);
            _allExp = (Data_Pilot.getPilots_Exp(_pilotID) + num);
            _getExp = num;
            _percentNum = Convert.ToInt32((Convert.ToDouble(_currentExp) / Convert.ToDouble(_nextExp) * 100));
            this.settingNextPercent();
            _currentExp = 0;
        }
    }

    public virtual void settingNextPercent()
    {
        if (_currentExp + _getExp < _nextExp)
        {
            _nextPercentNum = Convert.ToInt32((Convert.ToDouble(_currentExp + _getExp) / Convert.ToDouble(_nextExp) * 100));
            _endExp = _currentExp + _getExp;
            _endFlag = true;
        }
        else
        {
            _nextPercentNum = 100;
            _getExp = _currentExp + _getExp - _nextExp;
        }
    }

    public virtual void setExpNum(int num)
    {
        this.setTextExp(num, _nextExp);
        this.setGaugeExp(num, _nextExp);
    }

    public virtual void setExpNum(int num, float percent)
    {
        this.setTextExp(num, _nextExp);
        this.setGaugeExp(percent, 100);
    }

    public virtual void endEffect()
    {
        if ((_effectFlag == true))
        {
            _effectFlag = false;
            Data_Pilot.setExpPilotLevel(_pilotID, _allExp);
            _currentExp = Data_Pilot.getPilotLevelUpExp(_pilotID);
            _nextExp = Data_Pilot.getPilotLevelUpNextExp(_pilotID);
            this.setTextLevel(Data_Pilot.getPilotLevel(_pilotID));
            this.setExpNum(_currentExp);
        }
    }

    public virtual void Main()
    {
    }
}
