/*
 * Base for the runtime instances of a node. Signal is the plain entry point: it forwards to
 * ReallySignal with no context, lets the targets come from the node's routes, and asks both to
 * finish the task and to complete the instance.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Context;
using VALRELIO.Workflow.Process;

namespace VALRELIO.Workflow.ProcessInstances
{
    /// <summary>
    /// 节点实例
    /// </summary>
    public abstract class NodeInstance
    {
        /// <summary>
        /// 节点定义
        /// </summary>
        public Node Node { get; set; }

        /// <summary>
        /// 发出信号，沿节点上该信号的路由前进
        /// </summary>
        public void Signal(string name)
        {
            this.ReallySignal(null, name, null, true, true);
        }

        /// <summary>
        /// 执行信号：目标为nodes，为null时是节点上该信号的路由所指向的节点；没有目标时什么也不做
        /// </summary>
        /// <param name="finish">结束仍然活动的任务</param>
        /// <param name="complete">完成实例，去往目标</param>
        public abstract void ReallySignal(ActionContext context, string signal, List<Node> nodes, bool finish, bool complete);
    }
}
