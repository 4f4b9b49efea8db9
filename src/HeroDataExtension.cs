using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// What the tables say of a hero the server sent.
/// </summary>
public static class HeroDataExtension
{
    /// <summary>Whether the hero shows its awakened SD picture.</summary>
    public static bool IsAwakeSDSet(this DB_HERO_DATA hero)
    {
        return new ProtoHero(hero.uXID, hero.nLevel).bAwakeSDSet;
    }
}
