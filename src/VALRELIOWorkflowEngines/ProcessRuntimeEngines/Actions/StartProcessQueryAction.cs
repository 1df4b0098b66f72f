/*
 * Same steps as StartProcessAction under the name startProcessQuery; whether the follow-up signal
 * fires depends on Querying in DoAfterExecute.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class StartProcessQueryAction : ProcessAction
    {
        protected bool MustNeedTask()
        {
            return false;
        }

        protected bool TaskCheck()
        {
            return false;
        }

        protected override string DoGetName()
        {
            return "startProcessQuery";
        }

        protected override void DoExecute()
        {
            this.ProcessInstance.Node = this.Process;
            this.ProcessInstance.Start(null);
        }
    }
}
