using UnityEngine;

/// <summary>
/// Shows what a draw gave, one at a time: the next button steps on, and after the last one the show
/// closes and tells the window that opened it.
/// </summary>
public abstract class DrawAnim : MonoBehaviour
{
    public delegate void DisableAnimWndFunc();

    public GameObject m_NextBtn;

    int m_nIndex;
    int m_nCount;
    DisableAnimWndFunc m_DisableAnimWnd;

    /// <summary>Loads the show's prefab under Parent, for nCount things.</summary>
    protected static T Create<T>(string name, Transform Parent, Vector3 Pos, int nCount, DisableAnimWndFunc disableAnimWnd) where T : DrawAnim
    {
        T anim = GData.dataLoadManager.LoadObject(name, "ResGUI/HeroWnd/").GetComponent<T>();
        anim.transform.parent = Parent;
        anim.transform.localPosition = Pos;
        anim.m_nCount = nCount;
        anim.m_DisableAnimWnd = disableAnimWnd;
        UIEventListener.Get(anim.m_NextBtn).onClick = anim.ShowNext;
        NGUITools.SetActive(anim.gameObject, true);
        return anim;
    }

    /// <summary>Shows the next thing, or closes after the last.</summary>
    protected void ShowNext(GameObject go)
    {
        if (m_nIndex >= m_nCount)
        {
            Destroy(gameObject);
            return;
        }
        Show(m_nIndex++);
    }

    protected abstract void Show(int nIndex);

    protected virtual void OnDestroy()
    {
        if (m_DisableAnimWnd != null)
            m_DisableAnimWnd();
    }
}
