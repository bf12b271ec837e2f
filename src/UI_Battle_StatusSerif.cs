using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

// パイロットの無線セリフウィンドウ (Status/Status_Serif)
[Serializable]
public class UI_Battle_StatusSerif : UnityEngine.MonoBehaviour
{
    public float effectTime;
    private UI_SerifText _textSerif;
    private UnityEngine.UI.Text _textName;
    private UnityEngine.UI.Image _icon;
    private UnityEngine.GameObject _noise;
    private TimerFunc_Simple _timerFunc;
    private bool _entryFlag;
    private bool _exitFlag;
    private string _serif;
    private ICallable _func;
    private ICallable _exitFunc;

    public UI_Battle_StatusSerif()
    {
        effectTime = 0.2f;
    }

    public virtual void Awake()
    {
        _textSerif = ((UI_SerifText)(this.transform.Find("Text_Serif").GetComponent(typeof(UI_SerifText))));
        _textName = this.transform.Find("Text_Name").gameObject.GetComponent<UnityEngine.UI.Text>();
        _icon = this.transform.Find("Icon").gameObject.GetComponent<UnityEngine.UI.Image>();
        _noise = this.transform.Find("Noise").gameObject;
        _noise.SetActive(false);
        _timerFunc = ((TimerFunc_Simple)(this.gameObject.AddComponent(typeof(TimerFunc_Simple))));
        UnityEngine.Vector3 scale = this.transform.localScale;
        scale.y = 0;
        this.transform.localScale = scale;
        _entryFlag = false;
        _exitFlag = true;
    }

    // 表示しきっているか
    public virtual bool entryFlag()
    {
        return _entryFlag;
    }

    // 消えきっているか
    public virtual bool exitFlag()
    {
        return _exitFlag;
    }

    // 撃墜時のノイズ表示
    public virtual void setNoiseEffectFlag(bool flag)
    {
        _noise.SetActive(flag);
    }

    // ウィンドウを出してからセリフを送る
    public virtual void entryEffect(string name, string str, ICallable func)
    {
        _timerFunc.stopFunc();
        _entryFlag = false;
        _exitFlag = false;
        setName(name);
        _textSerif.setSerif(string.Empty);
        _serif = str;
        _func = func;
        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, iTween.Hash("y", 1, "time", effectTime, "easeType", "linear", "oncomplete", "entryComplete"));
    }

    protected virtual void entryComplete()
    {
        _entryFlag = true;
        _textSerif.setSerifAnimation(_serif, _func);
    }

    // 表示中のウィンドウのセリフを変える
    public virtual void changeEffect(string name, string str, ICallable func)
    {
        _timerFunc.stopFunc();
        if (_exitFlag || !_entryFlag)
        {
            this.entryEffect(name, str, func);
            return;
        }
        setName(name);
        _textSerif.setSerifAnimation(str, func);
    }

    // time 秒後にウィンドウを消し、消えきったら func を実行 (null: なし)
    public virtual void endTimerExitEffect(float time, ICallable func)
    {
        _exitFunc = func;
        _timerFunc.stopFunc();
        _timerFunc.setFunc(new CallableAction(delegate() {
            _entryFlag = false;
            iTween.Stop(this.gameObject);
            iTween.ScaleTo(this.gameObject, iTween.Hash("y", 0, "time", effectTime, "easeType", "linear", "oncomplete", "exitComplete"));
        }), time);
    }

    protected virtual void exitComplete()
    {
        _exitFlag = true;
        _noise.SetActive(false);
        if ((_exitFunc != null))
        {
            _exitFunc.Call(new object[] {});
        }
    }

    public virtual void setName(string name)
    {
        _textName.text = name;
        _icon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>((("Image/パイロット_" + name) + "_アイコン"));
    }

    public virtual void Main()
    {
    }
}
