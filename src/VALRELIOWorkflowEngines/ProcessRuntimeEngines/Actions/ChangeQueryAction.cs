/*
 * Sends the change signal to the node instance; _afterSignal stays true, so DoAfterExecute signals
 * again unless Querying is set.
 */
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class ChangeQueryAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "changeQuery";
        }

        protected override void DoExecute()
        {
            this.NodeInstance.Signal("change");
        }
    }
}
