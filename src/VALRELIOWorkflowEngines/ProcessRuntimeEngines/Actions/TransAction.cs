/*
 * Transfers the task through Task.Trans and then signals the unit instance with trans. The
 * follow-up node signal is turned off because the unit signal takes its place.
 */
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    /// <summary>
    /// 默认的转发流程给另一个角色
    /// 默认的trans工作项动作
    /// </summary>
    public class TransAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "trans";
        }

        protected override void DoExecute()
        {
            this.Task.Trans(this.Executor);

            //将触发和执行交给另外一个信号，在维持状态之前
            //这样，在信号里，才会找到工单，并以{任务名称}_before和{任务名称}_after的形式触发信号
            this.UnitInstance.Signal(DoGetName());
            _afterSignal = false;
        }
    }
}
