using System.Collections.Generic;
using System.Threading;
using StateMachine;
using Xunit;

namespace Tests.StateMachine
{
    public class AsynchronousExecutorTests
    {
        [Fact]
        public void MachineStepsThroughItsStatesOnEventsWhileTheEnvironmentRunsCommands()
        {
            AsynchronousEnvironment env = new AsynchronousEnvironment();
            AsynchronousExecutor executor = new AsynchronousExecutor();
            executor.Environment = env;

            global::StateMachine.StateMachine machine = new global::StateMachine.StateMachine();
            State idle = new State("idle");
            State working = new State("working");
            State done = new State("done");
            machine.States.Add(idle);
            machine.States.Add(working);
            machine.States.Add(done);
            machine.Transitions.Add(new Transition(State.DefaultState, idle));
            machine.Transitions.Add(new Transition(idle, working, "GO"));
            machine.Transitions.Add(new Transition(working, done, "WORK_DONE"));

            List<string> commandThreads = new List<string>();
            working.AddEntryCommandAction(env, "work", delegate()
            {
                commandThreads.Add(Thread.CurrentThread.Name);
                env.AppendEvent("WORK_DONE");
            });
            ManualResetEvent reachedDone = new ManualResetEvent(false);
            done.Entered += delegate { reachedDone.Set(); };
            executor.StateMachines.Add(machine);

            env.Start("commands");
            executor.Start("executor");
            try
            {
                Assert.Same(idle, executor.CurrentActiveStates[machine]);
                executor.QueueEvent("WORK_DONE");
                executor.QueueEvent("GO");
                Assert.True(reachedDone.WaitOne(5000));
                Assert.Equal(new[] { "commands" }, commandThreads.ToArray());
            }
            finally
            {
                executor.Stop();
                env.Stop();
            }
        }
    }
}
