/*
 * Defines unit and prefix enums and a serializable quantity holding a nullable decimal with its
 * unit and prefix. The number is stored multiplied by the prefix factor from UnitHelper.Scaling
 * and divided back on read. It is printed with the prefixed unit name from UnitHelper, or as "?"
 * when it has no value.
 */
using System;

namespace StateMachine
{
    public enum SIUnits
    {
        None,
        Gram,
        Meter,
        Second,
        Mole,
        Candela,
        Kelvin,
        Ampere,
        Volt,
        Hertz, 
        Celsius,
        Watt,
        Pascal
    }
    public enum SIPrefixes
    {
        None,
        tera,
        giga,
        mega,
        kilo,
        centi,
        milli,
        micro,
        nano,
        pico
    }

    [Serializable]
    public struct UnitValue
    {
        /// <summary>
        /// Stored form of the number: the value given to Value times the current prefix's scaling
        /// factor. Null means no value.
        /// </summary>
        private decimal? rawValue;

        public decimal? RawValue
        {
            get { return rawValue; }
            set { rawValue = value; }
        }

        public decimal? Value
        {
            get
            {
                if (!rawValue.HasValue)
                    return null;
                // Dividing by the same factor the setter multiplies by makes a set-then-get return
                // the original number. Changing Prefix afterwards reinterprets the stored raw
                // number instead of converting it.
                decimal scaling = UnitHelper.Scaling[prefix];
                return rawValue / scaling;
            }
            set
            {
                if (value.HasValue)
                {
                    decimal scaling = UnitHelper.Scaling[prefix];
                    rawValue = value.Value * scaling;
                    return;
                }
                rawValue = null;
            }
        }
        private SIUnits unit;

        public SIUnits Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        private SIPrefixes prefix;

        public SIPrefixes Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }
        public string PrefixedUnit
        {
            get { return UnitHelper.ToString(unit, prefix); }
        }

        public override string ToString()
        {
            // An unset value prints as "?" with no unit.
            if (!Value.HasValue)
                return "?";
            return Value.Value + " " + PrefixedUnit;
        }
        public string ToString(string format)
        {
            if (!Value.HasValue)
                return "?";
            return Value.Value.ToString(format) + " " + PrefixedUnit;
        }

        public UnitValue(SIUnits unit, SIPrefixes prefix)
        {
            this.unit = unit;
            this.prefix = prefix;
            rawValue = null;
        }
        public UnitValue(SIUnits unit, SIPrefixes prefix, decimal value)
        {
            // Every field must be assigned before a struct constructor may call the Value setter.
            // Prefix is set first because the setter reads it.
            rawValue = 0.0M;
            this.unit = unit;
            this.prefix = prefix;
            Value = value;
        }

        public UnitValue(SIUnits unit, decimal value)
        {
            rawValue = 0.0M;
            this.unit = unit;
            this.prefix = SIPrefixes.None;
            Value = value;
        }

        public UnitValue(SIUnits unit)
        {
            this.unit = unit;
            this.prefix = SIPrefixes.None;
            rawValue = null;
        }

    }
}
