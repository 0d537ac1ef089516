using System;
using System.Collections.Generic;
using System.Text;

using ScriptEngine;
using ScriptEngine.LanguageUnits;

using OpenNETCF.WindowsCE;

using DateTime = System.DateTime;

namespace IFCApplication
{
	/// <summary>
	/// This class is used to estimate how long a script will take to run.
	/// Since running the script to find this out is also likely to take a long time, this class clones
	/// itself a new domain, and runs the script in its entirety.  Help from timeless to help finish off very quickly.
	/// 
	/// This class also estimates step time.  It is safer to estimate the end of a step than it is to estimate the end of
	/// the entire script, because scripts can have errors in them.  To speed up the step-end estimation, a special "main"
	/// function is written in IFC2.scr which keeps track of when script step execution is finished, and where execution
	/// should continue from.  Then this class can just run until the given step is finished instead of continuing until
	/// the entire script is finished.
	/// </summary>
	public class ScriptTimeEstimator
	{
		/// <summary>
		/// Shadow interpreter that runs a copy of the live script at full speed; never the one the
		/// instrument is executing.
		/// </summary>
		private Domain			domain;
		private Runtime			runtime;

		/// <summary>
		/// The live interpreter, read only to copy its state; Init must run before Estimate or this
		/// is null.
		/// </summary>
		private Domain			realDomain;
		private Runtime			realRuntime;

		private IFCTimelessServer	server;
		private AppContext			context;
		private TimelessDateTimeProvider dateTimeProvider;

		/// <summary>
		/// True until the first time marker of the current Estimate run; still true afterwards
		/// means no marker fired and the step estimate falls back to the script estimate.
		/// </summary>
		bool						isFirstTimeMarker;
		/// <summary>
		/// Simulated seconds already accumulated by the timeless server when the first marker
		/// fired.
		/// </summary>
		int							timerMarkerAccumulatedSeconds;
		DateTime					startSimulationTime;
		DateTime					endSimulationTime;
		DateTime					timerMarker;

		DateTime					estimatedScriptEndTime;
		DateTime					estimatedStepEndTime;

		string						lastInstructionErrorLocation;

		public DateTime EstimatedScriptEndTime { get { return estimatedScriptEndTime; } }
		public DateTime EstimatedStepEndTime { get { return estimatedStepEndTime; } }
		public string LastInstructionErrorLocation { get { return lastInstructionErrorLocation; } }

		// this parameter is the appcontext from the real ifc application, because this
		// function clones the IFC app into a new ScriptRuntime instance
		public ScriptTimeEstimator(AppContext context)
		{
			this.context	= context;
			server			= new IFCTimelessServer(context);
			// Time markers from the timeless server set the step-end point inside the simulation.
			server.TimeMarker += new EventHandler(server_TimeMarker);

			runtime			= new Runtime();

			// create new provider/new server instance for the new runtime
			dateTimeProvider = new TimelessDateTimeProvider(server);
			(runtime.PrimitiveTypes["datetime"] as DateTimeImplementation).Provider = dateTimeProvider;
			// Imports resolve from the same library path the scripts were written against.
			runtime.ImportPath = PathManager.ScriptLibraryPath;

			// add the ability of the script interpretter to create new IFCTimelessServer objects
			// these objects run the pump infinitely fast, and register time marker events.
			runtime.ClassTypes.Add("IFCServerBase", new ClassTypeImplementation(typeof(IFCTimelessServer)));

			// The domain is created once here and reused; Estimate overwrites its constants, calls
			// and stack on every run.
			runtime.SetDomain(new Domain(runtime));
			domain			= runtime.Domain;
		}

		/// <summary>
		/// Only the first marker per Estimate run counts, so the step end is the earliest marker
		/// reached, not the last.
		/// </summary>
		private void server_TimeMarker(object sender, EventArgs e)
		{
			if (isFirstTimeMarker)
			{
				timerMarker		    = DateTimeHelper.LocalTime;
				// Snapshot of simulated time at the marker, combined later with the wall-clock
				// offset to give the step duration.
				timerMarkerAccumulatedSeconds	= server.Simulator.AccumulatedTime;

				isFirstTimeMarker	= false;
			}
		}

