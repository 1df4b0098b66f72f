/*
 * Aborts one task: the task is marked aborted and its unit instance completed. When the process
 * task has no active children, the process instance is aborted and completed too. _afterSignal
 * stays true, so DoAfterExecute then signals the node instance with the action's Name.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class AbortAction : ProcessTaskAction
    {
        protected override void DoExecute()
        {
            this.Task.Execute(this.Executor, TaskStatus.Abort);

            // With HaveAdvance, a still-active unit task is finished before Complete(null);
            // otherwise Complete gets an empty node list instead of null.
            if (this.HaveAdvance)
            {
                if (this.UnitInstance.Active)
                    this.UnitInstance.Task.Finish(this.Executor);
                this.UnitInstance.Complete(null);
            }
            else
            {
                List<Node> nodes = new List<Node>();
                this.UnitInstance.Complete(nodes);
            }

            if (this.ProcessInstance.Task.ChildrenInActive)
            {
                ProcessInstance.Task.Execute(Executor, TaskStatus.Abort);
                ProcessInstance.Complete(null);
            }
        }

        protected override string DoGetName()
        {
            return "abort";
        }
    }
}
