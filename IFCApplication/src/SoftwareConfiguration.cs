/*
 * Holds the serializable software settings: login, barcode and Topaz options, run and day limits
 * for cleaning, purging and self-calibration, a list of named decimal values, and chip life
 * definitions. Named values are found by a linear, case-insensitive scan where the first match
 * wins. GetDecimalValue and GetChipLifeDefinition throw ArgumentOutOfRangeException when no entry
 * matches. CreateDefaultConfiguration fills a fresh instance with the standard flags and decimal
 * values. A plain new instance keeps only the field initializers, so Topaz is off, self-test
 * errors are disallowed and there are no decimal values.
 */
using System;
using System.Collections.Generic;
using IFCInterface;


namespace IFCApplication
{
    [Serializable]
    public class SoftwareConfiguration
    {
        private bool isTopazEnabled;
        private string defaultTopazDatabaseUser;
        private string defaultTopazDatabasePassword;
        private string defaultTopazDatabaseName;
        private bool alarmEnabled;
        private bool loginRequired= true;
        private bool useBarcode = true;
        private string serialNumber;
        private bool allowSelfTestErrors;

        /// <summary>
        /// Field defaults: 100 runs before cleaning, 100 runs before purging and 14 days without
        /// self-calibration. IFCContext compares its run counters and day count against these
        /// limits.
        /// </summary>
        private int maxScriptRunBeforeCleaning = 100;
        private int maxScriptRunBeforePurging = 100;
        private int maxDaysWithoutSelfCal = 14;
        private bool validateRFIDSerials;

        private List<DecimalConfigurationValue> decimalValues = new List<DecimalConfigurationValue>();
        /// <summary>
        /// chipLifeDefinitions starts null, and CreateDefaultConfiguration does not fill it, so it
        /// must be assigned before GetChipLifeDefinition is called.
        /// </summary>
        private List<ChipLifeDefinition> chipLifeDefinitions;

        public bool LoginRequired
        {
            get { return loginRequired; }
            set { loginRequired = value; }
        }
        public bool IsTopazEnabled
        {
            get { return isTopazEnabled; }
            set { isTopazEnabled = value; }
        }
        public string DefaultTopazDatabaseUser
        {
            get { return defaultTopazDatabaseUser; }
            set { defaultTopazDatabaseUser = value; }
        }
        public string DefaultTopazDatabasePassword
        {
            get { return defaultTopazDatabasePassword; }
            set { defaultTopazDatabasePassword = value; }
        }
        public string DefaultTopazDatabaseName
        {
            get { return defaultTopazDatabaseName; }
            set { defaultTopazDatabaseName = value; }
        }
       
        public bool AlarmEnabled
        {
            get { return alarmEnabled; }
            set { alarmEnabled = value; }
        }


        public bool UseBarcode
        {
            get { return useBarcode; }
            set { useBarcode = value; }
        }
     

        public string SerialNumber
        {
            get { return serialNumber; }
            set
            { serialNumber = value; }
        }
        public bool AllowSelfTestErrors
        {
            get { return allowSelfTestErrors; }
            set { allowSelfTestErrors = value; }
        }
        public int MaxScriptRunBeforeCleaning
        {
            get { return maxScriptRunBeforeCleaning; }
            set { maxScriptRunBeforeCleaning = value; }
        }

        public int MaxScriptRunBeforePurging
        {
            get { return maxScriptRunBeforePurging; }
            set { maxScriptRunBeforePurging = value; }
        }
        public int MaxDaysWithoutSelfCal
        {
            get { return maxDaysWithoutSelfCal; }
            set { maxDaysWithoutSelfCal = value; }
        }
        /// <summary>
        /// Stored as the named decimal value RegulatorRampRate rather than in a field.
        /// CreateDefaultConfiguration doesn't add that name, so the getter returns 0.1 until a
        /// value is set. The getter scans the list twice, once in ContainsDecimalValue and once in
        /// GetDecimalValue.
        /// </summary>
        public decimal DefaultRegulatorRampRate
        {
            get 
            {
                if (this.ContainsDecimalValue("RegulatorRampRate"))
                {

                    return this.GetDecimalValue("RegulatorRampRate");
                }
                return 0.1M;
             
            }
            set
            {
                // Updates an existing RegulatorRampRate entry in place, or appends a new one the
                // first time.
                this.SetDecimalValue("RegulatorRampRate", value);
            }
        }
        public bool ValidateRFIDSerials
        {
            get { return validateRFIDSerials; }
            set { validateRFIDSerials = value; }
        }

