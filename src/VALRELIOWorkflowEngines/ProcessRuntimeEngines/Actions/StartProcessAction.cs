/*
 * Starts the process instance by assigning the process definition from the context as its node and
 * calling Start with null. MustNeedTask and TaskCheck both return false.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class StartProcessAction : ProcessAction
    {
        protected bool MustNeedTask()
        {
            return false;
        }

        protected bool TaskCheck()
        {
            return false;
        }

        protected override void DoExecute()
        {

            this.ProcessInstance.Node = this.Process;
            this.ProcessInstance.Start(null);
        }

        protected override string DoGetName()
        {
            return "startProcess";
        }
    }
}
