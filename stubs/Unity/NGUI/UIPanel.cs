// Stand-in for the NGUI toolkit (not NGUI): panels. A panel shows the part of its children inside
// its clip range (centre x, y; width z, height w; a blank panel's is the whole 720 by 1280
// screen); nothing is drawn. A draggable panel scrolls the
// panel on its object; nobody drags here, and a spring panel (which would ease it back) moves
// nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange = new Vector4(0f, 0f, 720f, 1280f);

    Vector4 m_CheckedClip;
    Vector3 m_CheckedPosition;
    bool m_Checked;

    /// <summary>The project's own panel member (not the toolkit's): true when the clip range or the
    /// panel's position moved since it was last asked, so what shows may have changed.</summary>
    public bool CheckVisibility
    {
        get
        {
            Vector3 position = transform.localPosition;
            bool moved = !m_Checked || !clipRange.Equals(m_CheckedClip) || !position.Equals(m_CheckedPosition);
            m_Checked = true;
            m_CheckedClip = clipRange;
            m_CheckedPosition = position;
            return moved;
        }
    }

    /// <summary>Redraws the widgets: nothing is drawn.</summary>
    public void Refresh() { }
}

public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>The panel on this object (added when missing: a draggable panel needs one).</summary>
    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p : gameObject.AddComponent<UIPanel>();
        }
    }
}

/// <summary>Marks a widget whose drags scroll the draggable panel it is in.</summary>
public class UIDragPanelContents : MonoBehaviour { }

public class SpringPanel : MonoBehaviour { }
