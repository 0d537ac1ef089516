using System;
using System.Collections.Generic;

namespace StateMachine
{
	public static class UnitHelper
	{
		#region Prefixes and Units
        /// <summary>
        /// Dictionary table for unit to string (abbreviated) conversions
        /// </summary>
		public readonly static Dictionary<SIUnits, string> Symbols = new Dictionary<SIUnits, string>();
        /// <summary>
        /// Dictionary table for prefix to string (abbreviated) conversions
        /// </summary>
        public readonly static Dictionary<SIPrefixes, string> Prefixes = new Dictionary<SIPrefixes, string>();
        /// <summary>
        /// Dictionary table for scaling each prefix value for value conversions
        /// </summary>
        public readonly static Dictionary<SIPrefixes, decimal> Scaling = new Dictionary<SIPrefixes, decimal>();
        #endregion

		static UnitHelper()
		{
			// Fill symbol array
			Symbols.Add(SIUnits.None, "");
			Symbols.Add(SIUnits.Ampere, "A");
			Symbols.Add(SIUnits.Meter, "m");
			Symbols.Add(SIUnits.Gram, "g");
			Symbols.Add(SIUnits.Second, "s");
			Symbols.Add(SIUnits.Candela, "cd");
			Symbols.Add(SIUnits.Kelvin, "K");
			Symbols.Add(SIUnits.Mole, "mol");
			Symbols.Add(SIUnits.Volt, "V");
			Symbols.Add(SIUnits.Hertz, "Hz");
			Symbols.Add(SIUnits.Celsius, "°C");
			Symbols.Add(SIUnits.Watt, "W");
			Symbols.Add(SIUnits.Pascal, "Pa");

			// Fill prefix arrays
			Prefixes.Add(SIPrefixes.None, "");
			Prefixes.Add(SIPrefixes.tera, "T");
			Prefixes.Add(SIPrefixes.giga, "G");
			Prefixes.Add(SIPrefixes.mega, "M");
			Prefixes.Add(SIPrefixes.kilo, "k");
			Prefixes.Add(SIPrefixes.centi, "c");
			Prefixes.Add(SIPrefixes.milli, "m");
			// The milli prefix and the meter unit share the symbol "m", so a prefix string cannot
			// be told apart from a unit string by its text alone.
			Prefixes.Add(SIPrefixes.micro, "µ");
			Prefixes.Add(SIPrefixes.nano, "n");
			Prefixes.Add(SIPrefixes.pico, "p");

			//Fill unit values
			Scaling.Add(SIPrefixes.None, 1.0M);
			Scaling.Add(SIPrefixes.tera, 1000000000000M);
			Scaling.Add(SIPrefixes.giga, 1000000000M);
			Scaling.Add(SIPrefixes.mega, 1000000M);
			Scaling.Add(SIPrefixes.kilo, 1000M);
			Scaling.Add(SIPrefixes.centi, 0.01M);
			Scaling.Add(SIPrefixes.milli, 0.001M);
			Scaling.Add(SIPrefixes.micro, 0.000001M);
			Scaling.Add(SIPrefixes.nano, 0.000000001M);
			Scaling.Add(SIPrefixes.pico, 0.000000000001M);
		}
		/// <summary>
		/// Converts Enums into readable strings
		/// </summary>
		/// <param name="unit">Enumeration of the desired unit</param>
		/// <param name="prefix">Enumeration of the desired prefix</param>
		/// <returns>String representation of the unit with its prefix</returns>
		public static String ToString(SIUnits unit, SIPrefixes prefix)
		{
			String prefixString = Prefixes[prefix];
			String unitString = Symbols[unit];
			return prefixString + unitString;
		}
	}
}