		public void Init()
		{
			// Step 0: point this.| at ifc.|
			realRuntime			= context.ScriptRuntime;
			// Script units and files are shared by reference with the live runtime, not copied, so
			// both interpreters run the same code.
			realDomain			= realRuntime.Domain;

			// Step 1: load the script units into equivalent interpretter
			runtime.ScriptUnits.Clear();
			// Clearing first keeps repeated Init calls from adding duplicate units and files.
			runtime.Files.Clear();
			foreach (ScriptUnit i in realRuntime.ScriptUnits)
				runtime.ScriptUnits.Add(i);

			foreach (ScriptFile i in realRuntime.Files)
				runtime.Files.Add(i);
		}

		public void Estimate()
		{
			// Reset per run so a marker from an earlier estimate cannot leak into this one.
			isFirstTimeMarker	= true;

			// Step 2: clone the current domain in real interpretter, stack/constants will be identical
			Dictionary<RuntimeValue,RuntimeValue> map		 = new Dictionary<RuntimeValue, RuntimeValue>();
			// The two maps are shared across constants, calls and the value stack so a value
			// referenced from several places is cloned once and stays one object in the copy.
			Dictionary<RuntimeData, RuntimeData> dataMap     = new Dictionary<RuntimeData,RuntimeData>();
			// Execution resumes from the same entry point and call stack as the live script, so
			// the estimate covers only the remaining work.
			domain.EntryFunction = realDomain.EntryFunction;
			domain.Constants.Clear();
			foreach (RuntimeValue i in realDomain.Constants)
			{
				// The live "ifc" constant is skipped because it points at the real hardware
				// server; it is replaced below by the timeless server.
				if (i.Name != "ifc")
					domain.Constants.Add(CloneRuntimeValue(i, map, dataMap));
			}

			// special case for ifc. this.| - this.| will be of type ClassRuntimeData
			// and will contain a reference to the app context object
			RuntimeValue serverRuntimeValue = new RuntimeValue();
			serverRuntimeValue.Name	= "ifc";
			// Typed as IFCServerBase so calls resolve through the class type registered in the
			// constructor.
			serverRuntimeValue.Type	= "IFCServerBase";
			serverRuntimeValue.IsStronglyTyped = true;
			serverRuntimeValue.IsConstant		 = true;
			serverRuntimeValue.Data	= new ClassRuntimeData(server);
			runtime.Domain.Constants.Add(serverRuntimeValue);

			// Declarations and instruction lists are shared with the live call; only the locals
			// are cloned, because the simulation changes locals but not code.
			domain.Calls.Clear();
			foreach (FunctionStackCall call in realDomain.Calls)
			{
				FunctionStackCall newCall = new FunctionStackCall();
				newCall.Declaration       = call.Declaration;
				newCall.Instructions      = call.Instructions;
				newCall.InstructionIndex  = call.InstructionIndex;
				// Counts are copied into a new list so the simulation pushing or popping does not
				// alter the live call's bookkeeping.
				newCall.ValueCounts.AddRange(call.ValueCounts.ToArray());
				newCall.LastValueStackCount = call.LastValueStackCount;
				foreach (RuntimeValue i in call.Values)			
					newCall.Values.Add(CloneRuntimeValue(i, map, dataMap));
				
				domain.Calls.Add(newCall);
			}

			// The value stack is cloned with the same maps so stack entries and locals that were
			// the same object stay the same object.
			domain.ValueStack.Clear();
			foreach (RuntimeValue i in realDomain.ValueStack)
				domain.ValueStack.Add(CloneRuntimeValue(i, map, dataMap));

			// Step 3: copy all the real IFC state to timeless state
			server.CopyRealStateToSimulationState();
			
			// Step 4: run the new interpretter until the domain becomes invalid
			startSimulationTime = DateTimeHelper.LocalTime;

			// Script datetime values start from the real now and then advance by simulated time
			// instead of wall clock.
			dateTimeProvider.SetStartTime(startSimulationTime);
			
			// Simulated delays accumulate from zero for this run; the total is added to the real
			// elapsed time at the end.
			server.Simulator.AccumulatedTime = 0;
			int loopCounter = 0;
			bool hasMoreSteps = true;
			while (true)
			{
				try
				{
					// Exceptions are rethrown to the caller after recording the call stack
					// location.
					hasMoreSteps = domain.Step();
				}
				catch (Exception)
				{
					// remember where the script failed
					try
					{
						StringBuilder location = new StringBuilder();
						// One line per active call, outermost first, giving the function name and
						// the source line of its current instruction.
						for (int callIndex = 0; callIndex < domain.Calls.Count; callIndex++)
						{
							FunctionStackCall stackCall = domain.Calls[callIndex];
							location.Append("In function " + stackCall.Declaration.Name);
							location.Append(" at line ");
							location.Append(stackCall.Instructions[stackCall.InstructionIndex].Line);
							location.Append("\n");
						}
						lastInstructionErrorLocation = location.ToString();
					}
					catch
					{
						// Reading the location can itself fail, for example if the instruction
						// index is past the end of the list.
						lastInstructionErrorLocation = "[Unable to get location]";
					}
					throw;
				}

				if (!hasMoreSteps)
					break;

				// some scripts may enter forever loops, check if we are in such a case every so often
				if (loopCounter > 4000000)
				{
					// Both estimates are set to MaxValue before throwing so stale values from an
					// earlier run are not reported.
					estimatedScriptEndTime = DateTime.MaxValue;
					estimatedStepEndTime = DateTime.MaxValue;
					throw new ScriptRuntimeException("Execution over 4 millions steps - check for infinite loops");
				}
				loopCounter++;
			}

			endSimulationTime = DateTimeHelper.LocalTime;

			// Step 5: apply the time estimation to the real interpretter
			int secondsSinceStart = (int)(endSimulationTime - startSimulationTime).TotalSeconds + server.Simulator.AccumulatedTime;
			// Added to the current time, not the start time, because the estimate is reported as
			// an absolute end time.
			estimatedScriptEndTime = DateTimeHelper.LocalTime.AddSeconds(secondsSinceStart);

			// Special case - don't use the step end time if a pause or abort marker was never set
			if (!isFirstTimeMarker)
			{
				// Same sum as above, measured up to the first marker instead of to the end.
				int secondsSinceTimeMarker = (int)(timerMarker - startSimulationTime).TotalSeconds + timerMarkerAccumulatedSeconds;
				estimatedStepEndTime = DateTimeHelper.LocalTime.AddSeconds(secondsSinceTimeMarker);
			}
			else
				estimatedStepEndTime = estimatedScriptEndTime;
		}

