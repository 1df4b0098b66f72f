/*
 * Runs one process instance by turning each public operation into an action object, binding this
 * engine to it and executing it through the inherited Execute. Query methods return the action's
 * TaskControl after execution; performing methods attach the caller's TaskControl and return
 * nothing or null. Task-level operations set action.Task before binding, so a ProcessTaskAction
 * can find the owning node instance when the context is filled. The Internal methods are reached
 * back from the advance and back actions.
 */
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Tasks;
using VALRELIO.Workflow.Common.Actions;
using VALRELIO.Workflow.Common;
using VALRELIO.Workflow.Common.Context;
using VALRELIO.Workflow.ProcessRunTimeEngines.Actions;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Process;


namespace VALRELIO.Workflow.ProcessRunTimeEngines
{
    /// <summary>
    /// 工作流引擎，针对单个流程操作
    /// </summary>
    public class ProcessRunTimeEngine : TaskEngine, IProcessRunTimeEngine
    {
        #region 公共属性

        /// <summary>
        /// Backing field for ProcessInstance; created on first read if nothing was assigned.
        /// </summary>
        private VALRELIO.Workflow.ProcessInstances.ProcessInstance _processInstance;

        /// <summary>
        /// The definition is kept on the instance: reading returns ProcessInstance.Process and
        /// writing stores the value as ProcessInstance.Node. Either access creates an empty
        /// instance first when none is set.
        /// </summary>
        public VALRELIO.Workflow.Process.Process Process
        {
            get
            {
                return ProcessInstance.Process;
            }

            set
            {
                ProcessInstance.Node = value;
            }
        }

        /// <summary>
        /// The first get with no assigned instance creates and keeps a new ProcessInstance, so this
        /// getter never returns null. Assigning null makes the next read create a fresh one.
        /// </summary>
        public VALRELIO.Workflow.ProcessInstances.ProcessInstance ProcessInstance
        {
            get
            {
                if (_processInstance == null)
                    _processInstance = new VALRELIO.Workflow.ProcessInstances.ProcessInstance();

                return _processInstance;
            }

            set
            {
                _processInstance = value;
            }
        }


        #endregion

        #region 动作

        /// <summary>
        /// Binding the engine fills the action's context with engine, process, instance and node
        /// instance; after execution, whatever TaskControl the action holds is returned.
        /// </summary>
        private TaskControl DoQueryAction(ProcessAction action)
        {
            action.ProcessRunTimeEngine = this;
            this.Execute(action);
            return action.TaskControl;

        }

