using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main screen's adventure window: its expedition slots (AdvantureList, by slot index), how
/// many expeditions run, the heroes free to send (a click picks one, m_ChosenHero) and the button
/// that finishes every running expedition.
/// </summary>
public class AdvantureWnd : MonoBehaviour
{
    public AdvantureObj[] m_AdvantureObjs;
    public UILabel m_AdvantureNum;
    public UIGrid m_HeroList;
    public UILabel m_ChosenHeroName;
    public GameObject m_FinishBtn;

    public Dictionary<byte, AdvantureObj> AdvantureList = new Dictionary<byte, AdvantureObj>();
    [System.NonSerialized]
    public DB_HERO_DATA m_ChosenHero;

    void Awake()
    {
        for (int i = 0; i < m_AdvantureObjs.Length; i++)
        {
            AdvantureList[(byte)i] = m_AdvantureObjs[i];
            m_AdvantureObjs[i].m_cIndex = (byte)i;
        }
    }

    void Start()
    {
        foreach (DB_ADVANTURE_DATA data in GData.PlayerParams.m_AdvantureDatas.Values)
        {
            AdvantureList[data.cAdvantureIndex].m_AdvantureDBData = data;
        }
        foreach (AdvantureObj obj in m_AdvantureObjs)
        {
            obj.SetData();
        }
        UpdateAdvantureNum();
        UIEventListener.Get(m_FinishBtn).onClick = go => NetworkTask.PostPacket(new C2M_FinishAdvanture { cIndexs = GData.PlayerParams.m_AdvantureDatas.Keys.ToArray() });
    }

    public void UpdateAdvantureNum()
    {
        m_AdvantureNum.text = GData.PlayerParams.m_AdvantureDatas.Count + "/" + AdvantureList.Count;
        UpdateHeroList();
    }

    /// <summary>The heroes in no running expedition, each line named by the hero's unique id.</summary>
    void UpdateHeroList()
    {
        ListItemObj.Clear(m_HeroList);
        foreach (DB_HERO_DATA hero in GData.PlayerParams.m_HeroDatas.Values)
        {
            if (m_AdvantureObjs.Any(obj => obj.m_AdvantureDBData != null && obj.m_HeroDBData != null && obj.m_HeroDBData.lUniqID == hero.lUniqID))
                continue;
            ListItemObj item = ListItemObj.Create(m_HeroList, _HERODATA_.GetData(hero.uXID).pName, _STRINGDATA_.GetString(177) + hero.nLevel);
            item.name = hero.lUniqID.ToString();
            UIEventListener.Get(item.gameObject).onClick = go =>
            {
                m_ChosenHero = hero;
                m_ChosenHeroName.text = _HERODATA_.GetData(hero.uXID).pName;
            };
        }
    }
}
