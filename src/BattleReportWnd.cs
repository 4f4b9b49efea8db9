using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The report at the end of a battle: won or lost, the reward, the gold and experience gained,
/// the items got, the damage dealt and the boss's HP left, and the button to ask friends for help in
/// a boss fight (grayed once help is asked), and the one that shows a friend's call for help.
/// OK, or ExecutePhase after a message, goes to the next page and at the last ends the battle.
/// </summary>
public class BattleReportWnd : MonoBehaviour
{
    public GameObject m_WinObj;
    public GameObject m_LoseObj;
    public UILabel m_Reward;
    public UILabel m_Money;
    public UILabel m_Exp;
    public UILabel m_Injure;
    public UILabel m_BossHP;
    public UIGrid m_ItemList;
    public UISprite m_HelpBtnBg;
    public GameObject m_OKBtn;
    public GameObject m_HelpBtn;
    public GameObject m_FriendHelpBtn;

    void Start()
    {
        UIEventListener.Get(m_OKBtn).onClick = go => ExecutePhase();
        UIEventListener.Get(m_HelpBtn).onClick = go => NetworkTask.PostPacket(new C2M_BossFightSendFriendHelp());
        UIEventListener.Get(m_FriendHelpBtn).onClick = go => NetworkTask.PostPacket(new C2M_BossFightForFriendHelp());
    }

    public void Show(bool bWin, string sReward)
    {
        gameObject.SetActive(true);
        m_WinObj.SetActive(bWin);
        m_LoseObj.SetActive(!bWin);
        m_Reward.text = sReward;
    }

    public void SetBtnBg()
    {
        m_HelpBtnBg.color = Color.gray;
    }

    /// <summary>The next page: the first-kill reward the battle's result stored, then the addendum
    /// boss the battle offers; with neither, the battle ends.</summary>
    public void ExecutePhase()
    {
        if (GData.PlayerParams.FirstKillRewardItems.Length > 0)
        {
            m_Reward.text = _STRINGDATA_.GetString(10175);
            ShowItems(m_ItemList, GData.PlayerParams.FirstKillRewardItems);
            GData.PlayerParams.FirstKillRewardItems = new DB_ITEM_DATA[0];
            return;
        }
        if (MainScreen.self.m_BattleWnd.OfferAddendumBoss())
            return;
        gameObject.SetActive(false);
        MainScreen.self.m_BattleWnd.FinishBattle();
    }

    /// <summary>Fills a list with items: the name, and the number under it.</summary>
    public static void ShowItems(UIGrid list, IEnumerable<DB_ITEM_DATA> items)
    {
        ListItemObj.Clear(list);
        foreach (DB_ITEM_DATA item in items)
        {
            if (item.uXID != 0)
            {
                ListItemObj.Create(list, _ITEMDATA_.GetData(item.uXID).pName, item.uNum.ToString());
            }
        }
    }
}
