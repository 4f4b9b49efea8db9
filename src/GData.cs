using System.Collections.Generic;
using UnityEngine;
using FY.Tasks.Base;

/// <summary>
/// The game's shared state: the running tasks, the UI root and the loaders.
/// </summary>
public static class GData
{
    public static GameMainObject gameMainObject;
    public static GameObject m_MainPanel;
    public static DataLoadManager dataLoadManager;
    public static SoundManager soundManager;
    public static WWWResLoader wwwResLoader;
    public static FY.PlayerParams PlayerParams = new FY.PlayerParams();

    /// <summary>The phone's push-notification token, sent at map login; this machine has none.</summary>
    public static string g_NotifyToken = string.Empty;

    /// <summary>Depths (z) of popups over the windows.</summary>
    public const float DEPTH_POPUP2 = -1400f;
    public const float DEPTH_POPUP3 = -1500f;

    /// <summary>The build's country, also the suffix of its art ("rank5_TW").</summary>
    public static string GetCountryString() { return GameMainObject.g_Country; }

    public static bool CheckCountry_JP() { return GameMainObject.g_Country == "JP"; }

    public static bool CheckCountry_CH() { return GameMainObject.g_Country == "CH"; }

    /// <summary>The store channel the build is published through.</summary>
    public static GameMainObject.Channels GetChannels() { return GameMainObject.g_Channel; }

    /// <summary>Shows the message; its OK goes back to the main window.</summary>
    public static void ShowMsgAndOpenMainWnd(string pMsg)
    {
        AlertWnd.Create(m_MainPanel.transform, new Vector3(0, 0, DEPTH_POPUP3), pMsg, MainScreen.self.OpenMainWnd, false);
    }

    static readonly List<Task> m_Tasks = new List<Task>();

    public static void AddTask(Task task)
    {
        int at = m_Tasks.FindIndex(t => t.Priority > task.Priority);
        m_Tasks.Insert(at < 0 ? m_Tasks.Count : at, task);
        task.OnAddTask();
    }

    public static Task GetTask(TaskType type) { return m_Tasks.Find(t => t.Type == type); }

    public static void ReleaseTask(Task task)
    {
        if (m_Tasks.Remove(task)) task.OnRelease();
    }

    /// <summary>Hands the message to every running task of that type, at once.</summary>
    public static void PostMessage(TaskType type, int id, object param)
    {
        foreach (Task task in m_Tasks.ToArray())
            if (task.Type == type) task.HandleMessage(new Message(id, param));
    }

    public static void UpdateTasks()
    {
        foreach (Task task in m_Tasks.ToArray()) if (m_Tasks.Contains(task)) task.Update();
    }

    public static void LateUpdateTasks()
    {
        foreach (Task task in m_Tasks.ToArray()) if (m_Tasks.Contains(task)) task.LateUpdate();
    }
}
