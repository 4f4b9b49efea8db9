using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;

/// <summary>
/// The scene's start object: sets up GData, loads the game data, adds the tasks and runs them
/// every frame.
/// </summary>
public class GameMainObject : MonoBehaviour
{
    void Awake()
    {
        GData.gameMainObject = this;
        GData.m_MainPanel = new GameObject("MainPanel");
        GData.dataLoadManager = new DataLoadManager();
        LoadGameData();
    }

    void Start()
    {
        GData.AddTask(new NetworkTask(0));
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
    }
}
