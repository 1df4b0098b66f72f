/*
 * Aborts the whole process tree from its root instance after checking that the root task is
 * active. With HaveAdvance it only raises abortTrigger on the root and suppresses the follow-up
 * signal. Otherwise it aborts the root task and really completes the root instance, and
 * DoAfterExecute still signals the node instance.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Tasks;
using VALRELIO.Workflow.Process.Routers;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class AbortProcessAction : ProcessAction
    {
        private void DoWaited()
        {
            this.RootProcessInstance.Signal("abortTrigger");
            _afterSignal = false;
        }

        private void DoAbort()
        {
            this.RootProcessInstance.Task.Abort(this.Executor, null, true);
            this.RootProcessInstance.ReallyComplete(null);
        }

        protected override void DoExecute()
        {
            // Task is switched to the root task before the check, so the rest of the action works
            // on the root.
            this.Task = this.RootProcessInstance.Task;
            this.RootProcessInstance.Task.CheckActive();
            if (this.HaveAdvance)
                DoWaited();
            else
                DoAbort();
        }

        protected override string DoGetName()
        {
            return "abort";
        }
    }
}
