/*
 * Defines the values the script interpreter moves through a Domain's value stack, and the
 * instructions that read and write that stack. A RuntimeValue pairs a string type tag with a
 * RuntimeData payload, which is a primitive, a record's members, a native object or property
 * accessor, or a type reference. Instructions use domain.PopValue and PushValue. Arguments are
 * pushed after their receiver, so each instruction pops its arguments first and the receiver last.
 * FunctionCallInstruction also adds FunctionStackCall frames to domain.Calls. TypeCallInstruction
 * pushes the "type" values that ConstructorCallInstruction and static calls consume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ScriptEngine.LanguageUnits;
using System.Reflection;

namespace ScriptEngine
{
    /// <summary>
    /// Base for every payload a RuntimeValue can carry; code tells the kinds apart with is/as
    /// checks on the concrete subclass, not with a tag field.
    /// </summary>
    public class RuntimeData
    {
        public RuntimeData()
        {

        }
    }

    /// <summary>
    /// Payload of a value tagged "type": it names a record or native type so that a following
    /// constructor or static call can resolve it. Declaration is set only for non-native record
    /// types.
    /// </summary>
    public class TypeRuntimeData : RuntimeData
    {
        public string Name;
        public bool IsNative;
        public RecordDeclaration Declaration;

        /// <summary>
        /// Prints "Record " plus the name, for native types as well as records.
        /// </summary>
        public override string ToString()
        {
            return "Record " + Name;            
        }
    }

    /// <summary>
    /// Wraps a raw .NET value for a type whose implementation is looked up in
    /// domain.Runtime.PrimitiveTypes by the owning RuntimeValue's Type.
    /// </summary>
    public class PrimitiveRuntimeData : RuntimeData
    {
        public object Data;

        public PrimitiveRuntimeData()
        {

        }
        public PrimitiveRuntimeData(object data)
        {
            Data = data;
        }

        /// <summary>
        /// A null Data prints as "null", so ToString does not throw on an unset primitive.
        /// </summary>
        public override string ToString()
        {
            if (Data == null)
            {
                return "null";
            }
            return Data.ToString();
        }

    }

    /// <summary>
    /// Record instance holding one RuntimeValue per member, keyed by member name.
    /// ConstructorCallInstruction fills it from the RecordDeclaration, and member calls look names
    /// up here.
    /// </summary>
    public class RecordRuntimeData : RuntimeData
    {
        public Dictionary<string, RuntimeValue> Members = new Dictionary<string, RuntimeValue>();

        /// <summary>
        /// Renders each member as "name= ", then the member's RuntimeValue.ToString, then a
        /// newline. For example, x holding 3 of type int gives "x= Type: int - Name: x - Value:
        /// 3\n". A record with no members gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, RuntimeValue> member in Members)
            {
                sb.Append(member.Key + "= " + member.Value.ToString() + "\n");
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Wraps a native .NET object. As a property accessor, Data is the target object, and
    /// PropertyAccessor with PropertyAccessorArguments is read through reflection each time the
    /// value is needed, so the property's current value is used.
    /// </summary>
    public class ClassRuntimeData: RuntimeData
    {
        public object Data;
        public PropertyInfo PropertyAccessor;
        /// <summary>
        /// Index arguments passed to PropertyInfo.GetValue along with Data as the target;
        /// reflection expects null or an empty array for a non-indexed property.
        /// </summary>
        public object[] PropertyAccessorArguments;

        /// <summary>
        /// Checked together with the "property_accessor" type tag in FunctionCallInstruction's
        /// native-class branch before the property is read.
        /// </summary>
        public bool IsProperty;

        public ClassRuntimeData()
        {
            Data = null;
        }
        public ClassRuntimeData(object obj)
        {
            Data = obj;
        }

        public override string ToString()
        {
            if (Data == null)
            {
                return "null";
            }
            return Data.ToString();
        }


    }

    /// <summary>
    /// A typed slot on the value stack, in a frame or in a record member. Type is the key used to
    /// find an implementation in PrimitiveTypes or ClassTypes, and it also carries the markers
    /// "type" and "property_accessor".
    /// </summary>
    public class RuntimeValue
    {
        public bool IsConstant = false;
        public string Type;
        public string Name;
        public string AcceptType;

        public bool IsStronglyTyped = true;
        /// <summary>
        /// May be null, for example for record members just created by a constructor; a member call
        /// on such a value raises a "Null argument" error.
        /// </summary>
        public RuntimeData Data;

        /// <summary>
        /// Example output is "Type: int - Name: x - Value: 3"; a missing Data shows as "null".
        /// </summary>
        public override string ToString()
        {
            return String.Format("Type: {0} - Name: {1} - Value: {2}", Type, Name, Data == null ? "null" : Data.ToString());
        }

        /// <summary>
        /// Returns the raw .NET value from a primitive payload, or null when no payload is set.
        /// </summary>
        public Object GetAsPrimitive()
        {
            if (Data == null)
            {
                return null;
            }
            
            return (Data as PrimitiveRuntimeData).Data;

        }
    }

    /// <summary>
    /// One frame on domain.Calls for a script function: its declaration, the instruction list being
    /// run and the position in it, plus the frame's named local values.
    /// </summary>
    public class FunctionStackCall
    {
        public FunctionDeclaration Declaration;
        public List<RuntimeValue> Values = new List<RuntimeValue>();
        public List<int> ValueCounts = new List<int>();
        public List<Instruction> Instructions;
        /// <summary>
        /// Stays -1 until FunctionCallInstruction starts the frame at instruction 0.
        /// </summary>
        public int InstructionIndex = -1;
        /// <summary>
        /// Value-stack depth the caller had below the arguments of its latest call;
        /// FunctionCallInstruction sets it when a nested call begins.
        /// </summary>
        public int LastValueStackCount;

        /// <summary>
        /// Linear search from the start of Values. If several values share a name, the first one
        /// wins; null is returned when none matches.
        /// </summary>
        public RuntimeValue FindValue(string name)
        {
            foreach (RuntimeValue s in Values)
            {
                if (s.Name == name)
                {
                    return s;
                }
            }

            return null;
        }
    }


    /// <summary>
    /// Base of the interpreted instructions. Line and Column hold the script source position, and
    /// the default Execute does nothing.
    /// </summary>
    public abstract class Instruction
    {
        public int Line;
        public int Column;

        public virtual void Execute(Domain domain)
        {

        }
    }

    /// <summary>
    /// IsFirstCall selects one of two forms. One is a call to a named script function, which only
    /// pushes a new frame. The other is a member or method call on a receiver that sits on the
    /// stack below its NumberOfArguments arguments.
    /// </summary>
    public class FunctionCallInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            // Script function path: the new frame starts at instruction 0 and is added to the end
            // of domain.Calls; no arguments are popped here.
            if (IsFirstCall)
            {
                FunctionDeclaration f = domain.Runtime.FindFunction(Name);
                if (f == null)
                {
                    throw new ScriptRuntimeException(string.Format("Could not find function {0}", Name));
                }

                FunctionStackCall fsc = new FunctionStackCall();
                fsc.Declaration = f;
                fsc.Instructions = f.Instructions;
                fsc.InstructionIndex = 0;

                if (domain.CurrentCall != null)
                {
                    // Remembers how deep the caller's stack was below the callee's arguments. For
                    // example, a stack of 5 values and a two-argument function store 3.
                    domain.CurrentCall.LastValueStackCount = domain.ValueStack.Count - f.ArgumentValues.Count;
                }

                domain.Calls.Add(fsc);
            }
            else
            {
                // Peeks at the receiver without popping it. It sits just below the arguments, so
                // with 6 values and 2 arguments it is at index 3 and the arguments are at 4 and 5.
                RuntimeValue r = domain.ValueStack[domain.ValueStack.Count - 1 - NumberOfArguments];
                RuntimeValue obj;

                // A property-accessor receiver is first read through reflection and converted with
                // FromNativeObject, so the branches below dispatch on the property's current value
                // rather than on the accessor.
                if (r.Type == "property_accessor" && r.Data != null && r.Data is ClassRuntimeData)
                {
                    ClassRuntimeData cData = r.Data as ClassRuntimeData;                    
                    obj = TypeImplementation.FromNativeObject(cData.PropertyAccessor.GetValue(cData.Data, cData.PropertyAccessorArguments));
                }
                else
                {
                    obj = r;
                }

                if (obj.Data != null)
                {
                            // Record receiver: the call is a member read, so the receiver entry on
                            // the stack is replaced by the member's stored RuntimeValue.
                            if (obj.Data is RecordRuntimeData)
                            {
                                RecordRuntimeData data = obj.Data as RecordRuntimeData;
                                if (data.Members.ContainsKey(Name))
                                {
                                    domain.PopValue(); // pop off the object value passed
                                    domain.PushValue(data.Members[Name]); // load up the member value

                                }
                                else
                                {
                                    throw new ScriptRuntimeException(string.Format("Could not find member {0} in record", Name));
                                }
                            }
                            else if (obj.Data is PrimitiveRuntimeData)
                            {
                                // Popping in reverse and inserting at the front restores source
                                // order: with [obj, a, b] on the stack, b is popped first and args
                                // ends as [a, b].
                                List<RuntimeValue> args = new List<RuntimeValue>();
                                for (int x = 0; x < NumberOfArguments; x++)
                                {
                                    args.Insert(0, domain.PopValue());                                    
                                }
                                // Discards the receiver entry; obj, which was already peeked, is
                                // used as the left-hand side.
                                domain.PopValue();
                                RuntimeValue lhs = obj;
                                List<RuntimeValue> result = new List<RuntimeValue>();

                                // Finds the implementation by the receiver's type tag. Call
                                // returns false when no method of that name matches the arguments;
                                // otherwise each value it added to result is pushed in order.
                                if (domain.Runtime.PrimitiveTypes[lhs.Type].Call(domain, Name, lhs, args, result))
                                {
                                    for (int x = 0; x < result.Count; x++)
                                    {
                                        domain.PushValue(result[x]);
                                    }
                                }
                                else
                                {
                                    throw new ScriptRuntimeException(string.Format("Argument mismatch on type {0} method {1}", lhs.Type, Name));
                                }
                                

                            }
                            else if (obj.Data is ClassRuntimeData)
                            {
                                List<RuntimeValue> args = new List<RuntimeValue>();
                                for (int x = 0; x < NumberOfArguments; x++)
                                {
                                    args.Insert(0, domain.PopValue());
                                }
                                // Here the receiver is taken from the pop itself, not from the
                                // earlier peek.
                                RuntimeValue lhs = domain.PopValue();
                                List<RuntimeValue> result = new List<RuntimeValue>();

                                RuntimeValue test;
                                ClassRuntimeData testData = lhs.Data as ClassRuntimeData;
                                object o;

                                // A property accessor marked IsProperty is read, so the method
                                // runs on the property's value, which may be a primitive or
                                // another native class.
                                if (lhs.Type == "property_accessor" && testData.IsProperty)
                                {
                                    o = testData.PropertyAccessor.GetValue(testData.Data, testData.PropertyAccessorArguments);
                                    test = TypeImplementation.FromNativeObject(o);
                                }
                                else
                                {
                                    test = lhs;
                                }

                                // Primitive implementations are checked before class
                                // implementations, so a type tag registered in both goes to the
                                // primitive one.
                                if (domain.Runtime.PrimitiveTypes.ContainsKey(test.Type))
                                {
                                    if (domain.Runtime.PrimitiveTypes[test.Type].Call(domain, Name, test, args, result))
                                    {
                                        for (int x = 0; x < result.Count; x++)
                                        {
                                            domain.PushValue(result[x]);
                                        }
                                    }
                                    else
                                    {
                                        throw new ScriptRuntimeException(string.Format("Argument mismatch on type {0} method {1}", test.Type, Name));
                                    }
                                }
                                else if (domain.Runtime.ClassTypes.ContainsKey(test.Type))
                                {
                                    
                                    if (domain.Runtime.ClassTypes[test.Type].Call(domain, Name, test, args, result))
                                    {
                                        for (int x = 0; x < result.Count; x++)
                                        {
                                            domain.PushValue(result[x]);
                                        }
                                    }
                                    else
                                    {
                                        throw new ScriptRuntimeException(string.Format("Argument mismatch on type {0} method {1}", test.Type, Name));
                                    }
                                }
                            }
                            else if (obj.Data is TypeRuntimeData)
                            {
                                // Static call on a "type" value pushed by TypeCallInstruction: the
                                // implementation is called with a null receiver.
                                List<RuntimeValue> args = new List<RuntimeValue>();
                                for (int x = 0; x < NumberOfArguments; x++)
                                {
                                    args.Insert(0, domain.PopValue());                                    
                                }
                                RuntimeValue lhs = domain.PopValue();
                                if (lhs.Type != "type")
                                {
                                    throw new ScriptRuntimeException("Wrong type for static method or property call");    
                                }

                                TypeRuntimeData type = lhs.Data as TypeRuntimeData;

                                if (domain.IsPrimitiveType(type.Name))
                                {
                                    PrimitiveTypeImplementation pti = domain.Runtime.PrimitiveTypes[type.Name];
                                    List<RuntimeValue> result = new List<RuntimeValue>();
                                    // Each value the call adds to result is pushed in order.
                                    pti.Call(domain, Name, null, args, result);

                                    foreach (RuntimeValue r2 in result)
                                    {
                                        domain.PushValue(r2);
                                    }

                                    
                                }
                                else if (domain.Runtime.ClassTypes.ContainsKey(type.Name))
                                {
                                    ClassTypeImplementation cti = domain.Runtime.ClassTypes[type.Name];
                                    List<RuntimeValue> result = new List<RuntimeValue>();
                                    cti.Call(domain, Name, null, args, result);

                                    // For class types only the first result is pushed, so the
                                    // static call must add at least one value.
                                    domain.PushValue(result[0]);
                                }
                                else
                                {
                                    throw new ScriptRuntimeException(string.Format("Unknown Type {0} or type does not support static calls", type.Name));
                                }
                        
                            }
                            else
                            {
                                throw new ScriptRuntimeException(string.Format("Type {0} does not support method or property calls", obj.Type));
                            }

                    
                }
                else
                {
                    throw new ScriptRuntimeException(string.Format("Null argument of variable {0}", obj.Name));
                }
            }
        }
               
        public string Name;
        public bool IsFirstCall;
        public int NumberOfArguments;
    }

    /// <summary>
    /// Pushes a value tagged "type" that names a record or native type. For records, the
    /// RecordDeclaration is looked up at this point so that a later ConstructorCallInstruction can
    /// read its members.
    /// </summary>
    public class TypeCallInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            if (!IsNative)
            {
                RecordDeclaration rd = domain.Runtime.FindRecord(Name);

                RuntimeValue tv = new RuntimeValue();
                tv.Type = "type";
                TypeRuntimeData tr = new TypeRuntimeData();
                tr.Name = Name;
                tr.Declaration = rd;
                tr.IsNative = IsNative;
                tv.Data = tr;
                domain.PushValue(tv);
            }
            else
            {
                RuntimeValue tv = new RuntimeValue();
                tv.Type = "type";
                TypeRuntimeData tr = new TypeRuntimeData();
                tr.Name = Name;                
                tr.IsNative = IsNative;
                tv.Data = tr;
                domain.PushValue(tv);
            }
        }

        public bool IsNative;
        public string Name;
    }

    /// <summary>
    /// Pops one value. For a property accessor, it reads the property through reflection and
    /// converts the result with FromNativeObject.
    /// </summary>
    public class DebugPrintCallInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            RuntimeValue obj = domain.PopValue();
            if (obj.Type == "property_accessor")
            {
                ClassRuntimeData classData = obj.Data as ClassRuntimeData;
                object value = classData.PropertyAccessor.GetValue(classData.Data, classData.PropertyAccessorArguments);
                RuntimeValue rv = TypeImplementation.FromNativeObject(value);
            }         
        }
    }

    /// <summary>
    /// Builds an instance from a "type" value that sits below NumberOfArguments constructor
    /// arguments, and pushes the instance in place of both.
    /// </summary>
    public class ConstructorCallInstruction : Instruction
    {
        public int NumberOfArguments;

        public override void Execute(Domain domain)
        {
            List<RuntimeValue> args = new List<RuntimeValue>();
            for (int x = 0; x < NumberOfArguments; x++)
            {
                args.Insert(0, domain.PopValue());
            }

            RuntimeValue lhs = domain.PopValue();
            if (lhs.Type != "type")
            {
                throw new ScriptRuntimeException("Wrong type for constructor");
            }

            TypeRuntimeData type = lhs.Data as TypeRuntimeData;
            // Record types: each member starts as a RuntimeValue with the declared type and name
            // and null Data.
            if (!type.IsNative)
            {
                lhs = new RuntimeValue();
                lhs.Type = type.Name;
                RecordRuntimeData data = new RecordRuntimeData();
                foreach (MemberDeclaration m in type.Declaration.Members)
                {
                    RuntimeValue member = new RuntimeValue();
                    member.Type = m.Type;
                    member.Name = m.Name;
                    // Dictionary.Add throws ArgumentException if the declaration lists the same
                    // member name twice.
                    data.Members.Add(m.Name, member);
                }
                lhs.Data = data;

                domain.PushValue(lhs);
            }
            else
            {
                if (domain.IsPrimitiveType(type.Name))
                {
                    PrimitiveTypeImplementation pti = domain.Runtime.PrimitiveTypes[type.Name];
                    // A primitive type without its own constructor gets a default value from
                    // ConstructPrimitiveType. Otherwise the implementation's "new" method receives
                    // the arguments, and its first result is the instance.
                    if (!pti.HasConstructor)
                    {
                        lhs = new RuntimeValue();
                        lhs.Type = type.Name;
                        PrimitiveRuntimeData data = new PrimitiveRuntimeData();
                        data.Data = domain.ConstructPrimitiveType(type.Name);
                        lhs.Data = data;

                        domain.PushValue(lhs);
                    }
                    else
                    {                        
                        List<RuntimeValue> result = new List<RuntimeValue>();
                        pti.Call(domain, "new", null, args, result);

                        domain.PushValue(result[0]);
                    }
                }
                else if (domain.Runtime.ClassTypes.ContainsKey(type.Name))
                {
                    // Native class types in this branch are built through the implementation's
                    // "new" method, and only result[0] is pushed.
                    ClassTypeImplementation cti = domain.Runtime.ClassTypes[type.Name];
                    List<RuntimeValue> result = new List<RuntimeValue>();
                    cti.Call(domain, "new", null, args, result);

                    domain.PushValue(result[0]);
                }
            }
        }
    }
}
