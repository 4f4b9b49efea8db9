namespace TELRELIN.Network
{
    /// <summary>
    /// Packet ids: the first U32 of every packed protocol.
    /// </summary>
    public enum ProtocolID : uint
    {
        None = 0,

        M2C_ChangeDay,
        DB_EVENTSHOPSCHEDULE_DATA,
        M2C_GetEventShopSchedule,
        DB_HERO_DATA,
        DB_TRAINING_HERO,
        C2M_GetTrainingHero,
        M2A_GetTrainingHero,
        A2M_GetTrainingHero,
        M2C_GetTrainingHero,
        C2M_SetTrainingHero,
        M2C_SetTrainingHero,
        M2A_SetTrainingHero,
        A2M_SetTrainingHero,
        TRAINING_CREATE_BATTLE,
        C2M_StartTrainingBattle,
    }
}
