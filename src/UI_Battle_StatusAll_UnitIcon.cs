using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

[Serializable]
public class UI_Battle_StatusAll_UnitIcon : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Image _icon;
    private UI_Gauge _gauge;
    private UI_Gauge _gaugeEN;
    private ICallable _iconClickFunc;

    public virtual void Awake()
    {
        _icon = this.transform.Find("Icon").gameObject.GetComponent<UnityEngine.UI.Image>();
        _gauge = this.transform.Find("Gauge").gameObject.GetComponent<UI_Gauge>();
        _gaugeEN = this.transform.Find("GaugeEN").gameObject.GetComponent<UI_Gauge>();
    }

    public virtual new void Start()
    {
        _gauge.gameObject.SetActive(false);
        _gaugeEN.gameObject.SetActive(false);
    }

    public virtual void setIconClickFunc(ICallable func)
    {
        _iconClickFunc = func;
    }

    public virtual void iconClick(int id)
    {
        if ((_iconClickFunc != null))
        {
            _iconClickFunc.Call(new object[] {id});
        }
    }

    public virtual void setImage(string imageName)
    {
        if ((imageName != string.Empty))
        {
            _icon.gameObject.SetActive(true);
            _icon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>((("Image/パイロット_" + imageName) + "_アイコン"));
        }
        else
        {
            _icon.gameObject.SetActive(false);
        }
    }

    public virtual void setGaugeValue(float num, float max)
    {
        _gauge.setValue(num, max);
    }

    public virtual void setGaugeEnValue(float num, float max)
    {
        _gaugeEN.setValue(num, max);
    }

    public virtual void setActive(bool flag)
    {
        float activeAlpha;
        float inactiveAlpha;
        UnityEngine.Color color;
        if ((flag == true))
        {
            activeAlpha = 1;
            color = _icon.color;
            color.a = activeAlpha;
            _icon.color = color;
            _gauge.gameObject.SetActive(true);
            _gaugeEN.gameObject.SetActive(true);
        }
        else
        {
            inactiveAlpha = 0.3f;
            color = _icon.color;
            color.a = inactiveAlpha;
            _icon.color = color;
            _gauge.gameObject.SetActive(false);
            _gaugeEN.gameObject.SetActive(false);
        }
    }

    public virtual bool getActive()
    {
        return _gauge.gameObject.activeSelf;
    }

    public virtual void Main()
    {
    }
}
