using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// What an item draw can give: the items of its pool and the chance of each rank.
/// </summary>
public class DrawItemMenuWnd : MonoBehaviour
{
    public UILabel m_Items;
    public UILabel m_Odds;
    public GameObject m_CloseBtn;

    /// <summary>The window for a pool drawn with currency cCurrency (which changes nothing in it).</summary>
    public static DrawItemMenuWnd Create(Transform Parent, Vector3 Pos, byte cCurrency)
    {
        DrawItemMenuWnd wnd = GData.dataLoadManager.LoadObject("DrawItemMenuWnd", "ResGUI/HeroWnd/").GetComponent<DrawItemMenuWnd>();
        wnd.transform.parent = Parent;
        wnd.transform.localPosition = Pos;
        UIEventListener.Get(wnd.m_CloseBtn).onClick = go => Destroy(wnd.gameObject);
        NGUITools.SetActive(wnd.gameObject, true);
        return wnd;
    }

    /// <summary>Shows the pool's items and, for each rank i + 1 with a weight nProbs[i] above 0, its chance.</summary>
    public void CreateItemObj(uint[] uItemIDs, byte cCurrency, int[] nProbs)
    {
        int nTotal = nProbs.Sum();
        m_Items.text = ItemObj.ItemNames(uItemIDs);
        m_Odds.text = string.Join("\n", nProbs.Select((nProb, i) => nProb == 0 ? null
            : (i + 1) + ": " + Math.Round((double)nProb / nTotal * 100, 1, MidpointRounding.AwayFromZero) + "%").Where(s => s != null));
        gameObject.SetActive(true);
    }
}
