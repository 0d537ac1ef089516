using System;

namespace StateMachine
{
	/// <summary>
	/// A base class for all inputs and outputs for the statemachine visitor.  
	/// Each input/output has a direction, name and can take a value.  
	/// </summary>
	public class InputOutput
	{
		protected InputOutputDirection direction;
		public InputOutputDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		protected object currentValue;
		protected string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Reading or writing against the direction throws NotSupportedException; no value is
		/// converted or checked.
		/// </summary>
		public virtual void Write(object value)
		{
			if (direction == InputOutputDirection.WriteOnly || direction == InputOutputDirection.ReadWrite)
			{
				currentValue = value;
			}
			else
			{
				throw new NotSupportedException(String.Format("IO {0} cannot be written", name));
			}		

		}

		public virtual object Read()
		{
			if (direction == InputOutputDirection.ReadOnly || direction == InputOutputDirection.ReadWrite)
			{
				return currentValue;
			}
			else
			{
				throw new NotSupportedException(String.Format("IO {0} cannot be read", name));
			}
		}
	}

	/// <summary>
	/// A base class for all inputs and outputs for the statemachine visitor, and
	/// exposes a type-safe, generic 'Value' property.  
	/// The underlying value property will be of type object, and the user is expected
	/// to use it correctly.
	/// </summary>
	public class InputOutput<T> : InputOutput
	{
		public virtual T Value
		{
			// The cast throws InvalidCastException if a value of another type was written, and
			// also when the stored null meets a value-type T.
			get { return (T)Read(); }
			set { Write(value); }
		}
	}
}
