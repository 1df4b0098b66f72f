/*
 * Trial run of play: checks that the root task is active and signals playTrigger. Without
 * HaveAdvance it also signals the root with playQuery. It never clears _afterSignal.
 */
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.ProcessInstances;
using VALRELIO.Workflow.Process.Routers;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class PlayProcessQueryAction : ProcessAction
    {
        protected override void DoExecute()
        {
            //查看流程是否是挂起状态
            this.RootProcessInstance.Task.CheckActive();

            this.RootProcessInstance.Signal("playTrigger");
            //如果需要等待暂停事件，则不再执行下面的处理：释放token，运行结束时间监听器和流程实例
            if (this.HaveAdvance)
                return;

            // Uses the query name here, not play.
            this.RootProcessInstance.Signal(this.DoGetName());
        }

        protected override string DoGetName()
        {
            return "playQuery";
        }

    }
}
