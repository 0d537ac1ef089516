using System;
using System.Collections.Generic;

using Antlr.Runtime;

namespace ScriptEngine
{
	public class TypeImplementation
	{
		protected Type nativeType;
		protected string scriptType;
		protected bool hasConstructor;

		protected object defaultValue;

		public Type NativeType { set { this.nativeType = value; } get { return this.nativeType; } }
		public string ScriptType { set { this.scriptType = value; } get { return this.scriptType; } }
		public bool HasConstructor { get { return this.hasConstructor; } }
		public object DefaultValue { get { return this.defaultValue; } }

		/// <summary>
		/// Contract for all implementations: return false when the name or argument count or types
		/// do not match. On success, append results to returnValues. Names are matched
		/// case-insensitively by the overrides.
		/// </summary>
		public virtual bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			return false;
		}

		/// <summary>
		/// Wraps a host object as a script value. Only exact types match the primitive branches,
		/// except AsyncOperationResult, which also accepts subclasses. Any other type becomes a
		/// class value named after the short type name. A null object gives an untyped value with
		/// an empty type.
		/// </summary>
		public static RuntimeValue FromNativeObject(object obj)
		{
			RuntimeValue r = new RuntimeValue();
			
			if (obj == null)
			{
				r.Data = null;
				r.Type = "";
				r.IsStronglyTyped = false;
			}
			else
			{
				Type t = obj.GetType();
			
				if (t == typeof(System.Int32))
				{
					r.Type = "integer";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(System.Single))
				{
					r.Type = "decimal";
					// A float is widened to decimal first, so it is stored as a decimal.
					r.Data = new PrimitiveRuntimeData((decimal)(float)obj);
				}
				else if (t == typeof(System.Double))
				{
					r.Type = "decimal";
					r.Data = new PrimitiveRuntimeData((decimal)(double)obj);
				}
				else if (t == typeof(System.Decimal))
				{
					r.Type = "decimal";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(string))
				{
					r.Type = "string";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(System.Boolean))
				{
					r.Type = "bool";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(DateTime))
				{
					r.Type = "datetime";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(List<RuntimeValue>))
				{
					r.Type = "list";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(Dictionary<RuntimeValue, RuntimeValue>))
				{
					r.Type = "hash";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(Char))
				{
					r.Type = "string";
					// The script language has no character type, so a char becomes a one-character
					// string.
					r.Data = new PrimitiveRuntimeData(obj.ToString());
				}
				else if (t.IsSubclassOf(typeof(AsyncOperationResult)) || t == typeof(AsyncOperationResult))
				{
					r.Type = "asyncresult";
					r.Data = new PrimitiveRuntimeData(obj);
				}
				else if (t == typeof(System.Type))
				{
					r.Type = "type";

					TypeRuntimeData tr = new TypeRuntimeData();
					tr.Name = t.Name;
					r.Data = tr;
				}
				else
				{
					r.Type = t.Name;
					r.Data = new ClassRuntimeData(obj);
				}
			}

			return r;
		}

		/// <summary>
		/// Reverse of FromNativeObject. A null value or the "null" type maps to null. Integer and
		/// bool values with no data map to 0 and false, so value-type parameters still receive
		/// something.
		/// </summary>
		public static object ToNativeObject(RuntimeValue v)
		{
			if (v == null) return null;
			if (v.Type == "null") return null;

