// Stand-in for the NGUI toolkit (not NGUI): controls that hold their state and draw nothing: a
// checkbox's check, a slider's value, an image button's sprite names, a sprite animation's
// frame names (no frames play: the art is a blank placeholder).
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

public class UISlider : MonoBehaviour
{
    float m_Value;

    /// <summary>The number of stops along the slider (0: any value).</summary>
    public int numberOfSteps;

    /// <summary>The slider's position, from 0 to 1; it is told to the window above it (OnSliderChange, with the value) at the start and on a change.</summary>
    public float sliderValue
    {
        get { return m_Value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == m_Value) return;
            m_Value = v;
            TellWindow();
        }
    }

    void Start() { TellWindow(); }

    void TellWindow()
    {
        for (Transform t = transform.parent; t != null; t = t.parent) t.gameObject.SendMessage("OnSliderChange", m_Value);
    }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite = "", hoverSprite = "", pressedSprite = "";
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int framesPerSecond = 30;
    public bool loop = true;

    /// <summary>Runs the frames again from the first: with none to show, it only switches the animation on.</summary>
    public void Play() { enabled = true; }
}
