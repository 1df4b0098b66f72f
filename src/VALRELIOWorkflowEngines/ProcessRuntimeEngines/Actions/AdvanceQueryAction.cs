/*
 * Trial-run counterpart of AdvanceAction with the same decision order after Task.Advance. An
 * inactive unit is completed directly without finishing its task, and a named AdvanceTo target
 * goes to InternalAdvanceQuery.
 */
using VALRELIO.Workflow.Tasks;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Process.Routers;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class AdvanceQueryAction : ProcessTaskAction
    {
        private void DoGetToNodes()
        {
        }

        /// <summary>
        /// Mirrors DoForceAdvance: after the force signal the unit is completed only if that signal
        /// made it inactive.
        /// </summary>
        private void DoForceAdvanceQuery()
        {
            //首先发出force信号
            NodeInstance.ReallySignal(Context, "force", null, true, true);

            //再查询任务是否完成
            if (this.UnitInstance.Active)
                return;

            //试运行不会执行动作，而是直接完成实例
            UnitInstance.Complete(null);

        }

        private void DoInternalAdvanceQuery()
        {
            if (string.IsNullOrEmpty(this.Task.AdvanceTo))
            {
                DoForceAdvanceQuery();
            }
            else
            {
                this.ProcessRunTimeEngine.InternalAdvanceQuery(this.Task);
            }
        }

        protected override void DoExecute()
        {
            this.Task.Advance(this.Executor);

            //首先执行advance动作
            if (this.UnitInstance.Active)
                DoInternalAdvanceQuery();
            else
                UnitInstance.Complete(null);

        }

        protected override string DoGetName()
        {
            return "advanceQuery";
        }
    }
}
