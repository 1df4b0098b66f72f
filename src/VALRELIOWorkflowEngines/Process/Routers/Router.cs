namespace VALRELIO.Workflow.Process.Routers
{
    /// <summary>
    /// 路由：收到信号时去往的节点，信号为空的是默认路由
    /// </summary>
    public class Router
    {
        public string Signal { get; set; }

        /// <summary>
        /// 目标节点的名称
        /// </summary>
        public string To { get; set; }
    }
}
