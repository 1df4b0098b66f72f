/*
 * Checks process-wide jobs: aborting tasks until the root aborts, AbortProcess, pause and play,
 * and refusal once the process has ended. Each test builds a flow with Flow, drives it with query
 * results or null controls, and compares the Describe text.
 */
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.Tasks;
using Xunit;

namespace VALRELIOWorkflowEngines.Tests
{
    public class ProcessJobTests
    {
        [Fact]
        public void AbortingOneOfTwoParallelTasksLeavesTheProcessAliveAndTheLastAbortsTheRoot()
        {
            // A has two default routes, so advancing it opens B and C side by side.
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A>C"));
            engine.Advance(Flow.Open(engine, "A"), null);

            Task b = Flow.Open(engine, "B");
            engine.Abort(b, engine.AbortQuery(b));
            // C is still live, so the root stays Active.
            Assert.Equal("P:Active A:Advance B:Abort C:Active", Flow.Describe(engine));

            Task c = Flow.Open(engine, "C");
            engine.Abort(c, engine.AbortQuery(c));
            // Aborting the last live task turns the root to Abort as well.
            Assert.Equal("P:Abort A:Advance B:Abort C:Abort", Flow.Describe(engine));
        }

        [Fact]
        public void AbortingATaskWithAControlThatListsATaskCompletesAlongItsRoutes()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));
            Task a = Flow.Open(engine, "A");

            // The control from AdvanceQuery lists B, so Abort opens B while A is marked Abort.
            engine.Abort(a, engine.AdvanceQuery(a));

            Assert.Equal("P:Active A:Abort B:Active", Flow.Describe(engine));
        }

        [Fact]
        public void AbortProcessAbortsTheRootAndEveryTaskStillAlive()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A>C"));
            engine.Advance(Flow.Open(engine, "A"), null);

            engine.AbortProcess(engine.AbortProcessQuery());

            // A had already ended as Advance and keeps that status; only B and C, still live, are
            // aborted.
            Assert.Equal("P:Abort A:Advance B:Abort C:Abort", Flow.Describe(engine));
        }

        [Fact]
        public void PauseKeepsTheOpenTasksAndPlayResumesTheProcess()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));

            engine.PauseProcess(engine.PauseProcessQuery());
            Assert.Equal("P:Pause A:Active", Flow.Describe(engine));

            engine.PlayProcess(engine.PlayProcessQuery());
            // The root moves to Pause and then Play while A stays Active throughout, and the flow
            // can still finish afterwards.
            Assert.Equal("P:Play A:Active", Flow.Describe(engine));

            engine.Advance(Flow.Open(engine, "A"), null);
            engine.Advance(Flow.Open(engine, "B"), null);
            Assert.Equal("P:Finish A:Advance B:Advance", Flow.Describe(engine));
        }

        [Fact]
        public void AnEndedProcessRefusesAbortAndPause()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A"));
            engine.Advance(Flow.Open(engine, "A"), null);

            // Once the root is Finish, both the queries and the actions throw, even with a null
            // control, and the state is left as it was.
            Assert.Throws<VALRELIOProcessRunTimeEngineException>(() => engine.AbortProcessQuery());
            Assert.Throws<VALRELIOProcessRunTimeEngineException>(() => engine.AbortProcess(null));
            Assert.Throws<VALRELIOProcessRunTimeEngineException>(() => engine.PauseProcessQuery());
            Assert.Throws<VALRELIOProcessRunTimeEngineException>(() => engine.PauseProcess(null));
            Assert.Equal("P:Finish A:Advance", Flow.Describe(engine));
        }
    }
}
