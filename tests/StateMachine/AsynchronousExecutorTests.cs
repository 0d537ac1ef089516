/*
 * Tests AsynchronousExecutor running StateMachine instances on its own thread while an
 * AsynchronousEnvironment runs command actions on a separate named thread. Each test builds a
 * machine, attaches entry or exit command actions, and starts the environment and then the
 * executor. It then queues events and waits up to five seconds on a ManualResetEvent that the
 * final state sets. Both threads are stopped in finally, so a failed assertion does not leave them
 * running.
 */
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
            // The transition from State.DefaultState makes idle the initial state, entered when
            // the executor starts.
            machine.Transitions.Add(new Transition(State.DefaultState, idle));
            machine.Transitions.Add(new Transition(idle, working, "GO"));
            machine.Transitions.Add(new Transition(working, done, "WORK_DONE"));

            List<string> commandThreads = new List<string>();
            // The action runs on the environment's thread, recorded by name, and appends WORK_DONE
            // itself, which is what moves working to done.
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
                // These checks come right after Start with no wait, so Start has already entered
                // the initial state.
                Assert.Same(idle, executor.CurrentActiveStates[machine]);
                Assert.True(idle.IsActive);
                // This early WORK_DONE arrives while the machine is in idle, which has no
                // transition for it.
                executor.QueueEvent("WORK_DONE");
                executor.QueueEvent("GO");
                Assert.True(reachedDone.WaitOne(5000));
                // The action ran exactly once, on the "commands" thread and not on the executor's.
                Assert.Equal(new[] { "commands" }, commandThreads.ToArray());
            }
            finally
            {
                executor.Stop();
                env.Stop();
            }
        }

        [Fact]
        public void LeavingANestedMachineFirstExitsItsActiveInnerState()
        {
            AsynchronousEnvironment env = new AsynchronousEnvironment();
            AsynchronousExecutor executor = new AsynchronousExecutor();
            executor.Environment = env;

            global::StateMachine.StateMachine machine = new global::StateMachine.StateMachine();
            // running is a StateMachine added as a state of machine, so entering it enters its own
            // initial state, step.
            global::StateMachine.StateMachine running = new global::StateMachine.StateMachine();
            State idle = new State("idle");
            State step = new State("step");
            State done = new State("done");
            running.States.Add(step);
            running.Transitions.Add(new Transition(State.DefaultState, step));
            machine.States.Add(idle);
            machine.States.Add(running);
            machine.States.Add(done);
            machine.Transitions.Add(new Transition(State.DefaultState, idle));
            machine.Transitions.Add(new Transition(idle, running, "GO"));
            machine.Transitions.Add(new Transition(running, done, "STOP"));

            List<string> left = new List<string>();
            // This exit action must run when STOP takes the outer machine out of running, even
            // though the transition belongs to the outer machine.
            step.AddExitCommandAction(env, "leave step", delegate() { left.Add("step"); });
            // Commands run in order, so the step's exit has run once the done state's entry runs.
            ManualResetEvent reachedDone = new ManualResetEvent(false);
            done.AddEntryCommandAction(env, "done", delegate() { reachedDone.Set(); });
            executor.StateMachines.Add(machine);

            env.Start("commands");
            executor.Start("executor");
            try
            {
                executor.QueueEvent("GO");
                executor.QueueEvent("STOP");
                Assert.True(reachedDone.WaitOne(5000));
                // step's exit ran exactly once, and step is no longer active after the outer
                // transition.
                Assert.Equal(new[] { "step" }, left.ToArray());
                Assert.False(step.IsActive);
            }
            finally
            {
                executor.Stop();
                env.Stop();
            }
        }
    }
}
