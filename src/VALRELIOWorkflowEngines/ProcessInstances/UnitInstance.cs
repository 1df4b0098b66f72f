/*
 * The run of one node inside a process instance, owning a single task. ReallySignal can finish the
 * task and then complete the unit. Complete marks the unit done once and asks the parent process
 * instance to open the next nodes; GetTargets chooses them when none are given.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Context;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessInstances
{
    /// <summary>
    /// 单元实例：流程实例中一个节点的运行，带有自己的任务
    /// </summary>
    public class UnitInstance : NodeInstance
    {
        #region 公共属性

        private bool _completed;

        public Task Task { get; set; }

        /// <summary>
        /// 所属的流程实例
        /// </summary>
        public ProcessInstance Parent { get; set; }

        /// <summary>
        /// 来自的单元实例
        /// </summary>
        public UnitInstance Previous { get; set; }

        /// <summary>
        /// 任务是否仍然活动
        /// </summary>
        public bool Active
        {
            get
            {
                // Follows the task's status, so Finish, Advance, Back or Abort on the task makes
                // the unit inactive.
                return this.Task.Active;
            }
        }

        #endregion

        #region 公共方法

        public override void ReallySignal(ActionContext context, string signal, List<Node> nodes, bool finish, bool complete)
        {
            if (nodes == null)
                nodes = this.Parent.Process.GetNodes(this.Node, signal);
            // With no targets the task and the unit are left untouched, so a signal without
            // matching routes is ignored.
            if (nodes.Count == 0)
                return;

            // A task that has already ended is skipped, so an earlier Back or Advance status is
            // not overwritten with Finish. Finishing keeps the last executor.
            if (finish && this.Active)
                this.Task.Finish(this.Task.Executor);
            if (complete)
                this.Complete(nodes);
        }

        /// <summary>
        /// 完成单元，由所属的流程实例为每个目标节点打开单元；已完成的单元不再完成
        /// nodes为null时：退回则去来自的单元的节点（没有时是本节点），否则去任务的AdvanceTo，再否则沿默认路由
        /// </summary>
        public void Complete(List<Node> nodes)
        {
            if (_completed)
                return;
            // The flag is set before calling Open, so any later call returns immediately, even one
            // made while Open runs.
            _completed = true;

            if (this.Parent != null)
                this.Parent.Open(nodes == null ? GetTargets() : nodes, this);
        }

        #endregion

        #region 内部方法

        private List<Node> GetTargets()
        {
            // Back trace: a unit "approve" opened from "apply" goes back to "apply". A unit with
            // no Previous, such as a start unit, reopens its own node.
            if (this.Task.Status == TaskStatus.Back)
                return new List<Node> { this.Previous == null ? this.Node : this.Previous.Node };
            // AdvanceTo must name a node of the parent process, otherwise GetNode throws
            // NODE_NOT_FOUND.
            if (!string.IsNullOrEmpty(this.Task.AdvanceTo))
                return new List<Node> { this.Parent.Process.GetNode(this.Task.AdvanceTo) };
            // Uses only the default routes. A node without one gives an empty list; Open then
            // opens nothing and may end the process.
            return this.Parent.Process.GetNodes(this.Node, string.Empty);
        }

        /// <summary>
        /// 保存单元的状态，返回将其恢复原状的动作（试运行用）
        /// </summary>
        internal virtual Action Save()
        {
            // Only the completed flag is captured. The unit's task is restored through the process
            // instance's root task.
            bool completed = _completed;
            return delegate
            {
                _completed = completed;
            };
        }

        #endregion
    }
}
