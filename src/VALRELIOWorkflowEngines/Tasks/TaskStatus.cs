/*
 * The declaration order matters: Active compares each status against Finish.
 */
namespace VALRELIO.Workflow.Tasks
{
    /// <summary>
    /// 任务状态：Finish之前的状态表示任务仍然活动，其后的表示任务已经结束
    /// </summary>
    public enum TaskStatus
    {
        Active,
        Trans,
        Pause,
        Play,
        Finish,
        Advance,
        Back,
        Abort
    }
}