			if (v.Type == "decimal") return (decimal)v.GetAsPrimitive();
			if (v.Type == "integer")
			{
				if (v.Data == null) return 0;
				return (int)v.GetAsPrimitive();
			}
			if (v.Type == "bool")
			{
				if (v.Data == null) return false;
				return (bool)v.GetAsPrimitive();
			}
			if (v.Type == "string") return (string)v.GetAsPrimitive();
			if (v.Type == "datetime") return (System.DateTime)v.GetAsPrimitive();
			if (v.Type == "property_accessor")
			{
				if (v.Data == null) return null;

				ClassRuntimeData d = v.Data as ClassRuntimeData;
				// Reading a property accessor invokes the getter at this point, with the arguments
				// captured when the accessor was created.
				return d.PropertyAccessor.GetValue(d.Data, d.PropertyAccessorArguments);
			}
			if (v.Type == "hash")
			{
				if (v.Data == null) return null;
				return (System.Collections.Generic.Dictionary<RuntimeValue, RuntimeValue>)v.GetAsPrimitive();
			}
			if (v.Type == "list")
			{
				if (v.Data == null) return null;
				return (System.Collections.Generic.List<RuntimeValue>)v.GetAsPrimitive();
			}
			if (v.Type == "type")
			{
				if (v.Data == null) return null;
				return Type.GetType((v.Data as TypeRuntimeData).Name);
			}
			if (v.Type == "asyncresult")
			{
				if (v.Data == null) return null;
				return (AsyncOperationResult)v.GetAsPrimitive();
			}

