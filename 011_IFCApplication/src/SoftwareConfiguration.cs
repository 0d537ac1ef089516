/*
 * Serializable settings covering the login requirement, database enablement and default
 * credentials, alarm and barcode use, serial number, and self-test error tolerance. They also hold
 * limits on runs before cleaning or purging and on days without self calibration, the regulator
 * ramp rate, RFID serial validation, named decimal values and chip life definitions. All
 * properties are write-only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IFCInterface;

namespace IFCApplication
{
  [Serializable]
  public class SoftwareConfiguration
  {
    public SoftwareConfiguration()
    {
    }

    public bool LoginRequired { set {} }

    public bool IsTopazEnabled { set {} }
    public string DefaultTopazDatabaseUser { set {} }
    public string DefaultTopazDatabasePassword { set {} }
    public string DefaultTopazDatabaseName { set {} }

    public bool AlarmEnabled { set {} }
    public bool UseBarcode { set {} }

    public string SerialNumber { set {} }

    public bool AllowSelfTestErrors { set {} }

    public int MaxScriptRunBeforeCleaning { set {} }
    public int MaxScriptRunBeforePurging { set {} }
    public int MaxDaysWithoutSelfCal { set {} }

    public decimal DefaultRegulatorRampRate { set {} }

    public bool ValidateRFIDSerials { set {} }

    public List<DecimalConfigurationValue> DecimalValues { set {} }
    public List<ChipLifeDefinition> ChipLifeDefinitions { set {} }

    /// <summary>
    /// AddDecimalValue and SetDecimalValue take a name and a decimal, the shape of
    /// DecimalConfigurationValue; both are empty.
    /// </summary>
    public void AddDecimalValue(string name, decimal value)
    {
    }

    public void SetDecimalValue(string name, decimal value)
    {
    }
  }

  /// <summary>
  /// A serializable name and decimal value pair.
  /// </summary>
  [Serializable]
  public class DecimalConfigurationValue
  {
    public DecimalConfigurationValue()
    {
    }

    public string Name { set {} }
    public decimal Value { set {} }
  }
}
