/*
 * Runs one process. Start creates the root task and opens units for the start nodes. Each
 * completed unit calls Open, which adds units whose tasks are children of the root. Once no child
 * task is active, Open finishes the root task and completes the process instance itself. Try runs
 * an action as a trial: it snapshots the instance, its units and the task tree through Save,
 * records every task opened meanwhile into a TaskControl, and then restores the snapshot.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Context;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessInstances
{
    /// <summary>
    /// 流程实例：其任务是根任务，各单元的任务是根任务的子任务；Parent是父流程实例，最上层的为null
    /// </summary>
    public class ProcessInstance : UnitInstance
    {
        #region 公共属性

        private readonly List<UnitInstance> _units = new List<UnitInstance>();

        /// <summary>
        /// 正在试运行时，记录试运行打开的任务
        /// </summary>
        private TaskControl _trial;

        /// <summary>
        /// 流程定义
        /// </summary>
        public VALRELIO.Workflow.Process.Process Process
        {
            get
            {
                // Node is cast with as, so an instance whose Node is a plain Node yields null
                // here, and callers that use Process then fail.
                return this.Node as VALRELIO.Workflow.Process.Process;
            }
        }

        public List<UnitInstance> Units
        {
            get
            {
                return _units;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 开始流程：新建以流程命名的根任务，为每个开始节点打开单元，nodes为null时是第一个节点
        /// </summary>
        public void Start(List<Node> nodes)
        {
            // The root task has no parent, which is where GetOwnerTask stops when it climbs from a
            // unit task.
            this.Task = new Task(this.Process.Name, null);
            // With nodes null only Nodes[0] is started. An empty Nodes list makes the index throw
            // ArgumentOutOfRangeException.
            this.Open(nodes == null ? new List<Node> { this.Process.Nodes[0] } : nodes, null);
        }

        /// <summary>
        /// 真正完成流程实例
        /// </summary>
        public void ReallyComplete(List<Node> nodes)
        {
            // Goes through UnitInstance.Complete, so a second call does nothing. A top-level
            // instance has no Parent, so the only effect is marking it completed.
            this.Complete(nodes);
        }

        /// <summary>
        /// 流程上的信号：为流程上该信号的路由所指向的每个节点打开单元（触发器的处理）
        /// </summary>
        public override void ReallySignal(ActionContext context, string signal, List<Node> nodes, bool finish, bool complete)
        {
            // Uses the process's own routes for the signal. This override ignores finish and
            // complete, and an empty target list opens nothing.
            if (nodes == null)
                nodes = this.Process.GetNodes(this.Process, signal);
            if (nodes.Count > 0)
                this.Open(nodes, null);
        }

        public UnitInstance TryGetUnitInstanceByTask(Task task)
        {
            // Tasks are compared by reference, and the first unit holding the task is returned.
            foreach (UnitInstance unit in this.Units)
                if (unit.Task == task)
                    return unit;
            return null;
        }

        /// <summary>
        /// 按任务查找单元实例，找不到时抛出异常
        /// </summary>
        public UnitInstance GetUnitInstanceByTask(Task task)
        {
            UnitInstance result = this.TryGetUnitInstanceByTask(task);
            if (result == null)
                throw new VALRELIOProcessRunTimeEngineException("UNIT_NOT_FOUND", task.Name);
            return result;
        }

        /// <summary>
        /// 为每个节点打开单元，其任务是根任务的子任务；没有活动的单元时流程结束：根任务结束，流程实例完成
        /// </summary>
        internal void Open(List<Node> nodes, UnitInstance previous)
        {
            foreach (Node node in nodes)
            {
                // Creating the task with the root as parent also appends it to root.Children
                // through the Task constructor. This is what the ChildrenInActive check below
                // sees.
                UnitInstance unit = new UnitInstance { Node = node, Parent = this, Previous = previous, Task = new Task(node.Name, this.Task) };
                this.Units.Add(unit);
                // The new task is recorded only during a trial, so a query's TaskControl lists the
                // tasks opened while the trial ran.
                if (_trial != null)
                    _trial.Tasks.Add(unit.Task);
            }

            // Trace: in the example, advancing "archive" calls Open with no nodes. Nothing is
            // added, every child task is ended, and so the code goes on to end the process. If any
            // unit task is still active, Open returns here.
            if (!this.Task.ChildrenInActive)
                return;
            // The root is finished with the executor of the unit that led here. Coming from Start,
            // previous is null, so the executor is null. A root that has already ended keeps its
            // status.
            if (this.Task.Active)
                this.Task.Finish(previous == null ? null : previous.Task.Executor);
            // Marks this instance completed. An instance with a Parent then opens, in the parent
            // process, the targets chosen by GetTargets.
            this.Complete(null);
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 试运行：执行run，把其打开的任务记入control，再把流程实例和各任务恢复原状
        /// 试运行中的试运行并入外层的试运行
        /// </summary>
        internal void Try(TaskControl control, Action run)
        {
            // A trial inside a trial just runs. Its tasks go into the outer control, and the outer
            // restore undoes its changes.
            if (_trial != null)
            {
                run();
                return;
            }

            // The snapshot is taken before anything runs, so the restore covers every change made
            // by run.
            Action restore = this.Save();
            _trial = control;
            try
            {
                run();
            }
            finally
            {
                // In finally, so even when run throws, recording stops and the instance returns to
                // its saved state.
                _trial = null;
                restore();
            }
        }

        internal override Action Save()
        {
            // Captures the completed flag, node, root task with its whole subtree, and the current
            // units with their own flags. The returned delegate puts these back.
            Action restoreUnit = base.Save();
            Node node = this.Node;
            Task task = this.Task;
            Action restoreTask = task == null ? null : task.Save();
            // A copy is needed because Open adds to Units during the trial. Clearing and refilling
            // from the copy drops the units added since.
            List<UnitInstance> units = new List<UnitInstance>(this.Units);
            // Only each unit's flag is saved here. Unit tasks are children of the root task, so
            // the root's Save above restores them.
            List<Action> restores = units.ConvertAll(unit => unit.Save());

            return delegate
            {
                restoreUnit();
                this.Node = node;
                this.Task = task;
                if (restoreTask != null)
                    restoreTask();
                this.Units.Clear();
                this.Units.AddRange(units);
                restores.ForEach(restore => restore());
            };
        }

        #endregion
    }
}
