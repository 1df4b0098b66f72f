/*
 * Builds small process definitions from route strings, starts them through the engine factory, and
 * reads task state back as text for assertions. The process from Build goes to Start, which
 * creates the root task; Open and Describe then read that root's direct children, so they need a
 * started engine. Describe yields strings such as "P:Active A:Advance B:Active" that tests compare
 * whole.
 */
using System.Text;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Process.Routers;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.Tasks;

namespace VALRELIOWorkflowEngines.Tests
{
    /// <summary>
    /// 测试用：建流程、经工厂的引擎开始流程、查找和描述任务
    /// </summary>
    internal static class Flow
    {
        /// <summary>
        /// 按"起点>终点"、"起点:信号>终点"或"节点"建流程P，节点按出现的先后排列；起点为*的是流程自身的路由
        /// </summary>
        public static Process Build(params string[] routes)
        {
            Process process = new Process { Name = "P" };
            foreach (string route in routes)
            {
                // For "A:force>C", parts is ["A:force", "C"] and from is ["A", "force"]; a "*"
                // start puts the router on the process itself instead of on a node.
                string[] parts = route.Split('>');
                string[] from = parts[0].Split(':');
                Node node = from[0] == "*" ? process : GetOrAdd(process, from[0]);
                // A route with no '>', such as "A", only adds the node and gives it no router.
                if (parts.Length == 1)
                    continue;
                GetOrAdd(process, parts[1]);
                // With no ':' the signal is null, which makes this a default route.
                node.Routers.Add(new Router { Signal = from.Length > 1 ? from[1] : null, To = parts[1] });
            }
            return process;
        }

        public static IProcessRunTimeEngine Start(Process process)
        {
            IProcessRunTimeEngine engine = ProcessRunTimeEngineFactory.CreateInstance();
            engine.Executor = "tester";
            engine.Process = process;
            engine.StartProcess(engine.StartProcessQuery());
            return engine;
        }

        /// <summary>
        /// 根任务下最后打开的名为name的任务
        /// </summary>
        public static Task Open(IProcessRunTimeEngine engine, string name)
        {
            // FindLast matters after Back reopens a node: with "A:Back A:Active" the later A task
            // is returned, and null comes back if no task has the name.
            return engine.ProcessInstance.Task.Children.FindLast(task => task.Name == name);
        }

        /// <summary>
        /// 根任务和其下各任务的名称和状态
        /// </summary>
        public static string Describe(IProcessRunTimeEngine engine)
        {
            Task root = engine.ProcessInstance.Task;
            StringBuilder result = new StringBuilder(root.Name + ":" + root.Status);
            foreach (Task task in root.Children)
                result.Append(" " + task.Name + ":" + task.Status);
            return result.ToString();
        }

        private static Node GetOrAdd(Process process, string name)
        {
            Node node = process.Nodes.Find(item => item.Name == name);
            if (node == null)
            {
                node = new Node { Name = name };
                process.Nodes.Add(node);
            }
            return node;
        }
    }
}
