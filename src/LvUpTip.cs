using System;
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// The level-up notice: the player's level before and now. A click closes it and runs what comes
/// next.
/// </summary>
public class LvUpTip : MonoBehaviour
{
    /// <summary>The player's level before the reward that raised it.</summary>
    public static int n_OldLevel;

    public UILabel m_OldLevel;
    public UILabel m_NewLevel;

    Action m_EndDo;

    public static LvUpTip Create(Action endDo)
    {
        LvUpTip tip = GData.dataLoadManager.LoadObject("LvUpTip", "ResGUI/LvUpTip/").GetComponent<LvUpTip>();
        tip.transform.parent = GData.m_MainPanel.transform;
        tip.transform.localPosition = new Vector3(0, 0, GData.DEPTH_POPUP3);
        tip.m_EndDo = endDo;
        tip.m_OldLevel.text = _STRINGDATA_.GetString(177) + n_OldLevel;
        tip.m_NewLevel.text = _STRINGDATA_.GetString(177) + GData.PlayerParams.m_SelfData.nLevel;
        UIEventListener.Get(tip.gameObject).onClick = tip.Close;
        NGUITools.SetActive(tip.gameObject, true);
        GData.soundManager.PlayLvUpTake();
        return tip;
    }

    void Close(GameObject go)
    {
        Destroy(gameObject);
        if (m_EndDo != null)
            m_EndDo();
    }
}
