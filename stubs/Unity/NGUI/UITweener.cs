// Stand-in for the NGUI toolkit (not NGUI): tweens. An enabled tween moves its value from `from`
// to `to` (or back, played in reverse) over `duration` seconds after `delay`, in a straight line,
// on frame time unscaled by Time.timeScale. Played once, it then stops, disables itself and calls
// onFinished; looped, it starts over. Nothing is drawn: the value is the object's position,
// rotation or scale, or its widget's alpha or colour.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear }
    public enum Style { Once, Loop }
    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public OnFinished onFinished;

    float m_Factor, m_Waited;
    bool m_Forward = true;

    /// <summary>Plays on from where the tween stands, towards `to` or, in reverse, towards `from`.</summary>
    public void Play(bool forward)
    {
        m_Forward = forward;
        m_Waited = 0f;
        enabled = true;
    }

    /// <summary>Back to the start, `from`; the value moves there on the next frame the tween runs.</summary>
    public void Reset()
    {
        m_Factor = 0f;
        m_Waited = 0f;
    }

    void Update()
    {
        float dt = Time.m_RealDeltaTime;
        if (m_Waited < delay)
        {
            m_Waited += dt;
            return;
        }
        float step = duration > 0f ? dt / duration : 1f;
        m_Factor += m_Forward ? step : -step;
        bool done = false;
        if (style == Style.Loop) m_Factor -= (float)System.Math.Floor(m_Factor);
        else if (m_Factor >= 1f || m_Factor <= 0f)
        {
            m_Factor = m_Factor >= 1f ? 1f : 0f;
            done = true;
        }
        Sample(m_Factor);
        if (!done) return;
        enabled = false;
        OnFinished finished = onFinished;
        if (finished != null) finished(this);
    }

    /// <summary>Sets the value at that fraction of the way from `from` to `to`.</summary>
    protected abstract void Sample(float factor);

    /// <summary>The tween of that kind on the object (added if missing), set to play from its value now to `to`.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.Reset();
        tween.Play(true);
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

/// <summary>Turns from the angles `from` to `to` (degrees about x, y and z).</summary>
public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
    }
}

/// <summary>Tints the widget on its object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : color;
        tween.to = color;
        return tween;
    }
}
