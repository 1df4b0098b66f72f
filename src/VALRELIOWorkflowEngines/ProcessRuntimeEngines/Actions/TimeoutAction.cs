/*
 * Signals the node instance with the action's Name and clears _afterSignal, so that signal is not
 * sent twice.
 */
namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class TimeoutAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "timeout";
        }

        protected override void DoExecute()
        {
            NodeInstance.Signal(Name);
            _afterSignal = false;
        }
    }
}
