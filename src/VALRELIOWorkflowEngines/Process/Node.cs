/*
 * A named node of a process definition with its outgoing routes. The route list is created once
 * and only exposed, so routes are added to it in place rather than by replacing it.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Process.Routers;

namespace VALRELIO.Workflow.Process
{
    /// <summary>
    /// 流程定义中的节点
    /// </summary>
    public class Node
    {
        private readonly List<Router> _routers = new List<Router>();

        public string Name { get; set; }

        /// <summary>
        /// 从本节点出发的路由
        /// </summary>
        public List<Router> Routers
        {
            get
            {
                return _routers;
            }
        }
    }
}
