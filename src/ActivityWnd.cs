/*
 * Shows the player's quest list: ObjShow activates the window, then UpdateData rebuilds the grid
 * with one quest row per stored quest.
 */
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The activity window: the player's quests.
/// </summary>
public class ActivityWnd : GeneralWnd<ActivityWnd>
{
    public UIGrid m_QuestList;

    public void ObjShow()
    {
        gameObject.SetActive(true);
        UpdateData();
    }

    public void UpdateData()
    {
        // Clears the grid first, so refreshing again does not add duplicate rows.
        ListItemObj.Clear(m_QuestList);
        foreach (DB_QUEST_DATA questData in GData.PlayerParams.m_QuestDatas)
        {
            QuestObj.Create(m_QuestList, questData);
        }
    }
}