			// Any unlisted type name is treated as a wrapped host object.
			if (v.Data == null) return null;
			return (v.Data as ClassRuntimeData).Data;
		}
	}

	public class PrimitiveTypeImplementation : TypeImplementation
	{
		protected List<string> implicitCastFromTypes = new List<string>();
		protected List<string> explicitCastFromTypes = new List<string>();

		public PrimitiveTypeImplementation()
		{
			this.hasConstructor = false;
			this.defaultValue = null;
		}

		/// <summary>
		/// Casts are permitted by source type name only. Integer accepts decimal explicitly;
		/// decimal accepts integer implicitly.
		/// </summary>
		public bool CanImplicitelyCastFrom(string type)
		{
			return this.implicitCastFromTypes.Contains(type);
		}
		
		public bool CanExplicitelyCastFrom(string type)
		{
			return this.explicitCastFromTypes.Contains(type);
		}
		
		public RuntimeValue CastFrom(RuntimeValue v)
		{
			return null;
		}
	}
	
	public class IntegerImplementation : PrimitiveTypeImplementation
	{
		public IntegerImplementation()
		{
			this.hasConstructor = false;
			this.defaultValue = 0;
			
			this.explicitCastFromTypes.Add("decimal");
		}

		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "parse":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "string") return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						// int.Parse uses the current culture and throws on malformed or
						// overflowing text rather than returning false.
						r.Data = new PrimitiveRuntimeData(int.Parse((string)(v0.Data as PrimitiveRuntimeData).Data));

						returnValues.Add(r);
						
						return true;
					}
				case "tostring":
					{
						string s = null;

						if (arguments.Count == 0)
						{
							s = null;
						}
						else if (arguments.Count == 1)
						{
							RuntimeValue v0 = arguments[0];
							if (v0.Type != "string") return false;

							s = (string)(v0.Data as PrimitiveRuntimeData).Data;
						}
						else
						{
							return false;
						}

						RuntimeValue r = new RuntimeValue();
						r.Type = "string";
						// A null format gives the default general format. Otherwise the string is
						// passed straight to ToString as a format specifier.
						r.Data = new PrimitiveRuntimeData(((int)(self.Data as PrimitiveRuntimeData).Data).ToString(s));

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}
	
	public class DecimalImplementation : PrimitiveTypeImplementation
	{
		public DecimalImplementation()
		{
			this.hasConstructor = false;
			this.defaultValue = 0.0M;
			
			this.implicitCastFromTypes.Add("integer");
		}
		
		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "parse":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "string") return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "decimal";
						r.Data = new PrimitiveRuntimeData(decimal.Parse((string)(v0.Data as PrimitiveRuntimeData).Data));

						returnValues.Add(r);
						
						return true;
					}
				case "tostring":
					{
						string s = null;

						if (arguments.Count == 0)
						{
							s = null;
						}
						else if (arguments.Count == 1)
						{
							RuntimeValue v0 = arguments[0];
							if (v0.Type != "string") return false;

							s = (string)(v0.Data as PrimitiveRuntimeData).Data;
						}
						else
						{
							return false;
						}

						RuntimeValue r = new RuntimeValue();
						r.Type = "string";
						r.Data = new PrimitiveRuntimeData(((decimal)(self.Data as PrimitiveRuntimeData).Data).ToString(s));

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}

	public class StringImplementation : PrimitiveTypeImplementation
	{
		public StringImplementation()
		{
			this.hasConstructor = false;
			this.defaultValue = null;
		}
		
		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "contains":
					{
						if (self.Type != "string") return false;
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "string") return false;

						RuntimeValue r = new RuntimeValue();
						string s = (string)(self.Data as PrimitiveRuntimeData).Data;
						r.Type = "bool";
						// Ordinal of -1 means absent. IndexOf with a string argument uses the
						// current culture's comparison.
						r.Data = new PrimitiveRuntimeData(s.IndexOf((string)(v0.Data as PrimitiveRuntimeData).Data) >= 0);

						returnValues.Add(r);
						
						return true;
					}
				case "tostring":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "string";
						r.Data = new PrimitiveRuntimeData(((string)(self.Data as PrimitiveRuntimeData).Data).ToString());

						returnValues.Add(r);
						
						return true;
					}
				case "length":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						r.Data = new PrimitiveRuntimeData(((string)(self.Data as PrimitiveRuntimeData).Data).Length);

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}
	
	public class DateTimeProvider
	{
		public virtual DateTime GetCurrentDateTime()
		{
			return DateTime.Now;
		}
	}

	public class DateTimeImplementation : PrimitiveTypeImplementation
	{
		private DateTimeProvider provider;
		public DateTimeProvider Provider { get { return this.provider; } set { this.provider = value; } }
		
		public DateTimeImplementation()
		{
			this.hasConstructor = true;
			this.defaultValue = new DateTime();
		}
		
		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "new":
					{
						if (arguments.Count != 6) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "integer") return false;
						RuntimeValue v1 = arguments[1];
						if (v1.Type != "integer") return false;
						RuntimeValue v2 = arguments[2];
						if (v2.Type != "integer") return false;
						RuntimeValue v3 = arguments[3];
						if (v3.Type != "integer") return false;
						RuntimeValue v4 = arguments[4];
						if (v4.Type != "integer") return false;
						RuntimeValue v5 = arguments[5];
						if (v5.Type != "integer") return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "datetime";
						// Arguments are year, month, day, hour, minute, second. Out-of-range
						// values make the DateTime constructor throw rather than return false.
						r.Data = new PrimitiveRuntimeData(new DateTime((int)v0.GetAsPrimitive(), (int)v1.GetAsPrimitive(), (int)v2.GetAsPrimitive(), 
							(int)v3.GetAsPrimitive(), (int)v4.GetAsPrimitive(), (int)v5.GetAsPrimitive()));

						returnValues.Add(r);
						
						return true;
					}
				case "now":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "datetime";
						DateTime dt;
						// With no provider set, the clock is the local system time. A provider
						// lets the current time be substituted.
						if (this.provider == null)
						{
							dt = DateTime.Now;
						}
						else
						{
							dt = this.provider.GetCurrentDateTime();
						}
						r.Data = new PrimitiveRuntimeData(dt);

						returnValues.Add(r);
						
						return true;
					}
				case "tostring":
					{
						string s = null;

						if (arguments.Count == 0)
						{
							s = null;
						}
						else if (arguments.Count == 1)
						{
							RuntimeValue v0 = arguments[0];
							if (v0.Type != "string") return false;

							s = (string)(v0.Data as PrimitiveRuntimeData).Data;
						}
						else
						{
							return false;
						}

						RuntimeValue r = new RuntimeValue();
						r.Type = "string";
						r.Data = new PrimitiveRuntimeData(((DateTime)self.GetAsPrimitive()).ToString(s));

						returnValues.Add(r);
						
						return true;
					}
				case "add":
					{
						if (arguments.Count != 4) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "integer") return false;
						RuntimeValue v1 = arguments[1];
						if (v1.Type != "integer") return false;
						RuntimeValue v2 = arguments[2];
						if (v2.Type != "integer") return false;
						RuntimeValue v3 = arguments[3];
						if (v3.Type != "integer") return false;

						// Arguments are days, hours, minutes, seconds. For example, add(1, 2, 0,
						// 30) moves the date forward by 1 day, 2 hours and 30 seconds. Negative
						// values move it back.
						TimeSpan ts = new TimeSpan((int)v0.GetAsPrimitive(), (int)v1.GetAsPrimitive(), (int)v2.GetAsPrimitive(), (int)v3.GetAsPrimitive());

						RuntimeValue r = new RuntimeValue();
						r.Type = "datetime";
						r.Data = new PrimitiveRuntimeData(((DateTime)self.GetAsPrimitive()).Add(ts));

						returnValues.Add(r);
						
						return true;
					}
				case "substract":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "datetime") return false;

						DateTime dt = (DateTime)v0.GetAsPrimitive();
						TimeSpan ts = ((DateTime)self.GetAsPrimitive()).Subtract(dt);

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						// Whole seconds, rounded with Math.Round's default to-even rule: 90.5 s
						// gives 90 and 91.5 s gives 92. The sign is negative when the argument is
						// later than self.
						r.Data = new PrimitiveRuntimeData((int)Math.Round(ts.TotalSeconds));

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}
	
	public class BooleanImplementation : PrimitiveTypeImplementation
	{
		public BooleanImplementation()
		{
			this.hasConstructor = false;
			this.defaultValue = false;
		}
		
		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "parse":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "string") return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "bool";
						r.Data = new PrimitiveRuntimeData(bool.Parse((string)(v0.Data as PrimitiveRuntimeData).Data));

						returnValues.Add(r);
						
						return true;
					}
				case "tostring":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "string";
						r.Data = new PrimitiveRuntimeData(((bool)(self.Data as PrimitiveRuntimeData).Data).ToString());

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}

	public class AsyncResultImplementation : PrimitiveTypeImplementation
	{
		public AsyncResultImplementation()
		{
			this.hasConstructor = true;
			this.defaultValue = new AsyncOperationResult();
		}

		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "new":
					{
						return false;
					}
				case "iscompleted":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "bool";
						r.Data = new PrimitiveRuntimeData(((AsyncOperationResult)(self.Data as PrimitiveRuntimeData).Data).IsCompleted);

						returnValues.Add(r);
						
						return true;
					}
				case "ispaused":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "bool";
						r.Data = new PrimitiveRuntimeData(((AsyncOperationResult)(self.Data as PrimitiveRuntimeData).Data).IsPaused);

						returnValues.Add(r);
						
						return true;
					}
				case "id":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						r.Data = new PrimitiveRuntimeData(((AsyncOperationResult)(self.Data as PrimitiveRuntimeData).Data).ID);

						returnValues.Add(r);
						
						return true;
					}
				case "getresult":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];
						if (v0.Type != "string") return false;
						string property = (string)v0.GetAsPrimitive();

						AsyncOperationResult obj = (AsyncOperationResult)(self.Data as PrimitiveRuntimeData).Data;
						// An unknown result name is reported as not handled, not as a null value.
						if (!obj.ReturnValues.ContainsKey(property)) return false;

						returnValues.Add(FromNativeObject(obj.ReturnValues[property]));
						
						return true;
					}

			}

			return false;
		}
	}
	
	public class ListImplementation : PrimitiveTypeImplementation
	{
		public ListImplementation()
		{
			this.hasConstructor = true;
			this.defaultValue = null;
		}
		
		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "new":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "list";
						List<RuntimeValue> list = new List<RuntimeValue>();
						r.Data = new PrimitiveRuntimeData(list);

						returnValues.Add(r);
						
						return true;
					}
				case "count":
				case "length":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						List<RuntimeValue> list = (self.Data as PrimitiveRuntimeData).Data as List<RuntimeValue>;
						r.Data = new PrimitiveRuntimeData(list.Count);

						returnValues.Add(r);
						
						return true;
					}
				case "add":
				case "append":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];

						List<RuntimeValue> list = (List<RuntimeValue>)self.GetAsPrimitive();
						list.Add(v0);

						// Mutating list operations return the same list value, so calls can be
						// chained and the caller sees the change in place.
						returnValues.Add(self);
						
						return true;
					}
				case "remove":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];

						List<RuntimeValue> list = (List<RuntimeValue>)self.GetAsPrimitive();
						// Removes only the first element equal to the argument under
						// RuntimeValue's own equality, not the hash comparer. A missing element is
						// ignored.
						list.Remove(v0);

						returnValues.Add(self);
						
						return true;
					}
				case "clear":
					{
						if (arguments.Count != 0) return false;

						List<RuntimeValue> list = (List<RuntimeValue>)self.GetAsPrimitive();
						list.Clear();

						returnValues.Add(self);
						
						return true;
					}
				case "indexof":
					{
						if (arguments.Count != 1) return false;

						RuntimeValue v0 = arguments[0];

						List<RuntimeValue> list = (List<RuntimeValue>)self.GetAsPrimitive();

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						// Returns -1 when the element is not found.
						r.Data = new PrimitiveRuntimeData(list.IndexOf(v0));

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}
	
	public class HashImplementation : PrimitiveTypeImplementation
	{
		public HashImplementation()
		{
			this.hasConstructor = true;
			this.defaultValue = null;
		}
		
		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			switch (name.ToLower())
			{
				case "new":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "hash";
						// Without this comparer, keys would be matched by RuntimeValue reference,
						// and a lookup with a freshly built string or number would never find an
						// existing entry.
						Dictionary<RuntimeValue, RuntimeValue> list = new Dictionary<RuntimeValue, RuntimeValue>(new HashKeyComparer());
						r.Data = new PrimitiveRuntimeData(list);

						returnValues.Add(r);
						
						return true;
					}
				case "count":
				case "length":
					{
						if (arguments.Count != 0) return false;

						RuntimeValue r = new RuntimeValue();
						r.Type = "integer";
						Dictionary<RuntimeValue, RuntimeValue> dict = (self.Data as PrimitiveRuntimeData).Data as Dictionary<RuntimeValue, RuntimeValue>;
						r.Data = new PrimitiveRuntimeData(dict.Count);

						returnValues.Add(r);
						
						return true;
					}
				case "add":
				case "arrayindex":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];

						Dictionary<RuntimeValue, RuntimeValue> dict = (Dictionary<RuntimeValue, RuntimeValue>)self.GetAsPrimitive();
						// A key with null Data is refused, so the comparer never has to hash or
						// unwrap an empty key.
						if (v0.Data == null) return false;
						// Indexing a missing key creates an untyped "var" slot that accepts any
						// object and stores it in the dictionary. The slot itself is returned, so
						// assigning to it fills the entry, and a read of an absent key leaves an
						// empty entry behind.
						if (!dict.ContainsKey(v0))
						{
							RuntimeValue vnew = new RuntimeValue();
							vnew.Type = "var";
							vnew.IsStronglyTyped = false;
							vnew.AcceptType = "object";
							vnew.Data = null;
							dict.Add(v0, vnew);
						}
						returnValues.Add(dict[v0]);

						return true;
					}
				case "remove":
					{
						if (arguments.Count != 1) return false;
						
						RuntimeValue v0 = arguments[0];

						Dictionary<RuntimeValue, RuntimeValue> list = (Dictionary<RuntimeValue, RuntimeValue>)self.GetAsPrimitive();
						// A missing key is ignored. The dictionary's comparer decides key matching
						// here.
						list.Remove(v0);

						returnValues.Add(self);
						
						return true;
					}
				case "clear":
					{
						if (arguments.Count != 0) return false;

						Dictionary<RuntimeValue, RuntimeValue> list = (Dictionary<RuntimeValue, RuntimeValue>)self.GetAsPrimitive();
						list.Clear();

						returnValues.Add(self);
						
						return true;
					}
				case "contains":
					{
						if (arguments.Count != 1) return false;

						RuntimeValue v0 = arguments[0];

						Dictionary<RuntimeValue, RuntimeValue> list = (Dictionary<RuntimeValue, RuntimeValue>)self.GetAsPrimitive();

						RuntimeValue r = new RuntimeValue();
						r.Type = "bool";
						r.Data = new PrimitiveRuntimeData(list.ContainsKey(v0));

						returnValues.Add(r);
						
						return true;
					}
			}

			return false;
		}
	}
	
	public class HashKeyComparer : IEqualityComparer<RuntimeValue>
	{
		#region IEqualityComparer<RuntimeValue> Members

		public bool Equals(RuntimeValue x, RuntimeValue y)
		{
			// Two values whose Data is the same reference, or are both null, are equal without
			// unwrapping. This keeps null-data keys from reaching GetAsPrimitive below.
			if (x.Data == y.Data) return true;
			
			if (x.Data is PrimitiveRuntimeData)
			{
				// Primitive keys compare by their unwrapped value, so two separate RuntimeValues
				// holding the integer 5 find the same entry. A primitive never equals a
				// non-primitive.
				return ((y.Data is PrimitiveRuntimeData) && (x.GetAsPrimitive().Equals(y.GetAsPrimitive())));
			}
			else if (x.Data is TypeRuntimeData)
			{
				return ((y.Data is TypeRuntimeData) && 
					((((x.Data as TypeRuntimeData).Name == (y.Data as TypeRuntimeData).Name))));
			}

			return x.Data == y.Data;
		}

		public int GetHashCode(RuntimeValue obj)
		{
			// Must stay consistent with Equals. Primitives hash by their unwrapped value, types by
			// name, and anything else by the Data reference, so equal keys always land in the same
			// bucket.
			if (obj.Data is PrimitiveRuntimeData)
			{
				object p = obj.GetAsPrimitive();
				return p == null ? 0 : p.GetHashCode();
			}
			if (obj.Data is TypeRuntimeData)
			{
				string n = (obj.Data as TypeRuntimeData).Name;
				return n == null ? 0 : n.GetHashCode();
			}
			return obj.Data == null ? 0 : obj.Data.GetHashCode();
		}

		#endregion
	}

	
	public class ClassTypeImplementation : TypeImplementation
	{
		
		public ClassTypeImplementation(Type classType)
		{
			this.nativeType = classType;
			this.scriptType = classType.Name;
		}
		
		/// <summary>
		/// Always returns null. Construction goes through Call with "new", which picks a host
		/// constructor by argument types.
		/// </summary>
		public object Constructor(object[] arguments)
		{
			return null;
		}
				
		private Dictionary<string, string> nameTranslations = new Dictionary<string, string>();

		public override bool Call(Domain domain, string name, RuntimeValue self, List<RuntimeValue> arguments, List<RuntimeValue> returnValues)
		{
			// All arguments are converted to host objects before dispatch. A null argument
			// contributes an object entry to the type list used for overload lookup.
			List<object> args = new List<object>();
			List<Type> argTypes = new List<Type>();
			foreach (RuntimeValue v in arguments)
			{
				object o = ToNativeObject(v);
				args.Add(o);
				if (o != null)
				{
					argTypes.Add(o.GetType());
				}
				else
				{
					argTypes.Add(typeof(object));
				}
			}

			switch (name.ToLower())
			{
				case "new":
				{
					System.Reflection.ConstructorInfo ci = this.nativeType.GetConstructor(argTypes.ToArray());
					if (ci != null)
					{
						returnValues.Add(FromNativeObject(ci.Invoke(args.ToArray())));
						return true;
					}
					return false;
				}
				case "arrayindex":
				{
					// Indexers are exposed by reflection as the property named "Item". The result
					// is an accessor, not a value: the getter runs only when the accessor is
					// converted with ToNativeObject. The target object and arguments are captured
					// now.
					System.Reflection.PropertyInfo pi = this.nativeType.GetProperty("Item", null, argTypes.ToArray());
					if (pi != null)
					{
						ClassRuntimeData crd = new ClassRuntimeData();
						crd.Data = ToNativeObject(self);
						crd.IsProperty = true;
						crd.PropertyAccessor = pi;
						crd.PropertyAccessorArguments = args.ToArray();
						RuntimeValue nrv = new RuntimeValue();
						nrv.Type = "property_accessor";
						nrv.IsStronglyTyped = true;
						nrv.Data = crd;
						returnValues.Add(nrv);
						return true;
					}
					return false;
				}
			}

			System.Reflection.MethodInfo mi = this.nativeType.GetMethod(name, argTypes.ToArray());
			if (mi == null)
			{
				// A name that matches no method with these argument types is tried as a property,
				// with the same deferred accessor as the indexer case.
				System.Reflection.PropertyInfo pi = this.nativeType.GetProperty(name, null, argTypes.ToArray());
				if (pi != null)
				{
					ClassRuntimeData crd = new ClassRuntimeData();
					crd.Data = ToNativeObject(self);
					crd.IsProperty = true;
					crd.PropertyAccessor = pi;
					crd.PropertyAccessorArguments = args.ToArray();
					RuntimeValue nrv = new RuntimeValue();
					nrv.Type = "property_accessor";
					nrv.IsStronglyTyped = true;
					nrv.Data = crd;
					returnValues.Add(nrv);
					return true;
				}
				return false;
			}

			bool asyncOperation = false;
			bool canPause = false;
			bool nonScriptable = false;

			// Inherited attributes count too, so a base declaration marked hidden or asynchronous
			// affects overrides.
			object[] attributes = mi.GetCustomAttributes(true);
			foreach (object attr in attributes)
			{
				if (attr is AsyncOperationAttribute)
				{
					asyncOperation = true;
				}
				else if (attr is CanPauseAttribute)
				{
					canPause = true;
				}
				else if (attr is NonScriptableAttribute)
				{
					nonScriptable = true;
				}
			}

			// A hidden method reports not-handled even though it exists, so scripts cannot tell it
			// apart from a missing one.
			if (nonScriptable)  return false;

			if (!asyncOperation)
			{
				object ret = mi.Invoke(ToNativeObject(self), args.ToArray());
				// Void methods also pass here; Invoke then yields null, which FromNativeObject
				// turns into an untyped value with an empty type name.
				if (mi.ReturnType != null)
				{
					returnValues.Add(FromNativeObject(ret));
				}
			}
			else
			{
				object ret = mi.Invoke(ToNativeObject(self), args.ToArray());
				// An asynchronous method must return an AsyncOperationResult (or a subclass). Any
				// other result, including null, counts as not handled, although the method has
				// already run.
				if (ret == null) return false;
				AsyncOperationResult ao = ret as AsyncOperationResult;
				if (ao == null) return false;
				// Pausability comes from the method's attribute, not from the host object, and is
				// stamped on every returned result.
				ao.CanPause = canPause;
				returnValues.Add(FromNativeObject(ao));
			}

			return true;
		}
	}

	public class NonScriptableAttribute : Attribute
	{

	}

	public class AsyncOperationAttribute : Attribute
	{
	}

	public class CanPauseAttribute : Attribute
	{
	}
}