        public List<DecimalConfigurationValue> DecimalValues
        {
            get { return decimalValues; }
            set { decimalValues = value; }
        }
        public List<ChipLifeDefinition> ChipLifeDefinitions
        {
            get { return chipLifeDefinitions; }
            set { chipLifeDefinitions = value; }
        }
        public bool ContainsDecimalValue(string valueName)
        {
            foreach (DecimalConfigurationValue dcv in decimalValues)
            {
                // The third argument of string.Compare ignores case, so "regulatorramprate"
                // matches "RegulatorRampRate".
                if (string.Compare(dcv.Name, valueName, true) == 0) return true;
            }
            return false;
        }

        public decimal GetDecimalValue(string valueName)
        {
            foreach (DecimalConfigurationValue dcv in decimalValues)
            {
                // Returns the first matching entry's value, so if duplicates exist, later entries
                // are never read.
                if (string.Compare(dcv.Name, valueName, true) == 0) return dcv.Value;
            }
            throw new ArgumentOutOfRangeException(string.Format("Decimal value {0} does not exist in configuration", valueName));
        }

        /// <summary>
        /// Appends without checking for an existing name. Calling it twice with one name leaves two
        /// entries, and lookups see only the first.
        /// </summary>
        public void AddDecimalValue(string valueName, decimal v)
        {
            DecimalConfigurationValue dcv = new DecimalConfigurationValue();
            dcv.Name = valueName;
            dcv.Value = v;
            this.decimalValues.Add(dcv);
        }
        public ChipLifeDefinition GetChipLifeDefinition(string name)
        {
            // Uses the same case-insensitive first-match rule as the decimal values.
            foreach (ChipLifeDefinition dcv in chipLifeDefinitions)
            {
                if (string.Compare(dcv.Name, name, true) == 0) return dcv;
            }
            throw new ArgumentOutOfRangeException(string.Format("Chip Life Definition {0} does not exist in configuration", name));
        }

        /// <summary>
        /// Upsert: the first entry with a matching name gets the new value. If no entry matches, an
        /// entry is appended with the name exactly as passed.
        /// </summary>
        public void SetDecimalValue(string valueName, decimal value)
        {
            foreach (DecimalConfigurationValue dcv in decimalValues)
            {
                if (string.Compare(dcv.Name, valueName, true) == 0)
                {
                    dcv.Value = value;
                    return;
                }
            }

            DecimalConfigurationValue dcv2 = new DecimalConfigurationValue();
            dcv2.Name = valueName;
            dcv2.Value = value;
            this.decimalValues.Add(dcv2);
        }

        /// <summary>
        /// Sets the flags explicitly. MaxDaysWithoutSelfCal keeps the field default of 14, and
        /// ValidateRFIDSerials and AlarmEnabled stay false.
        /// </summary>
        public static SoftwareConfiguration CreateDefaultConfiguration()
        {
            SoftwareConfiguration sc = new SoftwareConfiguration();
            sc.AllowSelfTestErrors = true;
            sc.LoginRequired = true;
            sc.UseBarcode = true;
            sc.isTopazEnabled = true;
            sc.MaxScriptRunBeforeCleaning = 100;
            sc.MaxScriptRunBeforePurging = 100;
            sc.defaultTopazDatabaseName = "Topaz";
            sc.defaultTopazDatabaseUser = "TopazConnection";
            sc.defaultTopazDatabasePassword = "<topaz-database-password>";

            // The standard named decimal values are added with AddDecimalValue. The list is empty
            // at this point, so no duplicate names are created.
            sc.AddDecimalValue("CompressionForce", 25.0M);
            sc.AddDecimalValue("CompressionThreshold", 12.0M);
            sc.AddDecimalValue("TankThreshold", 2.0M);
            sc.AddDecimalValue("MaxLeakRate", 0.5M);
            sc.AddDecimalValue("PressureVariation", 0.25M);
            sc.AddDecimalValue("PressureAccuracy", 0.25M);

            sc.AddDecimalValue("LowCalibrationPressure", 5.0M);
            sc.AddDecimalValue("HighCalibrationPressure", 40.0M);

            return sc;
        }
    }
    /// <summary>
    /// One named decimal setting. It is a reference type, so SetDecimalValue can change Value on
    /// the entry already in the list.
    /// </summary>
    [Serializable]
    public class DecimalConfigurationValue
    {
        private string name;
        private decimal value;

        public string Name
        {
            get { return name; }
            set { name = value; }

        }
        public decimal Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }


}
