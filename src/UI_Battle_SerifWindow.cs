using System;
#if UNITY_EDITOR || !UNITY_FLASH
using Boo.Lang;
using UnityScript.Lang;
#endif

[Serializable]
public class UI_Battle_SerifWindow : UnityEngine.MonoBehaviour
{
    private UI_SerifText _textSerif;
    private UI_SerifWindow _window;
    private UI_NextIcon _nextIcon;
    private UnityEngine.UI.Text[] _textName;
    private UI_SerifCharacter[] _characters;
    private ICallable _mouseClickFunc;

    [Serializable]
    internal class SerifAnimationCallback : ICallable
    {
        private UI_Battle_SerifWindow _owner;
        private ICallable _func;

        public SerifAnimationCallback(UI_Battle_SerifWindow owner, ICallable func)
        {
            _owner = owner;
            _func = func;
        }

        public virtual object Call(object[] args)
        {
            if ((_func != null))
            {
                _func.Call(new object[] {});
            }
            _owner.nextIconStartEffect();
            return null;
        }
    }

    public virtual void Awake()
    {
        _textSerif = ((UI_SerifText)(this.transform.Find("Text_Serif").GetComponent(typeof(UI_SerifText))));
        _window = ((UI_SerifWindow)(this.transform.Find("Window").GetComponent(typeof(UI_SerifWindow))));
        _nextIcon = ((UI_NextIcon)(this.transform.Find("Icon_Next").GetComponent(typeof(UI_NextIcon))));
    }

    public virtual new void Start()
    {
        _nextIcon.gameObject.SetActive(false);
        int length = 2;
        _textName = new UnityEngine.UI.Text[length];
        _characters = new UI_SerifCharacter[length];
        int i = 0;
        for (; (i < length); i++)
        {
            int n = (i + 1);
            _textName[i] = ((UnityEngine.UI.Text)(this.transform.Find(("Text_Name" + n)).GetComponent(typeof(UnityEngine.UI.Text))));
            _characters[i] = ((UI_SerifCharacter)(this.transform.Find(("Character" + n)).GetComponent(typeof(UI_SerifCharacter))));
            _characters[i].init();
            _characters[i].exit();
        }
        _window.exit();
    }

    public virtual void mouseClick()
    {
        if ((_mouseClickFunc != null))
        {
            _mouseClickFunc.Call(new object[] {});
        }
    }

    public virtual void setMouseClickFunc(ICallable func)
    {
        _mouseClickFunc = func;
    }

    public virtual void SetActive(bool flag)
    {
        this.gameObject.SetActive(flag);
    }

    public virtual void setName(int id, string str)
    {
        _textName[id].text = str;
    }

    public virtual void setSerif(string str)
    {
        _textSerif.setSerif(str);
    }

    public virtual void setSerifAnimation(string str, ICallable func)
    {
        _textSerif.setSerifAnimation(str, new SerifAnimationCallback(this, func));
    }

    public virtual void endSerifAnimation()
    {
        _textSerif.endAnimation();
        this.nextIconStartEffect();
    }

    public virtual void nextIconStartEffect()
    {
        _nextIcon.gameObject.SetActive(true);
        _nextIcon.startEffect();
    }

    public virtual void nextIconEndEffect()
    {
        _nextIcon.endEffect();
        _nextIcon.gameObject.SetActive(false);
    }

    public virtual bool getTextAnimationFlag()
    {
        return _textSerif.getTextAnimationFlag();
    }

    public virtual void windowEntry()
    {
        _window.entry();
    }

    public virtual void windowExit()
    {
        _window.exit();
    }

    public virtual void windowEntryEffect(ICallable func)
    {
        _window.entryEffect(func);
    }

    public virtual void windowExitEffect(ICallable func)
    {
        _window.exitEffect(func);
    }

    public virtual void characterEntry(int id)
    {
        _characters[id].entry();
    }

    public virtual void characterExit(int id)
    {
        _characters[id].exit();
    }

    public virtual void characterEntryEffect(int id, ICallable func)
    {
        _characters[id].entryEffect(func);
    }

    public virtual void characterExitEffect(int id, ICallable func)
    {
        _characters[id].exitEffect(func);
    }

    public virtual void characterChangeEffect(int id, string name, ICallable func)
    {
        _characters[id].changeEffect(name, func);
    }

    public virtual void characterSetImage(int id, string name)
    {
        _characters[id].setImage(name);
    }

    public virtual void characterJumpEffect(int id, ICallable func)
    {
        _characters[id].jumpEffect(func);
    }

    public virtual void characterEndEffect(int id)
    {
        _characters[id].endEffect();
    }

    public virtual bool getCharacterEffectFlag(int id)
    {
        return (_characters[id].getEffectFlag() == true);
    }

    public virtual void setWindowImageMode(string modeName)
    {
        if ((modeName == "L"))
        {
            _window.setImage("ウィンドウ枠_セリフL");
        }
        else if ((modeName == "R"))
        {
            _window.setImage("ウィンドウ枠_セリフR");
        }
        else
        {
            _window.setImage("ウィンドウ枠_セリフ");
        }
    }

    public virtual void Main()
    {
    }
}
