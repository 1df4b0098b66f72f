/*
 * Resumes a paused process from its root instance, with no active check, unlike the abort and
 * pause actions. With HaveAdvance it only signals playTrigger. Otherwise it signals the root with
 * its own name and preempts the current task with the Play status if that task stayed active
 * through the signal.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.Tasks;
using VALRELIO.Workflow.Process.Routers;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class PlayProcessAction : ProcessAction
    {
        private void DoWaited()
        {
            this.RootProcessInstance.Signal("playTrigger");
            _afterSignal = false;
        }

        private void DoPlay()
        {
            //执行play前的way当前task
            Task task = this.Context.Get<Task>("currentTask", true);
            // Active is captured before the signal so it can be compared afterwards: active before
            // and after leads to Preempt, while active before and finished after does not.
            bool pause = task.Active;
            this.RootProcessInstance.Signal(this.DoGetName());
            _afterSignal = false;

            //如果pause前后，本task都是active状态，则停顿一下
            if (pause && task.Active)
                task.Preempt(Executor, TaskStatus.Play);

        }

        protected override void DoExecute()
        {
            this.Task = this.RootProcessInstance.Task;
            if (this.HaveAdvance)
                DoWaited();
            else
                DoPlay();
        }

        protected override string DoGetName()
        {
            return "play";
        }
    }
}
