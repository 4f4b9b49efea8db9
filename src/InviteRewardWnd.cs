/*
 * Lists the player's friend-invite quests as quest objects; UpdateList clears the grid and
 * rebuilds it from the player's quest data, on start and each time it is called again.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The rewards for inviting friends: the player's friend-invite quests.
/// </summary>
public class InviteRewardWnd : GeneralWnd<InviteRewardWnd>
{
    public UIGrid m_QuestList;

    void Start()
    {
        UpdateList();
    }

    public void UpdateList()
    {
        ListItemObj.Clear(m_QuestList);
        foreach (DB_QUEST_DATA questData in GData.PlayerParams.m_QuestDatas)
        {
            // Half-open range: FB_FRIENDS_QUEST itself is listed, FB_FRIENDS_QUEST +
            // MAX_FB_FRIENDS_QUEST is not.
            if (questData.uQuestID >= _QUESTDATA_.FB_FRIENDS_QUEST && questData.uQuestID < _QUESTDATA_.FB_FRIENDS_QUEST + _QUESTDATA_.MAX_FB_FRIENDS_QUEST)
            {
                QuestObj.Create(m_QuestList, questData);
            }
        }
    }
}
