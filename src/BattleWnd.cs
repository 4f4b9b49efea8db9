using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using FY.Battle;

/// <summary>
/// The battle: the two sides and the map, over the hidden main screen, then the report of the
/// result the server sends. Each kind of battle has its Init (the heroes, the map and what the
/// server set up for it); the battle is resolved by the server: the verify button asks for the
/// result of the battle's kind, whose reply reaches one of the finish methods, and the rebirth
/// button revives the heroes. m_Rank stays below 0 for battles without a rank. A won map battle
/// on a map with an addendum boss (the _ADDENDUMBOSSDATA_ row of the map's id) offers it. After a won
/// map battle the window asks whether the boss fight opened before it closes: the boss-open mark
/// shows until the player taps it.
/// </summary>
public class BattleWnd : GeneralWnd<BattleWnd>
{
    public enum STAGETYPE
    {
        MAP_STAGE,
        PVE_STAGE,
        BOSS_STAGE,
        CHALLENGE_STAGE,
        GUILD_STAGE,
        HITWALL_STAGE,
        POINT_COLLECTION_STAGE,
        TRAINING_STAGE,
    }

    public BattleAction m_BattleAction;
    public BattleReportWnd m_BattleReportWnd;
    public UILabel m_MapLabel;
    public UIGrid m_AllyList;
    public UIGrid m_EnemyList;
    public UIGrid m_DropList;
    public UILabel m_DropRateBonus;
    public GameObject m_BossOpenObj;
    public GameObject m_VerifyBtn;
    public GameObject m_RebirthBtn;
    public UILabel m_RebirthNum;

    public STAGETYPE m_StageType;
    public uint m_MapID;
    public int m_Rank = -1;
    public bool m_FirstWin;
    public bool m_ForCheckBossOpen;
    /// <summary>The addendum boss fought after the map battle, 0 before; once set it is not offered again.</summary>
    public uint m_AddendumBossID;
    bool m_bWin;
    int m_nRebirth;

    void Start()
    {
        UIEventListener.Get(m_VerifyBtn).onClick = go => Verify();
        UIEventListener.Get(m_RebirthBtn).onClick = go => NetworkTask.PostPacket(new C2M_BattleRebirth { nThCmd = m_nRebirth + 1 });
        UIEventListener.Get(m_BossOpenObj).onClick = go => CloseBattle(false, m_FirstWin);
        m_BossOpenObj.SetActive(false);
    }

    /// <summary>Asks the server for the result of the battle, by its kind.</summary>
    void Verify()
    {
        if (m_AddendumBossID != 0)
            NetworkTask.PostPacket(new C2M_AddendumBossVerifyBattle { uBossID = m_AddendumBossID });
        else if (m_StageType == STAGETYPE.MAP_STAGE)
            NetworkTask.PostPacket(new C2M_VerifyBattle { uMapID = m_MapID });
        else if (m_StageType == STAGETYPE.CHALLENGE_STAGE)
            NetworkTask.PostPacket(new C2M_ChallengeVerifyBattle { uMapID = m_MapID });
        else if (m_StageType == STAGETYPE.GUILD_STAGE)
            NetworkTask.PostPacket(new C2M_GuildVerifyBattle());
        else if (m_StageType == STAGETYPE.PVE_STAGE)
            NetworkTask.PostPacket(new C2M_PvEVerifyBattle());
        else if (m_StageType == STAGETYPE.BOSS_STAGE)
            NetworkTask.PostPacket(new C2M_BossVerifyBattle());
        else if (m_StageType == STAGETYPE.HITWALL_STAGE)
            NetworkTask.PostPacket(new C2M_HitWallVerifyBattle());
        else if (m_StageType == STAGETYPE.POINT_COLLECTION_STAGE)
            NetworkTask.PostPacket(new C2M_PointCollectionVerifyBattle());
        else if (m_StageType == STAGETYPE.TRAINING_STAGE)
            NetworkTask.PostPacket(new C2M_TrainingVerifyBattle());
    }

    /// <summary>A map battle: the party against the heroes on the right.</summary>
    public void Init(DB_HERO_DATA[] RightHeros, uint uMapID, float fDropRateBonus, uint[] uTechDataIDs, DB_ITEM_DATA[] cGetWaveDataItems, int nSeed, long lBattleStartTime)
    {
        Begin(STAGETYPE.MAP_STAGE, uMapID, Party(), RightHeros);
        ShowDrops(fDropRateBonus, cGetWaveDataItems);
    }

