/*
 * Holds the list of tasks an action opened. During a query, ProcessInstance.Open fills it with the
 * tasks created in the trial, and TaskAction.HaveAdvance reports whether it holds any.
 */
using System.Collections.Generic;
using VALRELIO.Workflow.Tasks;

namespace VALRELIO.Workflow.TaskEngines
{
    /// <summary>
    /// 任务控制：动作打开的任务，查询时即是试运行打开的任务
    /// </summary>
    public class TaskControl
    {
        private readonly List<Task> _tasks = new List<Task>();

        public List<Task> Tasks
        {
            get
            {
                return _tasks;
            }
        }
    }
}
