/*
 * A process definition that is itself a node: its own routes act as process-level triggers. Route
 * targets are resolved by name against Nodes. GetNodes passes each matching route's target through
 * GetNode, so a route naming an unknown node raises NODE_NOT_FOUND rather than being skipped.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Routers;
using VALRELIO.Workflow.ProcessRunTimeEngines;

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 流程定义，第一个节点是开始节点；流程自身的路由是流程级的触发器
    /// </summary>
    public class Process : Node
    {
        private readonly List<Node> _nodes = new List<Node>();

        public List<Node> Nodes
        {
            get
            {
                return _nodes;
            }
        }

        /// <summary>
        /// 按名称查找节点，找不到时抛出异常
        /// </summary>
        public Node GetNode(string name)
        {
            // When names repeat, the first matching node in list order is returned.
            foreach (Node node in this.Nodes)
                if (node.Name == name)
                    return node;
            throw new VALRELIOProcessRunTimeEngineException("NODE_NOT_FOUND", this.Name, name);
        }

        /// <summary>
        /// 取节点上信号为signal的路由所指向的节点，空信号即默认路由
        /// </summary>
        public List<Node> GetNodes(Node node, string signal)
        {
            List<Node> result = new List<Node>();
            // A route with a null Signal counts as empty, so passing string.Empty selects the
            // default routes. A null signal matches no route, because "" == null is false.
            foreach (Router router in node.Routers)
                if ((router.Signal ?? string.Empty) == signal)
                    result.Add(this.GetNode(router.To));
            return result;
        }
    }
}
