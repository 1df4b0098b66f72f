using VALRELIO.Workflow.Common.Context;

namespace VALRELIO.Workflow.Common.Actions
{
    /// <summary>
    /// 动作的监听器，动作执行完后被通知
    /// </summary>
    public interface IListener
    {
        /// <summary>
        /// 动作执行完后调用
        /// </summary>
        /// <param name="context">动作的场景</param>
        void Notify(ActionContext context);
    }
}
