namespace StateMachine
{
	/// <summary>
	/// Allows the user to setup custom properties for machine objects that
	/// the state machines can use for deciding execution paths or for actions.
	/// </summary>
	public class MachineObjectProperty
	{
		protected string name;
		public string Name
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

		/// <summary>
		/// This is the backing value used when the owning machine object has no CLR property of the
		/// same name.
		/// </summary>
		object currentValue;
		public object CurrentValue
		{
			get { return currentValue; }
			set { currentValue = value; }
		}

		public MachineObjectProperty()
		{
		}
	}
}
