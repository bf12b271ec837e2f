using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

// フェーズ名表示 (Status/Status_Phase)
[Serializable]
public class UI_Battle_StatusPhase : UnityEngine.MonoBehaviour
{
    public float effectTime;
    private UnityEngine.UI.Text _textName;
    private TimerFunc_Simple _timerFunc;
    private ICallable _func;

    public UI_Battle_StatusPhase()
    {
        effectTime = 0.5f;
    }

    public virtual void Awake()
    {
        _textName = this.transform.Find("Text_Name").gameObject.GetComponent<UnityEngine.UI.Text>();
        _timerFunc = ((TimerFunc_Simple)(this.gameObject.AddComponent(typeof(TimerFunc_Simple))));
    }

    // フェーズ名を出して、表示効果の後に func を実行
    public virtual void changeEffect(string name, ICallable func)
    {
        this.gameObject.SetActive(true);
        _textName.text = name;
        _func = func;
        UnityEngine.Color color = _textName.color;
        color.a = 0;
        _textName.color = color;
        iTween.Stop(this.gameObject);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", effectTime, "easeType", "linear", "onupdate", "setAlpha", "oncomplete", "completeEffect"));
    }

    // time 秒後に消して func を実行
    public virtual void endTimerExitEffect(float time, ICallable func)
    {
        _timerFunc.stopFunc();
        _timerFunc.setFunc(new CallableAction(delegate() {
            this.gameObject.SetActive(false);
            if ((func != null))
            {
                func.Call(new object[] {});
            }
        }), time);
    }

    public virtual void setAlpha(float num)
    {
        UnityEngine.Color color = _textName.color;
        color.a = num;
        _textName.color = color;
    }

    protected virtual void completeEffect()
    {
        if ((_func != null))
        {
            _func.Call(new object[] {});
        }
    }

    public virtual void Main()
    {
    }
}
