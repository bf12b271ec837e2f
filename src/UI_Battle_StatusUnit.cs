using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

// マウスが乗ったユニットの情報 (Status/Status_Unit)
[Serializable]
public class UI_Battle_StatusUnit : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Text _textName;
    private UnityEngine.UI.Text _textPilot;
    private UnityEngine.UI.Text _textHP;
    private UnityEngine.UI.Text _textEN;

    public virtual void Awake()
    {
        _textName = this.transform.Find("Text_Name").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textPilot = this.transform.Find("Text_Pilot").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textHP = this.transform.Find("Text_HP").gameObject.GetComponent<UnityEngine.UI.Text>();
        _textEN = this.transform.Find("Text_EN").gameObject.GetComponent<UnityEngine.UI.Text>();
    }

    public virtual void setUnitData(Unit unit)
    {
        CharacterStatus status = ((CharacterStatus)(unit.GetComponent(typeof(CharacterStatus))));
        this.gameObject.SetActive(true);
        _textName.text = unit.typeName;
        _textPilot.text = Data_Pilot.getPilots_Name(status.getPilotID());
        _textHP.text = ((("HP:" + status.getHp()) + "/") + status.getMaxHp());
        _textEN.text = ((("EN:" + unit.energy) + "/") + unit.energyLimit);
    }

    public virtual void Main()
    {
    }
}
