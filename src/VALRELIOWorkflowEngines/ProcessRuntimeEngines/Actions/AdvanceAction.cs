/*
 * Advances a task: Task.Advance runs first, and if the unit instance is then inactive it is simply
 * completed. If the unit stays active, the task's AdvanceTo decides between routing through the
 * engine's InternalAdvance with the caller's TaskControl and forcing the node with a force signal.
 */
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    /// <summary>
    /// 默认的推进活动环节，将流程往前推进到下一个环节
    /// 生成的v2.0的动作名称为advance
    /// </summary>
    public class AdvanceAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "advance";
        }
        
        /// <summary>
        /// 处理advance
        /// </summary>
        private void DoAdvance()
        {
            //如果当前任务没有结束，则把当前任务作为结束
            if (this.UnitInstance.Active)
                this.UnitInstance.Task.Finish(this.Executor);

            this.UnitInstance.Complete(null);
        }

        /// <summary>
        /// Example: AdvanceTo is empty and the unit is still active. The force signal is sent, and
        /// DoAdvance runs only if that signal left the unit inactive; otherwise the action ends
        /// with the unit still active.
        /// </summary>
        private void DoForceAdvance()
        {
            //首先发出force信号
            NodeInstance.ReallySignal(Context, "force", null, true, true);

            //再查询任务是否完成
            if (this.UnitInstance.Active)
                return;

            //最后执行advance动作
            DoAdvance();

        }

        private void DoInternalAdvance()
        {
            if (string.IsNullOrEmpty(this.Task.AdvanceTo))
                DoForceAdvance();
            else
            {
                this.ProcessRunTimeEngine.InternalAdvance(this.Task, this.TaskControl);
            }
        }

        protected override void DoExecute()
        {
            this.Task.Advance(this.Executor);

            if (this.UnitInstance.Active)
                DoInternalAdvance();
            else
                DoAdvance();

        }
    }
}