        /// <summary>
        /// Same binding and execution as DoQueryAction, without returning the TaskControl.
        /// </summary>
        private void DoAction(ProcessAction action)
        {
            action.ProcessRunTimeEngine = this;
            this.Execute(action);
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 仅仅执行流程开始动作，以便试图创建startTask
        /// </summary>
        /// <returns></returns>
        public virtual TaskControl StartQuery()
        {
            StartProcessQueryAction action = new StartProcessQueryAction();

            return DoQueryAction(action);
        }

        /// <summary>
        /// 开始流程
        /// </summary>
        /// <returns></returns>
        public override Task Start(TaskControl taskControl)
        {
            // The caller's TaskControl is attached before binding; Start always returns null, and
            // StartProcess passes that null on.
            StartProcessAction action = new StartProcessAction();
            action.TaskControl = taskControl;
            DoAction(action);
            return null;
        }

        /// <summary>
        /// Delegates to StartQuery, so overriding StartQuery also changes this method.
        /// </summary>
        public virtual TaskControl StartProcessQuery()
        {
            return StartQuery();
        }

        public virtual Task StartProcess(TaskControl taskControl)
        {
            return Start(taskControl);
        }

        public virtual TaskControl AbortProcessQuery()
        {
            AbortProcessQueryAction action = new AbortProcessQueryAction();
            return DoQueryAction(action);
        }

        /// <summary>
        /// AbortProcess, PauseProcess and PlayProcess share one pattern: new action, caller's
        /// control attached, execute, return null.
        /// </summary>
        public virtual Task AbortProcess(TaskControl control)
        {
            AbortProcessAction action = new AbortProcessAction();
            action.TaskControl = control;
            DoAction(action);
            return null;
        }

        public virtual TaskControl PauseProcessQuery()
        {
            PauseProcessQueryAction action = new PauseProcessQueryAction();
            return DoQueryAction(action);
        }

        public virtual Task PauseProcess(TaskControl control)
        {
            PauseProcessAction action = new PauseProcessAction();
            action.TaskControl = control;
            DoAction(action);
            return null;
        }

        public virtual TaskControl PlayProcessQuery()
        {
            PlayProcessQueryAction action = new PlayProcessQueryAction();
            return DoQueryAction(action);
        }

        public virtual Task PlayProcess(TaskControl control)
        {
            PlayProcessAction action = new PlayProcessAction();
            action.TaskControl = control;
            DoAction(action);
            return null;
        }


        /// <summary>
        /// The signal name travels on the action, and SignalQueryAction forwards it to the unit
        /// instance; Task must be set before binding so that unit can be found.
        /// </summary>
        public override TaskControl SignalQuery(Task task, string signal)
        {
            SignalQueryAction action = new SignalQueryAction();
            action.Task = task;
            action.Signal = signal;

            return DoQueryAction(action);
        }

        public override void Signal(Task task, string signal, TaskControl taskControl)
        {
            SignalAction action = new SignalAction();
            action.Task = task;
            action.Signal = signal;
            action.TaskControl = taskControl;

            DoAction(action);
        }

        public override TaskControl AdvanceQuery(Task task)
        {
            AdvanceQueryAction action = new AdvanceQueryAction();
            action.Task = task;
            return DoQueryAction(action);
        }

        /// <summary>
        /// The action completes the unit, forces the node, or calls back into InternalAdvance,
        /// depending on the unit state after Task.Advance.
        /// </summary>
        public override void Advance(Task task, TaskControl taskControl)
        {
            AdvanceAction action = new AdvanceAction();
            action.Task = task;
            action.TaskControl = taskControl;
            DoAction(action);
        }

        public override TaskControl BackQuery(Task task)
        {
            BackQueryAction action = new BackQueryAction();
            action.Task = task;
            return DoQueryAction(action);
        }

        public override void Back(Task task, TaskControl taskControl)
        {
            BackAction action = new BackAction();
            action.Task = task;
            action.TaskControl = taskControl;

            DoAction(action);
        }

        /// <summary>
        /// The returned control comes from a run that signals trans without calling Task.Trans.
        /// </summary>
        public override TaskControl TransQuery(Task task)
        {
            TransQueryAction action = new TransQueryAction();
            action.Task = task;

            return DoQueryAction(action);
        }

        public override void Trans(Task task, TaskControl taskControl)
        {
            TransAction action = new TransAction();
            action.Task = task;
            action.TaskControl = taskControl;

            DoAction(action);
        }

        /// <summary>
        /// AbortQueryAction completes the unit with an empty node list and may also complete the
        /// process instance.
        /// </summary>
        public override TaskControl AbortQuery(Task task)
        {
            AbortQueryAction action = new AbortQueryAction();
            action.Task = task;
            return DoQueryAction(action);
        }

        public override void Abort(Task task, TaskControl taskControl)
        {
            AbortAction action = new AbortAction();
            action.Task = task;
            action.TaskControl = taskControl;
            DoAction(action);
        }

        /// <summary>
        /// base.Refresh runs before the RefreshAction, which then signals the root process
        /// instance.
        /// </summary>
        public override void Refresh(Task task)
        {
            base.Refresh(task);
            RefreshAction action = new RefreshAction();
            action.Task = task;
            DoAction(action);
        }

        /// <summary>
        /// The base result is handed to ChangeQueryAction as its TaskControl, and that same object
        /// is returned, so anything the action writes into it reaches the caller. The value
        /// DoQueryAction returns is not used.
        /// </summary>
        public override TaskControl ChangeQuery(Task task)
        {
            TaskControl result = base.ChangeQuery(task);

            ChangeQueryAction action = new ChangeQueryAction();
            action.TaskControl = result;
            action.Task = task;
            DoQueryAction(action);

            return result;
        }

        /// <summary>
        /// No TaskControl is attached; TimeoutAction signals the node instance itself.
        /// </summary>
        public override void Timeout(Task task)
        {
            TimeoutAction action = new TimeoutAction();
            action.Task = task;
            DoAction(action);
        }

        #endregion

        #region 内部方法
        /// <summary>
        /// Called by AdvanceQueryAction when the task names an AdvanceTo target; forwards to the
        /// inherited DoAdvanceQuery with true as the last argument.
        /// </summary>
        public TaskControl InternalAdvanceQuery(Task task)
        {
            return DoAdvanceQuery(task, true);
        }

        /// <summary>
        /// Called by AdvanceAction in the same case, carrying the caller's TaskControl into
        /// DoAdvance.
        /// </summary>
        public void InternalAdvance(Task task, TaskControl taskControl)
        {
            DoAdvance(task, taskControl, true);
        }

        /// <summary>
        /// Called by BackQueryAction while the unit instance is still active after Task.Back.
        /// </summary>
        public TaskControl InternalBackQuery(Task task)
        {
            return DoBackQuery(task, true);
        }

        /// <summary>
        /// Called by BackAction under the same condition, with the caller's TaskControl.
        /// </summary>
        public void InternalBack(Task task, TaskControl taskControl)
        {
            DoBack(task, taskControl, true);
        }
        #endregion
    }
}
