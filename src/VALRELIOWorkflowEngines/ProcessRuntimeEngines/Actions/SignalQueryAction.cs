/*
 * Same as SignalAction under the name signalQuery: forwards Signal to the task's unit instance.
 */
namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class SignalQueryAction : ProcessTaskAction
    {
        protected override void DoExecute()
        {
            UnitInstance.Signal(Signal);
        }

        protected override string DoGetName()
        {
            return "signalQuery";
        }
    }
}
