using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using Oblefen.Tasks;

/// <summary>
/// The scene's start object: sets up GData, loads the game data, adds the tasks and runs them
/// every frame.
/// </summary>
public class GameMainObject : MonoBehaviour
{
    /// <summary>The stores a build is published through.</summary>
    public enum Channels
    {
        NONE,
        LJ,
    }

    /// <summary>The build: its country ("TW", "JP" or "CH") and its store channel.</summary>
    public static string g_Country = "TW";
    public static Channels g_Channel = Channels.NONE;

    /// <summary>Check mode: log in to each server in turn and show the player's name and points on each.</summary>
    public bool g_bCheckPointMode;

    void Awake()
    {
        GData.gameMainObject = this;
        GData.m_MainPanel = new GameObject("MainPanel");
        GData.dataLoadManager = new DataLoadManager();
        GData.soundManager = new SoundManager();
        GData.wwwResLoader = new WWWResLoader();
        LoadGameData();
    }

    void Start()
    {
        GData.AddTask(new NetworkTask(0));
        GData.AddTask(new C2BTask(0));
        GData.AddTask(new TitleTask(50));
    }

    void Update()
    {
        GData.UpdateTasks();
    }

    void LateUpdate()
    {
        GData.LateUpdateTasks();
    }

    static void LoadGameData()
    {
        _QUESTDATA_.Load(_GAMEDATA_.ReadTable("_QUESTDATA_"));
        _HALLODATA_.Load(_GAMEDATA_.ReadTable("_HALLODATA_"));
        _MAINTALKDATA_.Load(_GAMEDATA_.ReadTable("_MAINTALKDATA_"));
        _HEROGROUPDATA_.Load(_GAMEDATA_.ReadTable("_HEROGROUPDATA_"));
        _SPECIALNAMEDATA_.Load(_GAMEDATA_.ReadTable("_SPECIALNAMEDATA_"));
        _STRINGDATA_.Load(_GAMEDATA_.ReadTable("_STRINGDATA_"));
        _CONNECTION_.Load(_GAMEDATA_.ReadTable("_CONNECTION_"));
        _IAB_.Load(_GAMEDATA_.ReadTable("_IAB_"));
        _ITEMDATA_.Load(_GAMEDATA_.ReadTable("_ITEMDATA_"));
        _SPECIALITEMDATA_.Load(_GAMEDATA_.ReadTable("_SPECIALITEMDATA_"));
        _COMBINEDATA_.Load(_GAMEDATA_.ReadTable("_COMBINEDATA_"));
        _EQUIPDATA_.Load(_GAMEDATA_.ReadTable("_EQUIPDATA_"));
        _BUFFDATA_.Load(_GAMEDATA_.ReadTable("_BUFFDATA_"));
        _DRAWEQUIPBUFF_.Load(_GAMEDATA_.ReadTable("_DRAWEQUIPBUFF_"));
        _HERODATA_.Load(_GAMEDATA_.ReadTable("_HERODATA_"));
        _REPORTTALK_.Load(_GAMEDATA_.ReadTable("_REPORTTALK_"));
        _MAPDATA_.Load(_GAMEDATA_.ReadTable("_MAPDATA_"));
        _WAVEDATA_.Load(_GAMEDATA_.ReadTable("_WAVEDATA_"));
        _ADDENDUMBOSSDATA_.Load(_GAMEDATA_.ReadTable("_ADDENDUMBOSSDATA_"));
        _ACHIEVEMENT_.Load(_GAMEDATA_.ReadTable("_ACHIEVEMENT_"));
        _EVENTBOOKDATA_.Load(_GAMEDATA_.ReadTable("_EVENTBOOKDATA_"));
        _WORKSHOPDATA_.Load(_GAMEDATA_.ReadTable("_WORKSHOPDATA_"));
        _TACTICSDATA_.Load(_GAMEDATA_.ReadTable("_TACTICSDATA_"));
    }
}
