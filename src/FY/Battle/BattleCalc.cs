namespace FY.Battle
{
    /// <summary>
    /// Rules of a battle.
    /// </summary>
    public static class BattleCalc
    {
        /// <summary>The side a hero fights on: 0 the player's team, 1 the enemy's.</summary>
        public static int TeamIndex(bool bEnemy = false)
        {
            return bEnemy ? 1 : 0;
        }
    }
}
