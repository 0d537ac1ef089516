/*
 * Performs N assignments at once from the top 2N stack values: N sources followed by N
 * destinations, paired by position. Each source is unwrapped if it is a property accessor. It is
 * then written through a native property setter, copied with its type into a weakly typed
 * variable, or checked against a strongly typed variable's declared type. The sources are then
 * removed and the destinations remain on the stack.
 */
using System;

namespace ScriptEngine
{
    public class AssigmentInstruction : Instruction
    {
        public int NumberOfAssignments = 1;

        public override void Execute(Domain domain)
        {
            if (NumberOfAssignments == 0)
                return;
            // With N = 2 and 7 values, startIndex is 3: sources sit at 3 and 4, destinations at 5
            // and 6.
            int startIndex = domain.ValueStack.Count - NumberOfAssignments * 2;
            for (int i = 0; i < NumberOfAssignments; i++)
            {
                RuntimeValue dst = domain.ValueStack[startIndex + NumberOfAssignments + i];

                RuntimeValue src;

                RuntimeValue temp = domain.ValueStack[startIndex + i];
                if (temp.Type == "property_accessor")
                {
                    ClassRuntimeData class1 = temp.Data as ClassRuntimeData;
                    object nativeValue = class1.PropertyAccessor.GetValue(class1.Data, class1.PropertyAccessorArguments);
                    src = TypeImplementation.FromNativeObject(nativeValue);
                }
                else
                    src = temp;

                if (dst.Type == "property_accessor" && dst.Data != null && dst.Data is ClassRuntimeData)
                {
                    ClassRuntimeData class1 = dst.Data as ClassRuntimeData;
                    class1.PropertyAccessor.SetValue(class1.Data, TypeImplementation.ToNativeObject(src), class1.PropertyAccessorArguments);
                }
                else if (!dst.IsStronglyTyped)
                {
                    // Copying Data makes both values refer to the same data object.
                    dst.Type = src.Type;
                    dst.Data = src.Data;
                }
                else
                {
                    // A source whose Type is "null" clears Data but keeps the destination's
                    // declared Type.
                    if (src.Type == "null")
                        dst.Data = null;
                    else if (dst.Type == "decimal" && src.Type == "decimal")
                        dst.Data = src.Data;
                    else if (dst.Type == "decimal" && src.Type == "integer")
                    {
                        PrimitiveRuntimeData data = src.Data as PrimitiveRuntimeData;
                        // The payload is unboxed as int before widening, e.g. 3 becomes decimal 3;
                        // the reverse, decimal into integer, reaches the throw below.
                        dst.Data = new PrimitiveRuntimeData((decimal)(int)data.Data);
                    }
                    else if (dst.Type == src.Type)
                        dst.Data = src.Data;
                    else
                        throw new ScriptRuntimeException(string.Format("No implicit cast from type {0} to type {1}", src.Type, dst.Type));
                }
            }
            // Removes only the N sources, e.g. indexes 3 and 4 above, so the destinations shift
            // down and become the new top.
            domain.ValueStack.RemoveRange(startIndex, NumberOfAssignments);
        }
    }
}
