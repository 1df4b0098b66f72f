/*
 * Exercises the moves of a single task: advance, back, trans, signal, timeout, change and refresh,
 * each led by routers built with Flow. Some tests create a subtask with new Task(name, parent)
 * under a node's task, and the move then acts on that parent task. Every test ends by comparing
 * the Describe text.
 */
using VALRELIO.Workflow.ProcessRunTimeEngines;
using VALRELIO.Workflow.TaskEngines;
using VALRELIO.Workflow.Tasks;
using Xunit;

namespace VALRELIOWorkflowEngines.Tests
{
    public class TaskMoveTests
    {
        /// <summary>
        /// With "A&gt;B A&gt;C" and AdvanceTo C only C opens; with the single node A, advancing it
        /// finishes the process.
        /// </summary>
        [Theory]
        [InlineData("A>B", null, "P:Active A:Advance B:Active")]
        [InlineData("A>B A>C", "C", "P:Active A:Advance C:Active")]
        [InlineData("A", null, "P:Finish A:Advance")]
        public void AdvanceCompletesAlongTheDefaultRoutesOrToAdvanceToAndEndsTheProcess(string routes, string advanceTo, string expected)
        {
            // Route strings are space-separated in the inline data, so they are split before
            // Build.
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build(routes.Split(' ')));
            Task a = Flow.Open(engine, "A");
            a.AdvanceTo = advanceTo;

            engine.Advance(a, engine.AdvanceQuery(a));

            Assert.Equal(expected, Flow.Describe(engine));
        }

        [Fact]
        public void BackReopensTheNodeTheUnitCameFromOrTheFirstNode()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));
            Task a = Flow.Open(engine, "A");
            engine.Back(a, engine.BackQuery(a));
            // A is the first node, so backing it appends a new Active A after the one marked Back.
            Assert.Equal("P:Active A:Back A:Active", Flow.Describe(engine));

            engine.Advance(Flow.Open(engine, "A"), null);
            Task b = Flow.Open(engine, "B");
            engine.Back(b, engine.BackQuery(b));
            // B came from A, so backing B reopens A; Open had to pick the later of the two A
            // tasks.
            Assert.Equal("P:Active A:Back A:Advance B:Back A:Active", Flow.Describe(engine));
        }

        [Fact]
        public void InternalAdvanceAndBackMoveTheOwnerTaskOfASubtask()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));
            // The subtask's parent is A's task; AdvanceTo B makes the query list B, and the
            // advance moves A, not the subtask, to Advance.
            Task sub = new Task("sub", Flow.Open(engine, "A")) { AdvanceTo = "B" };
            TaskControl control = engine.AdvanceQuery(sub);
            Assert.Equal("B", Assert.Single(control.Tasks).Name);
            engine.Advance(sub, control);
            Assert.Equal("P:Active A:Advance B:Active", Flow.Describe(engine));

            sub = new Task("sub", Flow.Open(engine, "B"));
            // InternalBack on a subtask of B marks B Back and reopens A.
            engine.InternalBack(sub, engine.InternalBackQuery(sub));
            Assert.Equal("P:Active A:Advance B:Back A:Active", Flow.Describe(engine));
        }

        [Fact]
        public void AdvancingASubtaskWithoutAdvanceToForcesItsUnit()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A:force>C"));

            // With no AdvanceTo, the null control takes A's force route to C rather than the
            // default route to B, and A ends as Finish.
            engine.Advance(new Task("sub", Flow.Open(engine, "A")), null);

            Assert.Equal("P:Active A:Finish C:Active", Flow.Describe(engine));
        }

        [Fact]
        public void TransTakesTheTransRouter()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A:trans>T"));
            Task a = Flow.Open(engine, "A");

            engine.Trans(a, engine.TransQuery(a));

            // The trans route is taken instead of the default one, and A ends as Finish rather
            // than Advance.
            Assert.Equal("P:Active A:Finish T:Active", Flow.Describe(engine));
        }

        [Fact]
        public void SignalTakesTheRoutersOfItsName()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A:approve>S"));
            Task a = Flow.Open(engine, "A");

            TaskControl control = engine.SignalQuery(a, "approve");
            Assert.Equal("S", Assert.Single(control.Tasks).Name);
            engine.Signal(a, "approve", control);

            Assert.Equal("P:Active A:Finish S:Active", Flow.Describe(engine));
        }

        [Fact]
        public void ASignalWithNoRouterChangesNothing()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));
            Task a = Flow.Open(engine, "A");

            // No router has signal approve, so the query lists nothing and Signal with a null
            // control leaves A Active.
            Assert.Empty(engine.SignalQuery(a, "approve").Tasks);
            engine.Signal(a, "approve", null);

            Assert.Equal("P:Active A:Active", Flow.Describe(engine));
        }

        [Fact]
        public void TimeoutTakesTheTimeoutRouter()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A:timeout>T"));

            engine.Timeout(Flow.Open(engine, "A"));

            Assert.Equal("P:Active A:Finish T:Active", Flow.Describe(engine));
        }

        [Fact]
        public void ChangeQueryTriesTheChangeRouter()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "A:change>X"));

            TaskControl control = engine.ChangeQuery(Flow.Open(engine, "A"));

            // ChangeQuery lists X from the change route but opens nothing.
            Assert.Equal("X", Assert.Single(control.Tasks).Name);
            Assert.Equal("P:Active A:Active", Flow.Describe(engine));
        }

        [Fact]
        public void RefreshOpensTheHandlerOfTheProcessRefreshRouter()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B", "*:refresh>R"));

            engine.Refresh(Flow.Open(engine, "A"));

            // The process's refresh router opens R beside A, which stays Active.
            Assert.Equal("P:Active A:Active R:Active", Flow.Describe(engine));
        }

        [Fact]
        public void AnUnknownNodeOrATaskOfNoUnitIsRefusedAndTheTrialLeavesNothing()
        {
            IProcessRunTimeEngine engine = Flow.Start(Flow.Build("A>B"));
            Flow.Open(engine, "A").AdvanceTo = "Z";

            // Z names no node and the root task belongs to no node, so both queries throw and the
            // state stays unchanged.
            Assert.Throws<VALRELIOProcessRunTimeEngineException>(() => engine.AdvanceQuery(Flow.Open(engine, "A")));
            Assert.Throws<VALRELIOProcessRunTimeEngineException>(() => engine.AdvanceQuery(engine.ProcessInstance.Task));
            Assert.Equal("P:Active A:Active", Flow.Describe(engine));
        }
    }
}
