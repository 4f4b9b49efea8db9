using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A quest in a list, named by its id: its name and what it asks.
/// </summary>
public class QuestObj : ListItemObj
{
    public DB_QUEST_DATA m_QuestDBData;

    public static QuestObj Create(UIGrid list, DB_QUEST_DATA questData)
    {
        _QUESTDATA_ quest = _QUESTDATA_.GetData(questData.uQuestID);
        QuestObj obj = Create<QuestObj>(list, quest == null ? questData.uQuestID.ToString() : quest.pName, quest == null ? string.Empty : quest.pComment);
        obj.m_QuestDBData = questData;
        obj.name = questData.uQuestID.ToString();
        return obj;
    }
}
