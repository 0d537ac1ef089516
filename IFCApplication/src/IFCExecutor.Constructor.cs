/*
 * Builds and wires the executor that runs the application's state machines, and formats an error
 * summary across the master and its slave units. The constructor runs in a fixed order. It
 * publishes itself in the shared AppContext and chooses a simulated or real hardware environment.
 * It then creates the GUI, script and slave environments and stores them in the context before
 * creating the script server, which reads them back out of the context. Next it builds states,
 * then events, then wiring, and finally registers the state machines. Any unhandled exception,
 * whether from an environment or from the AppDomain, ends up as a queued IFCEvents.MajorError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AutomationInterface;
using IFCInterface;
using StateMachine;
using ScriptEngine;
using OpenNETCF.WindowsCE;

namespace IFCApplication
{
    public partial class IFCExecutor : StateMachine.AsynchronousExecutor
    { 
        /// <summary>
        /// Produces one line per unit, with the master first when includeMaster is set. For
        /// example, an absent slave with an empty name gives "[No name] is not present anymore\n".
        /// A present slave with no error text gives "Name - unspecified error\n". The capacity of
        /// 1000 is only a starting size for the builder, not a limit.
        /// </summary>
        private string BuildSlavesError(List<SlaveIFC> list, bool includeMaster)
        {
            StringBuilder sb = new StringBuilder(1000);
            if (includeMaster)
            {
                // The master line uses the executor's own slave status and the context's last
                // error, not an entry from the list.
                if (CurrentSlaveStatus == SlaveStatus.MajorError)
                    sb.Append(string.Format("Master - Major error - {0}\n", context.LastError));
                else
                    sb.Append(string.Format("Master - {0}\n", string.IsNullOrEmpty(context.LastError) ? "unspecified error" : context.LastError));
            }
            foreach (SlaveIFC ifc in list)
                if (ifc.IsPresent == false)
                    sb.Append(string.Format("{0} is not present anymore\n", string.IsNullOrEmpty(ifc.Name) ? "[No name]" : ifc.Name));
                else if (ifc.Status == SlaveStatus.MajorError)
                    sb.Append(string.Format("{0} - Major error - {1}\n", string.IsNullOrEmpty(ifc.Name) ? "[No name]" : ifc.Name, ifc.LastError));
                else
                    sb.Append(string.Format("{0} - {1}\n", string.IsNullOrEmpty(ifc.Name) ? "[No name]" : ifc.Name, string.IsNullOrEmpty(ifc.LastError) ? "unspecified error" : ifc.LastError));
            return sb.ToString();
        }
        /// <summary>
        /// Only "RunScript" is acted on, and any other command string is ignored. Which GUI event
        /// is queued depends on the screen the gui machine is showing: the experiment screen moves
        /// on to script selection, and the run-script confirmation screen moves on to loading.
        /// </summary>
        public void ExecuteSlaveCommand(string cm)
        {
            if (cm == "RunScript")
            {
                if (currentActiveStates[gui] == experimentScreen)
                    QueueEvent(GUIEvents.ScriptSelected);
                if (currentActiveStates[gui] == runScriptConfirmScreen)
                    QueueEvent(GUIEvents.LoadScript);
            }
        }

        public IFCExecutor(AppContext context)
            : base()
        {
            // Setting context.Executor first lets IFCServerBase.IsReady, created further down,
            // reach this executor through the context.
            this.context = context;
            context.Executor = this;

            // Setup scripting runtime
            context.ScriptRuntime.ImportPath = PathManager.ScriptLibraryPath;
            context.ScriptRuntime.ClassTypes.Add("IFCServerBase", new ClassTypeImplementation(typeof(IFCServerBase)));

            // instanciate IFCEnvironment depending on whether use_simulation.txt exists
            bool useSimulation = false;
            try
            {
                // The flag file is looked for on both storage roots. If the check throws, the real
                // controller is used.
                if (System.IO.File.Exists("\\Hard Disk2\\" + "use_simulation.txt") || System.IO.File.Exists("\\Hard Disk\\" + "use_simulation.txt"))
                    useSimulation = true;
            }
            catch { useSimulation = false; }

            if (useSimulation)
                env = new IFCSimulation(context);
            else
                env = new IFCController(context);            
            guiEnv = new GUI(context);
            scriptEnv = new ScriptEnvironment(context);
            slaveEnv = new SlaveEnvironment();
            context.GUI = guiEnv;
            context.IFC = env;
            context.SlaveEnv = slaveEnv;
            context.ScriptEnvironment = scriptEnv;
            // This must come after context.IFC and context.GUI are assigned, because the
            // IFCServerBase constructor copies both out of the context.
            context.ScriptIFCServer = new IFCServerBase(context);
            // setup executor
            this.Environment = env;
            AddEnvironment(guiEnv);
            AddEnvironment(scriptEnv);
            AddEnvironment(slaveEnv);

            // All four environments share one handler, so a failure in any of them is treated the
            // same way and escalates to a major error.
            env.UnhandledEnvironmentException += new EventHandler<UnhandledEnvironmentExceptionArgs>(env_UnhandledEnvironmentException);
            guiEnv.UnhandledEnvironmentException += new EventHandler<UnhandledEnvironmentExceptionArgs>(env_UnhandledEnvironmentException);
            scriptEnv.UnhandledEnvironmentException += new EventHandler<UnhandledEnvironmentExceptionArgs>(env_UnhandledEnvironmentException);
            slaveEnv.UnhandledEnvironmentException += new EventHandler<UnhandledEnvironmentExceptionArgs>(env_UnhandledEnvironmentException);

            // build states
            BuildIFCStates();
            // States are built before events, and both before the Wire calls, which connect them.
            BuildGUIStates();

            // build events
            BuildIFCEvents();
            BuildGUIEvents();

            // wire environment       
            WireIFC();
            WireGUI();
            WireGroupModeGUI();

            // build scripting state machine
            scripting = new ScriptStateMachine(env, context);

            // setup machines 
            StateMachines.Add(monitorTimer);
            // These machines are all registered with the executor; the order of this list is the
            // order in which they are added.
            StateMachines.Add(gui);
            StateMachines.Add(monitor);
            StateMachines.Add(pressureSystem);
            StateMachines.Add(ifc);
            StateMachines.Add(scripting);
            StateMachines.Add(groupMode);
            StateMachines.Add(licenseTimer);

            // add handler for unexpected exceptions
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        /// <summary>
        /// Records the crash in the context so error screens can show it, then queues MajorError so
        /// the state machines react. The cast assumes the thrown object is an Exception.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Program.LogCriticalException(e.ExceptionObject);
            context.LastErrorTitle = "Unexpected critical error";
            context.LastError = e.ExceptionObject.ToString();
            context.LastException = (Exception)e.ExceptionObject;
            QueueEvent(IFCEvents.MajorError);
        }

        /// <summary>
        /// The hardware environment records and reports the exception even when another environment
        /// raised it.
        /// </summary>
        void env_UnhandledEnvironmentException(object sender, UnhandledEnvironmentExceptionArgs e)
        {
            env.HandleException("There was a totally unexpected error", e.Exception);
            QueueEvent(IFCEvents.MajorError);
        }               
    }
}
