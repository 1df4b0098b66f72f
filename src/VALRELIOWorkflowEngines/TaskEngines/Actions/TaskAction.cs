/*
 * Base for task operations. Execute collects listeners, then runs DoExecute and DoAfterExecute. An
 * action whose name ends in "Query" runs inside ProcessInstance.Try, so its effects are undone and
 * the tasks it opened land in TaskControl. Other actions run directly. Listeners are then notified
 * with the shared context. The current task and "processInstance" are read from the context by
 * name, so they must be placed there beforehand.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Common.Actions;
using VALRELIO.Workflow.Common.Context;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.TaskEngines.Actions
{
    /// <summary>
    /// 任务动作的基类，名称以Query结尾的动作是试运行
    /// </summary>
    public abstract class TaskAction
    {
        #region 公共属性

        private readonly ActionContext _context = new ActionContext();

        /// <summary>
        /// 动作的场景
        /// </summary>
        public ActionContext Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// 当前任务，放在场景的currentTask中
        /// </summary>
        public Task Task
        {
            get
            {
                // Not required, so an unset current task reads as null.
                return this.Context.Get<Task>("currentTask", false);
            }

            set
            {
                this.Context.Set("currentTask", value);
            }
        }

        public TaskControl TaskControl { get; set; }

        public string Executor { get; set; }

        public string Signal { get; set; }

        public string Name
        {
            get
            {
                return this.DoGetName();
            }
        }

        /// <summary>
        /// 是否是查询（试运行）
        /// </summary>
        public bool Querying
        {
            get
            {
                // Name comes from DoGetName. "AdvanceQuery" counts as a query and "Advance" does
                // not; the check is case-sensitive.
                return this.Name.EndsWith("Query");
            }
        }

        /// <summary>
        /// 任务控制中是否列有任务
        /// </summary>
        public bool HaveAdvance
        {
            get
            {
                return this.TaskControl != null && this.TaskControl.Tasks.Count > 0;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 执行动作，然后通知监听器；查询在流程实例上试运行，其打开的任务列在任务控制中
        /// </summary>
        public void Execute()
        {
            List<IListener> listeners = new List<IListener>();
            // Listeners are gathered before the action runs, so subclasses see the state from
            // before DoRun.
            DoGetListeners(listeners);

            if (this.Querying)
            {
                // A new control is made only when none was given, so a control supplied by the
                // caller collects the trial's tasks.
                if (this.TaskControl == null)
                    this.TaskControl = new TaskControl();
                // Throws CONTEXT_VALUE_REQUIRED when the context has no "processInstance".
                this.Context.Get<ProcessInstance>("processInstance", true).Try(this.TaskControl, DoRun);
            }
            else
                DoRun();

            // Runs after the trial state has been restored. If the action throws, no listener is
            // notified.
            foreach (IListener listener in listeners)
                listener.Notify(this.Context);
        }

        #endregion

        #region 内部方法

        private void DoRun()
        {
            DoExecute();
            DoAfterExecute();
        }

        protected abstract void DoExecute();

        protected abstract string DoGetName();

        protected virtual void DoAfterExecute()
        {
        }

        protected virtual void DoGetListeners(List<IListener> listeners)
        {
        }

        #endregion
    }
}
