/*
 * Holds the execution state of one script run, which is a stack of FunctionStackCall frames plus a
 * shared operand stack of RuntimeValue. Run starts the program by executing one call instruction
 * for "main". Step executes the top frame's current instruction and advances that frame's index.
 * RunToEnd repeats Step until the call stack is empty. ConstructPrimitiveType supplies default
 * values for the built-in type names.
 */
using System;
using System.Collections.Generic;
using ScriptEngine.LanguageUnits;

namespace ScriptEngine
{
    public class Domain
    {
        private Runtime runtime;
        private List<RuntimeValue> constants = new List<RuntimeValue>();
        /// <summary>
        /// Used as a stack: the last element is the executing frame, as CurrentCall reads it.
        /// </summary>
        private List<FunctionStackCall> calls = new List<FunctionStackCall>();
        /// <summary>
        /// One operand stack shared by all frames, so instructions must push and pop in matching
        /// order.
        /// </summary>
        private List<RuntimeValue> valueStack = new List<RuntimeValue>();

        public Runtime Runtime
        {
            get
            {
                return runtime;
            }
        }

        public List<RuntimeValue> Constants
        {
            get
            {
                return constants;
            }
        }

        private FunctionDeclaration entryFunction;

        public FunctionDeclaration EntryFunction
        {
            get { return entryFunction; }
            set { entryFunction = value; }
        }

        public List<FunctionStackCall> Calls
        {
            get { return calls; }
            set { calls = value; }
        }

        public FunctionStackCall CurrentCall
        {
            get
            {
                if (calls.Count == 0)
                {
                    return null;
                }
                
                return calls[calls.Count - 1];
            }
        }

        public List<RuntimeValue> ValueStack
        {
            get { return valueStack; }
        }

        public void PushValue(RuntimeValue v)
        {
            valueStack.Add(v);
        }
        /// <summary>
        /// Precondition: the stack must be non-empty, otherwise indexing at -1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public RuntimeValue PopValue()
        {
            RuntimeValue s = valueStack[valueStack.Count - 1];
            valueStack.RemoveAt(valueStack.Count - 1);
            return s;
        }

        public Domain(Runtime rt)
        {
            runtime = rt;
        }

        /// <summary>
        /// Run does not loop itself; call RunToEnd or Step afterwards to keep executing.
        /// </summary>
        public void Run()
        {
            FunctionCallInstruction initial = new FunctionCallInstruction();
            initial.Name = "main";
            initial.IsFirstCall = true;
            initial.Execute(this);
        }

        public bool Step()
        {
            FunctionStackCall fsc = CurrentCall;
            if (fsc != null)
            {
                fsc.Instructions[fsc.InstructionIndex].Execute(this);
                // The index is advanced on the frame fetched before Execute. If the instruction
                // pushed a new call, the caller's index moves past the call instruction, so it
                // resumes after it once the callee is removed.
                fsc.InstructionIndex++;

                fsc = CurrentCall;
                if (fsc == null)
                {
                    return false;
                }
                return true;
                
                
            }

            return false;
        }

        public void RunToEnd()
        {           
            // The body is empty on purpose. The loop ends only when Step returns false, which
            // means the call stack is empty or became empty.
            do { } while (Step());
        }

        public bool IsPrimitiveType(string type)
        {
            // The name is lowercased before lookup, so PrimitiveTypes keys must be lowercase to
            // match.
            return runtime.PrimitiveTypes.ContainsKey(type.ToLower());
        }

        public object ConstructPrimitiveType(string type)
        {
            // The comparisons ignore case, so "Integer" and "INTEGER" both yield 0. An
            // unrecognised name falls through to null, the same as "string".
            if (String.Compare(type, "integer", true) == 0)
            {
                return 0;
            }
            else if (String.Compare(type, "decimal", true) == 0)
            {
                return new decimal(0);
            }
            else if (String.Compare(type, "bool", true) == 0)
            {
                return false;
            }
            else if (String.Compare(type, "string", true) == 0)
            {
                return null;
            }
            else if (String.Compare(type, "datetime", true) == 0)
            {
                // The default for datetime is the current time at construction, not a fixed value.
                return DateTime.Now;
            }
            else if (String.Compare(type, "list", true) == 0)
            {
                return new List<RuntimeValue>();
            }
            else if (String.Compare(type, "hash", true) == 0)
            {
                // Keys are compared through HashKeyComparer rather than RuntimeValue's default
                // equality.
                return new Dictionary<RuntimeValue, RuntimeValue>(new HashKeyComparer());
            }
            else if (String.Compare(type, "asyncresult", true) == 0)
            {
                return new AsyncOperationResult();
            }

            return null;
        }
    }
}
