/*
 * Kinds of task, by which GData finds and messages running tasks.
 */
namespace FY.Tasks.Base
{
    public enum TaskType
    {
        NetworkTask,
        TitleTask,
        MainTask,
        C2BTask,
    }
}
