/*
 * Trial run of a task abort with no HaveAdvance branch. The task is marked aborted and its unit
 * completed with an empty node list. When the process task has no active children, the process
 * instance is aborted and completed as well.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class AbortQueryAction : ProcessTaskAction
    {
        protected override void DoExecute()
        {
            this.Task.Execute(this.Executor, TaskStatus.Abort);

            List<Node> nodes = new List<Node>();
            this.UnitInstance.Complete(nodes);

            if (this.ProcessInstance.Task.ChildrenInActive)
            {
                ProcessInstance.Task.Execute(Executor, TaskStatus.Abort);
                ProcessInstance.Complete(null);
            }

        }

        protected override string DoGetName()
        {
            return "abortQuery";
        }
    }
}
