using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.TaskEngines
{
    /// <summary>
    /// 任务运行时引擎，每个操作都有一个先试运行的查询
    /// </summary>
    public interface ITaskRunTimeEngine
    {
        /// <summary>
        /// 执行操作的人，由调用者设置
        /// </summary>
        string Executor { get; set; }

        /// <summary>
        /// 开始
        /// </summary>
        Task Start(TaskControl taskControl);

        /// <summary>
        /// 查询向任务发出信号的试运行结果
        /// </summary>
        TaskControl SignalQuery(Task task, string signal);
        /// <summary>
        /// 向任务发出信号
        /// </summary>
        void Signal(Task task, string signal, TaskControl taskControl);

        /// <summary>
        /// 查询推进任务的试运行结果
        /// </summary>
        TaskControl AdvanceQuery(Task task);
        /// <summary>
        /// 推进任务
        /// </summary>
        void Advance(Task task, TaskControl taskControl);

        /// <summary>
        /// 查询退回任务的试运行结果
        /// </summary>
        TaskControl BackQuery(Task task);
        /// <summary>
        /// 退回任务
        /// </summary>
        void Back(Task task, TaskControl taskControl);

        /// <summary>
        /// 查询转发任务的试运行结果
        /// </summary>
        TaskControl TransQuery(Task task);
        /// <summary>
        /// 转发任务
        /// </summary>
        void Trans(Task task, TaskControl taskControl);

        /// <summary>
        /// 查询强行结束任务的试运行结果
        /// </summary>
        TaskControl AbortQuery(Task task);
        /// <summary>
        /// 强行结束任务
        /// </summary>
        void Abort(Task task, TaskControl taskControl);

        /// <summary>
        /// 刷新任务
        /// </summary>
        void Refresh(Task task);

        /// <summary>
        /// 查询变更任务的试运行结果
        /// </summary>
        TaskControl ChangeQuery(Task task);

        /// <summary>
        /// 任务超时
        /// </summary>
        void Timeout(Task task);
    }
}
