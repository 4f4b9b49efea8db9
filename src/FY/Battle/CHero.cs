using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace FY.Battle
{
    /// <summary>
    /// A hero in a battle: the hero's data, its team's tech bonus (_WORKSHOPDATA_.GetTechBonus,
    /// null for a team without techs), its place in the team and its side (BattleCalc.TeamIndex).
    /// </summary>
    public class CHero
    {
        public DB_HERO_DATA m_HeroData;
        public Dictionary<uint, float> m_TechBonus;
        public int nPos;
        public int nTeam;

        public CHero(DB_HERO_DATA heroData, Dictionary<uint, float> techBonus, int nPos, int nTeam)
        {
            m_HeroData = heroData;
            m_TechBonus = techBonus;
            this.nPos = nPos;
            this.nTeam = nTeam;
        }
    }
}
