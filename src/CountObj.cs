using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The count badge of a menu button (on the button, which stays active; the badge shows or hides).
/// Every badge of a type shows the last count given for it.
/// </summary>
public class CountObj : MonoBehaviour
{
    public enum CountType
    {
        INTERACT,
        FRIEND_MENU_SETTING,
        FRIEND_UNACCEPT,
        FACTORY,
    }

    static readonly Dictionary<CountType, int> g_Counts = new Dictionary<CountType, int>();
    static readonly List<CountObj> g_Objs = new List<CountObj>();

    public CountType m_Type;
    public GameObject m_Badge;
    public UILabel m_Count;

    void Awake()
    {
        g_Objs.Add(this);
    }

    void Start()
    {
        int nCount;
        g_Counts.TryGetValue(m_Type, out nCount);
        Show(nCount);
    }

    void OnDestroy()
    {
        g_Objs.Remove(this);
    }

    /// <summary>0 hides the badges of the type, a negative count shows them without a number.</summary>
    public static void ShowCountObj(CountType type, int nCount)
    {
        g_Counts[type] = nCount;
        foreach (CountObj obj in g_Objs)
        {
            if (obj.m_Type == type)
                obj.Show(nCount);
        }
    }

    void Show(int nCount)
    {
        m_Count.text = nCount > 0 ? nCount.ToString() : string.Empty;
        m_Badge.SetActive(nCount != 0);
    }
}
