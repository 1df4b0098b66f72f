/*
 * Trial run of a transfer: sends the same trans signal to the unit instance as TransAction,
 * without calling Task.Trans, and suppresses the follow-up signal.
 */
using VALRELIO.Workflow.TaskEngines.Actions;

namespace VALRELIO.Workflow.ProcessRunTimeEngines.Actions
{
    public class TransQueryAction : ProcessTaskAction
    {
        protected override string DoGetName()
        {
            return "transQuery";
        }

        protected override void DoExecute()
        {
            //将触发和执行交给另外一个信号，在维持状态之前
            //这样，在信号里，才会找到工单，并以{任务名称}_before和{任务名称}_after的形式触发信号
            this.UnitInstance.Signal("trans");
            _afterSignal = false;
        }
    }
}
