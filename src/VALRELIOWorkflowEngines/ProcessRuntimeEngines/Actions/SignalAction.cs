/*
 * Forwards the signal name set by the engine to the task's unit instance; the follow-up signal in
 * DoAfterExecute is not suppressed.
 */
namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class SignalAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "signal";
        }

        protected override void DoExecute()
        {
            UnitInstance.Signal(Signal);
        }
    }
}
