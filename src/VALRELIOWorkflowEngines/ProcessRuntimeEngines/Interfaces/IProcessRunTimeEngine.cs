using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Tasks;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.ProcessInstances;

namespace VALRELIO.Workflow.ProcessRunTimeEngines
{
	/// <summary>
    /// 工作流引擎，针对单个流程操作
    /// </summary>
    public interface IProcessRunTimeEngine : ITaskRunTimeEngine
    {
        /// <summary>
        /// 流程定义
        /// </summary>
        VALRELIO.Workflow.Process.Process Process { get; set; }

        /// <summary>
        /// 当前的流程实例
        /// </summary>
        VALRELIO.Workflow.ProcessInstances.ProcessInstance ProcessInstance { get; set; }

        /// <summary>
        /// 查询startTask的结果
        /// </summary>
        /// <returns></returns>
        TaskControl StartProcessQuery();
        /// <summary>
        /// 开始流程
        /// </summary>
        /// <returns></returns>
        Task StartProcess(TaskControl taskControl);

        /// <summary>
        /// 查询流程强行结束的结果
        /// </summary>
        /// <returns></returns>
        TaskControl AbortProcessQuery();
        /// <summary>
        /// 强行结束流程
        /// </summary>
        /// <returns></returns>
        Task AbortProcess(TaskControl taskControl);

        /// <summary>
        /// 查询挂起流程的结果
        /// </summary>
        /// <returns></returns>
        TaskControl PauseProcessQuery();
        /// <summary>
        /// 挂起流程实例
        /// </summary>
        /// <returns></returns>
        Task PauseProcess(TaskControl taskControl);

        /// <summary>
        /// 查询重新运行流程的结果
        /// </summary>
        /// <returns></returns>
        TaskControl PlayProcessQuery();
        /// <summary>
        /// 重新运行被挂起的流程
        /// </summary>
        /// <returns></returns>
        Task PlayProcess(TaskControl taskControl);

        /// <summary>
        /// 查询推进流程到下一个节点的试运行结果
        /// </summary>
        /// <returns></returns>
        TaskControl InternalAdvanceQuery(Task task);
        /// <summary>
        /// 推进流程到下一个节点
        /// </summary>
        /// <returns></returns>
        void InternalAdvance(Task task, TaskControl taskControl);

        /// <summary>
        /// 查询退回流程到前一个节点的试运行结果
        /// </summary>
        /// <returns></returns>
        TaskControl InternalBackQuery(Task task);
        /// <summary>
        /// 退回流程到前一个节点
        /// </summary>
        /// <returns></returns>
        void InternalBack(Task task, TaskControl taskControl);
    }
}
