namespace IFCInterface
{
	/// <summary>
	/// Pump
	/// </summary>
	public enum PumpState 
	{
		Off = 0,
		On = 1,
		/// <summary>
		/// Numeric values may be sent to hardware, so they must not be renumbered.
		/// </summary>
		Purge = 2,
	}

	/// <summary>
	/// Valve
	/// </summary>
	public enum ValveStates
	{
		/// <summary>
		/// Off is 2, not 0; the default value is Undefined.
		/// </summary>
		Undefined = 0,
		On = 1,
		Off = 2,
	}
}
