/*
 * Finds and caches the child Bar image on first use, then sets its fill.
 */
using System;

// ゲージ (バー画像の fillAmount で値/最大値を表示)
[Serializable]
public class UI_Gauge : UnityEngine.MonoBehaviour
{
    private UnityEngine.UI.Image _bar;

    public virtual void setValue(float num, float max)
    {
        if (!_bar)
        {
            _bar = this.transform.Find("Bar").gameObject.GetComponent<UnityEngine.UI.Image>();
        }
        // A max of zero or less gives an empty bar; 150 of 120 clamps to 1.
        _bar.fillAmount = (max > 0) ? UnityEngine.Mathf.Clamp01(num / max) : 0;
    }

    public virtual void Main()
    {
    }
}
