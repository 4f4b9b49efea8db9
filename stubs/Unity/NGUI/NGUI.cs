// Stand-in for the NGUI toolkit (not NGUI): widgets hold their text, sprite name, colour and
// alpha; nothing is drawn. Clicks reach UIEventListener through the OnClick message, as the host
// sends it (OnPress and OnDrag likewise, for a host that sends them).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    /// <summary>The point of the widget that sits at its position.</summary>
    public enum Pivot { Center, TopLeft, Left }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>The widget's size in units of its scale: one by one here, where nothing is drawn.</summary>
    public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

    /// <summary>Sizes the widget to its art's pixels: the art is a blank placeholder, so nothing changes.</summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";

    /// <summary>The project's own label option (not the toolkit's): set by the game, read by nothing drawn here.</summary>
    public bool thinToFit;

    /// <summary>Each character taken as one font size (the label's scale) wide.</summary>
    public override Vector2 relativeSize { get { return new Vector2(text == null ? 0 : text.Length, 1f); } }
}

public class UISprite : UIWidget
{
    /// <summary>The project's own sprite outline (not the toolkit's): set by the game, read by nothing drawn here.</summary>
    public enum Effect { None, Outline }

    public string spriteName = "";

    /// <summary>The project's own sprite options (not the toolkit's): stored only, nothing drawn here.</summary>
    public string atlasPath = "";
    public Effect effectStyle = Effect.None;
    public Vector2 effectDistance;

    float m_FillAmount = 1f;

    /// <summary>The sprite's art (a blank placeholder here); a property, so blank prefabs leave it unset.</summary>
    public UIAtlas atlas { get; set; }

    /// <summary>How much of the sprite shows, from 0 to 1.</summary>
    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    /// <summary>Whether the sprite names a picture to show (the art itself is a blank placeholder).</summary>
    public bool isValid { get { return !string.IsNullOrEmpty(spriteName); } }
}

/// <summary>A texture shown as a widget: nothing is drawn.</summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>A sheet of sprites: art, a blank placeholder.</summary>
public class UIAtlas : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
    public string text = "";
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
