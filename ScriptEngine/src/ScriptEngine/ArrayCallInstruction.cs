/*
 * Evaluates an indexing expression. It pops the index and then the container beneath it. A
 * property accessor is unwrapped by reading its native property. The index is then passed to the
 * container type's arrayindex method. Only the hash primitive type and registered class types are
 * dispatched. Any other type, or a call that returns false, throws ScriptRuntimeException.
 */
using System;
using System.Collections.Generic;

namespace ScriptEngine
{
    public class ArrayCallInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            // The index was pushed last, so it comes off first.
            RuntimeValue index = domain.PopValue();
            RuntimeValue tempValue = domain.PopValue();
            RuntimeValue value;
            if (tempValue.Type == "property_accessor")
            {
                ClassRuntimeData class1 = tempValue.Data as ClassRuntimeData;
                object nativeValue = class1.PropertyAccessor.GetValue(class1.Data, class1.PropertyAccessorArguments);
                value = TypeImplementation.FromNativeObject(nativeValue);
            }
            else
                value = tempValue;

            // The index travels as the single argument; the callee fills result, of which only
            // element 0 is pushed.
            List<RuntimeValue> arguments = new List<RuntimeValue>();
            arguments.Add(index);
            List<RuntimeValue> result = new List<RuntimeValue>();
            if (value.Type == "hash")
            {
                PrimitiveTypeImplementation impl = domain.Runtime.PrimitiveTypes["hash"];
                if (impl.Call(domain, "arrayindex", value, arguments, result))
                    domain.PushValue(result[0]);
                else
                    throw new ScriptRuntimeException("Argument type mismatch or method missing");
            }
            else if (domain.Runtime.ClassTypes.ContainsKey(value.Type))
            {
                ClassTypeImplementation impl = domain.Runtime.ClassTypes[value.Type];
                if (impl.Call(domain, "arrayindex", value, arguments, result))
                    domain.PushValue(result[0]);
                else
                    throw new ScriptRuntimeException("Argument type mismatch or method missing");
            }
            else
                throw new ScriptRuntimeException("Argument type mismatch or method missing");

        }
    }
}
