/*
 * Pauses the process from its root instance after taking the root task as Task and checking that
 * it is active. With HaveAdvance only pauseTrigger is signalled on the root and the follow-up
 * signal is suppressed. Otherwise the root task is paused and the root instance really completed,
 * after which DoAfterExecute signals the node instance.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Process.Routers;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class PauseProcessAction : ProcessAction
    {
        private void DoWaited()
        {
            this.RootProcessInstance.Signal("pauseTrigger");
            _afterSignal = false;
        }

        private void DoPause()
        {
            this.RootProcessInstance.Task.Pause(this.Executor, null, false);

            this.RootProcessInstance.ReallyComplete(null);
        }

        protected override void DoExecute()
        {
            this.Task = this.RootProcessInstance.Task;

            //查看流程是否是on状态
            this.RootProcessInstance.Task.CheckActive();
            if (this.HaveAdvance)
                DoWaited();
            else
                DoPause();
        }

        protected override string DoGetName()
        {
            return "pause";
        }
    }
}
