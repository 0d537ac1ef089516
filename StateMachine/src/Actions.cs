/*
 * Actions are pieces of behaviour attached to states and transitions, and each can be bound to a
 * target environment. The three-argument Do overload picks which environment runs the action, then
 * calls the virtual two-argument Do, which subclasses override; the base version does nothing.
 * CommandAction overrides it to enqueue its Command on an AsynchronousEnvironment, so the work
 * runs later on that environment's command thread rather than inside the caller.
 */
using System;
using System.Collections.Generic;

namespace StateMachine
{
    public class Action
    {
        public Action()
        {

        }
        /// <summary>
        /// When null, the action runs in whatever environment it is invoked with; otherwise it runs
        /// only if that environment is the current one or is in the supplied list.
        /// </summary>
        protected StateMachineEnvironment targetEnvironment;
        protected string name;

        public StateMachineEnvironment TargetEnvironment
        {
            get { return targetEnvironment; }
            set { targetEnvironment = value; }
        }

        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public virtual void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
        {
            
        }

        public void Do(StateMachineEnvironment environment, List<StateMachineEnvironment> environments)
        {
            Do(environment, environments, null);
        }

        /// <summary>
        /// Example: with target R, calling with environment U and list [U, R] takes the third
        /// branch and runs Do(R, ...); with list [U] alone, no branch matches and nothing runs.
        /// </summary>
        public void Do(StateMachineEnvironment environment, List<StateMachineEnvironment> environments, 
            TriggerEvent sourceEvent)
        {
            if (this.targetEnvironment == null)
            {
                Do(environment, sourceEvent);
            }
            else if (targetEnvironment == environment)
            {
                Do(environment, sourceEvent);
            }
            else if (environments.Contains(targetEnvironment))
            {
                Do(targetEnvironment, sourceEvent);
            }
        }
    }

    public class CommandAction : Action
    {
        private Command command;

        public Command Command
        {
            get { return command; }
            set { command = value; }
        }

        /// <summary>
        /// Falls back to the command's name when no explicit name was set, so
        /// StateMachineEnvironment.AddAction can key the action by its command.
        /// </summary>
        public override string Name
        {
            get
            {
              if (name != null)
                  return name;

              if (command != null)
                  return command.Name;

              return null;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Throws ArgumentException for any other environment type; the command is only queued, so
        /// this returns before the command executes.
        /// </summary>
        public override void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
        {
            if (environment is AsynchronousEnvironment == false)
                throw new ArgumentException("Environment must be asynchronous for command actions");

            (environment as AsynchronousEnvironment).AppendCommand(command, sourceEvent);
        }

        public CommandAction()
            : base()
        {
        }

        public CommandAction(StateMachineEnvironment target, Command command)
        {
            this.targetEnvironment = target;
            this.command = command;
        }

        public CommandAction(Command command)
        {
            this.targetEnvironment = null;
            this.command = command;
        }
    }
}
