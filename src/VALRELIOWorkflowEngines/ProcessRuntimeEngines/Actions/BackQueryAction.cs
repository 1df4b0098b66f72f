/*
 * Trial run of BackAction: after Task.Back an active unit goes through InternalBackQuery, and an
 * inactive one is completed.
 */
namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class BackQueryAction : ProcessTaskAction
    {
        protected override void DoExecute()
        {
            this.Task.Back(this.Executor);

            if (this.UnitInstance.Active)
                this.ProcessRunTimeEngine.InternalBackQuery(this.Task);
            else
                this.UnitInstance.Complete(null);
        }

        protected override string DoGetName()
        {
            return "backQuery";
        }
    }
}
