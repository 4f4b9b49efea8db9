using TELRELIN.Network;

/// <summary>
/// The packets the title task answers, by the ID of the protocol each one carries.
/// </summary>
public enum GamePacket_ID
{
    D2C_RESPONSE_MAPLOGIN = (int)ProtocolID.M2C_MapLogin,
    A2C_MERGEPLAYER_SELECT = (int)ProtocolID.A2C_MergePlayerSelect,
    A2C_ENTERWORLD = (int)ProtocolID.A2C_EntryWorld,
    A2C_RESPONSE_LOGIN = (int)ProtocolID.A2C_Login,
    A2C_RESPONSE_CHECKPOINT = (int)ProtocolID.A2C_CheckPoint,
    A2C_RESPONSE_BSGAMELOGIN = (int)ProtocolID.A2C_BSGameLogin,
    A2C_ENTER_SECRETACCOUNT = (int)ProtocolID.A2C_EnterSecretAccount,
    A2C_REGISTER_ACCOUNT = (int)ProtocolID.A2C_RegisterAccount,
    A2C_INPUT_CONTINUE_CODE = (int)ProtocolID.A2C_InputContinueCode,
    G15M_GM_NOTICE = (int)ProtocolID.G15M_GM_NOTICE,
}
