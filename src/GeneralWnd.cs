using UnityEngine;

/// <summary>
/// Base of a window made from its prefab. m_Self is the open window of its kind; a destroyed
/// window compares equal to null.
/// </summary>
public class GeneralWnd<T> : MonoBehaviour where T : GeneralWnd<T>
{
    public static T m_Self;

    /// <summary>A window that its prefab's parent builds, not Create, is the open one of its kind too.</summary>
    protected void Awake()
    {
        m_Self = (T)this;
    }

    /// <summary>Loads the prefab under the UI root and makes it m_Self.</summary>
    public static T Create(string name, string folder, bool bActive = true)
    {
        GameObject go = GData.dataLoadManager.LoadObject(name, folder);
        go.transform.parent = GData.m_MainPanel.transform;
        m_Self = go.GetComponent<T>();
        NGUITools.SetActive(go, bActive);
        return m_Self;
    }

    /// <summary>Destroys the open window; m_Self then compares equal to null, its fields still readable.</summary>
    public static void DestroyWnd()
    {
        if (m_Self != null)
        {
            Destroy(m_Self.gameObject);
        }
    }
}