		// ---------------------------- CLONING RUNTIME VALUES --------------------------------------
		private RuntimeValue CloneRuntimeValue(RuntimeValue rv, Dictionary<RuntimeValue, RuntimeValue> map, Dictionary<RuntimeData, RuntimeData> dataMap)
		{
			// check if in map
			if (map.ContainsKey(rv))
				return map[rv];

			// create a new RuntimeValue
			RuntimeValue ret = new RuntimeValue();

			// add to the map
			map.Add(rv, ret);

			// Set the basics
			ret.AcceptType		= rv.AcceptType;
			ret.IsConstant		= rv.IsConstant;
			ret.IsStronglyTyped = rv.IsStronglyTyped;
			ret.Name			= rv.Name;
			ret.Type			= rv.Type;

			// Now create the Data object
			if (rv.Data != null)
			{
				// check if in map
				if (dataMap.ContainsKey(rv.Data))
				{
					ret.Data = dataMap[rv.Data];
				}
				else
				{
					RuntimeData retData = null;

					// advanced.. complex type incoming
					if (rv.Data is PrimitiveRuntimeData)
					{
						PrimitiveRuntimeData prd		= rv.Data as PrimitiveRuntimeData;
						PrimitiveRuntimeData newPrd		= new PrimitiveRuntimeData();

						// Data is mapped before the contents are cloned, for the same cycle
						// reason.
						dataMap.Add(rv.Data, newPrd);

						if (prd.Data != null)
						{
							Type dataType = prd.Data.GetType();
							if (dataType == typeof(int))
								newPrd.Data = (int)prd.Data;
							else if (dataType == typeof(bool))
								newPrd.Data = (bool)prd.Data;
							else if (dataType == typeof(decimal))
								newPrd.Data = (decimal)prd.Data;
							else if (dataType == typeof(DateTime))
								newPrd.Data = (DateTime)prd.Data;
							else if (dataType == typeof(string))
								newPrd.Data = (string)prd.Data;
							else if (dataType == typeof(AsyncOperationResult))
							{
								// Return values are copied into a new dictionary, but the stored
								// values themselves are shared.
								AsyncOperationResult aor1 = prd.Data as AsyncOperationResult;
								AsyncOperationResult aor2	= new AsyncOperationResult();
								foreach (KeyValuePair<string, object> i in aor1.ReturnValues)
									aor2.ReturnValues.Add(i.Key, i.Value);
								aor2.ID			= aor1.ID;
								aor2.State		= aor1.State;
								newPrd.Data		= aor2;
							}
							else if (dataType == typeof(List<RuntimeValue>))
							{
								List<RuntimeValue> l1 = (List<RuntimeValue>)prd.Data;
								List<RuntimeValue> l2 = new List<RuntimeValue>();
								foreach (RuntimeValue i in l1)
									l2.Add(CloneRuntimeValue(i, map, dataMap));

								newPrd.Data = l2;
							}
							else if (dataType == typeof(Dictionary<RuntimeValue,RuntimeValue>))
							{
								Dictionary<RuntimeValue, RuntimeValue> d1 = (Dictionary<RuntimeValue,RuntimeValue>)prd.Data;
								Dictionary<RuntimeValue, RuntimeValue> d2 = new Dictionary<RuntimeValue,RuntimeValue>();
								foreach (KeyValuePair<RuntimeValue,RuntimeValue> kvp in d1)
									d2.Add(CloneRuntimeValue(kvp.Key, map, dataMap), CloneRuntimeValue(kvp.Value, map, dataMap));

								newPrd.Data = d2;
							}
						}
						else
							newPrd.Data = null;

						retData = newPrd;
					}
					else if (rv.Data is ClassRuntimeData)
					{
						ClassRuntimeData crd	= rv.Data as ClassRuntimeData;
						ClassRuntimeData newCrd = new ClassRuntimeData();

						dataMap.Add(rv.Data, newCrd);

						newCrd.IsProperty		= crd.IsProperty;
						newCrd.PropertyAccessor	= crd.PropertyAccessor;
						// Property accessor and its arguments are shared with the original, not
						// cloned.
						newCrd.PropertyAccessorArguments = crd.PropertyAccessorArguments;

						if (crd.Data != null)
						{
							Type dataType = crd.Data.GetType();

							// value types are copied by value, ICloneable objects are cloned,
							// anything else is shared with the original
							if (dataType.IsValueType)		// is very likely a timespan, set it by value
							{
								newCrd.Data = crd.Data;
							}
							else if (typeof(ICloneable).IsAssignableFrom(dataType))
							{
								newCrd.Data = ((ICloneable)crd.Data).Clone();
							}
							else
							{
								// non-cloneable objects are shared by reference
								newCrd.Data = crd.Data;
							}
						}
						else
							newCrd.Data = null;

						retData = newCrd;
					}
					else if (rv.Data is TypeRuntimeData)
					{
						TypeRuntimeData trd		= rv.Data as TypeRuntimeData;
						TypeRuntimeData newTrd	= new TypeRuntimeData();

						dataMap.Add(rv.Data, newTrd);

						// The declaration is shared; type data describes code, not mutable state.
						newTrd.Declaration		= trd.Declaration;
						newTrd.IsNative			= trd.IsNative;
						newTrd.Name				= trd.Name;
						retData = newTrd;
					}
					else if (rv.Data is RecordRuntimeData)
					{
						RecordRuntimeData rrd	= rv.Data as RecordRuntimeData;
						RecordRuntimeData rrd2  = new RecordRuntimeData();

						dataMap.Add(rv.Data, rrd2);

						foreach (KeyValuePair<string, RuntimeValue> kvp in rrd.Members)
						{
							RuntimeValue newRv;
							// Members already cloned elsewhere are reused so shared members stay
							// shared in the copy.
							if (map.ContainsKey(kvp.Value))
							{
								newRv = map[kvp.Value];
							}
							else
							{
								newRv = CloneRuntimeValue(kvp.Value, map, dataMap);
							}
							rrd2.Members.Add(kvp.Key, newRv);
						}

						retData = rrd2;
					}

					ret.Data = retData;
				}
			}

			// return the cloned object
			return ret;
		}
	}
}
