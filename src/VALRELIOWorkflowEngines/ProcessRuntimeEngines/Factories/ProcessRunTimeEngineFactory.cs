/*
 * Creates a new ProcessRunTimeEngine on each call, returned as IProcessRunTimeEngine.
 */
using VALRELIO.Workflow.ProcessRunTimeEngines;

namespace VALRELIO.Workflow.ProcessRunTimeEngines
{
    /// <summary>
    /// 流程运行时引擎工厂
    /// </summary>
    public class ProcessRunTimeEngineFactory
    {
        public  static IProcessRunTimeEngine CreateInstance()
        {
            return new ProcessRunTimeEngine();
        }
    }
}
