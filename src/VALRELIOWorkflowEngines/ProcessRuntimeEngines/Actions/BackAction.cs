/*
 * Moves a task back: after Task.Back, an active unit instance is routed back through the engine's
 * InternalBack with the caller's TaskControl, and an inactive one is completed.
 */
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class BackAction : ProcessTaskAction
    {
        protected override void DoExecute()
        {
            this.Task.Back(this.Executor);

            if (this.UnitInstance.Active)
                this.ProcessRunTimeEngine.InternalBack(this.Task, this.TaskControl);
            else
                this.UnitInstance.Complete(null);
        }

        protected override string DoGetName()
        {
            return "back";
        }
    }
}
