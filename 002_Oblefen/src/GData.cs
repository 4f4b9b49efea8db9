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
