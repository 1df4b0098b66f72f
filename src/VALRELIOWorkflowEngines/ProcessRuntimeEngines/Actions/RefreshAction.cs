/*
 * Signals the root process instance with the action's Name and suppresses the follow-up node
 * signal.
 */
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class RefreshAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "refresh";
        }

        protected override void DoExecute()
        {
            RootProcessInstance.Signal(this.Name);
            _afterSignal = false;
        }
    }
}