    /// <summary>A PvE battle of the party.</summary>
    public void Init(DB_HERO_DATA[] party)
    {
        Begin(STAGETYPE.PVE_STAGE, 0, party, new DB_HERO_DATA[0]);
    }

    public static DB_HERO_DATA[] Party()
    {
        return Array.ConvertAll(GData.PlayerParams.m_Party, GData.PlayerParams.GetHeroDataBylUniqID);
    }

    public void Init(CHero[] heros, uint uMapID, int nSeed, uint[] uPlayerTechDataIDs, DB_BOSSFIGHT_DATA BossData)
    {
        Begin(STAGETYPE.BOSS_STAGE, uMapID, Datas(heros), new DB_HERO_DATA[0]);
    }

    public void Init(CHero[] heros, int nSeed, uint[] uPlayerTechDataIDs, DB_CHALLENGE_MAP_DATA aChallengeMapData)
    {
        m_BattleAction.m_ChallengeMapData = aChallengeMapData;
        Begin(STAGETYPE.CHALLENGE_STAGE, aChallengeMapData.uMapID, Datas(heros), new DB_HERO_DATA[0]);
    }

    public void Init(CHero[] heros, uint uMapID, float fDropRateBonus, int nSeed, uint[] uPlayerTechDataIDs, DB_ITEM_DATA[] cGetWaveDataItems)
    {
        Begin(STAGETYPE.GUILD_STAGE, uMapID, Datas(heros), new DB_HERO_DATA[0]);
        ShowDrops(fDropRateBonus, cGetWaveDataItems);
    }

    public void Init(CHero[] heros, uint uMapID, int nSeed, uint[] uPlayerTechDataIDs, DB_HITWALL_DATA aWallHitData)
    {
        Begin(STAGETYPE.HITWALL_STAGE, uMapID, Datas(heros), new DB_HERO_DATA[0]);
    }

    public void Init(CHero[] offHeros, CHero[] defHeros, uint[] uPlayerTechDataIDs, int nSeed)
    {
        Begin(STAGETYPE.POINT_COLLECTION_STAGE, 0, Datas(offHeros), Datas(defHeros));
    }

    public void Init(CHero[] allyHeros, CHero[] enemyHeros, int nSeed)
    {
        Begin(STAGETYPE.TRAINING_STAGE, 0, Datas(allyHeros), Datas(enemyHeros));
    }

    void Begin(STAGETYPE type, uint uMapID, DB_HERO_DATA[] ally, DB_HERO_DATA[] enemy)
    {
        m_StageType = type;
        m_MapID = uMapID;
        m_MapLabel.text = uMapID.ToString();
        ShowHeros(m_AllyList, ally);
        ShowHeros(m_EnemyList, enemy);
        m_BattleReportWnd.gameObject.SetActive(false);
    }

    void ShowDrops(float fDropRateBonus, DB_ITEM_DATA[] items)
    {
        m_DropRateBonus.text = fDropRateBonus.ToString();
        BattleReportWnd.ShowItems(m_DropList, items);
    }

    static DB_HERO_DATA[] Datas(CHero[] heros)
    {
        return Array.ConvertAll(heros, hero => hero.m_HeroData);
    }

    /// <summary>Fills a list with heroes: the name, and the level under it.</summary>
    public static void ShowHeros(UIGrid list, IEnumerable<DB_HERO_DATA> heros)
    {
        ListItemObj.Clear(list);
        foreach (DB_HERO_DATA hero in heros)
        {
            if (hero != null && hero.uXID != 0)
            {
                ListItemObj.Create(list, _HERODATA_.GetData(hero.uXID).pName, _STRINGDATA_.GetString(177) + hero.nLevel);
            }
        }
    }

    public void BattleFinish(bool bWin, int iReward)
    {
        m_bWin = bWin;
        m_BattleReportWnd.Show(bWin, iReward == 0 ? string.Empty : string.Format(_STRINGDATA_.GetString(10174), iReward));
    }

    public void BattleFinish(M2C_VerifyBattle result)
    {
        m_FirstWin = result.bFirstWin;
        m_ForCheckBossOpen = result.bWin && m_StageType == STAGETYPE.MAP_STAGE;
        BattleFinish(result.bWin, 0);
        m_BattleReportWnd.m_Money.text = result.nAddMoney.ToString();
        m_BattleReportWnd.m_Exp.text = result.nAddPlayerExp.ToString();
        BattleReportWnd.ShowItems(m_BattleReportWnd.m_ItemList, result.AddRewardItems);
    }

