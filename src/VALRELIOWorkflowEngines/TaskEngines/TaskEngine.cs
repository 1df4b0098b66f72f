/*
 * Base for task engines. Most operations come in pairs: a Query form that returns a TaskControl,
 * and a performing form that takes one; the example passes AdvanceQuery's result to Advance.
 * Execute hands the engine's executor to an action before running it. The Do helpers can redirect
 * advance and back to the unit-level task through GetOwnerTask.
 */
using VALRELIO.Workflow.Tasks;
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.TaskEngines
{
    /// <summary>
    /// 任务引擎的基类，以动作执行各个操作
    /// </summary>
    public abstract class TaskEngine : ITaskRunTimeEngine
    {
        #region 公共属性

        public string Executor { get; set; }

        #endregion

        #region 公共方法

        public abstract Task Start(TaskControl taskControl);

        public abstract TaskControl SignalQuery(Task task, string signal);

        public abstract void Signal(Task task, string signal, TaskControl taskControl);

        public abstract TaskControl AdvanceQuery(Task task);

        public abstract void Advance(Task task, TaskControl taskControl);

        public abstract TaskControl BackQuery(Task task);

        public abstract void Back(Task task, TaskControl taskControl);

        public abstract TaskControl TransQuery(Task task);

        public abstract void Trans(Task task, TaskControl taskControl);

        public abstract TaskControl AbortQuery(Task task);

        public abstract void Abort(Task task, TaskControl taskControl);

        public abstract void Timeout(Task task);

        /// <summary>
        /// 任务这一层没有要刷新的
        /// </summary>
        public virtual void Refresh(Task task)
        {
        }

        public virtual TaskControl ChangeQuery(Task task)
        {
            // Returns an empty control, so by default a change query lists no tasks.
            return new TaskControl();
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 把执行人交给动作，并执行动作
        /// </summary>
        protected void Execute(TaskAction action)
        {
            // The engine's Executor should be set first; if it is not, actions run with a null
            // executor.
            action.Executor = this.Executor;
            action.Execute();
        }

        /// <summary>
        /// 试运行推进任务，owner时推进任务所属单元的任务
        /// </summary>
        protected TaskControl DoAdvanceQuery(Task task, bool owner)
        {
            // Owner trace: for a sub-task S under unit task U under root R, GetOwnerTask returns
            // U, so the whole unit is queried rather than S.
            return this.AdvanceQuery(owner ? task.GetOwnerTask() : task);
        }

        /// <summary>
        /// 推进任务，owner时推进任务所属单元的任务
        /// </summary>
        protected void DoAdvance(Task task, TaskControl taskControl, bool owner)
        {
            this.Advance(owner ? task.GetOwnerTask() : task, taskControl);
        }

        /// <summary>
        /// 试运行退回任务，owner时退回任务所属单元的任务
        /// </summary>
        protected TaskControl DoBackQuery(Task task, bool owner)
        {
            return this.BackQuery(owner ? task.GetOwnerTask() : task);
        }

        /// <summary>
        /// 退回任务，owner时退回任务所属单元的任务
        /// </summary>
        protected void DoBack(Task task, TaskControl taskControl, bool owner)
        {
            this.Back(owner ? task.GetOwnerTask() : task, taskControl);
        }

        #endregion
    }
}
