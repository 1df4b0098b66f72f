/*
 * Checks that starting opens the first node's task under a new root, and that each query is a dry
 * run: it returns a TaskControl without changing state, and passing that control in gives the same
 * result as passing null.
 */
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Tasks;
using Xunit;

namespace VALRELIOWorkflowEngines.Tests
{
    public class StartAndQueryTests
    {
        [Fact]
        public void StartOpensTheFirstNodeTaskUnderANewRootTask()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));

            Assert.Equal("P:Active A:Active", Flow.Describe(engine));
            Assert.Same(engine.ProcessInstance.Task, Flow.Open(engine, "A").Parent);
        }

        [Fact]
        public void QueryListsWhatItWouldOpenAndChangesNothing()
        {
            IProcessRunTimeEngine queried = ProcessRunTimeEngineFactory.CreateInstance();
            IProcessRunTimeEngine direct = ProcessRunTimeEngineFactory.CreateInstance();
            // Both engines share one Process, so their Describe texts can be compared step by
            // step.
            queried.Process = direct.Process = Flow.Build("A>B");

            TaskControl control = queried.StartProcessQuery();
            Assert.Equal("A", Assert.Single(control.Tasks).Name);
            // No root task exists yet after the query, so it created nothing.
            Assert.Null(queried.ProcessInstance.Task);
            queried.StartProcess(control);
            direct.StartProcess(null);
            Assert.Equal(Flow.Describe(direct), Flow.Describe(queried));

            foreach (string name in new[] { "A", "B" })
            {
                Task task = Flow.Open(queried, name);
                string before = Flow.Describe(queried);
                control = queried.AdvanceQuery(task);
                // The query alone leaves the text unchanged.
                Assert.Equal(before, Flow.Describe(queried));
                queried.Advance(task, control);
                direct.Advance(Flow.Open(direct, name), null);
                Assert.Equal(Flow.Describe(direct), Flow.Describe(queried));
            }
            Assert.Equal("P:Finish A:Advance B:Advance", Flow.Describe(queried));
        }

        [Fact]
        public void AbortProcessWithTheControlOfATriggerOpensItsHandlerAndStaysAlive()
        {
            // The "*" route gives the process a router with signal abortTrigger leading to H.
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "*:abortTrigger>H"));

            TaskControl control = engine.AbortProcessQuery();
            Assert.Equal("H", Assert.Single(control.Tasks).Name);
            engine.AbortProcess(control);

            // Instead of aborting, the process opens H and A is left untouched.
            Assert.Equal("P:Active A:Active H:Active", Flow.Describe(engine));
        }
    }
}