    public void BattleFinishByAddBoss(M2C_AddendumBossVerifyBattle result)
    {
        BattleFinish(result.cResult == (byte)M2C_AddendumBossVerifyBattle.ResultType.BOSS_SUCCESS, 0);
        m_BattleReportWnd.m_Money.text = m_BattleReportWnd.m_Exp.text = string.Empty;
        BattleReportWnd.ShowItems(m_BattleReportWnd.m_ItemList, result.GetReward);
    }

    public void BossBattleFinish(bool bWin, int iReward, int BossHP, int myInjure, DB_BOSSFIGHT_DATA cBossFightData)
    {
        GData.PlayerParams.m_DBBossFightData = cBossFightData;
        BattleFinish(bWin, iReward);
        m_BattleReportWnd.m_BossHP.text = BossHP.ToString();
        m_BattleReportWnd.m_Injure.text = myInjure.ToString();
    }

    public void HitWallBattleFinish(bool bWin, int iReward, int myInjure)
    {
        BattleFinish(bWin, iReward);
        m_BattleReportWnd.m_Injure.text = myInjure.ToString();
    }

    /// <summary>The heroes are revived (the nThCmd-th revival): the battle goes on.</summary>
    public void RebirthAct(int nThCmd)
    {
        m_nRebirth = nThCmd;
        m_RebirthNum.text = nThCmd.ToString();
        m_BattleReportWnd.gameObject.SetActive(false);
    }

    /// <summary>After a won map battle, offers the map's addendum boss once; false when there is none to offer.</summary>
    public bool OfferAddendumBoss()
    {
        if (!m_bWin || m_StageType != STAGETYPE.MAP_STAGE || m_AddendumBossID != 0 || _ADDENDUMBOSSDATA_.GetData(m_MapID) == null)
            return false;
        m_AddendumBossID = m_MapID;
        GeneralWnd<AddendumBossWnd>.Create("AddendumBossWnd", "ResGUI/BattleWnd/").ObjShow(true, m_MapID);
        return true;
    }

    /// <summary>The battle goes on against the addendum boss met after it.</summary>
    public void GoAddendumBoss(uint uBossID)
    {
        m_AddendumBossID = uBossID;
        m_BattleReportWnd.gameObject.SetActive(false);
        m_MapLabel.text = uBossID.ToString();
        uint uPicID = _ADDENDUMBOSSDATA_.GetData(uBossID).uPicID;
        ShowHeros(m_EnemyList, new[] { new DB_HERO_DATA { uXID = _HERODATA_.GetDataList().First(hero => hero.uPicid == uPicID).id } });
    }

    public void BossIsOpen()
    {
        m_BossOpenObj.SetActive(true);
    }

    public void BossNotOpen()
    {
        m_BossOpenObj.SetActive(false);
        CloseBattle(false, m_FirstWin);
    }

    /// <summary>The player is done with the battle: it closes and the map shows.</summary>
    public void FinishBattle()
    {
        CloseBattle(m_ForCheckBossOpen, m_FirstWin);
        CheckStatus(m_MapID);
    }

    /// <summary>Closes the battle and shows the main screen again; bToMain opens the main window.
    /// With bCheckBossOpen it first asks whether the boss fight opened, and stays for the answer.</summary>
    public void CloseBattle(bool bCheckBossOpen, bool bFirstWin, bool bToMain = false)
    {
        m_ForCheckBossOpen = bCheckBossOpen;
        m_FirstWin = bFirstWin;
        if (bCheckBossOpen)
        {
            NetworkTask.PostPacket(new C2M_CheckBossOpen());
            return;
        }
        MainScreen.self.m_SceenObj.SetActive(true);
        MainScreen.self.m_TopMenu.SetActive(true);
        MainScreen.self.m_BtmMenu.SetActive(true);
        if (GeneralWnd<PartyWnd>.m_Self != null)
            GeneralWnd<PartyWnd>.m_Self.ResetGoBattle();
        Destroy(gameObject);
        if (bToMain)
        {
            MainScreen.self.OpenMainWnd();
        }
    }

    /// <summary>After a battle on uMapID the map window shows what is open now.</summary>
    public void CheckStatus(uint uMapID)
    {
        MainScreen.self.OpenMapWnd();
    }
}
