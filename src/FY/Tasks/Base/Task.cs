namespace FY.Tasks.Base
{
    /// <summary>
    /// A task that GData runs every frame, in order of priority (lowest first).
    /// </summary>
    public class Task
    {
        public readonly TaskType Type;
        public readonly int Priority;

        public Task(TaskType type, int priority)
        {
            Type = type;
            Priority = priority;
        }

        public virtual void OnAddTask() { }

        public virtual void OnRelease() { }

        public virtual void Update() { }

        public virtual void LateUpdate() { }

        public virtual object HandleMessage(Message msg) { return null; }
    }
}
