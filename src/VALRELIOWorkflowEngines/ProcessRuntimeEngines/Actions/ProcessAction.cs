/*
 * Base for process-level actions: the engine, process definition, process instance and node
 * instance are read from the action's Context under fixed keys. After execution one more signal
 * goes to the node instance. Assigning ProcessRunTimeEngine is what fills those keys, so the
 * getters depend on that step having run.
 */
using System.Collections.Generic;
using System.Dynamic;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Common.Actions;
using VALRELIO.Workflow.Common.Context;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public abstract class ProcessAction:TaskAction
    {
        /// <summary>
        /// True by default; a subclass clears it inside DoExecute when it has already signalled, so
        /// DoAfterExecute does not signal a second time.
        /// </summary>
        protected bool _afterSignal = true;

        /// <summary>
        /// Runs the base step first, skips the signal while Querying is true, and otherwise sends
        /// ReallySignal with the action's Name to the node instance.
        /// </summary>
        protected override void DoAfterExecute()
        {
            base.DoAfterExecute();

            //查询不需要执行动作
            if (this.Querying)
                return;

            if (_afterSignal)
                this.NodeInstance.ReallySignal(this.Context, Name, null, true, true);
        }

        protected override void DoGetListeners(List<IListener> listeners)
        {
            base.DoGetListeners(listeners);
        }

        /// <summary>
        /// The same engine is stored under both engine keys, and the process instance doubles as
        /// the node instance until ProcessTaskAction replaces that entry with the task's own node
        /// instance.
        /// </summary>
        protected virtual void DoSetProcessRunTimeEngine(IProcessRunTimeEngine value)
        {
            this.Context.Set("processRunTimeEngine", value);
            this.Context.Set("taskRunTimeEngine", value);
            this.Context.Set("process", value.Process);
            this.Context.Set("processInstance", value.ProcessInstance);
            this.Context.Set("nodeInstance", value.ProcessInstance); //这样做是防止节点动作不好取得节点定义而设置的
        }

        /// <summary>
        /// 从场景中获取流程运行时引擎
        /// </summary>
        public IProcessRunTimeEngine ProcessRunTimeEngine
        {
            get
            {
                return this.Context.Get<IProcessRunTimeEngine>("processRunTimeEngine", false);
            }

            set
            {
                
                DoSetProcessRunTimeEngine(value);
            }

        }

        /// <summary>
        /// Same object as ProcessRunTimeEngine, exposed as the base interface.
        /// </summary>
        public ITaskRunTimeEngine TaskRunTimeEngine
        {
            get
            {
                return this.ProcessRunTimeEngine;
            }
        }

        /// <summary>
        /// 从场景中获取流程定义
        /// </summary>
        public VALRELIO.Workflow.Process.Process Process
        {
            get
            {
                return this.Context.Get<VALRELIO.Workflow.Process.Process>("process", false);
            }
        }

        /// <summary>
        /// 从场景中获取最上层的流程实例
        /// 如果当前流程有父流程，则会递归往上找知道最上层的那个流程实例
        /// </summary>
        public ProcessInstance RootProcessInstance
        {
            // Follows Parent links upward: an instance without a parent returns itself, and a
            // sub-process whose parent has no parent returns that parent.
            get
            {
                ProcessInstance result = this.ProcessInstance;
                while (result.Parent != null)
                    result = result.Parent;
                return result;
            }
        }

        /// <summary>
        /// 从场景中获取流程实例
        /// </summary>
        public ProcessInstance ProcessInstance
        {
            get
            {
                return this.Context.Get<ProcessInstance>("processInstance", false);
            }
        }

        /// <summary>
        /// 从场景中获取节点实例
        /// </summary>
        public NodeInstance NodeInstance
        {
            get
            {
                return this.Context.Get<NodeInstance>("nodeInstance", false);
            }
        }

        /// <summary>
        /// 从场景中获取节点定义
        /// </summary>
        public Node Node
        {
            // Returns null rather than failing when no node instance is in the context.
            get
            {
                NodeInstance instance = this.NodeInstance;
                if (instance == null)
                    return null;
                return instance.Node;
            }
        }
    }
}
