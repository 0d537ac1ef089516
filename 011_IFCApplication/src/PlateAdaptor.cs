/*
 * A plate adaptor with barcode prefixes and ports, where each port has input and output names and
 * a decimal pressure. The list getters return null and SetPressure, which is keyed by port name,
 * is empty.
 */
using System;
using System.Collections.Generic;

namespace IFCApplication
{
  public class PlateAdaptor
  {
    public PlateAdaptor()
    {
    }

    public List<string> BarcodePrefixes { get {return default(System.Collections.Generic.List<System.String>);} }

    public List<PlateAdaptorPort> Ports { get {return default(System.Collections.Generic.List<IFCApplication.PlateAdaptorPort>);} }

    public void SetPressure(string portName, decimal pressure)
    {
    }
  }
  
  /// <summary>
  /// The constructor takes the input and output names that the properties below set.
  /// </summary>
  public class PlateAdaptorPort
  {
    public PlateAdaptorPort(string inputName, string outputName)
    {
    }

    public decimal Pressure { set {} }
    public string InputName { set {} }
    public string OutputName { set {} }
  }
}
