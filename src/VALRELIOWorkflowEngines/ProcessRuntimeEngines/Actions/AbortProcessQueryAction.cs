/*
 * Trial run of a process abort: after the active check abortTrigger is always signalled on the
 * root. Only without HaveAdvance is the root task aborted and the root instance really completed.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class AbortProcessQueryAction : ProcessAction
    {
        protected override void DoExecute()
        {
            //查看流程状态是否为active
            this.RootProcessInstance.Task.CheckActive();

            this.RootProcessInstance.Signal("abortTrigger");
            //如果需要等待中断事件，则不再执行下面的处理：释放token，运行结束时间监听器和流程实例
            if (this.HaveAdvance)
                return;

            // Passes false as the last argument, where AbortProcessAction passes true.
            this.RootProcessInstance.Task.Abort(this.Executor, null, false);

            this.RootProcessInstance.ReallyComplete(null);
        }

        protected override string DoGetName()
        {
            return "abortQuery";
        }
    }
}
