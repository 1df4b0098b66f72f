/*
 * Builds a three-node process "leave" linked by default routes and starts it through the runtime
 * engine with a fixed executor. It then keeps advancing the newest unit task until the root task
 * ends, printing the status of every task after each step.
 */
using System;
using VALRELIO.Workflow.Process;
using VALRELIO.Workflow.Process.Routers;
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.Example
{
    /// <summary>
    /// 示例：三个节点以默认路由相连的流程，开始后逐个推进到流程结束
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            VALRELIO.Workflow.Process.Process process = new VALRELIO.Workflow.Process.Process { Name = "leave" };
            string[] names = { "apply", "approve", "archive" };
            for (int i = 0; i < names.Length; i++)
            {
                Node node = new Node { Name = names[i] };
                // The last node gets no route, so advancing "archive" opens nothing and ends the
                // process.
                if (i + 1 < names.Length)
                    node.Routers.Add(new Router { To = names[i + 1] });
                process.Nodes.Add(node);
            }

            IProcessRunTimeEngine engine = ProcessRunTimeEngineFactory.CreateInstance();
            engine.Executor = "alice";
            engine.Process = process;
            // The start query's result is handed straight to StartProcess, in the same way
            // AdvanceQuery's result is given to Advance below.
            engine.StartProcess(engine.StartProcessQuery());
            Print("start", engine);

            Task root = engine.ProcessInstance.Task;
            while (root.Active)
            {
                // Open appends each new unit task to root.Children, so the last child is the most
                // recently opened unit.
                Task task = root.Children[root.Children.Count - 1];
                engine.Advance(task, engine.AdvanceQuery(task));
                Print("advance " + task.Name, engine);
            }
        }

        private static void Print(string step, IProcessRunTimeEngine engine)
        {
            Console.WriteLine(step + ":");
            Task root = engine.ProcessInstance.Task;
            Console.WriteLine("  process {0}: {1}", root.Name, root.Status);
            foreach (Task task in root.Children)
                Console.WriteLine("  node {0}: {1}", task.Name, task.Status);
        }
    }
}
