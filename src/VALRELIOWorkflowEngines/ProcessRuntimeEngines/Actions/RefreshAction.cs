using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessInstances;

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
