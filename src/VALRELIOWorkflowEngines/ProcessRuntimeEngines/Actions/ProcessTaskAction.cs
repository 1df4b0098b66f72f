/*
 * Adds task-aware lookups to ProcessAction: the action's Task is mapped through its owner task to
 * a unit instance of the process instance. When the engine is bound, that instance replaces the
 * process instance stored as the node instance.
 */
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public abstract class ProcessTaskAction : ProcessAction
    {
        /// <summary>
        /// The base call must run first, because OwnerNodeInstance reads the process instance it
        /// stores; if no owning instance is found, the process instance stays as node instance.
        /// </summary>
        protected override void DoSetProcessRunTimeEngine(IProcessRunTimeEngine value)
        {
            base.DoSetProcessRunTimeEngine(value);

            //以任务所在的节点实例替换场景中的节点实例
            NodeInstance instance = this.OwnerNodeInstance;
            if (instance != null)
                this.Context.Set("nodeInstance", instance);
        }

        /// <summary>
        /// 根据当前任务查找所在的节点实例，找不到时返回null
        /// </summary>
        public NodeInstance OwnerNodeInstance
        {
            get
            {
                ProcessInstance instance = this.ProcessInstance;
                if (instance == null)
                    return null;
                if (this.Task == null)
                    return null;
                return instance.TryGetUnitInstanceByTask(this.Task.GetOwnerTask());
            }
        }

        /// <summary>
        /// 根据当前任务获取所在的单元实例
        /// </summary>
        public UnitInstance UnitInstance
        {
            // Returns null when the context has no process instance or the action has no Task; it
            // uses GetUnitInstanceByTask, not the Try variant used above.
            get
            {
                ProcessInstance instance = this.ProcessInstance;
                if (instance == null)
                    return null;
                if (this.Task == null)
                    return null;
                return instance.GetUnitInstanceByTask(this.Task.GetOwnerTask());
            }
        }
    }
}
